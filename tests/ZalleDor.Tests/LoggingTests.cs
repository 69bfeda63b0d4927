/*
 * Exercises the logging path of the main window end to end: contacts are typed into the entry
 * boxes, LogTheContact is called, the saving worker is awaited, and then the list, score labels,
 * section colors, log file and dialogue line are checked. Each test starts from a fresh settings
 * folder and resets the static contest settings through StartAs, because those statics outlive
 * each window in this process. Some tests write contacts into the log file before the window
 * starts. The trial test also stands in for the registration server and for a network logging
 * server.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Xunit;

namespace ZalleDor.Tests
{
    public class LoggingTests
    {
        /// <summary>
        /// Two-digit current year, used both as the operator's own check and as a logged check. The
        /// theory's "YY" placeholder is replaced by it at run time, because attribute data must be
        /// constant.
        /// </summary>
        private static readonly string ThisYear = DateTime.Now.ToString("yy");

        /// <summary>
        /// Sets the statics the window reads at start (an SSB contest on 20 m, with duplicates
        /// refused) before showing a new window, so one test's choices don't carry into the next.
        /// </summary>
        private static Form1 StartAs(string userCheck)
        {
            Variables.userCheck = userCheck;
            Variables.ModeForThisContest = "SSB";
            Variables.currentMode = "SSB";
            Variables.currentBand = "20";
            Variables.userPasswordStatus = "";
            MainWorker.AllowDuplicates = false;
            return TestApp.Start();
        }

        /// <summary>
        /// Fills the five entry boxes and logs, then pumps until the saving worker is idle, for at
        /// most 500 rounds of at least 10 ms each. This way the caller's assertions see the saved
        /// result rather than a half-finished one.
        /// </summary>
        private static void Log(Form1 f, string call, string name, string check, string section, string mode = "")
        {
            TestApp.Get<TextBox>(f, "txtEntryCall").Text = call;
            TestApp.Get<TextBox>(f, "txtEntryNameR").Text = name;
            TestApp.Get<TextBox>(f, "txtEntryCheck").Text = check;
            TestApp.Get<TextBox>(f, "txtEntrySpcNum").Text = section;
            TestApp.Get<TextBox>(f, "txtEntryMode").Text = mode;
            f.LogTheContact();
            BackgroundWorker saving = TestApp.Get<BackgroundWorker>(f, "backgroundWorker1");
            for (int i = 0; i < 500 && saving.IsBusy; i++)
            {
                TestApp.Pump(10);
            }
        }

        /// <summary>
        /// Writes a contact straight into the log file, without a window, after passing it through
        /// ADIF.FinalCheckBeforeAdding. Tests use it to fill the file before the window starts.
        /// </summary>
        private static void AddToFile(string call, string date, string time)
        {
            VariablesQSORecord qso = new VariablesQSORecord { fldCall = call, fldDateStr = date, fldTimeOnStr = time, fldBand = "20", fldMode = "SSB", fldSPCNum = "CT", fldPoints = 1 };
            ADIF.FinalCheckBeforeAdding(ref qso);
            MainWorker.AddRecord(qso, 0);
        }

        private static string Text(Form1 f, string label)
        {
            return TestApp.Get<Label>(f, label).Text;
        }

        /// <summary>
        /// Shared by the test before and after the restart, so the same checks prove that the file
        /// was loaded again.
        /// </summary>
        private static void AssertRookieAndVeteranLogged(Form1 f)
        {
            ListView list = TestApp.Get<ListView>(f, "listView1");
            // The newer contact is listed first.
            Assert.Equal(new[] { "W2XYZ", "K1ABC" }, list.Items.Cast<ListViewItem>().Select(item => item.SubItems[4].Text));
            // Reads four columns of the top row, which holds the W2XYZ contact, by index.
            Assert.Equal(new[] { "1", "Bob", "75", "NY" }, new[] { 42, 31, 6, 59 }.Select(column => list.Items[0].SubItems[column].Text));
            Assert.Equal("2", list.Items[1].SubItems[42].Text);
            // Both logged sections take the worked color, and the unlogged MA does not.
            Assert.Equal(Variables.MultiplierColorWorked, f.Controls["lblSecCT"].ForeColor);
            Assert.Equal(Variables.MultiplierColorWorked, f.Controls["lblSecNY"].ForeColor);
            Assert.NotEqual(Variables.MultiplierColorWorked, f.Controls["lblSecMA"].ForeColor);
            // Expected texts of seven labels in turn, the same before and after the restart.
            Assert.Equal(new[] { "2", "3", "2", "6", "3", "6", "2" }, new[] { "lblQSO1", "lblQSO2", "lblQSO3", "lblQSOPoints", "lblSerialNext", "lblQSO20", "lblQSO60" }.Select(label => Text(f, label)));
        }

        [Fact]
        public void LoggedRookieAndVeteranAreListedScoredAndLoadedAgainAfterRestart()
        {
            TestApp.NewSettingsFolder();
            Form1 f = StartAs(ThisYear);
            Log(f, "K1ABC", "Ann", ThisYear, "CT");
            Log(f, "W2XYZ", "Bob", "75", "NY");
            AssertRookieAndVeteranLogged(f);
            TestApp.Close(f);

            // No new settings folder here, so the second window opens the same log file.
            f = StartAs(ThisYear);
            AssertRookieAndVeteranLogged(f);
            // The same contact again is refused as a dupe and not added.
            Log(f, "K1ABC", "Ann", ThisYear, "CT");
            Assert.Contains("dupe", Text(f, "lblDialogue"));
            Assert.Equal(2, QSOList.QSOlist.Count);
            // Once the menu item allows duplicates, the same contact is added as a third.
            TestApp.MenuItem(f, "allowDuplicatesToolStripMenuItem").PerformClick();
            Log(f, "K1ABC", "Ann", ThisYear, "CT");
            Assert.Equal(3, QSOList.QSOlist.Count);
            TestApp.Close(f);
        }

        [Fact]
        public void ContactTheLogFileRefusesIsReportedAndTheNextIsSaved()
        {
            TestApp.NewSettingsFolder();
            Form1 f = StartAs(ThisYear);
            TestApp.Call(f, "fileTimer_Tick", null, EventArgs.Empty);  //the file's edit marker seen
            Directory.Move(MainWorker.userPathShared, MainWorker.userPathShared + "-away");  //the shared log's folder is away, then back
            AccessDatabaseManager.CloseMDBConnection();  //and the file open in it
            TestApp.Call(f, "fileTimer_Tick", null, EventArgs.Empty);  //its count
            // With the folder gone, the timer's check reports the file as unreadable.
            Assert.StartsWith("The log file can't be read", Text(f, "lblDialogue"));
            // A contact logged meanwhile is reported as possibly unsaved.
            Log(f, "K1ABC", "Ann", ThisYear, "CT");
            Assert.Contains("may not be saved", Text(f, "lblDialogue"));
            TestApp.Call(f, "fileTimer_Tick", null, EventArgs.Empty);  //the reload after it
            Assert.StartsWith("The log file can't be read", Text(f, "lblDialogue"));
            Directory.Move(MainWorker.userPathShared + "-away", MainWorker.userPathShared);
            TestApp.Call(f, "fileTimer_Tick", null, EventArgs.Empty);
            // Once the folder is back, the reload shows an empty list: the contact logged while it
            // was away is not in the file.
            Assert.Empty(QSOList.QSOlist);
            Log(f, "W2XYZ", "Bob", "75", "NY");
            // The file holds exactly one row, the contact logged after the folder returned.
            Assert.Equal("W2XYZ", AccessDatabaseManager.Query(MainWorker.userPathFile, "select * from tblContacts").Single().fldCall);
            TestApp.Close(f);
        }

        /// <summary>
        /// Each row is one refused entry and a phrase the dialogue line must contain. "YY" stands
        /// for the current two-digit year, both in the check and in the operator's own check. The
        /// last row enters CW in an SSB contest.
        /// </summary>
        [Theory]
        [InlineData("12345", "Ann", "YY", "CT", "", "YY", "not a call sign")]
        [InlineData("K1ABC", "", "YY", "CT", "", "YY", "type a name")]
        [InlineData("K1ABC", "Ann", "5", "CT", "", "YY", "two digit")]
        [InlineData("K1ABC", "Ann", "75", "CT", "", "90", "not a rookie")]
        [InlineData("K1ABC", "Ann", "YY", "ZZ", "", "YY", "invalid abbreviation")]
        [InlineData("K1ABC", "Ann", "YY", "CT", "CW", "YY", "don't count")]
        public void RefusedEntrySaysWhy(string call, string name, string check, string section, string mode, string userCheck, string why)
        {
            TestApp.NewSettingsFolder();
            Form1 f = StartAs(userCheck.Replace("YY", ThisYear));
            Log(f, call, name, check.Replace("YY", ThisYear), section, mode);
            Assert.Contains(why, Text(f, "lblDialogue"));
            // A refused entry must leave the list empty.
            Assert.Empty(QSOList.QSOlist);
            TestApp.Close(f);
        }

        [Fact]
        public void SortLogOnDateRewritesTheFileInDateOrderAfterABackup()
        {
            TestApp.NewSettingsFolder();
            Directory.CreateDirectory(MainWorker.userPathShared);
            // Written out of date and time order, with two contacts on the same day so that the
            // time also decides the order.
            AddToFile("K3C", "2026/02/01", "12:00");
            AddToFile("K1A", "2025/01/01", "09:00");
            AddToFile("K2B", "2026/02/01", "08:30");
            Form1 f = StartAs(ThisYear);
            // Answers the one dialog the sort is expected to open with OK.
            TestApp.AnswerDialogs(DialogResult.OK);
            TestApp.MenuItem(f, "sortLogOnDateToolStripMenuItem").PerformClick();
            var file = AccessDatabaseManager.Query(MainWorker.userPathFile, "select * from tblContacts");
            // After the sort the rows are keyed 1 to 3 in date and time order: the 2025 contact
            // first, then the two 2026/02/01 contacts at 08:30 and 12:00.
            Assert.Equal(new[] { "1 K1A", "2 K2B", "3 K3C" }, file.Select(qso => qso.fldPrimaryKey + " " + qso.fldCall));
            // Exactly one backup file is written in the shared folder's Backup folder.
            Assert.Single(Directory.GetFiles(Path.Combine(MainWorker.userPathShared, "Backup")));
            // The list shows the newest contact at the top.
            Assert.Equal("K3C", TestApp.Get<ListView>(f, "listView1").Items[0].SubItems[4].Text);
            TestApp.Close(f);
        }

        /// <summary>
        /// Cases: 30 contacts with no network; 31 with no network; 31 as a network client whose
        /// server reports a count of 31; and 31 as a client whose server sends an empty check.
        /// </summary>
        [Theory]
        [InlineData(30, null)]
        [InlineData(31, null)]
        [InlineData(31, "<COUNT>31</COUNT><LAST>31</LAST>")]
        [InlineData(31, "")]
        public void UnregisteredCopyHoldingMoreThan30ContactsAsksTheServerAndEnds(int inFile, string check)
        {
            TestApp.NewSettingsFolder();
            Directory.CreateDirectory(MainWorker.userPathShared);
            for (int i = 0; i < inFile; i++)
            {
                AddToFile("K" + i + "AA", "2026/01/01", "10:00");
            }
            int port = TestApp.FreePort();
            frmSplash.RegistrationServer = "localhost:" + port;
            TestApp.RunStandIn(StandIns.RegistrationServer.Run, port);
            string status = null;
            // A window-thread timer that waits for the splash window to show. It then fills in a
            // call and password, registers, keeps the status text and cancels the splash. It fires
            // while pumps or a modal loop run.
            Timer answer = new Timer { Interval = 100 };
            answer.Tick += (s, e) =>
            {
                frmSplash splash = Application.OpenForms.OfType<frmSplash>().FirstOrDefault(form => form.Visible);
                if (splash != null)
                {
                    answer.Stop();
                    TestApp.Get<TextBox>(splash, "txtCall").Text = "k1abc";
                    TestApp.Get<TextBox>(splash, "txtPassword").Text = "guess";
                    TestApp.Call(splash, "Register");
                    status = TestApp.Get<Label>(splash, "lblStatus").Text;
                    splash.DialogResult = DialogResult.Cancel;
                }
            };
            answer.Start();
            //with a check: a TCP client, its server holding the file's contacts, caught up or not yet
            NetworkLogging.TCPNetworkLogging = NetworkLogging.TCPNetworkClient = check != null;
            NetworkBandAndChat.thisClientName = "station2";
            // The listener starts before the window so that, as a client, the window can connect
            // during its start.
            TcpListener server = new TcpListener(IPAddress.Loopback, NetworkBandAndChat.Port = TestApp.FreePort());
            server.Start();
            Form1 f = StartAs(ThisYear);
            // Blocks until the window connects, which happens only in the client cases.
            TcpClient peer = check != null ? server.AcceptTcpClient() : null;
            if (peer != null)
            {
                // Bounds how long the final read on this connection can wait.
                peer.ReceiveTimeout = 9000;
                StreamWriter writer = new StreamWriter(peer.GetStream()) { AutoFlush = true };
                // Replays every contact in the file as an ADD, then sends the CHECK under test and
                // gives the window up to 3 seconds to end.
                AccessDatabaseManager.Query(MainWorker.userPathFile, "select * from tblContacts").ForEach(qso => writer.WriteLine(NetworkLogging.Message("ADD", NetworkLogging.CreateStringRecord(qso))));
                writer.WriteLine(NetworkLogging.Message("CHECK", check));
                TestApp.PumpUntil(() => f.IsDisposed, 3000);
            }
            bool askedFirst = f.IsDisposed;  //at start or once caught up
            if (!askedFirst)
            {
                // Only a window still open logs one more contact; in the 30 case it becomes the
                // 31st.
                Log(f, "W1AW", "Hiram", ThisYear, "CT");
            }
            server.Stop();
            NetworkLogging.TCPNetworkLogging = NetworkLogging.TCPNetworkClient = false;
            // Expected early end per case: (30, null) false, (31, null) true, (31, count 31) true,
            // (31, "") false.
            Assert.Equal(inFile > 30 && check != "", askedFirst);
            // In every case the splash must have shown, and its status names the refused call in
            // capitals, although it was typed in lower case.
            Assert.Contains("REFUSED K1ABC", status);
            Assert.NotEqual("11.3", Variables.userPasswordStatus);
            Assert.True(f.IsDisposed);
            // Every case ends with 31 rows in the file: the 30 case through its extra contact, and
            // the 31 cases by adding none.
            Assert.Equal(31, AccessDatabaseManager.Query(MainWorker.userPathFile, "select * from tblContacts").Count);
            // Nothing went to the server as an ADD, including the W1AW contact in the empty-check
            // case.
            Assert.DoesNotContain("ADD", peer != null ? new StreamReader(peer.GetStream()).ReadToEnd() : "");
        }
    }
}
