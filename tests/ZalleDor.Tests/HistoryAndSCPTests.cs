/*
 * Tests the history file, which is read when a call box is left and merged with the log when the
 * form closes, and the super check partial lookup. StartWithHistory writes the given text as the
 * history file in a fresh shared folder and turns history on before the form opens. Each test
 * turns its static switches off again at the end, so later tests start without them.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ZalleDor.Tests
{
    public class HistoryAndSCPTests
    {
        private static Form1 StartWithHistory(string text)
        {
            TestApp.NewSettingsFolder();
            Directory.CreateDirectory(MainWorker.userPathShared);
            File.WriteAllText(HistoryFile.FileName(), text);
            HistoryFile.UseHistoryFile = true;
            return TestApp.Start();
        }

        [Fact]
        public void TabbingOutOfAHistoryCallFillsTheEmptyBoxesAndGreets()
        {
            // A lowercase call with a trailing space still matches W1AW; check 78, name Joe and
            // section CT sit in fields 3, 7 and 10.
            Form1 f = StartWithHistory("w1aw ,,78,,,,Joe,,,CT\n");
            Func<string, TextBox> box = name => TestApp.Get<TextBox>(f, name);
            box("txtEntryCall").Text = "W1AW";
            box("txtEntryCheck").Text = "80";
            TestApp.Call(f, "txtEntryCall_Leave", f, EventArgs.Empty);
            // Only empty boxes are filled: the typed check 80 stays, while the name and section
            // come from the history line.
            Assert.Equal("80 Joe CT", box("txtEntryCheck").Text + " " + box("txtEntryNameR").Text + " " + box("txtEntrySpcNum").Text);
            Assert.Contains("W1AW: Hi Joe!", TestApp.Get<Label>(f, "lblDialogue").Text);
            TestApp.Close(f);
            HistoryFile.UseHistoryFile = false;
        }

        [Fact]
        public void CloseMergesTheLogIntoTheHistoryFile()
        {
            Form1 f = StartWithHistory("W1AW,,78,,,,Joe,,,CT\n\nK1AR,,99\n");
            QSOList.QSOlist.Add(new VariablesQSORecord { fldCall = "k5zd", fldCheck = "24", fldNameR = "Randy", fldSPCNum = "TX" });
            QSOList.QSOlist.Add(new VariablesQSORecord { fldCall = "W1AW", fldCheck = "", fldNameR = "Joe, Jr" });
            TestApp.Close(f);
            HistoryFile.UseHistoryFile = false;
            // W1AW keeps check 78 because the logged check is empty, and the comma in "Joe, Jr"
            // becomes a space so the fields don't shift. The blank line is dropped, k5zd is
            // upper-cased and added last, and every line is padded to 18 fields.
            Assert.Equal(new[] { "W1AW,,78,,,,Joe  Jr,,,CT,,,,,,,,", "K1AR,,99,,,,,,,,,,,,,,,", "K5ZD,,24,,,,Randy,,,TX,,,,,,,," },
                File.ReadAllLines(HistoryFile.FileName()));
        }

        [Fact]
        public void SCPWindowListsCallsHoldingTwoOrMoreTypedCharactersAndAClickFillsTheCall()
        {
            TestApp.NewSettingsFolder();
            SuperCheckPartial.SCPEnabled = true;
            Form1 f = TestApp.Start();
            TextBox call = TestApp.Get<TextBox>(f, "txtEntryCall");
            call.Text = "1aw";
            // Two spaces separate the matches on the main form's label.
            Assert.Equal("W1AW  WA1AW", TestApp.Get<Label>(f, "lblPossibleDuplicates").Text);  //no separate window: on the main one
            SuperCheckPartial.showResultsOnSeperateForm = true;
            TestApp.AnswerDialogs(DialogResult.OK);
            TestApp.MenuItem(f, "superCheckPartialToolStripMenuItem").PerformClick();
            frmSCP scp = Application.OpenForms.OfType<frmSCP>().Single();
            ListBox list = TestApp.Get<ListBox>(scp, "lstCalls");
            call.Text = "W";
            // One typed character lists nothing; two or more are needed.
            Assert.Empty(list.Items);
            call.Text = "1aw";
            // Case is ignored, so 1aw finds both calls that hold 1AW.
            Assert.Equal(new[] { "W1AW", "WA1AW" }, list.Items.Cast<string>());
            list.SelectedIndex = 0;
            TestApp.Call(scp, "lstCalls_Click", list, EventArgs.Empty);
            Assert.Equal("W1AW", call.Text);
            Assert.True(SuperCheckPartial.currentlyShowingForm);
            scp.Close();
            // Closing the window clears the showing flag.
            Assert.False(SuperCheckPartial.currentlyShowingForm);
            TestApp.Close(f);
            f = TestApp.Start();  //both saved on: the window comes back
            Assert.True(SuperCheckPartial.currentlyShowingForm);
            TestApp.Close(f);
            SuperCheckPartial.SCPEnabled = SuperCheckPartial.showResultsOnSeperateForm = false;
        }
    }
}
