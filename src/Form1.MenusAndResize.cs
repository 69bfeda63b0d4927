/*
 * Event handlers for the main logging form's menus, entry fields, timers and window resizing. Menu
 * clicks mostly change shared settings in Variables or open modal or owned forms. The RST entry
 * handlers fill in per-mode defaults and can tab straight past the fields. Several handlers turn
 * fileTimer off around a modal dialog and back on once it closes. Resizing from a drag, the Resize
 * event or a title-bar double-click is passed to FormResize and then finished with ResizeCleanup.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Media;
using System.Speech.Synthesis;
using CefSharp;
using System.Runtime.InteropServices;
using System.Net.Http;
using Newtonsoft.Json.Linq;

namespace ZalleDor
{
    public partial class Form1 : Form
    {
        private void digitalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // fileTimer is switched off while the modal prompt is open and switched back on after
            // it, so it cannot tick while the user is typing.
            fileTimer.Enabled = false;
            string strAnswer = Variables.RSTDefaultDIG;
            SystemSounds.Beep.Play();
            InputBox.Display("Digital RST Default?", "Please enter the RST default you would like to use for Digital.", ref strAnswer);
            // An empty answer, including a cleared box, keeps the previous Digital default.
            if (strAnswer.Length > 0)
            {
                Variables.RSTDefaultDIG = strAnswer;
            }
            fileTimer.Enabled = true;
        }

        private void txtEntryRSTR_Enter(object sender, EventArgs e)
        {
            // Skip the field when RST is not being recorded, or when it already has a value and
            // leap-over is on. The non-short-circuit | and & evaluate both sides but give the same
            // result as || and &&. The early return means the sent field below is not filled on a
            // skip.
            if (!Variables.RecordRST | (txtEntryRSTR.Text.Length > 0 & Variables.LeapOverRSTFields))
            {
                SendKeys.Send("{tab}");
                return;
            }
            else if (txtEntryRSTR.Text.Length == 0)
            {
                // The mode class decides which default is used. If PH_CWorDig returns anything
                // other than CW, PH or DIG, the field stays empty.
                if (RigInterface.PH_CWorDig(Variables.currentMode) == "CW")
                {
                    txtEntryRSTR.Text = Variables.RSTDefaultCW;
                }
                if (RigInterface.PH_CWorDig(Variables.currentMode) == "PH")
                {
                    txtEntryRSTR.Text = Variables.RSTDefaultPH;
                }
                if (RigInterface.PH_CWorDig(Variables.currentMode) == "DIG")
                {
                    txtEntryRSTR.Text = Variables.RSTDefaultDIG;
                }
                // With leap-over on, the field is filled and then focus moves on at once, so the
                // operator never stops here.
                if (Variables.LeapOverRSTFields)
                {
                    SendKeys.Send("{tab}");
                }
            }
            // Whenever the received field is entered without being skipped, an empty sent field is
            // also filled with the same mode default. For example, in CW with both fields empty,
            // both get RSTDefaultCW.
            if (txtEntryRSTS.TextLength == 0)
            {
                if (RigInterface.PH_CWorDig(Variables.currentMode) == "CW")
                {
                    txtEntryRSTS.Text = Variables.RSTDefaultCW;
                }
                if (RigInterface.PH_CWorDig(Variables.currentMode) == "PH")
                {
                    txtEntryRSTS.Text = Variables.RSTDefaultPH;
                }
                if (RigInterface.PH_CWorDig(Variables.currentMode) == "DIG")
                {
                    txtEntryRSTS.Text = Variables.RSTDefaultDIG;
                }
            }
        }

        private void txtEntryRSTS_Enter(object sender, EventArgs e)
        {
            // Same skip rule as the received field, but nothing else is filled here, because the
            // received field's handler already fills this one.
            if (!Variables.RecordRST | (txtEntryRSTS.Text.Length > 0 & Variables.LeapOverRSTFields))
            {
                SendKeys.Send("{tab}");
            }
            else if (txtEntryRSTS.Text.Length == 0)
            {
                if (RigInterface.PH_CWorDig(Variables.currentMode) == "CW")
                {
                    txtEntryRSTS.Text = Variables.RSTDefaultCW;
                }
                if (RigInterface.PH_CWorDig(Variables.currentMode) == "PH")
                {
                    txtEntryRSTS.Text = Variables.RSTDefaultPH;
                }
                if (RigInterface.PH_CWorDig(Variables.currentMode) == "DIG")
                {
                    txtEntryRSTS.Text = Variables.RSTDefaultDIG;
                }
                if (Variables.LeapOverRSTFields)
                {
                    SendKeys.Send("{tab}");
                }
            }
        }

        /// <summary>
        /// Flips leap-over and keeps the menu check mark matching Variables.LeapOverRSTFields.
        /// </summary>
        private void leapOverRSTFieldToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Variables.LeapOverRSTFields)
            {
                leapOverRSTFieldToolStripMenuItem.Checked = false;
                Variables.LeapOverRSTFields = false;
            }
            else
            {
                leapOverRSTFieldToolStripMenuItem.Checked = true;
                Variables.LeapOverRSTFields = true;
            }
        }

        private void recordRSTToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Turning recording off also clears and disables leap-over, since skipping filled
            // fields only matters while RST is recorded. Turning it back on enables the leap-over
            // item but leaves it unchecked.
            if (Variables.RecordRST)
            {
                Variables.RecordRST = false;
                recordRSTToolStripMenuItem.Checked = false;
                leapOverRSTFieldToolStripMenuItem.Checked = false;
                Variables.LeapOverRSTFields = false;
                leapOverRSTFieldToolStripMenuItem.Enabled = false;
            }
            else
            {
                Variables.RecordRST = true;
                recordRSTToolStripMenuItem.Checked = true;
                leapOverRSTFieldToolStripMenuItem.Enabled = true;
            }
        }

        private void lstCountryWorked_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void txtEntrySpcNum_TextChanged(object sender, EventArgs e)
        {
            int testy = 0;
            // The parse result only decides whether a two-character entry could be a state or
            // province code. For example, "12" parses as a number, so the state field is cleared.
            bool isNumeric = int.TryParse(txtEntrySpcNum.Text, out testy);

            // A two-character non-numeric entry is copied into the state field only when the
            // lookup returns above zero. If the lookup fails, the state field keeps its old text.
            if (txtEntrySpcNum.TextLength == 2 && isNumeric == false)
            {//Check if it's a US or CVE State
                if (BandSectionStateLookup.CheckIfStateOrProvince(txtEntrySpcNum.Text, false) > 0)
                {
                    txtEntryState.Text = txtEntrySpcNum.Text;
                }
            }
            else
                txtEntryState.Text = "";

            // After the state field is updated, the "new" label and the bearing/distance labels
            // are refreshed from the same text.
            CheckForNewLabelDisplay();

            MiscellaneousFunctions.StateAndSectionLatLong(txtEntrySpcNum.Text, txtEntryCountryWorked.Text, lblFormBearing, lblFormMiles);
        }

        /// <summary>
        /// Decides whether lblNew is shown for the current section/number entry. The label is
        /// hidden first and shown only at the end, so any early return leaves it hidden. Entries of
        /// one character or none never show it.
        /// </summary>
        private void CheckForNewLabelDisplay()
        {
            FormFunctions.SetControlVisibility(this, lblNew, false);

            if (FormFunctions.ReadControlTextLength(this, txtEntrySpcNum) > 1)
            {
                bool NewTest = false;
                // Entries longer than three characters count as new only when the continent is NA
                // and no item in the worked-country list begins with the entry (FindString matches
                // prefixes without regard to case).
                if (FormFunctions.ReadControlTextLength(this, txtEntrySpcNum) > 3)
                {
                    NewTest = true;
                    if (txtEntryContinent.Text != "NA")
                    {
                        return;
                    }
                    if (lstCountryWorked.FindString(txtEntrySpcNum.Text) > -1)
                    {
                        return;
                    }
                }
                // For two- or three-character entries, the section label list is searched for an
                // exact match. A match already in the worked multiplier colour keeps the label
                // hidden. A two- or three-character entry that matches no section is not treated
                // as new.
                if (FormFunctions.ReadControlTextLength(this, txtEntrySpcNum) < 4)
                {
                    for (int intCount = 0; intCount < MainWorker.SectionCounter; intCount++)
                    {
                        if (txtEntrySpcNum.Text == MainWorker.lblSecCtl[intCount].Text)
                        {
                            NewTest = true;
                            if (MainWorker.lblSecCtl[intCount].ForeColor == Variables.MultiplierColorWorked)
                            {
                                return;
                            }
                            break;
                        }
                    }
                }
                if (NewTest)
                {
                    FormFunctions.SetControlVisibility(this, lblNew, true);                    
                }
            }
        }

        private void txtEntryCQZone_TextChanged(object sender, EventArgs e)
        {
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            EscReset();
        }

        /// <summary>
        /// Polls the keyer while CW repeat is on. Each tick pins the interval at 50 ms and stops
        /// the poll once repeat is off. While WKStatus is nonzero the timer just keeps ticking.
        /// When WKStatus returns to zero, polling stops and LooptimerDelay is started.
        /// </summary>
        private void tmrWinkeyStatus_Tick(object sender, EventArgs e)
        {
            try
            {
                if (tmrWinkeyStatus.Interval != 50)
                    tmrWinkeyStatus.Interval = 50;
                if (CW.RepeatOn == false)
                    tmrWinkeyStatus.Enabled = false;
                else if (Winkey.WKStatus != 0)
                {
                }
                else
                {
                    tmrWinkeyStatus.Enabled = false;
                    // RepeatDelay is in seconds and Interval is in milliseconds; for example, 2.5
                    // gives 2500. Any exception in the tick, including one from this assignment,
                    // is ignored, and by then this timer has already been disabled.
                    LooptimerDelay.Interval = Convert.ToInt32(CW.RepeatDelay * 1000.0);
                    LooptimerDelay.Enabled = true;
                }
            }
            catch
            {
            }
        }

        private void tmrTCPCheckRequest_Tick(object sender, EventArgs e)
        {
            // Only an instance that has TCP network logging on and is running as a client sends
            // the periodic check request to the server.
            if (NetworkLogging.TCPNetworkLogging == false || NetworkLogging.TCPNetworkClient == false)
                return;
            NBaC.SendFromClientToServer("<BOR><NTWK><CHECK>");
        }

        /// <summary>
        /// Server side only: it sends every client this instance's name, the current contact count
        /// and the last loaded primary key increment, so clients can tell whether the log file has
        /// changed.
        /// </summary>
        private void TellTCPClientsAboutFileChange()
        {
            if (NetworkLogging.TCPNetworkLogging && !NetworkLogging.TCPNetworkClient)
                NBaC.SendFromServerToClients("<BOR><NTWK><FROM>" + NetworkBandAndChat.thisClientName + "</FROM><TRANSACTION>CHECK</TRANSACTION><XMLDATA><COUNT>" + MainWorker.CCounter.ToString() + "</COUNT><LAST>" + MainWorker.LastLoadedPrimaryKeyNumberIncrement.ToString() + "</LAST></XMLDATA><EOR>");
        }

        private void donateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SystemSounds.Beep.Play();
            var dr = MessageBox.Show("In response to the often asked question, for which Jordan and I are extremely grateful...\r\n\r\n'I know your upgrades are free, but I also realize how much time and effort coding enhancements and new programs takes and that your pricing policy doesn't fully reflect that. Can I send you something to show my appreciation for your continued efforts?'\r\n\r\nYes, thanks so much, your continued support in any amount is very welcome and deeply appreciated!\r\n\r\nPlease click Yes to easily donate on line, or send cash, a check or money order, payable to Telvalin Inc. to:\r\n\r\nAlex Sample, FENVIDEX\r\n100 Example Rd\r\nSampletown, ST, 00000-0000\r\n\r\nThanks so much for your continued support!", "Thanks so much for your continued support!", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            // Only Yes opens the donation page; any failure to launch it is shown as a message box
            // and does not propagate.
            if (dr != DialogResult.Yes)
                return;
            try
            {
                Process.Start("http://www.fenvidex.example/donations.html");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Unable to Retrieve Web Page", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void lvDXSpot_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter in the spot list acts like a click on the selected spot. Setting Handled stops
            // the key from being processed any further by the list view.
            if (e.KeyChar != '\r')
                return;
            e.Handled = true;
            lvDXSpot_Click(sender, e);
        }

        private void webUploadContestStatusToolStripMenuItem_Click(object sender, EventArgs e)
        {
            fileTimer.Enabled = false;
            frmWebContestUploaderOther wWebContestUploaderOther = new frmWebContestUploaderOther();
            wWebContestUploaderOther.ShowDialog();
            fileTimer.Enabled = true;
        }

        /// <summary>
        /// Flips the check mark by hand and redraws the time labels, which presumably read this
        /// check state.
        /// </summary>
        private void qSOsHrRateThisPCOnlyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (qSOsHrRateThisPCOnlyToolStripMenuItem.Checked == false)
            {
                qSOsHrRateThisPCOnlyToolStripMenuItem.Checked = true;
            }
            else
            {
                qSOsHrRateThisPCOnlyToolStripMenuItem.Checked = false;
            }
            UpdateTimeLabels();
        }

        private void lblFormBearing_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // The label text starts with the nine-character prefix "Bearing: ". Anything after
                // it that parses as a number is rewritten as compass letters; for example,
                // "Bearing: 45" is parsed as 45 and replaced. Setting the text raises this event
                // again, but the letters no longer parse, so it does not loop.
                if (Variables.BearingAsCompassPoint && lblFormBearing.Text.Length > 8)
                {
                    double dTempHold = 0;
                    if (double.TryParse(lblFormBearing.Text.Substring(9, lblFormBearing.Text.Length - 9), out dTempHold))
                    {
                        FormFunctions.SetTextToControl(this, lblFormBearing, "Bearing: " + MiscellaneousFunctions.ConvertBearingToLetters(dTempHold), 0, true);
                    }
                }
            }
            catch
            {
            }
        }        

        /// <summary>
        /// Once the settings dialog closes, ShowSCP applies whatever display mode was chosen.
        /// </summary>
        private void superCheckPartialToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmSuperCPSettings superCPSettingsForm = new frmSuperCPSettings();
            superCPSettingsForm.ShowDialog();
            ShowSCP();
        }

        /// <summary>
        /// With the separate-form option, a new owned results form bound to the call field opens
        /// only if none is showing, and focus goes back to the call field. With results in the main
        /// window, the master file is reloaded. Enabled, separate and already showing does nothing.
        /// </summary>
        private void ShowSCP()
        {
            //New form checks/updates
            if (SuperCheckPartial.currentlyShowingForm == false && SuperCheckPartial.SCPEnabled == true && SuperCheckPartial.showResultsOnSeperateForm == true)
            {
                frmSCP SCPSeperateForm = new frmSCP(txtEntryCall);
                SCPSeperateForm.Owner = this;
                SCPSeperateForm.Show();
                txtEntryCall.Focus();
            }
            else if (SuperCheckPartial.SCPEnabled && !SuperCheckPartial.showResultsOnSeperateForm)  //the main window lists the matches
            {
                SuperCheckPartial.ReadMasterFile();
            }
        }

        private void widthsToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you sure that you want to reset your column widths to default?", "Are You Sure?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                // The flag is cleared before the widths file is deleted. The restart prompt
                // appears only when the file existed, so a Yes with no saved file does nothing
                // visible.
                NeedToSaveColumnWidth = false;

                if (ApplicationPath.FileExists(MainWorker.userPathSettings + "\\MainListColumnWidth.xml"))
                {
                    ApplicationPath.DeleteFile(MainWorker.userPathSettings + "\\MainListColumnWidth.xml");
                    MessageBox.Show("Please close and restart this program to complete the default reset.", "Please Close and Restart", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        private void orderToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you sure that you want to reset your column order to default?", "Are You Sure?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                // Unlike the widths reset, no save flag is changed here; only the saved order file
                // is removed.
                if (ApplicationPath.FileExists(MainWorker.userPathSettings + "\\MainListColumnOrder.xml"))
                {
                    ApplicationPath.DeleteFile(MainWorker.userPathSettings + "\\MainListColumnOrder.xml");
                    MessageBox.Show("Please close and restart this program to complete the default reset.", "Please Close and Restart", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        private void Form1_ResizeBegin(object sender, EventArgs e)
        {
            FormResize.UserManualResizeBegin(this);
        }

        private void Form1_ResizeEnd(object sender, EventArgs e)
        {
            // Large and standard layouts call the same routine and differ only in the third flag.
            if (Variables.userFormSize == 1)
            {//Large
                FormResize.UserManualResizeEnd(this, true, true, true, true);
            }
            else
            {//Standard
                FormResize.UserManualResizeEnd(this, true, true, false, true);
            }

            //Special cases to double recenter the controls

            ResizeCleanup();

            // Cleared after every manual resize end.
            this.NeedToSaveColumnWidth = false;
        }

        private void btnSpotLast_Click(object sender, EventArgs e)
        {
            MainWorker.SpotLast(lblDialogue);
            txtEntryCall.Focus();
        }

        private void multiplierScoreSummaryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Rookie contacts are counted as QSOs worth exactly two points and veterans as all the
            // rest. For example, with 10 QSOs of which 3 score 2, the report shows "3 X 2 = 6"
            // rookie points and 7 veteran points. Totals, QSO points, multipliers and score are
            // read from the form's labels rather than recomputed.
            int RookieWorked = 0;
            for (int intCount = 0; intCount < QSOList.QSOlist.Count; intCount++)
            {
                if (QSOList.QSOlist[intCount].fldPoints == 2)
                {//Rookie
                    RookieWorked = RookieWorked + 1;
                }
            }


            string strInformation = "\r\nScore Summary\r\n\r\n";
            
            strInformation = "\r\n " + Variables.userCall + "'s Contest Summary Report for ARRL Rookie Roundup\r\n\r\n";
            strInformation = strInformation + " Created by FENVIDEX's ARRL Rookie Roundup Contest Log\r\n Version " + Constants.ProgramVersion + "  " + "www.fenvidex.example" + "\r\n\r\n";
            
            strInformation = strInformation + " Total Contacts = " + lblQSO1.Text + "\r\n\r\n";
            strInformation = strInformation + " Total Contacts with Rookies (2 points each) = " + RookieWorked + " X 2 = " + (RookieWorked * 2) + " Rookie contact points\r\n\r\n";
            strInformation = strInformation + " Total Contacts with Veterans (1 point each) = " + (QSOList.QSOlist.Count - RookieWorked) + " Veteran contact points\r\n\r\n";
            strInformation = strInformation + " Total QSO Points = " + lblQSO2.Text + "\r\n\r\n";
            strInformation = strInformation + " Total States and Provinces Worked = " + OtherMultiplierLists.OtherMultipliersSections160.Count + "\r\n\r\n";

            int ProperCountryCounter = 0;
            // Country multipliers are capped at one: any entry in the worked-country list counts
            // as 1, and an empty list counts as 0.
            if (lstCountryWorked.Items.Count > 0)
            {
                ProperCountryCounter = 1;
            }
            strInformation = strInformation + " Country Multipliers (Max 1) = " + ProperCountryCounter + "\r\n\r\n";




            strInformation = strInformation + " Total Multipliers = " + lblQSO3.Text + "\r\n\r\n";
            strInformation = strInformation + " Total Score = " + lblQSOPoints.Text + "\r\n\r\n";

            frmViewText multiplySummary = new frmViewText(strInformation, "Score Summary", false);
            multiplySummary.ShowDialog();
        }

        private void lblMode_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Turns a typed year into a four-digit int. One digit is padded to two, so "7" becomes
        /// "07". Two digits get the current year's century digits, and 100 is taken off if that
        /// would be later than the current year, so the result is never in the future. Any other
        /// length is parsed as is, giving 0 when unparsable. A null input throws on Trim and
        /// returns -8888 from the catch.
        /// </summary>
        private int ConvertStringYearToInt(string s)
        {
            try
            {
                int Conversion = -9999;
                s = s.Trim();

                if (s.Length == 1)
                    s = "0" + s;


                if (s.Length == 2)
                {
                    int Conv1 = 0;
                    int.TryParse(DateTime.Now.ToString("yyyy").Substring(0, 2) + s, out Conv1);
                    int Current = 0;
                    int.TryParse(DateTime.Now.ToString("yyyy"), out Current);

                    if (Conv1 > Current)
                    {
                        Conv1 = Conv1 - 100;
                    }

                    Conversion = Conv1;
                }
                else
                {
                    int.TryParse(s, out Conversion);
                }
                return Conversion;
            }
            catch
            {
                return -8888;
            }
        }

        /// <summary>
        /// A year equal to RookieYearQualified or later counts as a rookie; anything earlier does
        /// not.
        /// </summary>
        private bool DetermineIfRookie(int YearToCheck)
        {
            if (YearToCheck < RookieYearQualified)
            {
                return false;
            }
            return true;
        }

        private void preContestChecklistToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("http://www.fenvidex.example/help/contestchecklist.html");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Unable to Retrieve Web Page", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void applicationProgramInterfaceAPIToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmN3FJPTCP fenvidexTCPForm = new frmN3FJPTCP();
            fenvidexTCPForm.ShowDialog();
        }

        private void historyFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmHistoryFile historyFileForm = new frmHistoryFile();
            historyFileForm.ShowDialog();
        }

        private void transferViaAPIToolStripMenuItem_Click(object sender, EventArgs e)
        {
            N3FJPAPIClient.AddDirect("TRUE");
        }

        private void dXSpotsSummaryGraphToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmDXSpottingGraph2 frmGraph2 = new frmDXSpottingGraph2();
            frmGraph2.Show();
        }

        /// <summary>
        /// Clicking the dialogue label logs the contact, but only when a call has been entered.
        /// </summary>
        private void lblDialogue_Click(object sender, EventArgs e)
        {
            if (txtEntryCall.TextLength > 0)
            {
                LogTheContact();
            }
        }

        private void lblFormBearing_Click(object sender, EventArgs e)
        {
            MainWorker.LabelBearingLongPath(lblFormBearing);
        }

        private void lblEntryCall_Click(object sender, EventArgs e)
        {
            try
            {
                // Copies a one-line summary of the current entry to the clipboard. Clipboard
                // failures, such as another process holding it, are ignored.
                Clipboard.SetText("Trying: " + txtEntryCall.Text + ", " + txtEntryCountryWorked.Text + ", " + txtEntryFrequency.Text + ", " + txtEntryBand.Text + " " + txtEntryMode.Text + "!");
            }
            catch
            { }
            
        }

        private void lblOperatingTime_Click(object sender, EventArgs e)
        {
            MainWorker.UpdateOpTimeClockToRobotQuestion();
            UpdateTotalOperatingTime();
            txtEntryCall.Focus();
        }

        private void n3FJPHTMLFormattedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Shares the upload handler, so the same fileTimer pause applies.
            webUploadContestStatusToolStripMenuItem_Click(sender, e);
        }

        private void otherOnlineScoreSitesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            fileTimer.Enabled = false;
            frmWebContestUploaderOther wWebContestUploaderOther = new frmWebContestUploaderOther();
            wWebContestUploaderOther.ShowDialog();
            fileTimer.Enabled = true;
        }

        private void spotOnEntryDisableWhenRunningAFrequencyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MainWorker.ToggleSpotStationsOnEntry(this, lblDialogue, spotOnEntryDisableWhenRunningAFrequencyToolStripMenuItem);
        }

        private void jumpToNextSpotOnEntryDisableWhenRunningAFrequencyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MainWorker.ToggleJumpToNextDXSpotOnEntry(this, lblDialogue, jumpToNextSpotOnEntryDisableWhenRunningAFrequencyToolStripMenuItem);
        }

        private void bandMapToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The band map gets the entry text boxes so it can fill them in directly. Setting
            // Owner keeps it above the main form and ties its minimizing and closing to the main
            // form.
            frmBandMap formBandMap = new frmBandMap(txtEntryCall, txtEntryFrequency, txtEntryDate, txtEntryTimeOn, txtEntryBand, txtEntryMode, txtEntryNameR, txtEntryComments, txtEntryState, txtEntryCountyR);
            formBandMap.Owner = this;
            formBandMap.Show();
            txtEntryCall.Focus();
        }

        private void largeDXSpotsFormToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowSeparateDXForm();
        }

        private void txtEntryNameR_Enter(object sender, EventArgs e)
        {
            MainWorker.SecondFieldEntry(this, txtEntryCall, lblDialogue, lblPossibleDuplicates, lblSmallDialogue);
        }

        private void shortcutListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MainWorker.DisplayShortcutListForm(this);
        }

        /// <summary>
        /// Skipped while LoadingForm1 is set, so setup does not run resize handling. Otherwise the
        /// maximize handling and then ResizeCleanup run.
        /// </summary>
        private void Form1_Resize(object sender, EventArgs e)
        {
            if (!LoadingForm1)
            {
                if (Variables.userFormSize == 1)
                {//Large
                    FormResize.FormMaximizeButtonEvent(this, Control.MouseButtons, true, true, true);
                }
                else
                {//Standard
                    FormResize.FormMaximizeButtonEvent(this, Control.MouseButtons, true, false, false);
                }

                ResizeCleanup();
            }
        }

        protected override void WndProc(ref Message m)
        {
            // A double-click in the non-client area, such as the title bar, is handled by
            // FormResize instead of the default maximize/restore. Returning without calling
            // base.WndProc keeps Windows from also resizing the form. Every other message goes
            // through unchanged.
            if (m.Msg == WM_NCLBUTTONDBLCLK)
            {
                if (Variables.userFormSize == 1)
                {//Large
                    FormResize.FormDoubleClickEvent(this, true); //first bool is Large screen
                }
                else
                {//Standard
                    FormResize.FormDoubleClickEvent(this, false); //first bool is Large screen
                }
                ResizeCleanup();

                m.Result = IntPtr.Zero;
                return;
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Returns true when the form already matches the primary screen's working area. Otherwise
        /// the user can snap it to that area. A resize that is declined, or not confirmed
        /// afterwards, returns false, and only a confirmed one saves settings.
        /// </summary>
        private bool CheckFormWidthAndHeight()
        {
            if (this.Width != Screen.PrimaryScreen.WorkingArea.Width || this.Height != Screen.PrimaryScreen.WorkingArea.Height)
            {
                if (MessageBox.Show(
                    "The height and width of the form must match the height and width of your primary screen's working area." +
                    "\r\n\r\nForm Height = " + this.Height.ToString() +
                    "\r\nScreen Height = " + Screen.PrimaryScreen.WorkingArea.Height.ToString() +
                    "\r\n\r\nForm Width = " + this.Width.ToString() +
                    "\r\nScreen Width = " + Screen.PrimaryScreen.WorkingArea.Width.ToString() +
                    "\r\n\r\nDo you wish to set AC Log to your screen dimensions now?", "Correct Dimensions", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    object sender = new object();
                    EventArgs e = new EventArgs();

                    this.Left = Screen.PrimaryScreen.WorkingArea.Left;
                    this.Top = Screen.PrimaryScreen.WorkingArea.Top;
                    // Setting the size in code does not raise ResizeBegin or ResizeEnd, so both
                    // handlers are called by hand around the change to run the same layout steps
                    // as a drag.
                    Form1_ResizeBegin(sender, e);
                    this.Width = Screen.PrimaryScreen.WorkingArea.Width;
                    this.Height = Screen.PrimaryScreen.WorkingArea.Height;
                    Form1_ResizeEnd(sender, e);

                    // Lets the form repaint at its new size before the user is asked whether it
                    // looks right.
                    Application.DoEvents();

                    if (MessageBox.Show("Form size updated.  Do you wish to proceed?\r\n\r\nIf the form is accurately filling your monitor, please click Yes to continue.  Otherwise, your customizations may not display properly after you close and restart AC Log.", "Proceed?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        MainWorker.SaveSettings();
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Runs after every resize path. It puts the menu strip back at the top and re-centres the
        /// recent-contact controls vertically on their labels; btnFind uses an offset of 2 and a
        /// different last flag. In the large layout, the menu font is also scaled down to fit.
        /// </summary>
        private void ResizeCleanup()
        {
            menuStrip1.Top = 0;
            //Center the stuff in the middle
            FormResize.PositionControlOnControlVerticalOffset(radioButtonLast20, lblRecentContacts, 0, true);
            FormResize.PositionControlOnControlVerticalOffset(radioButtonAl, lblRecentContacts, 0, true);
            FormResize.PositionControlOnControlVerticalOffset(checkBox1, lblRecentContacts, 0, true);
            FormResize.PositionControlOnControlVerticalOffset(btnFind, lblRecentContacts, 2, false);
            FormResize.PositionControlOnControlVerticalOffset(chkAnyPortionOfCall, label4, 0, true);


            if (Variables.userFormSize == 1)
            {//Large
                FormResize.ScaleDownFontToContrlSize(menuStrip1);
            }
        }

        private void resetColorsToLightThemeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Colours are reset only after confirmation. The form's colours are then reapplied and
            // the worked sections recoloured, so the new theme shows at once.
            if (DarkMode.VerifyResetMessage(lblDialogue))
            {
                DarkMode.ResetLightThemeColors();

                this.AssignColors(false);
                this.ColorSectionsWorkedOnLoad();
            }
        }

        private void resetColorsToDarkThemeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (DarkMode.VerifyResetMessage(lblDialogue))
            {
                DarkMode.ResetDarkThemeColors();

                this.AssignColors(false);
                this.ColorSectionsWorkedOnLoad();
            }
        }

        private void grayLineMapToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The constructor is given the main form. This handler keeps no reference to the
            // object it creates, and the same applies to the next two handlers.
            new SolarTerminatorForm(this);
        }

        private void askJulietChatbotToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new Juliet(this);
        }
        private void thirdPartyAcknowledgementsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new ThirdPartyAcknowledgementsForm(this);
        }

        /// <summary>
        /// Standard dispose pattern: the designer's components container is disposed only on an
        /// explicit Dispose, and the base form always runs its own cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
