/*
 * Maintains the main logging form's contact log and entry area. It rebuilds the log database in
 * date and time order, finishes contact saves started on a background worker, and saves and
 * restores the main list's column order and widths in XML settings files. It also colours entry
 * boxes and plays voice prompts as they gain focus, and moves certain keystrokes on to the next
 * field. Database work and modal dialogs pause fileTimer and turn it back on afterwards. After the
 * log file is reopened, the code always runs the same refresh steps in order: multiplier lists,
 * worked sections, score labels, then the main list view.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.OleDb;
using System.IO;
using System.Diagnostics;
using System.Media;
using System.Security.Principal;
using System.Speech.Synthesis;
using System.Speech.Recognition;
using System.Web;

using CefSharp;
using CefSharp.WinForms;
using System.Net.Http;
using FlexLib;

namespace ZalleDor
{
    public partial class Form1 : Form
    {
        #region Sort log
        /// <summary>
        /// Rewrites the whole log in date and time order. It takes a backup, reads every record
        /// sorted into the temporary list, creates a new empty database at the same path and adds
        /// the records back one by one, so primary keys are handed out again in sorted order. It
        /// then reloads the file and tells other clients about the change.
        /// </summary>
        private void sortLogOnDateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A TCP network client cannot reach the database file, so only the server may sort.
            if (NetworkLogging.TCPNetworkLogging && NetworkLogging.TCPNetworkClient)
            {
                MessageBox.Show("This is a TCP Network client.  When using the TCP Network logging method, only the server " + NetworkBandAndChat.ServerName + " can perform this function.\r\n\r\nPlease either switch to the File Share Network method (Settings > Network) or have the server perform this function.", "Direct Database File Access is Required", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            fileTimer.Enabled = false;

            SystemSounds.Asterisk.Play();
            var dr1 = MessageBox.Show("Use this function to sort your log by date and time.\r\n\r\nNote that after you execute this function, if you previously deleted QSO records, some of your QSOs may be assigned new, lower record numbers.\r\n\r\nBefore continuing, please close any other clients connected to:\r\n\r\n" + MainWorker.userPathFile + ".\r\n\r\nOnce executed, this function can not be undone.  If you are uncertain, please first create a backup by clicking File > Export ADIF.\r\n\r\nPlease click OK to continue or Cancel to exit.", "Sort Log on Date", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

            // DialogResult.OK converts to the string "OK", so this test is true only when OK was
            // clicked.
            if (dr1.ToString() == "OK")
            {
                try
                {
                    this.Cursor = Cursors.WaitCursor;
                    // Takes the backup before anything destructive happens, because the old file
                    // is replaced further down.
                    Backup.PrimaryBackup();

                    string qsortstr = "select * from tblcontacts order by fldDateStr, fldTimeOnStr";
                    MainWorker.RetrieveTempRecordsQuery(MainWorker.userPathFile, qsortstr);

                    // The rebuild goes ahead only if the sorted query returned as many records as
                    // the in-memory log holds. If the counts differ, the file is left as it was
                    // and the user sees no message.
                    if (QSOListTemp.QSOlistTemp.Count == QSOList.QSOlist.Count)    // Sorted records were found, iterate them back into the main log
                    {
                        // Closes the connection before the file at userPathFile is recreated
                        // empty.
                        AccessDatabaseManager.CloseMDBConnection();
                        MainWorker.CreateNewAccessDatabase(MainWorker.userPathFile);  //  Create a new, empty archive for the new sorted file
                        
                        // The maximum is one above the record count, so the last increment stays
                        // in range. For example, 500 records give a maximum of 501 and a final
                        // value of 500.
                        progressBar1.Maximum = QSOListTemp.QSOlistTemp.Count + 1;
                        progressBar1.Value = 0;
                        progressBar1.Visible = true;
                        foreach (VariablesQSORecord qso in QSOListTemp.QSOlistTemp)   // Add all found records, in the sorted order, to the main log
                        {
                            // Copies the loop variable into a local because a foreach iteration
                            // variable cannot be passed by ref.
                            VariablesQSORecord a = qso;
                            ADIF.FinalCheckBeforeAdding(ref a);

                            MainWorker.AddRecord(a, 1);
                            progressBar1.Value++;
                        }

                        // Closes the connection to the rebuilt file, then empties the in-memory
                        // list and the list view so the reload below starts from nothing.
                        AccessDatabaseManager.CloseMDBConnection();
                        QSOList.QSOlist.Clear();
                        listView1.Items.Clear();
                        progressBar1.Visible = false;

                        // Reopens the sorted file, then runs the standard refresh sequence that
                        // also follows a background save.
                        MainWorker.OpenLogFile(MainWorker.userPathFile);
                        UpdateMultiplierListsOnLoad();
                        ColorSectionsWorkedOnLoad();
                        UpdateScoreLabels();

                        MainWorker.ListCallsInMainList(this, listView1, -1);

                        MainWorker.WriteEditDeleteFile(MainWorker.userPathFile, false);  //  Tells all other clients (if any) that the file has been updated

                        // TCP clients get their own notice, on top of the shared edit/delete
                        // marker file written above.
                        TellTCPClientsAboutFileChange();
                    }
                }

                catch (Exception error)
                {
                    // Any failure during backup, reading or rebuilding ends here. The user sees
                    // the message and the timer, progress bar and cursor are reset.
                    MessageBox.Show(error.Message + "\r\n\r\nError sorting log file.");
                    fileTimer.Enabled = true;
                    progressBar1.Visible = false;

                    this.Cursor = Cursors.Default;
                }
            }

            fileTimer.Enabled = true;
            this.Cursor = Cursors.Default;
        }
        #endregion

        #region Test timer
        private void tmrTest_Tick(object sender, EventArgs e)
        {
        }

        #region Background worker
        /// <summary>
        /// Runs on the worker thread. It adds the contact passed as the argument and sets e.Result
        /// to a string that tells RunWorkerCompleted how much of the screen to reload. Exceptions
        /// are not thrown from here; they are stored in e.Result so the UI thread can report them.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                fileTimer.Enabled = false;

                // Marks the database as busy. RunWorkerCompleted clears this flag on every path.
                accessingDatabase = true;

                VariablesQSORecord argCall = e.Argument as VariablesQSORecord;

                MainWorker.AddRecord(argCall, 0);
                // Both counters move up by one for each contact added here.
                MainWorker.LastLoadedPrimaryKeyNumberIncrement++;
                MainWorker.CCounter++;

                e.Result = "None";  // Means the newly added record became the highest keyfield

                // Now check if this contact is not the newest record added, if so we need to update the rest of the screen info
                int LastIndex = MainWorker.DetermineLastIndexNumberEntered(MainWorker.userPathFile, argCall.fldCall, argCall.fldDateStr, argCall.fldTimeOnStr);

                // Compares the newest index for this call, date and time with the key of the
                // record just added. For example, with the new key at 120, a returned 118 gives
                // "Open" and a returned 125 gives "Update". An equal value keeps "None".
                if (LastIndex != argCall.fldPrimaryKey)
                {
                    if (LastIndex < argCall.fldPrimaryKey)
                    {
                        e.Result = "Open";  // Means the newly added record was an insert sorted by date/time
                    }
                    else
                    {
                        e.Result = "Update";  // Means the newly added record was an edit of an earlier entry
                    }
                }

                // Post-entry processing runs only after a successful add. If the add throws, it is
                // skipped.
                MainWorker.PostEnterProcessing(this, txtEntryCall, txtEntryFrequency);
            }
            catch (Exception ex)
            {
                e.Result = ex;  //reported on the window's thread
            }            
        }

        /// <summary>
        /// Runs on the UI thread. It rethrows a stored worker exception so that a single catch
        /// handles both save and refresh failures. "None" skips any reload, "Open" reopens the
        /// whole file, and any other string runs UpdateLogFile. Both reload paths then refresh
        /// multipliers, sections, scores and the list.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            try
            {
                // When the worker stored an exception, this is null and the next test rethrows it.
                string result = e.Result as string;

                if (e.Result is Exception)
                {
                    throw (Exception)e.Result;
                }

                if (result == "None")
                {
                    // With no reload needed, the timer and busy flag are restored here because the
                    // early return skips the lines at the end.
                    fileTimer.Enabled = true;
                    accessingDatabase = false;
                    return;
                }

                else if (result == "Open")
                {
                    MainWorker.OpenLogFile(MainWorker.userPathFile);
                }

                else
                {
                    MainWorker.UpdateLogFile(MainWorker.userPathFile);
                }

                UpdateMultiplierListsOnLoad();
                ColorSectionsWorkedOnLoad();
                UpdateScoreLabels();

                MainWorker.ListCallsInMainList(this, listView1, -1);

                fileTimer.Enabled = true;
                accessingDatabase = false;
            }
            catch (Exception ex)
            {
                fileTimer.Enabled = true;
                accessingDatabase = false;
                editMarkerSeen = default(DateTime);  //the next file look lists the log as the file holds it
                // The message depends on where the error came from. A stored worker exception
                // means the save itself may have failed. Anything else came from re-reading the
                // file.
                lblDialogue.Text = (e.Result is Exception ? "The last contact may not be saved in the log file: " : "The log file can't be read: ") + ex.Message;
            }
        }
        #endregion

        #endregion

        #region List view functions

        /// <summary>
        /// Resets the right-click flag on every press and sets it only when MouseButtons converts
        /// to exactly "Right". A press that combines buttons converts to a longer string and leaves
        /// the flag false.
        /// </summary>
        private void listView1_MouseDown(object sender, MouseEventArgs e)
        {
            Listview1RightClickDetect = false;

            if (e.Button.ToString() == "Right")
            {
                Listview1RightClickDetect = true;
            }
        }        
                
        #region Fill fields when from call

        /// <summary>
        /// Flips the setting and keeps the menu check mark in step with it.
        /// </summary>
        private void fillFieldsWhenTabbingFromCallToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Variables.FillFieldsWhenTabbingFromCall)
            {
                Variables.FillFieldsWhenTabbingFromCall = false;
            }
            else
            {
                Variables.FillFieldsWhenTabbingFromCall = true;
            }

            fillFieldsWhenTabbingFromCallToolStripMenuItem.Checked = Variables.FillFieldsWhenTabbingFromCall;
        }

        /// <summary>
        /// Prefills a new contact's fields. Band and mode are copied only when rig polling is off.
        /// The RST boxes get the fixed strings "599" for CW and "59" for any other mode. Date and
        /// time are taken in UTC.
        /// </summary>
        private void FillFieldsWhenTabbingFromCallField()
        {
            if (!RigInterface.PollingRig)
            {
                txtEntryBand.Text = Variables.currentBand;
                txtEntryMode.Text = Variables.currentMode;
            }

            if (Variables.currentMode == "CW")
            {
                txtEntryRSTR.Text = "599";
                txtEntryRSTS.Text = "599";
            }

            else
            {
                txtEntryRSTR.Text = "59";
                txtEntryRSTS.Text = "59";
            }

            DateTime ontime1 = DateTime.UtcNow;
            // Formats the date as year/month/day with zero-padded month and day. The on-time is
            // copied from the UTC clock label rather than read again.
            txtEntryDate.Text = ontime1.ToString("yyyy/MM/dd");
            txtEntryTimeOn.Text = lblTimeUTC.Text;

        }

        #endregion

        #region Save/load column order

        /// <summary>
        /// Reorders that happen while the form loads, such as those applied by LoadColumnOrder, do
        /// not mark the order as needing to be saved.
        /// </summary>
        private void listView1_ColumnReordered(object sender, ColumnReorderedEventArgs e)
        {
            if (!LoadingForm1)
            {
                NeedToSaveColumnOrder = true;
            }
        }

        /// <summary>
        /// Writes each column's DisplayIndex under its header text, so the stored order is keyed by
        /// header text and not by column position.
        /// </summary>
        private void SaveColumnOrder()
        {
            UserPreferencesGeneric userPref = new UserPreferencesGeneric();

            for (int i = 0; i < listView1.Columns.Count; i++)
            {
                userPref.UpdateUserPreferences(listView1.Columns[i].Text, listView1.Columns[i].DisplayIndex.ToString());
            }
            userPref.SaveSettingsFile(MainWorker.userPathSettings + "\\MainListColumnOrder.xml");
        }

        /// <summary>
        /// If the file is missing, the designer order stays. A column whose header text has no
        /// stored entry, or whose entry is not an integer, keeps its current DisplayIndex.
        /// </summary>
        private void LoadColumnOrder()
        {
            if (ApplicationPath.FileExists(MainWorker.userPathSettings + "\\MainListColumnOrder.xml"))
            {
                UserPreferencesGeneric userPref = new UserPreferencesGeneric();
                userPref.LoadSettingsFile(MainWorker.userPathSettings + "\\MainListColumnOrder.xml");

                for (int i = 0; i < listView1.Columns.Count; i++)
                {
                    string indexInList = userPref.GetUserPerferences(listView1.Columns[i].Text, "");
                    if (indexInList.Length > 0)
                    {
                        int index = 0;
                        if (int.TryParse(indexInList, out index))
                        {
                            listView1.Columns[i].DisplayIndex = index;
                        }
                    }
                }
            }
        }
        #endregion

        #region Save/ load column width

        /// <summary>
        /// As with reordering, width changes made while the form loads are not marked as needing a
        /// save.
        /// </summary>
        private void listView1_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            if (!LoadingForm1)
            {
                NeedToSaveColumnWidth = true;
            }
        }

        /// <summary>
        /// Does nothing while the form is minimized, because widths read then do not reflect the
        /// normal layout. Each width is divided by the form's share of the screen width and scaled
        /// to a 1920-pixel screen before it is rounded and stored.
        /// </summary>
        private void SaveColumnWidth()
        {
            if (this.WindowState != FormWindowState.Minimized)
            {
                UserPreferencesGeneric userPref = new UserPreferencesGeneric();

                // For example, on a 1920-wide working area with a 960-wide form, MonitorDivider is
                // 1 and formdivider is 0.5, so a 100-pixel column is stored as 200.
                double MonitorDivider = (float)1920 / (float)Screen.PrimaryScreen.WorkingArea.Width;
                double formdivider = (float)this.Width / (float)Screen.PrimaryScreen.WorkingArea.Width;

                for (int i = 0; i < listView1.Columns.Count; i++)
                {
                    userPref.UpdateUserPreferences(listView1.Columns[i].Text, Math.Round(((listView1.Columns[i].Width / formdivider) * MonitorDivider), 0).ToString());
                }

                userPref.SaveSettingsFile(MainWorker.userPathSettings + "\\MainListColumnWidth.xml");
            }
        }

        /// <summary>
        /// Applies each stored number directly as the column width in pixels. Missing, empty or
        /// non-integer entries leave that column's width as it is.
        /// </summary>
        private void LoadColumnWidth()
        {
            if (ApplicationPath.FileExists(MainWorker.userPathSettings + "\\MainListColumnWidth.xml"))
            {
                UserPreferencesGeneric userPref = new UserPreferencesGeneric();
                userPref.LoadSettingsFile(MainWorker.userPathSettings + "\\MainListColumnWidth.xml");

                for (int i = 0; i < listView1.Columns.Count; i++) 
                {
                    string widthInList = userPref.GetUserPerferences(listView1.Columns[i].Text, "");
                    if (widthInList.Length > 0)
                    {
                        int width = 0;
                        if (int.TryParse(widthInList, out width))
                        {
                            listView1.Columns[i].Width = width;
                        }
                    }
                }
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// Shared Enter handler for the entry boxes. It switches the box to the active back colour
        /// and may play a voice prompt. Mode 1 plays Call.wav only for txtEntryCall. Mode 2 plays
        /// the file named after the box, taken from its name after the first eight characters. If a
        /// sound file is missing, no sound plays.
        /// </summary>
        private void TextEntryGenericEnterEvent(object sender, EventArgs e)
        {
            TextBox tb = (TextBox)sender;

            if (tb.BackColor != Variables.ActiveTextBoxBackColor)
            {
                tb.BackColor = Variables.ActiveTextBoxBackColor;
            }

            if (Variables.VoiceNavigationEnabled > 0)
            {
                SoundPlayer player = new SoundPlayer();

                if (Variables.VoiceNavigationEnabled == 1 && tb.Name == "txtEntryCall")
                {
                    if (ApplicationPath.FileExists(MainWorker.userPathShared + "\\Call.wav"))
                    {
                        player.SoundLocation = ApplicationPath.ToLocalPath(MainWorker.userPathShared + "\\Call.wav");
                        player.Play();
                    }
                }

                // Drops the first eight characters of the control name. For example, txtEntryGrid
                // gives Grid, so mode 2 looks for Grid.wav. A box whose name is shorter than eight
                // characters would make Substring throw.
                string cleanName = tb.Name.Substring(8);

                if (Variables.VoiceNavigationEnabled == 2)
                {
                    if (ApplicationPath.FileExists(MainWorker.userPathShared + "\\" + cleanName + ".wav"))
                    {
                        player.SoundLocation = ApplicationPath.ToLocalPath(MainWorker.userPathShared + "\\" + cleanName + ".wav");
                        player.Play();
                    }
                }
            }
        }

        /// <summary>
        /// Shared Leave handler that puts back the normal back colour set in Variables.
        /// </summary>
        private void TextEntryGenericLeaveEvent(object sender, EventArgs e)
        {
            TextBox tb = (TextBox)sender;
            if (tb.BackColor != Variables.TextBoxBackColor)
                tb.BackColor = Variables.TextBoxBackColor;
        }

        #region Text box KeyPress Event Functions        
        /// <summary>
        /// After the shared key handling, a character above '9' typed while the SPC number box is
        /// empty is moved there in upper case. It is removed from this box and focus jumps. For
        /// example, typing "o" in the age box puts "O" in txtEntrySpcNum.
        /// </summary>
        private void txtEntryAge_KeyPress(object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);

            if (txtEntrySpcNum.TextLength == 0 && e.KeyChar > '9')
            {
                txtEntrySpcNum.Text = e.KeyChar.ToString().ToUpper();
                txtEntrySpcNum.SelectionLength = 0;
                txtEntrySpcNum.SelectionStart = txtEntrySpcNum.TextLength;

                // Clearing the character and marking the event handled stops the key from also
                // appearing in the box that raised the event.
                e.KeyChar = '\0';
                e.Handled = true;
                txtEntrySpcNum.Focus();

                return;
            }
        }

        /// <summary>
        /// This handler and the other one-line KeyPress handlers below only apply the shared
        /// per-key handling for their box.
        /// </summary>
        private void txtEntryARCI_KeyPress(object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryBand_KeyPress(object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        /// <summary>
        /// Moves a character above '9' to the SPC number box only if the shared handler has not
        /// already consumed it. Unlike the age box, this replaces any text already in the target
        /// box.
        /// </summary>
        private void txtEntryCheck_KeyPress(object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);

            if (e.KeyChar > '9' && e.Handled == false)
            {
                txtEntrySpcNum.Text = e.KeyChar.ToString().ToUpper();
                txtEntrySpcNum.SelectionLength = 0;
                txtEntrySpcNum.SelectionStart = txtEntrySpcNum.TextLength;

                e.KeyChar = '\0';
                e.Handled = true;
                txtEntrySpcNum.Focus();

                return;
            }
        }

        /// <summary>
        /// Upper-cases the key only while the comments box is still empty, so just the first
        /// character is forced.
        /// </summary>
        private void txtEntryComments_KeyPress(object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);

            if (txtEntryComments.Text.Length == 0)
            {
                StringFunctions.CapitalForce(e);
            }
        }

        private void txtEntryContinent_KeyPress(object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryCountyR_KeyPress(object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryCQZone_KeyPress(object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryFists_KeyPress(object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryFrequency_KeyPress(object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryGrid_KeyPress(object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryIARUzone_KeyPress(object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryIOTA_KeyPress(object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryITUz_KeyPress(object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryLightHouse_KeyPress(object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryMode_KeyPress(object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        /// <summary>
        /// Upper-cases a key typed at the start of the name. A digit, meaning a character between
        /// '/' and ':' exclusive, typed while the check box is empty, is moved there and focus
        /// follows. For example, "7" typed in the name box becomes the check box's text.
        /// </summary>
        private void txtEntryNameR_KeyPress(object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);

            if (((TextBox)sender).SelectionStart == 0)
            {
                StringFunctions.CapitalForce(e);
            }

            if (txtEntryCheck.TextLength == 0 && e.KeyChar > '/' && e.KeyChar < ':')
            {
                txtEntryCheck.Text = e.KeyChar.ToString().ToUpper();
                txtEntryCheck.SelectionLength = 0;
                txtEntryCheck.SelectionStart = txtEntryCheck.TextLength;

                e.KeyChar = '\0';
                e.Handled = true;
                txtEntryCheck.Focus();

                return;
            }
        }

        private void txtEntryOther1_KeyPress(object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryOther2_KeyPress(object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryOther3_KeyPress(object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryOther4_KeyPress(object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryOther5_KeyPress(object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryOther6_KeyPress(object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryOther7_KeyPress(object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryOther8_KeyPress(object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryPoints_KeyPress(object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryPower_KeyPress(object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryPrecedence_KeyPress(object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryPrefix_KeyPress(object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryPropMode_KeyPress(object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryQSLConfByR_KeyPress(object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryQSLConfByS_KeyPress(object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryQSLR_KeyPress(object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryQSLS_KeyPress(object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryQTHGroup_KeyPress(object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        /// <summary>
        /// A character above '9' typed while the class box is empty starts the class entry instead
        /// of going into the received RST.
        /// </summary>
        private void txtEntryRSTR_KeyPress(object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);

            if (txtEntryClass.TextLength == 0 && e.KeyChar > '9')
            {
                txtEntryClass.Text = e.KeyChar.ToString().ToUpper();
                txtEntryClass.SelectionLength = 0;
                txtEntryClass.SelectionStart = txtEntryClass.TextLength;

                e.KeyChar = '\0';
                e.Handled = true;
                txtEntryClass.Focus();

                return;
            }
        }

        private void txtEntryRSTS_KeyPress(object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntrySatName_KeyPress(object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntrySerialNoR_KeyPress(object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntrySPC_KeyPress(object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        /// <summary>
        /// The first three caret positions are forced to upper case and no lookup runs. From the
        /// fourth position on, the key drives an in-place lookup against the unique country names
        /// and their counters.
        /// </summary>
        private void txtEntrySpcNum_KeyPress(object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);

            if (((TextBox)sender).SelectionStart < 3)
            {
                StringFunctions.CapitalForce(e);
                return;
            }

            // Begin possible DX country/Province lookup from stored values
            StringFunctions.InStringKeyPressLookup(e, txtEntrySpcNum, CountryList.countryNameUnique, CountryList.countryCounterUnique);
        }        

        private void txtEntry1010_TextChanged(object sender, EventArgs e)
        {

        }

        private void txtEntry1010_KeyPress(object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryState_TextChanged(object sender, EventArgs e)
        {

        }

        private void txtEntryState_KeyPress(object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryTimeOff_KeyPress(object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryCategory_KeyPress(object sender, KeyPressEventArgs e)
        {
            ThisFormTxtEntryKeypressGeneric(sender, e);
        }
        #endregion

        #region Voice navigation
        /// <summary>
        /// Opens the dialog modally with the file timer paused, so nothing is reloaded behind it
        /// until it closes.
        /// </summary>
        private void voiceNavigationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            fileTimer.Enabled = false;

            frmVoiceNavigation voiceNavigationForm = new frmVoiceNavigation();
            voiceNavigationForm.ShowDialog();

            fileTimer.Enabled = true;
        }
        #endregion

        private void statisticsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            fileTimer.Enabled = false;

            frmStatistics statisticsForm = new frmStatistics();
            statisticsForm.ShowDialog();

            fileTimer.Enabled = true;
        }

        /// <summary>
        /// Opens this window modelessly and leaves the file timer running.
        /// </summary>
        private void frequencyPrivilegesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmFrequencyPrivileges frmFreqPrivs = new frmFrequencyPrivileges();
            frmFreqPrivs.Show();
        }

        /// <summary>
        /// Mirrors the country into the SPC number box, except for the six listed countries, where
        /// the box is cleared. Matching ignores case. The "new" label shows only when the text is
        /// non-empty, not one of those six, and not already an exact string item in
        /// lstCountryWorked.
        /// </summary>
        private void txtEntryCountryWorked_TextChanged(object sender, EventArgs e)
        {
            if (txtEntryCountryWorked.Text.ToUpper() != "USA" && txtEntryCountryWorked.Text.ToUpper() != "CANADA" && txtEntryCountryWorked.Text.ToUpper() != "ALASKA" && txtEntryCountryWorked.Text.ToUpper() != "HAWAII" && txtEntryCountryWorked.Text.ToUpper() != "MEXICO" && txtEntryCountryWorked.Text.ToUpper() != "REVILLAGIGEDO")
            {
                txtEntrySpcNum.Text = txtEntryCountryWorked.Text;
            }

            else
            {
                txtEntrySpcNum.Text = "";
            }

            if (txtEntryCountryWorked.TextLength == 0 || txtEntryCountryWorked.Text.ToUpper() == "USA" || txtEntryCountryWorked.Text.ToUpper() == "CANADA" || txtEntryCountryWorked.Text.ToUpper() == "ALASKA" || txtEntryCountryWorked.Text.ToUpper() == "HAWAII" || txtEntryCountryWorked.Text.ToUpper() == "MEXICO" || txtEntryCountryWorked.Text.ToUpper() == "REVILLAGIGEDO" || lstCountryWorked.Items.Contains(txtEntryCountryWorked.Text))
            {
                lblNew.Visible = false;
            }

            else
            {
                lblNew.Visible = true;
            }

        }

        private void countryListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmCountryList frmC = new frmCountryList();
            frmC.Show();
        }

        private void graphToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            frmGraph frmG = new frmGraph();
            frmG.Show();
        }

        private void mapToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            frmStateProvMapCQ160 frmM = new frmStateProvMapCQ160();
            frmM.Show();
        }

        /// <summary>
        /// Each click adds one attempt. If the status is not the registered value, the splash
        /// dialog opens at once. If it is already registered, the user must confirm with Yes, and
        /// No is the default. After more than two attempts that end without the registered value,
        /// for example on the third failed try, the form is closed and the application exits.
        /// Reaching the registered value resets the counter.
        /// </summary>
        private void registerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            fileTimer.Enabled = false;
            SoftwareRegisterIterationCounter++;

            if (Variables.userPasswordStatus != "11.3")
            {
                frmSplash splash = new frmSplash();
                splash.ShowDialog();
                UpdateTitleBar();
            }

            else if (MessageBox.Show("This software is already registered.  If you would like to update the software for a new callsign, please click Yes.  Otherwise, click No.\r\n\r\n" +
                     "Proceeding will temporarily place this program in an unregistered status until you enter your new callsign and a new, valid password for the callsign you wish to register!\r\n\r\n" +
                     "Please be sure you have already received a NEW password for the callsign you wish to register from us before continuing.  Otherwise, you will revert to the 30 contact limit.\r\n\r\n" +
                     "Only click Yes if you are sure you wish to proceed!", "Software Already Registered!",
                     MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                frmSplash splash = new frmSplash();
                splash.ShowDialog();
                UpdateTitleBar();
            }

            if (SoftwareRegisterIterationCounter > 2 && Variables.userPasswordStatus != "11.3")
            {
                MessageBox.Show("There were too many invalid attempts.  Please restart this program to try again.", "Please Resart to Try Again", MessageBoxButtons.OK, MessageBoxIcon.Information);
                CloseForm1Routine();
                this.Dispose();
                Application.Exit();
            }

            if (Variables.userPasswordStatus == "11.3")
            {
                SoftwareRegisterIterationCounter = 0;
            }

            fileTimer.Enabled = true;
        }

        private void menuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        /// <summary>
        /// Class validation runs only when the box has text, so leaving an empty class box never
        /// triggers it.
        /// </summary>
        private void txtEntryClass_Leave(object sender, EventArgs e)
        {
            if (txtEntryClass.TextLength > 0)
            {
                CheckClass();
            }
        }

        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Toggles operating-time tracking and the button caption. Stopping adds the date and
        /// on-time of the last record in the in-memory log to the dialogue label, if there are any
        /// records. Starting clears the label. Focus goes back to the call box either way.
        /// </summary>
        private void btnOpTime_Click(object sender, EventArgs e)
        {
            if (TrackOperatingTime == true)
            {
                TrackOperatingTime = false;
                btnOpTime.Text = "Start tracking op time";

                if (QSOList.QSOlist.Count > 0)
                {
                    lblDialogue.Text += "Last QSO Logged:\r\n" + QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldDateStr + "\r\n" + QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldTimeOnStr;
                }
            }

            else
            {
                TrackOperatingTime = true;
                btnOpTime.Text = "Stop tracking op time";
                lblDialogue.Text = "";
            }

            txtEntryCall.Focus();
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MiscellaneousFunctions.DisplayHelpAbout();
        }

        private void veiwOnlineHelpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DialogResult dr = MessageBox.Show("If you are just getting started with FENVIDEX's ARRL Rookie Roundup Contest Log and you need additional help, you'll find the online help resources useful, but please don’t begin there!\r\n\r\n" +
                "First, please enter some test contacts, try some of the settings and see what happens.\r\n\r\n" +
                "After using FENVIDEX's ARRL Rookie Roundup Contest Log for just a few minutes, I hope that you will find the basic features very easy and intuitive.\r\n\r\n" +
                "The best way to learn is by experience.  Once you get the feel of the software, you'll likely find that you won't need any additional help at all!\r\n\r\n" +
                "To enter a contact, just type the data in the appropriate fields and press enter.\r\n\r\n" +
                "You can move from one field to the next by pressing space bar or tab.\r\n\r\n" +
                "To edit or delete a contact, just click on it and then click the appropriate command button that appears.\r\n\r\n" +
                "To clear all the fields at once, press Esc.\r\n\r\n" +
                "After the contest, to submit your entry, just click File > Write Cabrillo (Contest Submittal) from the menu options, complete the form that appears and e-mail the file that is created.\r\n\r\n" +
                "After experimenting, to clear your test data and start a new contest, click File > New.\r\n\r\n" +
                "If you would like to proceed to the online help page now for lots more details, please click Yes.", "Proceed To Online Help?  Much of what you need to know is right here!", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            // The help page opens only on Yes. If the URL cannot be started, the exception's
            // message is shown instead of ending the handler with an error.
            if (dr == DialogResult.Yes)
            {
                try
                {
                    Process.Start("http://www.fenvidex.example/help");
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Unable to Retrieve Web Page", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        /// <summary>
        /// Clears the multiplier lists and rebuilds them from every record in the in-memory log. A
        /// record whose country is non-empty and not one of the six listed names adds its country.
        /// Every other record, including those with a null or empty country, adds its SPC number.
        /// The list box and its "DX - n" count are then refreshed.
        /// </summary>
        private void UpdateMultiplierListsOnLoad()
        {
            OtherMultiplierLists.ClearMultiplierLists();

            for (int i = 0; i < QSOList.QSOlist.Count; i++)
            {
                if (QSOList.QSOlist[i].fldCountryWorked != null && QSOList.QSOlist[i].fldCountryWorked.Length > 0 && QSOList.QSOlist[i].fldCountryWorked.ToUpper() != "USA" && QSOList.QSOlist[i].fldCountryWorked.ToUpper() != "CANADA" && QSOList.QSOlist[i].fldCountryWorked.ToUpper() != "ALASKA" && QSOList.QSOlist[i].fldCountryWorked.ToUpper() != "HAWAII" && QSOList.QSOlist[i].fldCountryWorked.ToUpper() != "MEXICO" && QSOList.QSOlist[i].fldCountryWorked.ToUpper() != "REVILLAGIGEDO")
                {
                    OtherMultiplierLists.AddToList("160", QSOList.QSOlist[i].fldCountryWorked);
                }

                else
                {
                    OtherMultiplierLists.AddToList("160", QSOList.QSOlist[i].fldSPCNum);
                }
            }

            OtherMultiplierLists.RefreshListboxForCurrentBand(this, lstCountryWorked, "160");
            FormFunctions.SetTextToControl(this, lblDXList, "DX - " + lstCountryWorked.Items.Count.ToString(), 0, true);
        }

        /// <summary>
        /// Single-record form of the rebuild above, applying the same country test. A qualifying
        /// country goes through AddSingleToList, which also receives the list box. Otherwise only
        /// the SPC number is added. The count label is refreshed either way.
        /// </summary>
        private void UpdateMultiplierListsSingle(VariablesQSORecord qso)
        {
            if (qso.fldCountryWorked != null && qso.fldCountryWorked.Length > 0 && qso.fldCountryWorked.ToUpper() != "USA" && qso.fldCountryWorked.ToUpper() != "CANADA" && qso.fldCountryWorked.ToUpper() != "ALASKA" && qso.fldCountryWorked.ToUpper() != "HAWAII" && qso.fldCountryWorked.ToUpper() != "MEXICO" && qso.fldCountryWorked.ToUpper() != "REVILLAGIGEDO")
            {
                OtherMultiplierLists.AddSingleToList("160", qso.fldCountryWorked, this, lstCountryWorked);
            }

            else
            {
                OtherMultiplierLists.AddToList("160", qso.fldSPCNum);
            }

            FormFunctions.SetTextToControl(this, lblDXList, "DX - " + lstCountryWorked.Items.Count.ToString(), 0, true);
        }

        /// <summary>
        /// Asks for the CW default, starting from the current value. An empty answer keeps the old
        /// default. The timer is paused while the box is open.
        /// </summary>
        private void cWToolStripMenuItem_Click(object sender, EventArgs e)
        {
            fileTimer.Enabled = false;

            string input = Variables.RSTDefaultCW;

            // Bell sound to alert to the pending dialog box
            SystemSounds.Beep.Play();

            InputBox.Display("CW RST Default?", "Please enter the RST default you would like to use for CW.", ref input);

            if (input.Length > 0)
            {
                Variables.RSTDefaultCW = input;
            }

            fileTimer.Enabled = true;
        }

        /// <summary>
        /// Same flow for the phone default. An empty answer leaves RSTDefaultPH unchanged.
        /// </summary>
        private void phoneToolStripMenuItem_Click(object sender, EventArgs e)
        {
            fileTimer.Enabled = false;

            string input = Variables.RSTDefaultPH;

            // Bell sound to alert to the pending dialog box
            SystemSounds.Beep.Play();

            InputBox.Display("Phone RS Default?", "Please enter the RS default you would like to use for Phone.", ref input);

            if (input.Length > 0)
            {
                Variables.RSTDefaultPH = input;
            }

            fileTimer.Enabled = true;
        }
    }
}
