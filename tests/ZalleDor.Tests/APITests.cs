using System;
using System.IO;
using System.Net.Sockets;
using System.Windows.Forms;
using Xunit;

namespace ZalleDor.Tests
{
    public class APITests
    {
        [Fact]
        public void EnabledApiLetsAClientSetSeeChangesAndLog()
        {
            TestApp.NewSettingsFolder();
            Form1 f = TestApp.Start();
            Variables.N3FJPTCPEnabled = true;
            int port = TestApp.FreePort();
            N3FJPTCP.TCPPort = port;
            // Dialogs the menu item opens are answered OK ahead of the click, so the click does
            // not wait on a user.
            TestApp.AnswerDialogs(DialogResult.OK);
            TestApp.MenuItem(f, "applicationProgramInterfaceAPIToolStripMenuItem").PerformClick();
            // With the 3000 ms receive timeout, a CHANGE line that never comes makes ReadLine
            // throw instead of hanging the test.
            TcpClient client = new TcpClient("127.0.0.1", port) { ReceiveTimeout = 3000 };
            StreamReader reader = new StreamReader(client.GetStream());
            StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true };
            writer.WriteLine("SET txtEntryCall W1AW");
            TestApp.Pump(300);
            TestApp.Get<TextBox>(f, "txtEntryNameR").Text = "Pat";
            // The last two digits of the current year, zero-padded: a year ending in 7 gives "07".
            TestApp.Get<TextBox>(f, "txtEntryCheck").Text = (DateTime.UtcNow.Year % 100).ToString("00");
            TestApp.Get<TextBox>(f, "txtEntrySpcNum").Text = "CT";
            // Earlier lines are skipped until the name edit is reported; IsType fails the test if
            // the server closes the stream, because ReadLine then gives null.
            while (Assert.IsType<string>(reader.ReadLine()) != "CHANGE txtEntryNameR Pat")
            {
            }
            writer.WriteLine("ENTER");
            TestApp.Pump(500);
            Assert.Equal("W1AW", QSOList.QSOlist[0].fldCall);
            // Variables are static, so the API is switched off again for the tests that follow.
            Variables.N3FJPTCPEnabled = false;
            TestApp.Close(f);
        }

        [Fact]
        public void TransferSendsTheLogAndAnUnseenCountryIsNew()
        {
            TestApp.NewSettingsFolder();
            int port = N3FJPAPIClient.Port = TestApp.FreePort();
            Form1 f = TestApp.Start();
            // Before any transfer, leaving a call must not mention the general log in the
            // dialogue.
            Assert.DoesNotContain("general log", LeaveCall(f, "Canada"));
            QSOList.QSOlist.Add(new VariablesQSORecord { fldCall = "W1AW", fldCountryWorked = "United States" });
            TestApp.MenuItem(f, "transferViaAPIToolStripMenuItem").PerformClick();
            Assert.EndsWith("The general log (AC Log) is not there at localhost:" + port + ".", TestApp.Get<Label>(f, "lblDialogue").Text);
            TestApp.RunStandIn(StandIns.GeneralLog.Run, port);
            TestApp.MenuItem(f, "transferViaAPIToolStripMenuItem").PerformClick();
            Assert.Equal("Contacts sent to the general log via API: 1", TestApp.Get<Label>(f, "lblDialogue").Text);
            Assert.StartsWith("New country: Canada", LeaveCall(f, "Canada"));
            Assert.DoesNotContain("New country", LeaveCall(f, "United States"));
            TestApp.Close(f);
        }

        private static string LeaveCall(Form1 f, string country)
        {
            TestApp.Get<TextBox>(f, "txtEntryCall").Text = "VE3XYZ";
            TestApp.Get<TextBox>(f, "txtEntryCountryWorked").Text = country;
            // Cleared first, so the returned text is only what the leave handler wrote.
            TestApp.Get<Label>(f, "lblDialogue").Text = "";
            f.txtEntryCall_Leave(null, EventArgs.Empty);
            return TestApp.Get<Label>(f, "lblDialogue").Text;
        }
    }
}
