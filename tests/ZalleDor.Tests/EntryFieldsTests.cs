/*
 * Checks the entry boxes of the main form by calling its event handlers directly rather than
 * sending real key strokes. Start sets static Variables before the form opens: user in CT, 15 m
 * SSB, bearings in degrees and earlier matches listed. It also logs three 40 m SSB contacts in ON
 * (VE3XYZ, K1XYZ and W1AW), which the tests count against. AnswerInputBox answers the next modal
 * input box from a timer, because the handler that opens the box blocks until it closes. The tests
 * cover call lookup, bearing and distance, key handling, find, section hover, operating time and
 * the band and mode menus.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace ZalleDor.Tests
{
    public class EntryFieldsTests
    {
        private static Form1 Start()
        {
            TestApp.NewSettingsFolder();
            Variables.userState = "CT";
            Variables.currentBand = "15";
            Variables.currentMode = Variables.ModeForThisContest = "SSB";
            Variables.BearingAsCompassPoint = false;
            Variables.ListPreviousMatchesOnCallTab = true;
            Form1 f = TestApp.Start();
            foreach (string call in new[] { "VE3XYZ", "K1XYZ", "W1AW" })
            {
                QSOList.QSOlist.Add(new VariablesQSORecord { fldCall = call, fldBand = "40", fldMode = "SSB", fldSPCNum = "ON" });
            }
            return f;
        }

        private static string Text(Form1 f, params string[] names)
        {
            return string.Join(" ", Array.ConvertAll(names, n => f.Controls[n].Text));
        }

        private static void AnswerInputBox(string text)
        {
            // A WinForms Timer ticks on the UI thread, so it keeps firing inside the modal box's
            // own message loop; it must be started before the call that opens the box.
            Timer t = new Timer { Interval = 100, Enabled = true };
            t.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms)
                {
                    // The first modal form found is taken as the input box, and the timer stops so
                    // only one box is answered.
                    if (box.Modal)
                    {
                        t.Stop();
                        box.Controls["txtAnswer"].Text = text;
                        // Setting DialogResult on a modal form closes it and returns control to
                        // the handler that opened it.
                        box.DialogResult = DialogResult.OK;
                        return;
                    }
                }
            };
        }

        [Fact]
        public void TypingACallFillsItsCountryAndLeavingShowsSectionAndEarlierContacts()
        {
            Form1 f = Start();
            TextBox call = TestApp.Get<TextBox>(f, "txtEntryCall");
            call.Text = "VE3XYZ";
            // The text change alone fills country, prefix and continent, before the box is left.
            Assert.Equal("Canada VE3 NA", Text(f, "txtEntryCountryWorked", "txtEntryPrefix", "txtEntryContinent"));
            call.Focus();
            TestApp.Call(f, "txtEntryCall_Leave", call, EventArgs.Empty);
            // Leaving adds the section, ON for this VE3 call, to both the section box and the
            // state box.
            Assert.Equal("ON ON", Text(f, "txtEntrySpcNum", "txtEntryState"));
            Assert.EndsWith("VE3XYZ: Canada, NA", Text(f, "lblDialogue"));
            // One earlier VE3XYZ contact exists, so its band and mode are shown and listView1
            // holds that one contact.
            Assert.Equal("Worked before: 40 SSB   1", Text(f, "lblPossibleDuplicates") + " " + TestApp.Get<ListView>(f, "listView1").Items.Count);
            TestApp.Get<CheckBox>(f, "chkAnyPortionOfCall").Checked = true;
            call.Text = "XYZ";
            TestApp.Call(f, "txtEntryCall_Leave", call, EventArgs.Empty);
            // With any portion of the call allowed, XYZ matches VE3XYZ and K1XYZ but not W1AW.
            Assert.Equal(2, TestApp.Get<ListView>(f, "listView1").Items.Count);
            call.Text = "G4ABC";
            // A call from England puts the country name in the section box.
            Assert.Equal("England", Text(f, "txtEntrySpcNum"));
            call.Text = "KH6XX";
            Assert.Equal("Hawaii", Text(f, "txtEntryCountryWorked"));
            TestApp.Close(f);
        }

        [Fact]
        public void ASectionShowsBearingAndMilesAndAClickGivesTheLongPath()
        {
            Form1 f = Start();
            f.Controls["txtEntrySpcNum"].Text = "CA";
            Assert.Equal("Bearing: 279 Miles: 2489", Text(f, "lblFormBearing", "lblFormMiles"));
            TestApp.Call(f, "lblFormBearing_Click", null, EventArgs.Empty);
            // The long path points the other way and goes the rest of the way round: 279 + 180 −
            // 360 = 99 degrees, and 22412 is 24901 − 2489 miles.
            Assert.Equal("Bearing: 99 Miles: 22412", Text(f, "lblFormBearing", "lblFormMiles"));
            Variables.BearingAsCompassPoint = true;
            f.Controls["txtEntryCall"].Text = "G4ABC";
            // With compass points turned on, England from CT shows as NE instead of degrees.
            Assert.Equal("Bearing: NE Miles: 3328", Text(f, "lblFormBearing", "lblFormMiles"));
            f.Controls["txtEntryCall"].Text = "";
            f.Controls["txtEntrySpcNum"].Text = "Q";
            // An unknown section Q blanks both labels; the two empty texts joined by a space give
            // a single space.
            Assert.Equal(" ", Text(f, "lblFormBearing", "lblFormMiles"));
            TestApp.Close(f);
        }

        [Fact]
        public void SpaceMovesOnCountryNamesCompleteAndEscClearsEverything()
        {
            Form1 f = Start();
            TextBox call = TestApp.Get<TextBox>(f, "txtEntryCall"), spc = TestApp.Get<TextBox>(f, "txtEntrySpcNum");
            call.Text = "W1AW";
            call.Focus();
            TestApp.Call(f, "txtEntryCall_KeyPress", call, new KeyPressEventArgs(' '));
            // A space in the call box moves focus to the name box.
            Assert.Equal("txtEntryNameR", f.ActiveControl.Name);
            spc.Text = "ENG";
            spc.SelectionStart = 3;
            TestApp.Call(f, "txtEntrySpcNum_KeyPress", spc, new KeyPressEventArgs('l'));
            // Typing l after ENG completes the box to England and selects "and", the part not yet
            // typed, so further typing replaces it.
            Assert.Equal("England and", spc.Text + " " + spc.SelectedText);
            TestApp.Call(f, "ProcessDialogKey", Keys.Escape);
            // Four empty texts joined by single spaces.
            Assert.Equal("   ", Text(f, "txtEntryCall", "txtEntrySpcNum", "txtEntryCountryWorked", "lblDialogue"));
            Assert.Same(call, f.ActiveControl);
            TestApp.Close(f);
        }

        [Fact]
        public void FindListsPartialMatchesHoverCountsTheSectionAndOpTimeIsAsked()
        {
            Form1 f = Start();
            AnswerInputBox("xyz");
            TestApp.Call(f, "btnFind_Click", null, EventArgs.Empty);
            ListView list = TestApp.Get<ListView>(f, "listView1");
            // Find with xyz gives VE3XYZ and K1XYZ, and column 4 of the second row holds K1XYZ.
            Assert.Equal("2 K1XYZ", list.Items.Count + " " + list.Items[1].SubItems[4].Text);
            TestApp.Call(f, "SectionMouseHover", f.Controls["lblSecON"], EventArgs.Empty);
            // All three logged contacts are in ON.
            Assert.Equal("Ontario   Contacts: 3", Text(f, "lblPossibleDuplicates"));
            AnswerInputBox("1:30");
            TestApp.Call(f, "lblOperatingTime_Click", null, EventArgs.Empty);
            // The answer 1:30 is shown as hours, minutes and seconds.
            Assert.Equal("1:30:00", Text(f, "lblOperatingTime"));
            TestApp.Close(f);
        }

        [Fact]
        public void BandAndModeMenusShowAndSwitchTheCurrentChoice()
        {
            Form1 f = Start();
            ListView list = TestApp.Get<ListView>(f, "listView1");
            TestApp.Get<RadioButton>(f, "radioButtonAl").Checked = true;
            // With radioButtonAl checked, all three contacts are listed whatever their band.
            Assert.Equal(3, list.Items.Count);
            TestApp.Get<CheckBox>(f, "checkBox1").Checked = true;
            Assert.True(TestApp.MenuItem(f, "mnuBand15").Checked);
            f.Controls["txtEntryBand"].Text = "15";
            f.Controls["txtEntryMode"].Text = "SSB";
            TestApp.MenuItem(f, "mnuBand40").PerformClick();
            // mnuBand40 sets the current band, the label and the band box (which held 15),
            // unchecks mnuBand15, and keeps all three contacts listed.
            Assert.Equal("40 40 40 False 3", Variables.currentBand + " " + Text(f, "lblBand", "txtEntryBand") + " " + TestApp.MenuItem(f, "mnuBand15").Checked + " " + list.Items.Count);
            TestApp.MenuItem(f, "mnuModeCW").PerformClick();
            // CW is not taken while the contest mode is SSB, so SSB stays everywhere.
            Assert.Equal("SSB SSB SSB", Variables.currentMode + " " + Text(f, "lblMode", "txtEntryMode"));
            Variables.ModeForThisContest = "CW";
            TestApp.MenuItem(f, "mnuModeCW").PerformClick();
            // Once the contest mode is CW, the same click switches the mode and checks mnuModeCW.
            Assert.Equal("CW CW CW True", Variables.currentMode + " " + Text(f, "lblMode", "txtEntryMode") + " " + TestApp.MenuItem(f, "mnuModeCW").Checked);
            TestApp.Close(f);
        }
    }
}
