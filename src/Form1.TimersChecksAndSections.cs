/*
 * Partial of the main logging form that handles leaving the call field, the one-second and
 * one-minute timers, checks before a contact is logged, and the section labels.
 * AssignLabelsAndEventsOnLoad fills MainWorker's parallel section arrays and SectionCounter from
 * the form's lblSec labels. SetToolTips, PreLogCheck and the section mouse handlers all read those
 * arrays, so it must run first. PopulaterMasterSectionList fills the abbreviation and name tables
 * that LookupFullSectionName searches. The second timer refreshes clocks, rig frequency, operating
 * time and the TCP entry watchdog; the minute timer refreshes the QSO rate labels and the telnet
 * keep-alive. PreLogCheck must return true before a contact is accepted.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Threading;
using System.Speech.Synthesis;
using Microsoft.Win32;
using System.Media;

namespace ZalleDor
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        public void txtEntryCall_Leave(object sender, System.EventArgs e)
        {
            // If focus moved to one of these list, button or menu controls, the lookups are
            // skipped so that clicking them does not refill or overwrite the entry fields.
            // ActiveControl already names the control that is receiving focus when Leave fires.
            if (ActiveControl.Name == "listView1" || ActiveControl.Name == "btnLogContact" || ActiveControl.Name == "menuStrip1" || ActiveControl.Name == "lvDXSpot" || ActiveControl.Name == "btnFind" || ActiveControl.Name == "btnClear" || ActiveControl.Name == "btnSpotLast")
            {
                return;
            }
            if (txtEntryCall.TextLength > 0)
            {
                // Earlier log entries fill only blank fields first, so the history-file lookup
                // further down cannot replace values that came from this log.
                PreviousContactInfo(txtEntryCall.Text);
                // The partial-match setting takes priority; the plain match list is shown only
                // when partial matching is off and the menu option mirrored in
                // ListPreviousMatchesOnCallTab is on.
                if (chkAnyPortionOfCall.Checked)
                {
                    DupeCheck.ListPrevousContactsIncludingPartials(txtEntryCall.Text, listView1);
                }
                else if (Variables.ListPreviousMatchesOnCallTab)
                {
                    DupeCheck.ListPrevousContacts(txtEntryCall.Text, listView1);
                }
                if (Variables.FillFieldsWhenTabbingFromCall)
                {
                    FillFieldsWhenTabbingFromCallField();
                }
				DupeCheckForm1TabFromCall();
                // A throwaway TextBox fills every slot of LookupCall that this contest does not
                // show, so those history fields are written to a control that is never displayed.
                TextBox NoNeed = new TextBox();
                HistoryFile.LookupCall(txtEntryCall.Text, lblDialogue, NoNeed, txtEntryCheck, NoNeed, NoNeed, NoNeed, txtEntryNameR, NoNeed, NoNeed, txtEntrySpcNum, NoNeed, NoNeed, NoNeed, NoNeed, NoNeed, NoNeed, NoNeed, NoNeed, 0);
                HistoryFile.NameForDialogue(txtEntryNameR, lblDialogue, txtEntryCall.Text);
                // A Canadian section is derived from the prefix only when none was typed or filled
                // above. The three renames below map district names onto the abbreviations in the
                // master section list (NT, PE, NL), so that section validation and tooltips can
                // find them.
                if (txtEntrySpcNum.TextLength == 0 && txtEntryCall.TextLength > 0 && txtEntryCountryWorked.Text == "Canada")
                {
                    txtEntrySpcNum.Text = BandSectionStateLookup.CanadianSectionFromCall(txtEntryPrefix.Text, 1);
                    //Some districts will be assigned to the primary section
                    if (txtEntrySpcNum.Text == "NWT") txtEntrySpcNum.Text = "NT";
                    if (txtEntrySpcNum.Text == "PEI") txtEntrySpcNum.Text = "PE";
                    if (txtEntrySpcNum.Text == "NF" || txtEntrySpcNum.Text == "LB") txtEntrySpcNum.Text = "NL";
                }
                N3FJPAPIClient.CheckMasterFileForEntity(txtEntryCountryWorked.Text, lblDialogue, "COUNTRYWORKED");
                MainWorker.CallTab(txtEntryCall, lblDialogue, lblPossibleDuplicates, lblSmallDialogue);
                // This one call sign gets a beep and a custom greeting in the dialogue label, with
                // no other effect on the entry.
                if (txtEntryCall.Text == "FENVIDEX")
                {
                    SystemSounds.Beep.Play();
                    lblDialogue.BackColor = Color.LightCyan;
                    lblDialogue.Text = "FENVIDEX, Sam, wrote this software!  Please say hi!";
                }
            }
        }

        private void txtDXSpotting_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// These Enter handlers send focus straight back to the call field, so the radio buttons
        /// and the check box never keep keyboard focus while typing.
        /// </summary>
        private void radioButtonLast20_Enter(object sender, EventArgs e)
        {
            txtEntryCall.Focus();
        }

        private void radioButtonAl_Enter(object sender, EventArgs e)
        {
            txtEntryCall.Focus();
        }

        private void chkAnyPortionOfCall_Enter(object sender, EventArgs e)
        {
            txtEntryCall.Focus();
        }
    //********    Timer Events    *******************************
	#region old1second

	private void tmrSecond_Tick(object sender, EventArgs e)
	{
		// Every exception is swallowed, so one failed step skips the rest of that tick but the
		// timer keeps firing each second.
		try
		{
			UpdateClocks();
			DisplayFrequencyIfPolling();

			// The main list is redrawn only when a TCP refresh is pending, the call field is
			// empty, no listing is already running and the delete button is hidden. This avoids
			// redrawing while the operator is typing or editing.
			if (NetworkLogging.TCPNetworkLogging == true && MainWorker.NeedToList == true && txtEntryCall.TextLength == 0 && MainWorker.ListingNow == false && btnDelete.Visible == false)
			{
				// fileTimer is paused around the redraw so that it cannot start a second listing
				// of the same list partway through.
				fileTimer.Enabled = false;
				MainWorker.ListCallsInMainList(this, listView1, -1);
				fileTimer.Enabled = true;
			}

			if (TrackOperatingTime == true)
			{
				// One tick adds one second, so ContestSecondsElapsed is a count of timer ticks
				// while tracking is on, not a measured clock difference.
				MainWorker.ContestSecondsElapsed++;
				UpdateTotalOperatingTime();
			}
			//Check to see if we need to clear the keyer interface
			if (CW.KeyingOption == 3 && Variables.currentMode == "CW")
			{
				// When the keyer status reads 0, the small dialogue label is hidden unless
				// keyboard sending is still active, and its text is reset to the F12 hint either
				// way.
				if (lblSmallDialogue.Visible == true)
				{
					if (Winkey.WKStatus == 0)
					{
						if (CW.keyboardSending == false)
						{
							FormFunctions.SetControlVisibility(this, lblSmallDialogue, false);
						}
						FormFunctions.SetTextToControl(this, lblSmallDialogue, "Press F12 to exit keyboard CW.", 0, true);
					}
				}
			}
			// Runs last so the watchdog count advances only after the other per-second work in
			// this tick has completed without an exception.
			CheckTCPEntryVerification();
		}
		catch
		{

		}


	}
	/// <summary>
	/// Updates the 3 clocks on Form1
	/// </summary>
	private void UpdateClocks()
	{
		MainWorker.UpdateClocks(lblTimeRegular, lblAMPM, lblTimeUTC, label5);
	}
    /// <summary>
	/// Update the total operating time
	/// </summary>
    private void UpdateTotalOperatingTime()
	{
		// The second count is turned into a TimeSpan for formatting, e.g. 3725 seconds becomes 1 h
		// 2 m 5 s.
		TimeSpan SpanOfTime = new TimeSpan(0, 0, MainWorker.ContestSecondsElapsed);
		lblOperatingTime.Text = StringFunctions.FormatElapsedTime(SpanOfTime);
	}
    /// <summary>
    /// While polling the rig, this method will show the frequency in a small label until stopped polling.
    /// </summary>
    private void DisplayFrequencyIfPolling()
	{
		// Hides a label that is still visible after polling stopped. Otherwise it would go on
		// showing the last frequency read.
		if (lblUserFrequency.Visible == true  && RigInterface.PollingRig == false)
		{
			//This fixes the condition where we have stopped polling while the label was visible.
			lblUserFrequency.Visible = false;
		}
		if (RigInterface.PollingRig == true)
		{
			if (lblUserFrequency.Visible == false)
			{
				lblUserFrequency.Visible = true;
			}
			// The label is rewritten only when the frequency text has changed, which avoids a
			// redraw every second.
			if (RigInterface.strFrequency != lblUserFrequency.Text)
			{
				FormFunctions.SetTextToControl(this, lblUserFrequency, RigInterface.strFrequency, 0, true);
			}
		}
	}
    /// <summary>
    /// Checks to see if we need to alert the user in case of TCP server failure
    /// </summary>
    private void CheckTCPEntryVerification()
	{
		//Check the verification of the last entry in multi-station mode
		if (NetworkLogging.TCPNetworkLogging == true)
		{
			// Each second while the last TCP entry is unconfirmed adds one to the counter. On the
			// fifth such second (count above 4) the counter resets and the entry is marked
			// verified so the alert fires once. The last call is put back in the call field, and
			// the operator is warned in the label and in a modal box.
			if (TCPEntryVerified == false)
			{
				TCPSecondsElapsedForVerification++;
				if (TCPSecondsElapsedForVerification > 4)
				{
					TCPSecondsElapsedForVerification = 0;
					TCPEntryVerified = true;
					System.Media.SystemSounds.Beep.Play();
					txtEntryCall.Text = LastEnteredCall;
					FormFunctions.SetTextToControl(this, lblDialogue, "The server is taking an unexpectedly long time to process your last entry.  If the contact does not appear in your Recent Contacts list above, please check the server and then try entering the contact again.", 0, true);
					MessageBox.Show("The server is taking an unexpectedly long time to process your last entry.  If the contact does not appear in your Recent Contacts list above, please check the server and then try entering the contact again." + "\r\n" + "\r\n" + "If you continue to have trouble with the server, try using a PC with a faster processor for your server and make sure that there aren\'t any programs such as virus protection software blocking the TCP ports or adding unnecessary encryption overhead.  Also, for faster performance, make sure that your server is hosting your log file on its local hard drive, not over the network." + "\r\n" + "\r\n" + "If that doesn\'t correct the problem, switch to the File Share networking option by clicking Settings > Network from the menu options and following the directions on the form that appears.", "Server Failed to Respond.", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
		}
	}
	#endregion
    //*********    Startup Methods    *************************
    /// <summary>
    /// Used for filling in the exchange labels with our exchange in logging in
    /// </summary>
    private void PopulateExchangeLabels()
	{
		// Copies the operator's own call and exchange values from Variables into the labels that
		// show what this station sends.
		lblUrCall.Text = Variables.userCall;
		lblExchange2.Text = Variables.userName;
		lblExchange3.Text = Variables.userCheck;
		lblUrSec.Text = Variables.userState;
		lblUrClass.Text = Variables.userOther1;
	}
    /// <summary>
    /// Used to turn events on at load here, instead of in the designer, where bugs can creep in if changed by accident!
    /// </summary>
    private void AssignLabelsAndEventsOnLoad()
	{
		//Assigns the click events
		int counter = 0;
		// Walks only the form's direct child controls, so section labels inside containers are not
		// picked up. Array order follows the Controls collection order.
		IEnumerator iterator = this.Controls.GetEnumerator();
		while (iterator.MoveNext() == true)
		{
			if (iterator.Current is Label)
			{
				Label lbl = (Label)iterator.Current;
				if (lbl.Name.StartsWith("lblSec"))
				{										
					// The same counter indexes lblSecAbbr and lblSecCtl, so abbreviation and label
					// at index i always belong together. Abbreviations are upper-cased here, so
					// later comparisons against them are case-sensitive on upper case.
					MainWorker.lblSecAbbr[counter] = lbl.Text.ToUpper(); //Assign our Section Abbreviations
					MainWorker.lblSecCtl[counter] = lbl; //Assign our section reference labels
					// Handlers are attached on every call, so running this method twice would fire
					// each section handler twice per event.
					lbl.MouseMove += new MouseEventHandler(SectionMouseHover);
					lbl.MouseClick += new MouseEventHandler(SectionMouseClick);
					counter += 1;
				}
            
			}
			// Every txtEntry text box gets the shared Enter and Leave handlers in addition to any
			// handler wired for it elsewhere.
			if (iterator.Current is TextBox)
			{
				TextBox TB = (TextBox)iterator.Current;
				if (TB.Name.StartsWith("txtEntry"))
				{
					TB.Enter += new EventHandler(TextEntryGenericEnterEvent);
					TB.Leave += new EventHandler(TextEntryGenericLeaveEvent);
				}
			}
		}
		//Assigns our counter of all sections in our lblSec?? controls
		MainWorker.SectionCounter = counter;
	}

    private void AssignColors(bool adjustfonts = true)
    {
        // The adjustfonts flag is passed straight through, so callers can recolor without changing
        // fonts.
        DarkMode.ColorContestConfigurable(this, listView1, lvDXSpot, adjustfonts);
    }

    /// <summary>
    /// ****** Copies the Last Contact to the Clipboard ********
    /// </summary>
    private void lblRecentContacts_Click(object sender, EventArgs e)
	{
        MainWorker.CopyLastContactToClipboard();
	}
    #region sectionlabeling
    //***** Wash out the Sections labels as we work ********
    /// <summary>
    /// Colors a single section label as worked.
    /// </summary>
    /// <param name="section"></param>
    private void ColorSectionsWorkedSingle(string section)
    {
	   OtherMultiplierLists.ColorSectionsSingle(this, section);
    }
    /// <summary>
    /// Colors the section labels on load
    /// </summary>
    private void ColorSectionsWorkedOnLoad()
	{
		OtherMultiplierLists.ColorSectionsOnLoad(this);
	}

    #endregion

    /// <summary>
    /// Four digits without a colon get one inserted after the second digit, e.g. "1234" becomes
    /// "12:34". Any other length is left as typed before validation.
    /// </summary>
    private void txtEntryTimeOn_Leave(object sender, EventArgs e)
	{
		//This will add a missing ':'
		if (txtEntryTimeOn.TextLength == 4 && txtEntryTimeOn.Text.IndexOf(":") == -1)
		{
			txtEntryTimeOn.Text = txtEntryTimeOn.Text.Substring(0, 2) + ":" + txtEntryTimeOn.Text.Substring(2, 2);
		}
		//We should check for valid date and time here and warn the user if either are invalid.
		if (txtEntryTimeOn.TextLength > 0 && StringFunctions.CheckValidDateTime(txtEntryTimeOn.Text) == false)
		{
			txtEntryTimeOn.Focus();
			MessageBox.Show(txtEntryTimeOn.Text + " is an invalid time format.", "Invalid Time Format.", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
	}
    /// <summary>
    /// Used To Update the Score Calculation by the timer
    /// </summary>
    private void UpdateScoreLabels()
	{
		//Re-Calculate our score
		FormFunctions.SetTextToControl(this, lblQSO1, QSOList.QSOlist.Count.ToString("N0"), 0, true);
        // Multipliers are the count of worked sections plus one if any DXCC entity is listed.
        // Score is multipliers times contact points, e.g. 40 sections plus an entity gives 41
        // times 120 points, or 4,920.
        double OtherMultipliers = OtherMultiplierLists.OtherMultipliersSections160.Count;
		if (lstCountryWorked.Items.Count > 0)
		{
			OtherMultipliers += 1; //The DXCC entity worked for this contest.
		}
        FormFunctions.SetTextToControl(this, lblQSO2, MainWorker.TotalContactPoints.ToString("N0"), 0, true);
        FormFunctions.SetTextToControl(this, lblQSO3, OtherMultipliers.ToString("N0"), 0, true);
        FormFunctions.SetTextToControl(this, lblQSOPoints, (OtherMultipliers * MainWorker.TotalContactPoints).ToString("N0"), 0, true);
        // Rate labels are refreshed before the uploader fields are set below, so Q20 and Q60 carry
        // this tick's values.
        UpdateTimeLabels();
        // The total score is read back from the label's N0-formatted text rather than kept from
        // the product above.
        MainWorker.TotalScore = Convert.ToDouble(lblQSOPoints.Text);
        FormFunctions.SetTextToControl(this, lblSerialNext, MainWorker.DetermineSerialNumberSent(true), 0, true);
        WebContestStatusUploader.ValueScore1 = lblQSO1.Text;
        WebContestStatusUploader.ValueScore2 = lblQSO2.Text;
        WebContestStatusUploader.ValueScore3 = lblQSO3.Text;
        WebContestStatusUploader.ValueScore4 = lblQSOPoints.Text;
        WebContestStatusUploader.Q20 = lblQSO20.Text;
        WebContestStatusUploader.Q60 = lblQSO60.Text;
    }
    /// <summary>
    /// Displays QSO's in the last 20 minutes and last hour right under the QSO Score
    /// </summary>
    private void UpdateTimeLabels()
	{
		int counter = 0;
		int counterless20 = 0;
		// Start value is only a placeholder; TryParse overwrites it for each QSO and entries whose
		// date and time do not parse are skipped.
		DateTime QSOTime = Convert.ToDateTime("1900/01/01");
		string thePCName = System.Net.Dns.GetHostName();
		//Do for each QSO in our log
		for (int Qitem = QSOList.QSOlist.Count - 1; Qitem > -1; Qitem--)
		{
			if (DateTime.TryParse(QSOList.QSOlist[Qitem].fldDateStr + " " + QSOList.QSOlist[Qitem].fldTimeOnStr, out QSOTime) == true)
			{
				// With the this-PC-only menu option checked, only QSOs whose computer name matches
				// this machine's host name count toward the rates.
				if (qSOsHrRateThisPCOnlyToolStripMenuItem.Checked == false || (qSOsHrRateThisPCOnlyToolStripMenuItem.Checked == true && QSOList.QSOlist[Qitem].fldComputerName == thePCName))
				{
					TimeSpan DeltaTimeSpan = GetAndSetSystemTime.GetCurrentSystemDateAndTimeFormatted() - QSOTime;
                    //First convert any overflows to minutes.
                    //Next convert only the remainder Minutes as they may be in the form 24:18, but its 18 minutes not 24!
                    int DeltaMinutes = (DeltaTimeSpan.Minutes + (DeltaTimeSpan.Hours * 60)) + ((DeltaTimeSpan.Days * 24) * 60);
                    // Any QSO under 21 minutes old counts toward the 20-minute rate, and also
                    // toward the hour count below, since both tests apply to it.
                    if (DeltaMinutes < 21)
					{
						counterless20 += 1;
					}
					if (DeltaMinutes >= 61)
					{
						break;
					}
					else
					{
						counter += 1;
					}
				}
			}
		}
		// The 20-minute count is multiplied by 3 to give an hourly rate, e.g. 7 QSOs in the last
		// 20 minutes shows 21. The 60-minute label shows the plain count.
		FormFunctions.SetTextToControl(this, lblQSO20, (counterless20 * 3).ToString(), 0, true);
		FormFunctions.SetTextToControl(this, lblQSO60, counter.ToString(), 0, true);
		WebContestStatusUploader.Q20 = lblQSO20.Text;
		WebContestStatusUploader.Q60 = lblQSO60.Text;
	}
    private void tmrMinute_Tick(object sender, EventArgs e)
	{
		// Exceptions are swallowed so the minute timer keeps running.
		try
		{
			UpdateTimeLabels();
			//Send a character to prevent telnet from disconnecting
			if (MainWorker.telnetWorker.TelnetEnabled() == true && MainWorker.telnetWorker.TelnetDXDataSource() == 0 && MainWorker.telnetWorker.TelnetKeepAliveEnabled() == true)
			{
				MainWorker.telnetWorker.IncrementKeepAliveCounter();
			}
			// Gives the web status uploader its once-a-minute tick.
			WebContestStatusUploader.MinuteTick();
		}
		catch
		{

		}

	}
	
    #region newentercontact
    /// <summary>
    /// Runs each required check in order and stops at the first failure. Each failure sets its own
    /// message, sound and focus and returns false. Only when all checks pass does it return true,
    /// leaving the points field set and the call upper-cased.
    /// </summary>
    private bool PreLogCheck()
	{
		//Check for all required areas filled
		//Call
		txtEntryCall.Text = txtEntryCall.Text.ToUpper();
		if (MainWorker.PreLogCheck(txtEntryCall, lblDialogue, lblPossibleDuplicates) == false)
		{
			return false;
		}
		if (txtEntryCall.TextLength == 0)
		{
			System.Media.SystemSounds.Beep.Play();
			lblDialogue.Text = "Please type a call sign before pressing enter." + "\r\n" + "\r\n" + "You can use the space bar or tab key to tab between fields.";
			txtEntryCall.Focus();
			return false;
		}
        //Name
        if (txtEntryNameR.TextLength == 0)
        {
            lblDialogue.Text = "Please type a name before pressing enter." + "\r\n" + "\r\n" + "You can use the space bar or tab key to tab between fields.";
            System.Media.SystemSounds.Beep.Play();
            return false;
        }
        //Check For a valid Year Licensed according to the current valid rookie year or higher which was when we began this contest
        if (txtEntryCheck.TextLength != 2)
		{
			lblDialogue.Text = "Please type the two digit value of the year first licensed before pressing enter.";
			txtEntryCheck.Focus();
			System.Media.SystemSounds.Beep.Play();
			return false;
		}
		// Two characters that are not both digits, such as "7A", fail TryParse and get the same
		// prompt as a wrong length.
		int chk = -9999;
		if (int.TryParse(txtEntryCheck.Text, out chk) == false)
		{
			lblDialogue.Text = "Please type the two digit value of the year first licensed before pressing enter.";
			txtEntryCheck.Focus();
			System.Media.SystemSounds.Beep.Play();
			return false;
		}
		// The same rookie result decides both whether the contact is allowed and how many points
		// it is worth below.
		bool isRookie = DetermineIfRookie(ConvertStringYearToInt(txtEntryCheck.Text));
		// When RookieStatus is false, only contacts whose licence year qualifies as rookie are
		// allowed; otherwise any year passes this check.
		if (RookieStatus == false)
		{
			if (isRookie == false)
			{
				lblDialogue.Text = "You\'re not a rookie.  Please work stations licensed " + RookieYearQualified.ToString() + " and later.";
				txtEntryCheck.Focus();
				System.Media.SystemSounds.Beep.Play();
				return false;
			}
		}
		//Check the mode
		if (MainWorker.CheckCorrectModeSingleModeContest(txtEntryMode) == false)
		{
			return false;
		}
		//Determine our points
		txtEntryPoints.Text = "1";
		if (isRookie == true)
		{
			txtEntryPoints.Text = "2";
		}
		bool SpcIsValid = false;
		//Certain Call Signs Won't have a Section--DX Stations
		if (txtEntrySpcNum.Text.Length > 3)
		{
			//If its 4 chars or more, accept it as free form
			SpcIsValid = true;
		}
		if (txtEntrySection.Text == "DX")
		{
			//DX's will not send a section
			SpcIsValid = true;
		}
		//If DX or free form, don't check for any sections
		if (SpcIsValid == false)
		{
			//For loop from 0 to counter
			for (int so = 0; so < MainWorker.SectionCounter; so++)
			{
				if (txtEntrySpcNum.Text == MainWorker.lblSecAbbr[so])
				{
					SpcIsValid = true;                    
					break;
				}
			}
			//Test for valid counter
			if (SpcIsValid == false)
			{
				System.Media.SystemSounds.Beep.Play();
				txtEntrySpcNum.Focus();
				lblDialogue.Text = (txtEntrySpcNum.Text 
				+ " is an invalid abbreviation.");
				return false;
			}
		}
		// In post-contest mode, time and date are typed by hand, so both must parse before
		// logging. The time gets the same colon fix as on leaving the field, and unlike that
		// handler an empty time fails here.
		if (PostContestMode == true)
		{
			//Check for valid time
			//This will add a missing ':'
			if (txtEntryTimeOn.TextLength == 4 && txtEntryTimeOn.Text.IndexOf(":") == -1)
			{
				txtEntryTimeOn.Text = txtEntryTimeOn.Text.Substring(0, 2) + ":" + txtEntryTimeOn.Text.Substring(2, 2);
			}
			//We should check for valid date and time here and warn the user if either are invalid.
			if (StringFunctions.CheckValidDateTime(txtEntryTimeOn.Text) == false)
			{
				txtEntryTimeOn.Focus();
				MessageBox.Show(txtEntryTimeOn.Text + " is an invalid time format.", "Invalid Time Format.", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}
			if (StringFunctions.CheckValidDateTime(txtEntryDate.Text) == false)
			{
				txtEntryDate.Focus();
				MessageBox.Show(txtEntryDate.Text + " is an invalid date format.", "Invalid Date Format", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}
			
		}
		//Check previously logged
		if (DupeCheckForm1TabFromCall() > 0 && MainWorker.AllowDuplicates == false)
		{
			return false;
		}
		//Check to see if we have lost connection to our server and warn the user
		if (NetworkLogging.TCPNetworkLogging == true && NBaC.ClientConnectionStatus() == false)
		{
			MessageBox.Show("You are networking via TCP, however, you have lost connection to the server.  Please wait until you reestablish TCP connection to the server and try again." + "\r\n" + "\r\n" + "Alternatively, switch to file share networking.  Click File > Open, navigate to the shared log file and select it." + "\r\n" + "\r\n" + "For best results, All PCs on your network should either all be using file share networking or TCP networking." + "\r\n" + "\r\n" + "Please try again.", "TCP Server Connection Lost", MessageBoxButtons.OK, MessageBoxIcon.Information);
			return false;
		}
		return true;
	}
    /// <summary>
    /// Just checks the class of this entry
    /// </summary>
    /// <returns>True if Class is either I, C or S, else False</returns>
    private bool CheckClass()
	{
		// The match is exact and case-sensitive, so "i" or "I " fails.
		string ClassChar = txtEntryClass.Text;
		if (ClassChar == "I" || ClassChar == "C" || ClassChar == "S")
		{
			return true;
		}
		else
		{
			lblDialogue.Text = "Please type a valid class such as I for Individual, C for Club or S for School." + "\r\n" + "\r\n" + "You can use the space bar or tab key to tab between fields.";
			System.Media.SystemSounds.Beep.Play();
			return false;
		}
	}
    #endregion
    //**************** Tool Tips  ****************
    /// <summary>
    /// puts up our custom tool tips.
    /// </summary>
    private void SetToolTips()
	{
		// One ToolTip per section label, each showing the full name found for that label's
		// abbreviation, or an empty string if none is found.
		ToolTip[] myToolTips = new ToolTip[MainWorker.SectionCounter];
		for (int counter = 0; counter < MainWorker.SectionCounter; counter++)
		{
			myToolTips[counter] = new ToolTip();
			myToolTips[counter].SetToolTip(MainWorker.lblSecCtl[counter], LookupFullSectionName(MainWorker.lblSecAbbr[counter]));
		}
	}
    /// <summary>
    /// This will show the contents of the mouse label in the note taking label and also show if needed by multiplier spots.
    /// </summary>
    private void SectionMouseHover(object sender, EventArgs e)
	{
		Label theLbl = (Label)sender;
		// Fires on each mouse move over a section label. It shows the full name and the contact
		// totals for that section, and looks for a spot only when the label's text color is the
		// needed-spot color.
		lblPossibleDuplicates.Text = LookupFullSectionName(theLbl.Text) + "   " + MainWorker.SectionContactTotals(theLbl.Text);
        if (theLbl.ForeColor == Variables.MultiplierColorNeededSpot)
        {
            DisplaySpotOnMouseHover(theLbl.Text);
        }
	}

    private void SectionMouseClick(object sender, EventArgs e)
	{
        Label theLbl = (Label)sender;
        // Clicking a section copies its abbreviation into the section field and then tunes to the
        // last spot for that section.
        txtEntrySpcNum.Text = theLbl.Text;
        txtEntrySpcNum.Focus();
        TuneToLastSpotAfterLblSectionClick(theLbl.Text);
	}

    private void Form1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
    {

    }

	/// <summary>
	/// Fills slots 0 to 68 of the parallel abbreviation and name arrays. The index order is not
	/// alphabetic or grouped (YT at 0, BC at 36, HI at 27); only the pairing of each abbreviation
	/// with its name at the same index matters.
	/// </summary>
	private void PopulaterMasterSectionList()
	{
		//States
		LookupSectionAbbreviation[1] = "CT";
		LookupSectionName[1] = "Connecticut";
		LookupSectionAbbreviation[2] = "MA";
		LookupSectionName[2] = "Massachusetts";
		LookupSectionAbbreviation[3] = "ME";
		LookupSectionName[3] = "Maine";
		LookupSectionAbbreviation[4] = "NH";
		LookupSectionName[4] = "New Hampshire";
		LookupSectionAbbreviation[5] = "RI";
		LookupSectionName[5] = "Rhode Island";
		LookupSectionAbbreviation[6] = "VT";
		LookupSectionName[6] = "Vermont";
		LookupSectionAbbreviation[7] = "NY";
		LookupSectionName[7] = "New York";
		LookupSectionAbbreviation[8] = "NJ";
		LookupSectionName[8] = "New Jersey";
		LookupSectionAbbreviation[9] = "DE";
		LookupSectionName[9] = "Delaware";
		LookupSectionAbbreviation[10] = "MD";
		LookupSectionName[10] = "Maryland";
		LookupSectionAbbreviation[11] = "PA";
		LookupSectionName[11] = "Pennsylvania";
		LookupSectionAbbreviation[27] = "HI";
		LookupSectionName[27] = "Hawaii";
		LookupSectionAbbreviation[12] = "AL";
		LookupSectionName[12] = "Alabama";
		LookupSectionAbbreviation[13] = "FL";
		LookupSectionName[13] = "Florida";
		LookupSectionAbbreviation[14] = "GA";
		LookupSectionName[14] = "Georgia";
		LookupSectionAbbreviation[15] = "KY";
		LookupSectionName[15] = "Kentucky";
		LookupSectionAbbreviation[16] = "NC";
		LookupSectionName[16] = "North Carolina";
		LookupSectionAbbreviation[17] = "SC";
		LookupSectionName[17] = "South Carolina";
		LookupSectionAbbreviation[18] = "TN";
		LookupSectionName[18] = "Tennessee";
		LookupSectionAbbreviation[19] = "VA";
		LookupSectionName[19] = "Virginia";
		LookupSectionAbbreviation[20] = "AR";
		LookupSectionName[20] = "Arkansas";
		LookupSectionAbbreviation[21] = "LA";
		LookupSectionName[21] = "Louisiana";
		LookupSectionAbbreviation[22] = "MS";
		LookupSectionName[22] = "Mississippi";
		LookupSectionAbbreviation[23] = "NM";
		LookupSectionName[23] = "New Mexico";
		LookupSectionAbbreviation[24] = "TX";
		LookupSectionName[24] = "Texas";
		LookupSectionAbbreviation[25] = "OK";
		LookupSectionName[25] = "Oklahoma";
		LookupSectionAbbreviation[26] = "CA";
		LookupSectionName[26] = "California";
		LookupSectionAbbreviation[28] = "AZ";
		LookupSectionName[28] = "Arizona";
		LookupSectionAbbreviation[29] = "WA";
		LookupSectionName[29] = "Washington";
		LookupSectionAbbreviation[30] = "ID";
		LookupSectionName[30] = "Idaho";
		LookupSectionAbbreviation[31] = "MT";
		LookupSectionName[31] = "Montana";
		LookupSectionAbbreviation[32] = "NV";
		LookupSectionName[32] = "Nevada";
		LookupSectionAbbreviation[33] = "OR";
		LookupSectionName[33] = "Oregon";
		LookupSectionAbbreviation[34] = "UT";
		LookupSectionName[34] = "Utah";
		LookupSectionAbbreviation[35] = "WY";
		LookupSectionName[35] = "Wyoming";
		LookupSectionAbbreviation[37] = "MI";
		LookupSectionName[37] = "Michigan";
		LookupSectionAbbreviation[38] = "OH";
		LookupSectionName[38] = "Ohio";
		LookupSectionAbbreviation[39] = "WV";
		LookupSectionName[39] = "West Virginia";
		LookupSectionAbbreviation[40] = "IL";
		LookupSectionName[40] = "Illinois";
		LookupSectionAbbreviation[41] = "IN";
		LookupSectionName[41] = "Indiana";
		LookupSectionAbbreviation[42] = "WI";
		LookupSectionName[42] = "Wisconsin";
		LookupSectionAbbreviation[43] = "CO";
		LookupSectionName[43] = "Colorado";
		LookupSectionAbbreviation[44] = "IA";
		LookupSectionName[44] = "Iowa";
		LookupSectionAbbreviation[45] = "KS";
		LookupSectionName[45] = "Kansas";
		LookupSectionAbbreviation[46] = "MN";
		LookupSectionName[46] = "Minnesota";
		LookupSectionAbbreviation[47] = "MO";
		LookupSectionName[47] = "Missouri";
		LookupSectionAbbreviation[48] = "NE";
		LookupSectionName[48] = "Nebraska";
		LookupSectionAbbreviation[49] = "ND";
		LookupSectionName[49] = "North Dakota";
		LookupSectionAbbreviation[50] = "SD";
		LookupSectionName[50] = "South Dakota";
		LookupSectionAbbreviation[51] = "AK";
		LookupSectionName[51] = "Alaska";

		//Canadian Provinces
		LookupSectionAbbreviation[52] = "NL";
		LookupSectionName[52] = "Newfound / Labrador";
		LookupSectionAbbreviation[53] = "NB";
		LookupSectionName[53] = "New Brunswick";
		LookupSectionAbbreviation[54] = "NS";
		LookupSectionName[54] = "Nova Scotia";
		LookupSectionAbbreviation[55] = "PE";
		LookupSectionName[55] = "Prince Edward Island";
		LookupSectionAbbreviation[56] = "QC";
		LookupSectionName[56] = "Quebec";
		LookupSectionAbbreviation[57] = "ON";
		LookupSectionName[57] = "Ontario";
		LookupSectionAbbreviation[58] = "MB";
		LookupSectionName[58] = "Manitoba";
		LookupSectionAbbreviation[59] = "NT";
		LookupSectionName[59] = "Northwest Territories";
		LookupSectionAbbreviation[60] = "SK";
		LookupSectionName[60] = "Saskatchewan";
		LookupSectionAbbreviation[61] = "AB";
		LookupSectionName[61] = "Alberta";
		LookupSectionAbbreviation[62] = "NU";
		LookupSectionName[62] = "Nunavut";
		LookupSectionAbbreviation[36] = "BC";
		LookupSectionName[36] = "British Columbia";
		LookupSectionAbbreviation[0] = "YT";
		LookupSectionName[0] = "Yukon Territory";

		//Other U.S.
		LookupSectionAbbreviation[63] = "DC";
		LookupSectionName[63] = "District of Columbia";

		//Mexican
		LookupSectionAbbreviation[64] = "XE1";
		// Mexican entries use three-character abbreviations, which still go through the section
		// list check in PreLogCheck.
		LookupSectionName[64] = "Mexico - XE1";
		LookupSectionAbbreviation[65] = "XE2";
		LookupSectionName[65] = "Mexico - XE2";
		LookupSectionAbbreviation[66] = "XE3";
		LookupSectionName[66] = "Mexico - XE3";
		LookupSectionAbbreviation[67] = "XF1";
		LookupSectionName[67] = "Mexico - XF1";
		LookupSectionAbbreviation[68] = "XF4";
		LookupSectionName[68] = "Mexico - XF4";
		
	}
    //Assigns a Section Full Name in a tooltip when hovered
    private string LookupFullSectionName(string q)
	{
		int counter = 0;
		// Linear search over the whole abbreviation array with an exact, case-sensitive match. The
		// first hit wins, and an unknown abbreviation returns an empty string.
		while (counter < LookupSectionAbbreviation.Length)
		{
			if (LookupSectionAbbreviation[counter] == q)
			{
				return LookupSectionName[counter];
			}
			counter++;
		}
		return "";
	}

    private void PreviousContactInfo(string call)
    {
        // Searches from the newest end for an exact call match. Only the first match is used, and
        // it fills only fields that are still empty, so anything already typed is kept.
        for (int Qitem = QSOList.QSOlist.Count - 1; Qitem > -1; Qitem--)
        {
            if (QSOList.QSOlist[Qitem].fldCall == call)
            {
                //This is a previous Q
                if (txtEntryNameR.TextLength == 0)
                {
                    txtEntryNameR.Text = QSOList.QSOlist[Qitem].fldNameR;
                }
                if (txtEntrySpcNum.TextLength == 0)
                {
                    txtEntrySpcNum.Text = QSOList.QSOlist[Qitem].fldSPCNum;
                }
                if (txtEntryAge.TextLength == 0)
                {
                    txtEntryAge.Text = QSOList.QSOlist[Qitem].fldAge;
                }
                if (txtEntryCheck.TextLength == 0)
                {
                    txtEntryCheck.Text = QSOList.QSOlist[Qitem].fldCheck;
                }
                return;
            }
        }
    }

    private void lvDXSpot_Click(object sender, EventArgs e)
    {
        try
        {
            // Fields are cleared first, so nothing from the previous contact stays with the
            // spotted call.
            ClearLocalAllEntryTextBoxes();
            txtEntryCall.Focus();
            lblDialogue.BackColor = Color.FromArgb(0, 192, 192);
            if (lvDXSpot.SelectedItems.Count > 0)
            {
                // Sub-item 1 holds the call, sub-item 2 the frequency and sub-item 3 the text
                // shown after the call in the dialogue. The caret is placed at the end of the
                // call.
                txtEntryCall.Text = lvDXSpot.SelectedItems[0].SubItems[1].Text;
                txtEntryCall.SelectionLength = 0;
                txtEntryCall.SelectionStart = txtEntryCall.TextLength;
                lblDialogue.Text = lvDXSpot.SelectedItems[0].SubItems[1].Text + ": " + lvDXSpot.SelectedItems[0].SubItems[3].Text + " on " + lvDXSpot.SelectedItems[0].SubItems[2].Text + "!";
                double Hz = 0;
                // A frequency that does not parse leaves Hz at 0. Then the rig is not tuned and
                // the frequency field is not written, but band and mode are still set.
                double.TryParse(lvDXSpot.SelectedItems[0].SubItems[2].Text, out Hz);
                //Frequency needs to be in Hz
                if (RigInterface.PollingRig == true && Hz > 0)
                {
                    RigInterface.ChangeFrequency(Hz, true, false);
				}
				string UserMode = "SSB";
				// Any mode other than CW is treated as SSB for this contest.
				UserMode = RigInterface.DetermineMode(Hz, UserMode, false);
				if (UserMode != "CW")
				{
					UserMode = "SSB";
				}
                //Set our band, and on 160 keep the current mode
                Variables.currentBand = BandSectionStateLookup.BandFromFrequency(Hz.ToString());
                // On 160 the current mode is kept instead of the one derived from the frequency.
                // In an RTTY contest the global mode is never changed here, though the mode field
                // is still written.
                if (Variables.currentBand == "160")
                {
                    UserMode = Variables.currentMode;
                }
                if (Variables.ModeForThisContest != "RTTY")
                {
                    Variables.currentMode = UserMode;
                }
                //Change our actual labels and call field on the spot click
                FormFunctions.SetTextToControl(this, txtEntryMode, UserMode, 0, true);
                FormFunctions.SetTextToControl(this, txtEntryBand, Variables.currentBand, 0, true);
				CompletedBandMapClicking();
				if (Hz > 0)
                {
                    FormFunctions.SetTextToControl(this, txtEntryFrequency, Hz.ToString("N5"), 0, true);
                }
            }
        }
        catch
        {

        }
    }

    private void checkBox1_CheckedChanged(object sender, EventArgs e)
    {
        // Stores the band filter and redraws the list at once so that the checkbox and the list
        // agree.
        MainWorker.ListCurrentBandOnly = checkBox1.Checked;
        MainWorker.ListCallsInMainList(this, listView1, -1);
        txtEntryCall.Focus();
    }

    private void btnFind_Click(object sender, EventArgs e)
    {
        //Any position of call should return matches, so users can lookup a prefix, for example.
        fileTimer.Enabled = false;
        string output = "";
        SystemSounds.Asterisk.Play();
        if (InputBox.Display("Call Sign Search", "Please enter any part of the call sign you are searching for such as the suffix, prefix or whole call.  All partial matches will be returned.", ref output) != DialogResult.Cancel)
        {
            //Did we select any contact
            if (output.Length > 0)
            {
                DupeCheck.ListPrevousContactsIncludingPartials(output.ToUpper(), listView1);
            }
        }
        fileTimer.Enabled = true;
        txtEntryCall.Focus();
    }

    private void listPreviousContactsToolStripMenuItem_Click(object sender, EventArgs e)
    {
        if (listPreviousContactsToolStripMenuItem.Checked == true)
        {
            listPreviousContactsToolStripMenuItem.Checked = false;
        }
        else
        {
            listPreviousContactsToolStripMenuItem.Checked = true;
        }
        // The flipped check state is mirrored into the global setting that the call field's Leave
        // handler reads.
        Variables.ListPreviousMatchesOnCallTab = listPreviousContactsToolStripMenuItem.Checked;
    }
    
    private void configureToolStripMenuItem_Click(object sender, EventArgs e)
    {
        MainWorker.telnetWorker.ShowDXSpottingForm();
    }
	}
}
