/*
 * Handles the main logging entry. As a call is typed, it fills the country fields and
 * super-check-partial matches, and it counts dupes on the current band. It keeps the band and mode
 * menus and labels in step with Variables.currentBand and Variables.currentMode, takes DX spots
 * into the entry, and follows the rig's polled frequency and mode. It also exchanges log records,
 * status and chat with networked stations. Rig and network callbacks reach the controls only
 * through BeginInvoke. fileTimer_Tick sends status changes and, when not logging over TCP, reloads
 * the log once the shared file differs from what is in memory.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;

namespace ZalleDor
{
    public partial class Form1 : Form
    {
        private const int WM_NCLBUTTONDBLCLK = 0xA3;  //double click on the title bar

        private string[] LookupSectionAbbreviation = new string[69];
        private string[] LookupSectionName = new string[69];
        private RigInterface RFI = new RigInterface();
        /// <summary>
        /// Also the lock taken while an ADD message is keyed and stored, so ADD messages handled
        /// inside it don't interleave the key increment and AddRecord.
        /// </summary>
        private NetworkBandAndChat NBaC = new NetworkBandAndChat();
        private frmNetworkDisplay formNetworkDisplay = new frmNetworkDisplay();

        private bool LoadingForm1 = true;
        private bool NeedToSaveColumnOrder = false;
        private bool NeedToSaveColumnWidth = false;
        private bool Listview1RightClickDetect = false;
        private bool PostContestMode = false;
        private bool RookieStatus = false;
        private int RookieYearQualified = 0;
        private int SoftwareRegisterIterationCounter = 0;
        /// <summary>
        /// Set back to true by ListNetworkRecord when a record from this station's own client name
        /// comes back.
        /// </summary>
        private bool TCPEntryVerified = true;
        private int TCPSecondsElapsedForVerification = 0;
        private bool TrackOperatingTime = false;
        private bool accessingDatabase = false;
        private string LastEnteredCall = "";

        public Form1()
        {
            InitializeComponent();
        }

        private void tmrOnStartAfterLoad_Tick(object sender, EventArgs e)
        {
            // Turned off first, so the startup steps run once after the form has loaded.
            tmrOnStartAfterLoad.Enabled = false;
            UpdateTitleBar();
            ShowSCP();
            TrialCheck();
            // Runs the TCP check handler now, with null sender and args, rather than waiting for
            // its timer's first tick.
            tmrTCPCheckRequest_Tick(null, null);
            txtEntryCall.Focus();
        }

        private void endToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        //AssignColors has set the lists' and fields' fonts
        private void UpdateCustomizedColorsAndFonts()
        {
            this.Font = Variables.FormFont;
        }

        //Log a contact
        /// <summary>
        /// How many times the call is already logged on the current band, said in lblPossibleDuplicates (and lblDialogue when a dupe is refused).
        /// </summary>
        private int DupeCheckForm1TabFromCall()
        {
            // Matches the upper-cased entry against the stored calls on the current band only, and
            // mode is not compared. For example, W1AW logged twice on 20 and once on 40 counts 2
            // while the band is 20.
            int count = 0;
            foreach (VariablesQSORecord qso in QSOList.QSOlist)
            {
                if (qso.fldCall == txtEntryCall.Text.ToUpper() && qso.fldBand == Variables.currentBand)
                {
                    count++;
                }
            }
            lblPossibleDuplicates.Text = count > 0 ? txtEntryCall.Text + " already worked " + count + " time(s) on " + Variables.currentBand + " meters." : "";
            // The refusal text is set only when duplicates are not allowed; the count is returned
            // either way, so the caller decides.
            if (count > 0 && !MainWorker.AllowDuplicates)
            {
                lblDialogue.Text = txtEntryCall.Text + " is a dupe: already worked on " + Variables.currentBand + " meters.  To log it anyway, check Settings > Allow Duplicates.";
            }
            return count;
        }

        private void allowDuplicatesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MainWorker.AllowDuplicates = !MainWorker.AllowDuplicates;
            allowDuplicatesToolStripMenuItem.Checked = MainWorker.AllowDuplicates;
        }

        //Entry fields
        private void txtEntryCall_TextChanged(object sender, EventArgs e)
        {
            // Lookup may give null for an unknown call, and five empty strings then clear the
            // fields. The indexes run prefix, country, continent, CQ zone, ITU zone.
            string[] country = CountryList.Lookup(txtEntryCall.Text) ?? new string[] { "", "", "", "", "" };
            txtEntryPrefix.Text = country[0];
            txtEntryCountryWorked.Text = country[1];
            txtEntryContinent.Text = country[2];
            txtEntryCQZone.Text = country[3];
            txtEntryITUz.Text = country[4];
            if (SuperCheckPartial.SCPEnabled && !SuperCheckPartial.showResultsOnSeperateForm)
            {
                // Replaces the duplicates label. Matches returns nothing below two characters, so
                // a one-letter entry empties it.
                lblPossibleDuplicates.Text = string.Join("  ", SuperCheckPartial.Matches(txtEntryCall.Text));
            }
        }

        private void EscReset()
        {
            FormFunctions.ClearAllEntryTextBoxes(this);
            lblDialogue.Text = "";
            lblPossibleDuplicates.Text = "";
            MainWorker.ListCallsInMainList(this, listView1);
            txtEntryCall.Focus();
        }

        private void mnuBandCheckOnStartup()
        {
            foreach (ToolStripMenuItem item in mnuBand.DropDownItems)
            {
                item.Checked = item.Text == Variables.currentBand;
            }
            // lblBand still holds the band shown until now, so this must run before it is set
            // below. The list is rebuilt only on a real band change.
            if (checkBox1.Checked && lblBand.Text != Variables.currentBand)
            {
                MainWorker.ListCallsInMainList(this, listView1);
            }
            lblBand.Text = Variables.currentBand;
        }

        private void mnuModeCheckOnStartup()
        {
            foreach (ToolStripMenuItem item in mnuMode.DropDownItems)
            {
                item.Checked = item.Text == Variables.currentMode;
            }
            lblMode.Text = Variables.currentMode;
        }

        private void mnuBand_Click(object sender, EventArgs e)
        {
            Variables.currentBand = ((ToolStripMenuItem)sender).Text;
            // An empty entry band field stays empty; only a filled one follows the menu.
            if (txtEntryBand.TextLength > 0)
            {
                txtEntryBand.Text = Variables.currentBand;
            }
            mnuBandCheckOnStartup();
        }

        private void mnuMode_Click(object sender, EventArgs e)
        {
            string mode = ((ToolStripMenuItem)sender).Text;
            // Refused when the mode's group (CW, PH, DIG) differs from the contest's. For example,
            // SSB in a CW contest gives PH against CW, and currentMode stays unchanged. Any mode
            // PH_CWorDig doesn't name counts as DIG.
            if (RigInterface.PH_CWorDig(mode) != RigInterface.PH_CWorDig(Variables.ModeForThisContest))
            {
                lblDialogue.Text = mode + " is not a mode of this " + Variables.ModeForThisContest + " contest.";
                return;
            }
            Variables.currentMode = mode;
            if (txtEntryMode.TextLength > 0)
            {
                txtEntryMode.Text = mode;
            }
            mnuModeCheckOnStartup();
        }

        //DX spotting
        private void DisplaySpotOnMouseHover(string section)
        {
            string[] spot = TelnetWorker.NeededSpot(section);
            if (spot != null)
            {
                // Appends to the label rather than replacing it, after whatever the call's text
                // put there.
                lblPossibleDuplicates.Text += "   Spot: " + spot[1] + " on " + spot[2];
            }
        }

        private void TuneToLastSpotAfterLblSectionClick(string section)
        {
            string[] spot = TelnetWorker.NeededSpot(section);
            if (spot != null)
            {
                TakeSpot(spot);
                // Set after TakeSpot, so the section is what the field holds once the spot has
                // been taken.
                txtEntrySpcNum.Text = section;
            }
        }

        //Selects the spot in lvDXSpot and takes it as a click on it does: the entry filled and the rig tuned
        public void TakeSpot(string[] spot)
        {
            // The spot's position in TelnetWorker.Spots is used as its row in lvDXSpot, so the
            // list view must hold the spots in that same order.
            int i = TelnetWorker.Spots.IndexOf(spot);
            // Only this row stays selected, so the click handler called below sees just this spot.
            lvDXSpot.SelectedItems.Clear();
            lvDXSpot.Items[i].Selected = true;
            lvDXSpot.EnsureVisible(i);
            lvDXSpot_Click(lvDXSpot, EventArgs.Empty);
        }

        private void CompletedBandMapClicking()
        {
            mnuBandCheckOnStartup();
            mnuModeCheckOnStartup();
        }

        private void ShowSeparateDXForm()
        {
            Form w = new Form { Text = "DX Spots", Width = 1600, Height = 900 };
            DXFiltering.SpotList(w, spot => true, false);
            w.Show(this);
        }

        //Rig and keyer
        private void SubscribeRigInterface(RigInterface rfi)
        {
            // RigPolled is raised from the polling thread, so the controls are touched through
            // BeginInvoke.
            rfi.RigPolled += (mhz, mode) => BeginInvoke(new Action(() =>
            {
                // A frequency of 0 carries the reason in mode, for example "The radio on COM1
                // stopped answering."
                if (mhz == 0)
                {
                    lblDialogue.Text = "The radio on " + RigInterface.PortName + " " + mode + ".";
                    return;
                }
                Variables.currentBand = BandSectionStateLookup.BandFromFrequency(mhz.ToString());
                Variables.currentMode = mode;
                // RigInterface formats strFrequency with five decimals, so 14.025 MHz shows as
                // 14.02500.
                txtEntryFrequency.Text = RigInterface.strFrequency;
                mnuBandCheckOnStartup();
                mnuModeCheckOnStartup();
            }));
        }

        private void SubscribeCWSendingComplete()
        {
            CW.SendingComplete += () => FormFunctions.SetControlVisibility(this, lblSmallDialogue, false);
        }

        //Networking
        private string networkStatusSent = "";
        /// <summary>
        /// The connection state at the last status sent; a change sends again, as HELLO when newly
        /// connected.
        /// </summary>
        private bool networkConnected;
        /// <summary>
        /// The last write time of the log's .edit marker file that fileTimer_Tick has acted on.
        /// </summary>
        private DateTime editMarkerSeen;

        private void SubscribeNetworkBandAndChat(NetworkBandAndChat nbac)
        {
            nbac.MessageReceived += NetworkMessageReceived;
            // Chat text is HTML-encoded before being wrapped as a CHAT message.
            formNetworkDisplay.ChatEntered = text => nbac.SendFromClientToServer(NetworkLogging.Message("CHAT", WebUtility.HtmlEncode(text)));
            // The service starts if either network band-and-chat or TCP logging is on.
            if (NetworkBandAndChat.NetworkFunctionsEnabled || NetworkLogging.TCPNetworkLogging) nbac.StartService();
        }

        /// <summary>
        /// Returns the reply for NBaC, or null for an ADD while TCP logging is off and for an
        /// unknown transaction.
        /// </summary>
        private string NetworkMessageReceived(string message)
        {
            switch (NetworkLogging.Field(message, "TRANSACTION"))
            {
                case "":  //a client's CHECK
                    TellTCPClientsAboutFileChange();
                    break;
                case "SEND":  //the log, to a client
                    // The whole tblContacts table goes out as one ADD message per record, joined
                    // by newlines.
                    return string.Join(Environment.NewLine, AccessDatabaseManager.Query(MainWorker.userPathFile, "select * from tblContacts").Select(q => NetworkLogging.Message("ADD", NetworkLogging.CreateStringRecord(q))));
                case "ADD":
                    if (!NetworkLogging.TCPNetworkLogging) return null;
                    VariablesQSORecord qso = NetworkLogging.ReadStringRecord(message);
                    lock (NBaC)
                    {
                        if (!NetworkLogging.TCPNetworkClient)  //the server keys and saves it
                        {
                            // Only the server numbers and counts the record. For example,
                            // LastLoadedPrimaryKeyNumberIncrement 41 gives the record key 42 and
                            // leaves 42.
                            qso.fldPrimaryKey = ++MainWorker.LastLoadedPrimaryKeyNumberIncrement;
                            MainWorker.CCounter++;
                            MainWorker.AddRecord(qso, 0);
                        }
                        BeginInvoke(new Action(() => ListNetworkRecord(qso)));
                    }
                    // Echoes the record back as ADD, carrying the server's key when the server
                    // assigned one.
                    return NetworkLogging.Message("ADD", NetworkLogging.CreateStringRecord(qso));
                case "CHECK":  //the server's log differs: ask for it
                    BeginInvoke(new Action(() =>
                    {
                        // Compares the server's figures with this client's own. With 120 contacts
                        // and last key 137, the client expects <COUNT>120</COUNT><LAST>137</LAST>;
                        // an empty log gives 0 as the last key. Any difference asks for the whole
                        // log.
                        if (NetworkLogging.TCPNetworkClient && NetworkLogging.Field(message, "XMLDATA") != "<COUNT>" + QSOList.QSOlist.Count + "</COUNT><LAST>" + QSOList.QSOlist.Select(q => q.fldPrimaryKey).LastOrDefault() + "</LAST>")
                        {
                            NBaC.SendFromClientToServer(NetworkLogging.Message("SEND", ""));
                            MainWorker.NeedToList = true;
                        }
                        else if (NetworkLogging.TCPNetworkClient && fileTimer.Enabled)  //caught up, and no trial window open
                        {
                            TrialCheck();
                        }
                    }));
                    // A CHECK is returned unchanged.
                    return message;
                case "HELLO":  //a station just connected: send ours again
                case "STATUS":
                case "CHAT":
                    // A HELLO clears the last status sent, so the next fileTimer tick finds a
                    // difference and sends this station's status again.
                    networkStatusSent = message.Contains(">HELLO<") ? "" : networkStatusSent;
                    BeginInvoke(new Action(() => formNetworkDisplay.ShowMessage(message)));
                    return message;
            }
            return null;
        }

        private void ListNetworkRecord(VariablesQSORecord qso)
        {
            // Finds the last record keyed at or below the new one, keeping the list in ascending
            // key order, and skips a key already present. For keys 10, 12, 15, a new 13 gives at 1
            // and is inserted at 2; the count is then 4 and 1 < 2, so NeedToList is set. A new 16
            // gives at 2, and 2 < 2 is false, so it is only appended.
            int at = QSOList.QSOlist.FindLastIndex(q => q.fldPrimaryKey <= qso.fldPrimaryKey);
            if (at < 0 || QSOList.QSOlist[at].fldPrimaryKey != qso.fldPrimaryKey)
            {
                QSOList.QSOlist.Insert(at + 1, qso);
                MainWorker.NeedToList |= at < QSOList.QSOlist.Count - 2;  //an older one: list again
                MainWorker.InsertCallInMainList(this, listView1, -1, qso);
                ColorSectionsWorkedSingle(qso.fldSPCNum);
                UpdateMultiplierListsSingle(qso);
                MainWorker.UpdateScoreTotals(qso);
                UpdateScoreLabels();
            }
            // Outside the insert check, so an echo of this station's own entry verifies it even
            // when the record was already listed.
            TCPEntryVerified |= qso.fldStation == NetworkBandAndChat.thisClientName;  //our last entry came back
        }

        //Our status when it changes; a shared log file another station changed
        private void fileTimer_Tick(object sender, EventArgs e)
        {
            // The band, mode and operator, tab-separated and HTML-encoded, are sent only when they
            // or the connection change.
            string status = WebUtility.HtmlEncode(Variables.currentBand + "\t" + Variables.currentMode + "\t" + Variables.userOperator);
            bool connected = NBaC.ClientConnectionStatus();
            if (NetworkBandAndChat.NetworkFunctionsEnabled && (status != networkStatusSent || connected != networkConnected))
            {
                NBaC.SendFromClientToServer(NetworkLogging.Message(connected && !networkConnected ? "HELLO" : "STATUS", status));
                networkStatusSent = status;
                networkConnected = connected;
            }
            // The file check is skipped while logging over TCP, while the background worker runs,
            // or while the database is being accessed.
            if (NetworkLogging.TCPNetworkLogging || backgroundWorker1.IsBusy || accessingDatabase) return;
            // For a missing marker file the time is a fixed value, so an absent file counts as
            // unchanged.
            DateTime marker = File.GetLastWriteTimeUtc(ApplicationPath.ToLocalPath(MainWorker.userPathFile) + ".edit");
            try
            {
                // Reloads when the marker moved or the file's "count maxkey" differs from memory.
                // For example, 250 contacts with max key 260 must equal CCounter + " " +
                // LastLoadedPrimaryKeyNumberIncrement.
                if (marker != editMarkerSeen || (string)AccessDatabaseManager.Execute(MainWorker.userPathFile, "select count(*) || ' ' || ifnull(max(fldPrimaryKey), 0) from tblContacts", new VariablesQSORecord()) != MainWorker.CCounter + " " + MainWorker.LastLoadedPrimaryKeyNumberIncrement)
                {
                    // Recorded before the reload, so the next tick doesn't reload for the same
                    // marker again.
                    editMarkerSeen = marker;
                    // Calls the worker's completion handler directly with "Open" as its result, on
                    // the UI thread.
                    backgroundWorker1_RunWorkerCompleted(this, new RunWorkerCompletedEventArgs("Open", null, false));
                }
            }
            catch (Exception ex)  //a shared log file out of reach: looked at again on the next tick
            {
                lblDialogue.Text = "The log file can't be read: " + ex.Message;
            }
        }
    }
}
