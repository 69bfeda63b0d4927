/*
 * Checks what a fresh start shows, and that closing the window saves the settings, window bounds,
 * column widths and order, and colors. The next start in the same folder must restore them.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ZalleDor.Tests
{
    public class StartTests
    {
        [Fact]
        public void FreshStartShowsTheMainWindow()
        {
            TestApp.NewSettingsFolder();
            Form1 f = TestApp.Start();
            Assert.StartsWith(Constants.FullTitle, f.Text);
            // Counts of list columns and sections a fresh window is expected to have.
            Assert.Equal(65, TestApp.Get<ListView>(f, "listView1").Columns.Count);
            Assert.Equal(11, TestApp.Get<ListView>(f, "lvDXSpot").Columns.Count);
            Assert.Equal(69, MainWorker.SectionCounter);
            Assert.Equal("0", TestApp.Get<Label>(f, "lblQSO1").Text);
            Assert.NotEqual("", TestApp.Get<Label>(f, "lblTimeUTC").Text);
            TestApp.Close(f);
        }

        [Fact]
        public void CloseSavesAndNextStartRestoresSettingsWindowAndColumns()
        {
            string folder = TestApp.NewSettingsFolder();
            Form1 f = TestApp.Start();
            ListView list = TestApp.Get<ListView>(f, "listView1");
            list.Columns[4].Width = 222;
            list.Columns[6].DisplayIndex = 1;
            // Setting DisplayIndex in code does not raise the reorder event, so the window's
            // handler is called directly, with column 6 moving from position 3 to 1.
            TestApp.Call(f, "listView1_ColumnReordered", list, new ColumnReorderedEventArgs(3, 1, list.Columns[6]));
            System.Drawing.Rectangle bounds = f.Bounds = new System.Drawing.Rectangle(10, 20, f.Width, 900);
            Variables.userCall = "W1AW";
            TestApp.Close(f);
            Assert.True(File.Exists(Path.Combine(folder, "Settings.xml")));
            Assert.True(File.Exists(Path.Combine(folder, "Form1.xml")));

            // Cleared so that W1AW can only come back from the saved settings.
            Variables.userCall = "";
            f = TestApp.Start();
            list = TestApp.Get<ListView>(f, "listView1");
            Assert.Equal("W1AW", Variables.userCall);
            Assert.Equal(bounds, f.Bounds);
            Assert.Equal(1, list.Columns[6].DisplayIndex);
            Assert.Equal(222, list.Columns[4].Width);

            // Answers the widths reset's confirmation with Yes and its following message with OK;
            // the saved widths file must then be gone.
            TestApp.AnswerDialogs(DialogResult.Yes, DialogResult.OK);
            TestApp.MenuItem(f, "widthsToolStripMenuItem1").PerformClick();
            Assert.False(File.Exists(Path.Combine(folder, "MainListColumnWidth.xml")));
            TestApp.Close(f);
        }

        [Fact]
        public void DarkThemeResetRecolorsTheWindowAndIsKept()
        {
            TestApp.NewSettingsFolder();
            Form1 f = TestApp.Start();
            // Confirms the reset with Yes.
            TestApp.AnswerDialogs(DialogResult.Yes);
            TestApp.MenuItem(f, "resetColorsToDarkThemeToolStripMenuItem").PerformClick();
            Assert.Equal(Variables.TextBoxBackColor, TestApp.Get<TextBox>(f, "txtEntryNameR").BackColor);
            Assert.NotEqual(System.Drawing.SystemColors.Control, f.BackColor);
            System.Drawing.Color dark = f.BackColor;
            TestApp.Close(f);

            f = TestApp.Start();
            // Compared as ARGB, because Color equality also compares how the color was named.
            Assert.Equal(dark.ToArgb(), f.BackColor.ToArgb());
            Assert.True(TestApp.Get<Label>(f, "lblBand").Font.Bold && TestApp.Get<Label>(f, "lblMode").Font.Bold);
            TestApp.Close(f);
        }
    }
}
