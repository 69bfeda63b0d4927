/*
 * Sets up and runs the main contest-logging window: on load it builds the column layouts for the
 * main QSO list and the DX spot list, captures default fonts and colors, and restores saved window
 * geometry. OnStart then connects the rig, network, TCP-control and telnet pieces and loads the
 * log. Each logged contact flows from the entry text boxes into a VariablesQSORecord. In local
 * mode that record is added to QSOList.QSOlist, shown in listView1, scored and saved through
 * backgroundWorker1; with TCP network logging it is sent to the server or clients instead. The
 * accessingDatabase flag and fileTimer are shared with the rest of the form, so logging turns the
 * timer off while it runs. The key-press handlers turn Space into a tab and Enter into a logging
 * call.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Data.OleDb;  // need this for Access database
using System.IO.Ports;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using NAudio.Wave;




namespace ZalleDor
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        //Form1 Events
        

        private void Form1_Load(object sender, System.EventArgs e)
        {
            // The year is parsed from the current clock and then lowered by three, so a clock year
            // of Y leaves RookieYearQualified at Y − 3.
            RookieYearQualified = ConvertStringYearToInt(DateTime.Now.ToString("yyyy"));
            RookieYearQualified -= 3;
            this.Text = Constants.FullTitle;
            
            // listviewItems and columnWidths are parallel lists, so entry n of each describes
            // column n of listView1. Both must stay the same length, 65 entries here, and keep the
            // same order, because the column indexes used below depend on it.
            List<string> listviewItems = new List<string>();
            List<int> columnWidths = new List<int>();

            listviewItems.Add("Rec");
            // A width of 0 hides a column while keeping its data slot. Only Rec, Bnd, Call, Check,
            // Date / Time, Mode, Name R, Pnts and St / Prv / Cntry start out visible.
            columnWidths.Add(90);

            listviewItems.Add("Age");
            columnWidths.Add(0);

            listviewItems.Add("ARCI");
            columnWidths.Add(0);

            listviewItems.Add("Bnd");
            columnWidths.Add(100);

            listviewItems.Add("Call");
            columnWidths.Add(150);

            listviewItems.Add("Category");
            columnWidths.Add(0);

            listviewItems.Add("Check");
            columnWidths.Add(100);

            listviewItems.Add("Class");
            columnWidths.Add(0);

            listviewItems.Add("Comments");
            columnWidths.Add(0);

            listviewItems.Add("PC Name");
            columnWidths.Add(0);

            listviewItems.Add("Contest ID");
            columnWidths.Add(0);

            listviewItems.Add("Cont");
            columnWidths.Add(0);

            listviewItems.Add("DXCC");
            columnWidths.Add(0);

            listviewItems.Add("Country");
            columnWidths.Add(0);

            listviewItems.Add("County R");
            columnWidths.Add(0);

            listviewItems.Add("County S");
            columnWidths.Add(0);

            listviewItems.Add("CQz");
            columnWidths.Add(0);

            listviewItems.Add("Date   /   Time");
            columnWidths.Add(190);

            listviewItems.Add("Fists");
            columnWidths.Add(0);

            listviewItems.Add("Frequency");
            columnWidths.Add(0);

            listviewItems.Add("Future1");
            columnWidths.Add(0);

            listviewItems.Add("Future2");
            columnWidths.Add(0);

            listviewItems.Add("Grid R");
            columnWidths.Add(0);

            listviewItems.Add("Grid S");
            columnWidths.Add(0);

            listviewItems.Add("IARUz");
            columnWidths.Add(0);

            listviewItems.Add("Init");
            columnWidths.Add(0);

            listviewItems.Add("IOTA");
            columnWidths.Add(0);

            listviewItems.Add("ITUz");
            columnWidths.Add(0);

            listviewItems.Add("Lighthouse");
            columnWidths.Add(0);

            listviewItems.Add("Mode");
            columnWidths.Add(90);

            // This header differs from the "Mode" header at index 29 only by its trailing space.
            // It sits at index 30, and the name-received column stays at 31.
            listviewItems.Add("Mode ");
            columnWidths.Add(0);

            listviewItems.Add("Name R");
            columnWidths.Add(130);

            listviewItems.Add("Name S");
            columnWidths.Add(0);

            listviewItems.Add("Op");
            columnWidths.Add(0);

            listviewItems.Add("Other 1");
            columnWidths.Add(0);

            listviewItems.Add("Other 2");
            columnWidths.Add(0);

            listviewItems.Add("Other 3");
            columnWidths.Add(0);

            listviewItems.Add("Other 4");
            columnWidths.Add(0);

            listviewItems.Add("Other 5");
            columnWidths.Add(0);

            listviewItems.Add("Other 6");
            columnWidths.Add(0);

            listviewItems.Add("Other 7");
            columnWidths.Add(0);

            listviewItems.Add("Other 8");
            columnWidths.Add(0);

            listviewItems.Add("Pnts");
            columnWidths.Add(90);

            listviewItems.Add("Pwr");
            columnWidths.Add(0);

            listviewItems.Add("Prec");
            columnWidths.Add(0);

            listviewItems.Add("Pfx");
            columnWidths.Add(0);

            listviewItems.Add("Prop Mode");
            columnWidths.Add(0);

            listviewItems.Add("R Conf By");
            columnWidths.Add(0);

            listviewItems.Add("S Conf By");
            columnWidths.Add(0);

            listviewItems.Add("R");
            columnWidths.Add(0);

            listviewItems.Add("S");
            columnWidths.Add(0);

            listviewItems.Add("QTH Grp");
            columnWidths.Add(0);

            listviewItems.Add("Rcvd");
            columnWidths.Add(0);

            listviewItems.Add("Snt");
            columnWidths.Add(0);

            listviewItems.Add("Sat Name");
            columnWidths.Add(0);

            listviewItems.Add("Sec");
            columnWidths.Add(0);

            listviewItems.Add("# R");
            columnWidths.Add(0);

            listviewItems.Add("# S");
            columnWidths.Add(0);

            listviewItems.Add("SPC");
            columnWidths.Add(0);

            listviewItems.Add("St / Prv / Cntry");
            columnWidths.Add(200);

            listviewItems.Add("ST");
            columnWidths.Add(0);

            listviewItems.Add("Station");
            columnWidths.Add(0);

            listviewItems.Add("10-10");
            columnWidths.Add(0);

            listviewItems.Add("Off");
            columnWidths.Add(0);

            listviewItems.Add("TrnID");
            columnWidths.Add(0);



            // Headers are created first, and the widths are then applied by position from the
            // parallel array.
            ListviewManager.SetHeaders(listView1, listviewItems.ToArray(), true);
            ListviewManager.SetHeaderWidths(listView1, columnWidths.ToArray());
            
            // Display order is set for Call (4), Name R (31), Check (6), St / Prv / Cntry (59),
            // Country (13), Date / Time (17) and Mode (29). Only DisplayIndex changes; the data
            // index of each column stays the same.
            listView1.Columns[4].DisplayIndex = 1;
            listView1.Columns[31].DisplayIndex = 2;
            listView1.Columns[6].DisplayIndex = 3;
            listView1.Columns[59].DisplayIndex = 4;
            listView1.Columns[13].DisplayIndex = 5;
            listView1.Columns[17].DisplayIndex = 6;
            listView1.Columns[29].DisplayIndex = 7;

            // Columns are right-aligned by index: 3 Bnd, 19 Frequency, 42 Pnts, 56 # R, 57 # S and
            // 64 TrnID. Column 7, Class, is centred below.
            listView1.Columns[3].TextAlign = HorizontalAlignment.Right;
            listView1.Columns[19].TextAlign = HorizontalAlignment.Right;
            listView1.Columns[42].TextAlign = HorizontalAlignment.Right;
            listView1.Columns[56].TextAlign = HorizontalAlignment.Right;
            listView1.Columns[57].TextAlign = HorizontalAlignment.Right;
            listView1.Columns[64].TextAlign = HorizontalAlignment.Right;

            listView1.Columns[7].TextAlign = HorizontalAlignment.Center;

            // Saved widths and order are loaded after the defaults above, so any values stored by
            // the user replace these hard-coded ones.
            LoadColumnWidth();
            LoadColumnOrder();

            //DXSpotting form list view setup

            List<string> DXSpottingListview = new List<string>();
            // The DX spot list follows the same parallel-list pattern with 11 columns. Rec is at
            // index 0 and has zero width.
            List<int> DXSpottingwidths = new List<int>();

            DXSpottingListview.Add("Rec");
            DXSpottingwidths.Add(0);

            DXSpottingListview.Add("Call");
            DXSpottingwidths.Add(180);

            DXSpottingListview.Add("Frequency");
            DXSpottingwidths.Add(150);

            DXSpottingListview.Add("QTH");
            DXSpottingwidths.Add(180);

            DXSpottingListview.Add("Status");
            DXSpottingwidths.Add(180);

            DXSpottingListview.Add("Comments");
            DXSpottingwidths.Add(450);

            DXSpottingListview.Add("Prefix");
            DXSpottingwidths.Add(90);

            DXSpottingListview.Add("Time");
            DXSpottingwidths.Add(90);

            DXSpottingListview.Add("Continent");
            DXSpottingwidths.Add(70);

            DXSpottingListview.Add("Bearing");
            DXSpottingwidths.Add(90);

            DXSpottingListview.Add("Distance");
            DXSpottingwidths.Add(90);

            ListviewManager.SetHeaders(lvDXSpot, DXSpottingListview.ToArray(), true);
            ListviewManager.SetHeaderWidths(lvDXSpot, DXSpottingwidths.ToArray());

            // Alignment is set by index: 2 Frequency right, 4 Status centre, 8 Continent centre, 9
            // Bearing right and 10 Distance right.
            lvDXSpot.Columns[2].TextAlign = HorizontalAlignment.Right;
            lvDXSpot.Columns[4].TextAlign = HorizontalAlignment.Center;
            lvDXSpot.Columns[8].TextAlign = HorizontalAlignment.Center;
            lvDXSpot.Columns[9].TextAlign = HorizontalAlignment.Right;
            lvDXSpot.Columns[10].TextAlign = HorizontalAlignment.Right;
           

            FormFunctions.ClearAllEntryTextBoxes(this);

            // The form is laid out against a fixed 1904 by 1014 design size before any user
            // scaling is applied.
            FormResize.Resize(this, 1, 0, 1904, 1014, false);

            // The Restore* fonts are captured before any customised fonts are applied, so they
            // keep the designer fonts for a later reset.
            Variables.RestoreTextBoxFont = txtEntryCall.Font;
            Variables.RestoreFormFont = this.Font;
            Variables.RestoreMainListFont = listView1.Font;
            Variables.RestoreDXListFont = lvDXSpot.Font;
            Variables.RestoreLabelFont = lblEntryCall.Font;

            // A non-null MainListFont means customised appearance values are already in Variables,
            // and those are applied. Otherwise the current designer colours and fonts are copied
            // into Variables, so later customisation starts from what is on screen.
            if (Variables.MainListFont != null)
            {
                AssignColors(true);
                UpdateCustomizedColorsAndFonts();
                txtEntryCall.BackColor = Variables.ActiveTextBoxBackColor;
            }
            else
            {
                Variables.FormColor = this.BackColor;
                Variables.FormForeColor = lblScorePoints.ForeColor;

                Variables.LabelBackColor = lblScore.BackColor;
                Variables.LabelForeColor = lblScorePoints.ForeColor;
                Variables.ActiveTextBoxBackColor = txtEntryCall.BackColor;

                Variables.MainListFont = listView1.Font;
                Variables.DXListFont = lvDXSpot.Font;
                Variables.FormFont = lblScorePoints.Font;
                Variables.LabelFont = lblScore.Font;

                Variables.TextBoxBackColor = txtEntryCall.BackColor;
                Variables.TextBoxForeColor = txtEntryCall.ForeColor;
                Variables.TextBoxFont = txtEntryCall.Font;
            }

            // Scaling runs only for a stored factor strictly between 0.20 and 1.0. A value of 1.0
            // or more, or 0.20 or less, keeps the designed size.
            if (Variables.userFormSize < 1.0 && Variables.userFormSize > .20)
            {
                FormResize.MakeFormPercentageSmaller(this, Variables.userFormSize, true);
            }

            // Saved geometry is used only when both height and width exceed 100. The close routine
            // stores zeros when the form was minimised or a reset was requested, and that skips
            // both restore paths on the next load. The XML settings file is tried first, and the
            // stored Variables values are only the fallback.
            if (Variables.FormHeight > 100 && Variables.FormWidth > 100)
            {
                if (!FormResize.OpenFormLocationAndSize(this,
                    MainWorker.userPathSettings + "\\" + this.Name + ".xml",
                    false, true, false, true, Variables.userFormSize))
                {
                    FormResize.CheckForValidManualLocationAndSizeAndShow(this,
                                                       Variables.FormLocationX,
                                                       Variables.FormLocationY,
                                                       Variables.FormHeight,
                                                       Variables.FormWidth,
                                                       false, true, true, "", false);
                }
            }

            // ResizeDXSpotting is given this form and lvDXSpot before ResizeForDXSpotting can be
            // called, which happens here only when telnet is enabled.
            ResizeDXSpotting.f = this;
            ResizeDXSpotting.c = lvDXSpot;

            if (MainWorker.telnetWorker.TelnetEnabled())
            {
                ResizeDXSpotting.ResizeForDXSpotting();
            }

         


            ResizeCleanup();

            // The worked-country list is stretched to fill the gap between the bottom edge of
            // lblDXList and the top of labelSectionBottom.
            lstCountryWorked.Height = labelSectionBottom.Top - (lblDXList.Top + lblDXList.Height);

            // The form is made visible and messages are pumped before OnStart, so the window is
            // painted while the slower start-up and log loading run. LoadingForm1 is cleared only
            // after OnStart returns.
            Application.DoEvents();
            this.Visible = true;
            Application.DoEvents();

            OnStart();
            LoadingForm1 = false;

            Application.DoEvents();
            this.Visible = true;

            // Only score labels that are currently visible have their text copied to the web
            // status uploader. Hidden labels leave the uploader's values unchanged.
            if (label10.Visible)
            {
                WebContestStatusUploader.LabelScore1 = label10.Text;
            }
            if (label11.Visible)
            {
                WebContestStatusUploader.LabelScore2 = label11.Text;
            }
            if (label12.Visible)
            {
                WebContestStatusUploader.LabelScore3 = label12.Text;
            }
            if (lblScorePoints.Visible)
            {
                WebContestStatusUploader.LabelScore4 = lblScorePoints.Text;
            }

        }

        /// <summary>
        /// Runs once from Form1_Load, after the layout is done. It sets menu states from stored
        /// settings, opens the rig port, starts the network services, loads the log unless this
        /// station is a TCP client, and starts the timers. It ends by wiring the entry controls to
        /// the TCP control link.
        /// </summary>
        private void OnStart()
        {
            
            mnuBandCheckOnStartup();
            mnuModeCheckOnStartup();
            
            allowDuplicatesToolStripMenuItem.Checked = MainWorker.AllowDuplicates;
            aboutToolStripMenuItem.Text = "About FENVIDEX's ARRL Rookie Roundup Contest Log " + Constants.ProgramVersion;
            
            AssignLabelsAndEventsOnLoad();
            PopulaterMasterSectionList();
            SetToolTips();
            SubscribeRigInterface(RFI);
            
            // The rig port is opened only when a rig is selected. If the open fails, ClosePort is
            // called so the interface is not left half open.
            if (RigInterface.RigName != "None")
            {
                if (!RFI.OpenPort())
                {
                    RFI.ClosePort();
                }
            }
            
            formNetworkDisplay.ShowInTaskbar = false;
            formNetworkDisplay.Opacity = 0;
            formNetworkDisplay.Show();
            formNetworkDisplay.Hide();
            formNetworkDisplay.Opacity = 100;
            formNetworkDisplay.ShowInTaskbar = true;
            //end of quick show/hide to get this form to load in the taskbar.

            SubscribeNetworkBandAndChat(NBaC);
            if (NetworkBandAndChat.NetworkFunctionsEnabled)
            {
                // The waiting message is shown only when this machine's host name differs from the
                // configured server name, that is, when it is acting as a client.
                if (Dns.GetHostName() != NetworkBandAndChat.ServerName)
                {
                    lblDialogue.Text = "Attempting to connect to " + NetworkBandAndChat.ServerName + " for band status and " + 
                        "messaging options.  If " + NetworkBandAndChat.ServerName + " is inaccessible or " +
                        "you are not currently running this program on the server, please wait and this client will" +
                        " unlock momentarily.";
                }

                Application.DoEvents();
            }
            
            SubscribeCWSendingComplete();

            MainWorker.telnetWorker.StartDXSpottingFormInvisibly();

            // The menu text includes the current database path, so the user can see which file a
            // new contest would reuse.
            mnuStartANewContestUsingTheCurrentDatabaseToolStripMenuItem.Text =
                "Start a New Contest with the &Current Database File: (" +
                MainWorker.userPathFile + ")";
            listPreviousContactsToolStripMenuItem.Checked = Variables.ListPreviousMatchesOnCallTab;
            leapOverRSTFieldToolStripMenuItem.Checked = Variables.LeapOverRSTFields;
            recordRSTToolStripMenuItem.Checked = Variables.RecordRST;
            // The leap-over-RST option can be used only while RST is being recorded.
            leapOverRSTFieldToolStripMenuItem.Enabled = Variables.RecordRST;
            jumpToNextSpotOnEntryDisableWhenRunningAFrequencyToolStripMenuItem.Checked = DXFiltering.JumpToNextDXSpotOnEntry;
            spotOnEntryDisableWhenRunningAFrequencyToolStripMenuItem.Checked = Variables.SpotStationsOnEntry;
            fillFieldsWhenTabbingFromCallToolStripMenuItem.Checked = Variables.FillFieldsWhenTabbingFromCall;

            UpdateClocks();
            UpdateTotalOperatingTime();


            PopulateExchangeLabels();
            WebContestStatusUploader.LoadPreferences();

            // The condition is false only for a TCP network client. A standalone or server station
            // loads the log file here, closes the database connection once loading returns, and
            // then rebuilds the multipliers, section colours, score labels and main list. A client
            // enables tmrTCPCheckRequest below instead.
            if (!NetworkLogging.TCPNetworkLogging || !NetworkLogging.TCPNetworkClient)
            {
                lblDialogue.Text = "Loading Log Data!";
                Application.DoEvents();
                MainWorker.OpenLogFile(MainWorker.userPathFile);
                AccessDatabaseManager.CloseMDBConnection();

                UpdateMultiplierListsOnLoad();
                ColorSectionsWorkedOnLoad();
                UpdateScoreLabels();

                MainWorker.ListCallsInMainList(this, listView1);
            }

            HistoryFile.OpenHistoryFile();

            // The file refresh timer takes its interval from MainWorker.RefreshRate. LogTheContact
            // and TrialCheck turn it off and back on around their work.
            fileTimer.Interval = MainWorker.RefreshRate;
            GC.KeepAlive(fileTimer);
            fileTimer.Enabled = true;
            tmrOnStartAfterLoad.Enabled = true;

            if (NetworkLogging.TCPNetworkLogging && NetworkLogging.TCPNetworkClient)
            {
                tmrTCPCheckRequest.Enabled = true;
            }
            
            // Only the form's direct child controls are scanned, so controls nested in containers
            // are not wired. Text boxes and combo boxes whose names start with "txtEntry", plus
            // lblDialogue and lblSerialNext, are added to the list and get the change handler.
            // lblBand and lblMode get the handler too but are not added to the list.
            List<Control> ControlsToControl = new List<Control>();
            foreach (Control ctrl in Controls)
            {
                if ((ctrl is TextBox || ctrl is ComboBox || ctrl.Name == "lblDialogue" || ctrl.Name == "lblSerialNext"))
                {
                    if (ctrl.Name.Substring(0, 8) == "txtEntry" || ctrl.Name == "lblDialogue" || ctrl.Name == "lblSerialNext")
                    {
                        ControlsToControl.Add(ctrl);
                        ctrl.TextChanged += new EventHandler(N3FJPTCPControlChange);
                    }
                }
                if (ctrl.Name == "lblBand" || ctrl.Name == "lblMode") ctrl.TextChanged += new EventHandler(N3FJPTCPControlChange);
            }
            // Initialisation always runs, so the list and rig are in place. The link is opened
            // only when the TCP option is enabled.
            N3FJPTCP.Initialize(this, ControlsToControl, lblDialogue, RFI);
            if (Variables.N3FJPTCPEnabled)
            {
                N3FJPTCP.Open();
            }

            // The rookie status comes from the year held in the user's check setting.
            RookieStatus = DetermineIfRookie(ConvertStringYearToInt(Variables.userCheck));

        }//on start

        /// <summary>
        /// The handler stays attached all the time, but changes are forwarded only while the TCP
        /// option is enabled. Turning it on at runtime therefore needs no rewiring.
        /// </summary>
        private void N3FJPTCPControlChange(object sender, EventArgs e)
        {
            if (Variables.N3FJPTCPEnabled)
            {
                N3FJPTCP.UpdateAllTextboxChanges(sender, e);
            }
        }//control change

        /// <summary>
        /// The count is passed straight to MainWorker.ListCallsInMainList. The default of -1 is
        /// passed unchanged when no count is given.
        /// </summary>
        public void ListCallsAPI(int count = -1)
        {
            MainWorker.ListCallsInMainList(this, listView1, count);
        }

        public void SetFileTimerAPI(bool e = false)
        {
            // Goes through FormFunctions.SetTimerEnableSafe instead of setting fileTimer.Enabled
            // directly.
            FormFunctions.SetTimerEnableSafe(this, fileTimer, e);
        }

        private void DisplayLogo()
        {
            // Shows the logo form modally. Any exception is written to lblDialogue instead of
            // being thrown.
            try
            {
                frmFENVIDEXLogo logoForm = new frmFENVIDEXLogo();
                logoForm.ShowDialog();
            }
            catch (Exception ex)
            {
                lblDialogue.Text = ex.ToString();
            }

        }

        private void UpdateTitleBar()
        {
            // The status is compared with one fixed value. Any other value, including an empty
            // one, gets the unregistered title, and a match shows the registration call.
            if (Variables.userPasswordStatus != "11.3")
            {
                this.Text = "FENVIDEX's ARRL Rookie Roundup Contest Log " + Constants.ProgramVersion + 
                            "                                                 Unregistered                                                          www.fenvidex.example";
                return;
            }
            this.Text = "FENVIDEX's ARRL Rookie Roundup Contest Log " + Constants.ProgramVersion +
                        "                                                 Registered to: " + Variables.RegistrationCall +
                        "                                          www.fenvidex.example";
        }

        /// <summary>
        /// Called by the Enter key in any entry box. It checks the trial limit, refuses to run
        /// while a previous save holds the shared flag or backgroundWorker1 is busy, and then
        /// builds a VariablesQSORecord from the entry fields. The record is then stored locally or
        /// sent over the TCP network, and the fields are cleared for the next call.
        /// </summary>
        public void LogTheContact()
        {
            // TrialCheck can end the program, so IsDisposed is checked before any control is
            // touched.
            TrialCheck();
            if (IsDisposed)
            {
                return;
            }

            if (accessingDatabase)
            {
                System.Media.SystemSounds.Beep.Play();
                lblDialogue.Text = "I wasn't ready to log this contact yet because I was still attempting to save the previous entry.  The delay is most likely due to a slow network connection.  Please try again.";
                return;
            }

            if (backgroundWorker1.IsBusy == true)
            {
                System.Media.SystemSounds.Beep.Play();
                lblDialogue.Text = "I'm unable to log the contact.  There is a lock on the database.  Please wait a moment and try again.  If the problem persists, please close and restart this program.";
                return;
            }

            Stopwatch sw = new Stopwatch();
            sw.Start();
            // From here until the end of the method, accessingDatabase is set and fileTimer is
            // off. Both are restored after the PreLogCheck block whether or not a record was
            // logged, so a failed check leaves nothing blocked.
            accessingDatabase = true; //shared area for logging
            fileTimer.Enabled = false; //shared area for logging

            if (PreLogCheck())
            {
                VariablesQSORecord newQso = new VariablesQSORecord();

                lock (QSOList.QSOlist)
                {//locking statement
                    lock (newQso) //vairable statement
                    {
                        newQso.fldAge = txtEntryAge.Text;
                    }
                }

                newQso.fldARCI = txtEntryARCI.Text;
                newQso.fldBand = Variables.currentBand;
                newQso.fldCall = txtEntryCall.Text;
                newQso.fldCategory = txtEntryCategory.Text;
                newQso.fldCheck = txtEntryCheck.Text;
                newQso.fldComments = txtEntryComments.Text;
                newQso.fldComputerName = Dns.GetHostName();
                // The contest ID is a fixed prefix followed by the contest mode, so a contest mode
                // of CW ends the ID with "CW".
                newQso.fldContestID = "ARRL-RR-" + Variables.ModeForThisContest;
                newQso.fldContinent = txtEntryContinent.Text;
                newQso.fldCountryWorked = txtEntryCountryWorked.Text;
                newQso.fldCountryDXCC = ""; //skipping for opitmization since not a relevant exchange
                newQso.fldCountyR = txtEntryCountyR.Text;
                newQso.fldCountyS = ""; //skipping for opitmization since not a relevant exchange
                newQso.fldCQZone = txtEntryCQZone.Text;
                newQso.fldClass = txtEntryClass.Text;
                newQso.fldFists = txtEntryFists.Text;
                newQso.fldFrequency = txtEntryFrequency.Text;
                newQso.fldFuture1 = ""; //skipping for opitmization since not a relevant exchange
                newQso.fldFuture2 = ""; //skipping for opitmization since not a relevant exchange
                newQso.fldGridR = txtEntryGrid.Text;
                newQso.fldGridS = ""; //skipping for opitmization since not a relevant exchange
                newQso.fldIARUZone = txtEntryIARUzone.Text;
                newQso.fldInitials = Variables.userInitials;
                newQso.fldIOTA = txtEntryIOTA.Text;
                newQso.fldITUZone = txtEntryITUz.Text;
                newQso.fldLightHouse = txtEntryLightHouse.Text;
                // OverrideMode may change txtEntryMode. The typed mode is used when the box has
                // text; otherwise the current rig mode is used.
                MainWorker.OverrideMode(txtEntryMode);
                if (txtEntryMode.TextLength > 0)
                {
                    newQso.fldMode = txtEntryMode.Text;
                }
                else
                {
                    newQso.fldMode = Variables.currentMode;
                }
                // In an RTTY contest the stored mode is always "DIG", replacing whatever was
                // chosen above.
                if (Variables.ModeForThisContest == "RTTY")
                {
                    newQso.fldMode = "DIG"; //not sure why but this is the only way to get it to by acceptable to the contest submission
                }
                newQso.fldModeContest = RigInterface.PH_CWorDig(Variables.ModeForThisContest);
                 
                newQso.fldNameR = txtEntryNameR.Text;
                newQso.fldNameS = Variables.userName;
                newQso.fldOperator = Variables.userOperator;
                newQso.fldOther1 = txtEntryOther1.Text;
                newQso.fldOther2 = txtEntryOther2.Text;
                newQso.fldOther3 = txtEntryOther3.Text;
                newQso.fldOther4 = txtEntryOther4.Text;
                newQso.fldOther5 = txtEntryOther5.Text;
                newQso.fldOther6 = txtEntryOther6.Text;
                newQso.fldOther7 = txtEntryOther7.Text;
                newQso.fldOther8 = txtEntryOther8.Text;
                // The key is one more than the last loaded key, so a last key of 41 gives 42. The
                // counter is not incremented here.
                newQso.fldPrimaryKey = MainWorker.LastLoadedPrimaryKeyNumberIncrement + 1;
                // Points that fail to parse, such as an empty box, are stored as 0.0.
                if (!Double.TryParse(txtEntryPoints.Text, out newQso.fldPoints))
                {
                    newQso.fldPoints = 0.0;
                }               
                newQso.fldPower = txtEntryPower.Text;
                newQso.fldPrecedence = txtEntryPrecedence.Text;
                newQso.fldPrefix = txtEntryPrefix.Text;
                newQso.fldPropMode = txtEntryPropMode.Text;
                newQso.fldQSLConfByR = txtEntryQSLConfByR.Text;
                newQso.fldQSLConfByS = txtEntryQSLConfByS.Text;
                newQso.fldQSLR = txtEntryQSLR.Text;
                newQso.fldQSLS = txtEntryQSLS.Text;
                newQso.fldQTHGroup = txtEntryQTHGroup.Text;
                newQso.fldRstR = txtEntryRSTR.Text;
                newQso.fldRstS = txtEntryRSTS.Text;
                newQso.fldSatName = txtEntrySatName.Text;
                newQso.fldSection = txtEntrySection.Text;
                newQso.fldSerialNoR = txtEntrySerialNoR.Text;
                newQso.fldSerialNoS = lblSerialNext.Text;
                newQso.fldSPC = txtEntrySPC.Text;
                newQso.fldSPCNum = txtEntrySpcNum.Text;
                newQso.fldState = txtEntryState.Text;
                newQso.fldStation = NetworkBandAndChat.thisClientName;
                newQso.fldTenTen = txtEntry1010.Text;
                newQso.fldTransmitterID = Variables.userTransmitterID;

                DateTime now_time = DateTime.UtcNow;

                // During the contest the date comes from the UTC clock as yyyy/MM/dd, and the time
                // comes from the text of the lblTimeUTC label. In post-contest mode both come from
                // the typed date and time boxes, and the date is re-formatted the same way.
                if (!PostContestMode)
                {
                    newQso.fldDateStr = now_time.ToString("yyyy/MM/dd");
                    newQso.fldTimeOnStr = lblTimeUTC.Text;
                }
                else
                {
                    DateTime temptime = Convert.ToDateTime(txtEntryDate.Text);
                    newQso.fldDateStr = temptime.ToString("yyyy/MM/dd");
                    newQso.fldTimeOnStr = txtEntryTimeOn.Text;
                }
                
                newQso.fldTimeOffStr = txtEntryTimeOff.Text;

                // The record is passed by ref, so the final check can adjust it before it is
                // stored or sent.
                ADIF.FinalCheckBeforeAdding(ref newQso);
                // The call is saved before the boxes are cleared. Only the fields cleared by
                // ClearLocalAllEntryTextBoxes are reset; newQso already holds the values.
                LastEnteredCall = txtEntryCall.Text;
                ClearLocalAllEntryTextBoxes();
                txtEntryCall.Focus();
                // Local logging adds the record to the shared list. It then updates the main list,
                // section colour, multipliers and score totals one record at a time. In TCP mode
                // none of this runs here.
                if (!NetworkLogging.TCPNetworkLogging) //normal logging
                {                    
                    
                    QSOList.QSOlist.Add(newQso);
                    // When previous matches are listed on the call tab, the whole list is rebuilt.
                    // Otherwise only the new record is inserted.
                    if (!Variables.ListPreviousMatchesOnCallTab) //this is for normal logging.  The TCPClient side doesn't list "GetOrSetList". 
                        //It actually asks the server the same question about what is contained within GetOrSetList (from the backgroundworker thread)
                    {
                        MainWorker.InsertCallInMainList(this, listView1, -1, newQso);
                    }
                    else
                    {
                        MainWorker.ListCallsInMainList(this, listView1);
                    }

                    Application.DoEvents();

                    ColorSectionsWorkedSingle(newQso.fldSPCNum);    
                    UpdateMultiplierListsSingle(newQso);
                    MainWorker.UpdateScoreTotals(newQso);
                    UpdateScoreLabels();
                    
                    Application.DoEvents();
                }//not TCP Network Logging

                if (NetworkLogging.TCPNetworkLogging)
                {
                    // The entry is marked as not yet verified before it is sent. A server
                    // broadcasts the ADD transaction to its clients, and a client sends it to the
                    // server. Both use the same BOR/EOR envelope around the XML record.
                    TCPEntryVerified = false;
                    if (!NetworkLogging.TCPNetworkClient)// server side network logging
                    {
                        NBaC.SendFromServerToClients("<BOR><NTWK><FROM>" + Dns.GetHostName() + "</FROM><TRANSACTION>ADD</TRANSACTION><XMLDATA>" +
                            NetworkLogging.CreateStringRecord(newQso) + "</XMLDATA><EOR>");
                    }
                    else //client side network logging
                    {
                        NBaC.SendFromClientToServer("<BOR><NTWK><FROM>" + Dns.GetHostName() + "</FROM><TRANSACTION>ADD</TRANSACTION><XMLDATA>" +
                            NetworkLogging.CreateStringRecord(newQso) + "</XMLDATA><EOR>");
                    }
                }//Network Logging

                // The save is started in the background only for local logging, and only when the
                // worker is idle. The new record is passed as the worker argument.
                MainWorker.CheckStatusOfSavingThread(backgroundWorker1, lblDialogue);
                if (!NetworkLogging.TCPNetworkLogging && !backgroundWorker1.IsBusy)
                {
                    backgroundWorker1.RunWorkerAsync(newQso);
                }
            } //prelog check



            fileTimer.Enabled = true;
            accessingDatabase = false;

            // The first logged contact starts operating-time tracking and changes the button text
            // to match.
            if (!TrackOperatingTime)
            {
                TrackOperatingTime = true;
                btnOpTime.Text = "Stop tracking op time";
            }
            sw.Stop();

            // The trial is checked again so that the contact just added is counted.
            TrialCheck();
        }

        //The 30-contact trial: before and after a contact, once the log is loaded at start, and on a TCP client once it has caught up
        private void TrialCheck()
        {
            // Runs only when the registration status differs from the fixed value and more than 30
            // records are held, so the 31st record triggers it. The splash form is shown modally
            // with the file timer off. The condition is then checked again, so registering from
            // the splash lets the program continue; otherwise the end menu handler is called with
            // null arguments.
            if (Variables.userPasswordStatus != "11.3" && QSOList.QSOlist.Count > 30)
            {
                fileTimer.Enabled = false;
                frmSplash dat = new frmSplash();
                dat.ShowDialog();

                if (Variables.userPasswordStatus != "11.3" && QSOList.QSOlist.Count > 30)
                {
                    Object att = null;
                    EventArgs e = null;
                    endToolStripMenuItem_Click(att, e);
                }
                fileTimer.Enabled = true;
            }

        }

        /// <summary>
        /// Clears 20 entry boxes. Others, such as Section, the Other fields, Date and the time
        /// boxes, keep their text between contacts. This differs from
        /// FormFunctions.ClearAllEntryTextBoxes, which is used at load.
        /// </summary>
        public void ClearLocalAllEntryTextBoxes()
        {
            txtEntryCall.Text = "";
            txtEntryMode.Text = "";
            txtEntryBand.Text = "";
            txtEntryFrequency.Text = "";
            txtEntryContinent.Text = "";
            txtEntryCountryWorked.Text = "";
            txtEntryCQZone.Text = "";
            txtEntryIARUzone.Text = "";
            txtEntryITUz.Text = "";
            txtEntryPrefix.Text = "";
            txtEntryState.Text = "";
            txtEntryRSTR.Text = "";
            txtEntryRSTS.Text = "";
            txtEntrySpcNum.Text = "";
            txtEntryNameR.Text = "";
            txtEntryPoints.Text = "";
            txtEntryClass.Text = "";
            txtEntryAge.Text = "";
            txtEntryComments.Text = "";
            txtEntryCheck.Text = "";
            
        }

        /// <summary>
        /// OpenTelnet and CloseTelnet pass straight through to MainWorker.telnetWorker.
        /// </summary>
        private void OpenTelnet()
        {
            MainWorker.telnetWorker.OpenTelnet();
        }
        private void CloseTelnet()
        {
            MainWorker.telnetWorker.CloseTelnet();
        }

        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            CloseForm1Routine();
        }

        /// <summary>
        /// Shutdown order: the timer and op-time tracking stop first. Column settings are then
        /// saved only if they changed, with each flag cleared before its save, and the window
        /// geometry is stored. After that the rig, network, telnet, CW and keyer links close, then
        /// the database. The backup timer is stopped before settings are saved and the closing
        /// backup and history file are written.
        /// </summary>
        private void CloseForm1Routine()
        {
            fileTimer.Enabled = false; //First because it could be trigger before we save header info
            TrackOperatingTime = false;  //Next because it will stop regular log updates
            lblDialogue.Text = "73 de Pat, FENVIDEX!";
            Application.DoEvents();

            if (NeedToSaveColumnOrder)
            {
                NeedToSaveColumnOrder = false;
                SaveColumnOrder();
            }

            if (NeedToSaveColumnWidth)
            {
                NeedToSaveColumnWidth = false;
                SaveColumnWidth();
            }
            N3FJPTCP.Close();
            FormResize.SaveFormLocationAndSize(this, 
                                    MainWorker.userPathSettings + "\\" + this.Name + ".xml", 
                                    Variables.ResetFormWidthandHeight);

            // Storing zeros here makes the height and width check in Form1_Load fail on the next
            // start.
            if (this.WindowState == FormWindowState.Minimized || Variables.ResetFormWidthandHeight)
            {//if we are minimized we want to restore to a normal size window.  0,0 is a special case used 
             //in LoadForm1() for maximizing the window
                Variables.FormLocationX = 0;
                Variables.FormLocationY = 0;
                Variables.FormWidth = 0;
                Variables.FormHeight = 0;
            }
            else
            {
                Variables.FormLocationX = this.Left;
                Variables.FormLocationY = this.Top;
                Variables.FormWidth = this.Width;
                Variables.FormHeight = this.Height;
            }
            RFI.ClosePort();             

            NBaC.StopService();
            MainWorker.telnetWorker.CloseTelnet();

            // CW still being sent is stopped, and messages are pumped so the stop can be processed
            // before the keyer is closed.
            if (CW.processingCWBuffer)
            {
                CW.StopSendingNow();
                Application.DoEvents();
            }

            if (Winkey.WinkeyOpen)
            {
                Winkey.CloseWinkey();
            }

            AccessDatabaseManager.CloseMDBConnection();
            RFI.ClosePort();

            Backup.StopBackupTimer();
            MainWorker.SaveSettings();
            
            Backup.BackupOnClose();
            HistoryFile.CreateHistoryFile();

            N3FJPAPIClient.CloseClient();
            Application.DoEvents();
            
        }//CloseForm1Routine

        /// <summary>
        /// When the call box is empty, the dialogue line is cleared and its back colour reset to
        /// RGB(0, 192, 192). The key is then upper-cased and passed to the shared handler.
        /// </summary>
        private void txtEntryCall_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (0 == txtEntryCall.Text.Length)
            {
                lblDialogue.Text = "";
                lblDialogue.BackColor = Color.FromArgb(0, 192, 192);
            }

            StringFunctions.CapitalForce(e);
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        /// <summary>
        /// Backspace (8) returns before upper-casing and the shared handler, so it keeps its normal
        /// editing behaviour.
        /// </summary>
        private void txtEntryClass_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (8 == e.KeyChar)
            {
                return; // back space is allowed and to function properly should not be altered
            }
            StringFunctions.CapitalForce(e);
            ThisFormTxtEntryKeypressGeneric(sender, e);

            // KeyPress runs before the character is inserted, so a length of 1 means one class
            // character already exists. When the SPC box is empty and the key is above '9', for
            // example 'E' after "1", the key is moved into the SPC box, the caret goes to the end
            // there, and the class box never receives it.
            if ((1 == txtEntryClass.Text.Length) &&
                (0 == txtEntrySpcNum.TextLength) &&
                (e.KeyChar > '9'))
            {
                txtEntrySpcNum.Text = e.KeyChar.ToString().ToUpper();
                txtEntrySpcNum.SelectionLength = 0;
                txtEntrySpcNum.SelectionStart = txtEntrySpcNum.TextLength;
                e.KeyChar = '\0'; // This is NULL, not  the number 0 which looks the same.
                e.Handled = true;
                txtEntrySpcNum.Focus();
            }
            // With an empty class box, I, C or S move focus to the SPC box without marking the key
            // handled. Any other character above '@', which covers the letters A to Z after
            // upper-casing, is swallowed, so the class cannot begin with one. After an Enter has
            // logged the contact, KeyChar is already '\0' and neither branch applies.
            if (0 == txtEntryClass.Text.Length)
            {
                if (('I' == e.KeyChar) || ('C' == e.KeyChar) || ('S' == e.KeyChar)) // we are IL or ILL or IN or VA or ID or CA or SCV or AZ etc.
                {
                    txtEntrySpcNum.Focus(); // section must be worked next
                }
                else if (e.KeyChar > '@') // all other letters will run the second box, so we need to redirect
                {
                    e.KeyChar = '\0'; // This is NULL, not  the number 0 which looks the same.
                    e.Handled = true;
                }
            }
        }

        private void txtEntrySection_KeyPress(object sender, KeyPressEventArgs e)
        {
            StringFunctions.CapitalForce(e);
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        /// <summary>
        /// Shared by the entry boxes, and sender is cast to TextBox, so it expects a TextBox
        /// sender. The key is rewritten to '\0' and marked handled so the box does not insert it.
        /// </summary>
        private void ThisFormTxtEntryKeypressGeneric(object sender, KeyPressEventArgs e)
        {
            if (' ' == e.KeyChar)
            {
                TextBox TB = (TextBox)sender;
                // Space moves to the next field, except inside a comments box that already has
                // text, where spaces are kept. A leading space in the comments box still tabs.
                if (("txtEntryComments" != TB.Name) || (0 == TB.TextLength))
                {
                    e.KeyChar = '\0';
                    e.Handled = true; // we do it all here for SPACE
                    FormFunctions.TabToNextField(sender, e);
                }
            }
            // Enter logs the contact from whichever entry box has focus.
            if ('\r' == e.KeyChar) // carriage return 
            {
                e.KeyChar = '\0'; // This is NULL, not  the number 0 which looks the same.
                e.Handled = true; // we do it all here for the enter key
                LogTheContact();
            }
            // The small dialogue label is hidden on any key press, but only while no CW is being
            // keyed or buffered.
            if ((false == CW.keyboardSending) && (false == CW.processingCWBuffer)) // if we're not sending CW
            {
                lblSmallDialogue.Visible = false; // we need to check here because all the fields have this event control
            }
        }
    }
}//namespace
