/*
 * Drives the program's network logging and chat over a real loopback TCP connection, with the test
 * playing the other station. Start makes the program either the server, which the test reaches
 * with a TcpClient, or a client, which the test accepts on a listener it opens first. Either way
 * the test keeps one reader and one writer on that socket. Send writes one framed message per
 * line, and Next reads lines while pumping the window until one holds the given text. Dispose puts
 * the shared network statics back after each test.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace ZalleDor.Tests
{
    public class NetworkTests : IDisposable
    {
        private StreamReader reader;
        private StreamWriter writer;

        /// <summary>
        /// The refresh rate is shortened to 300 so the window's periodic checks come round within
        /// the test's pumps; Dispose sets it back.
        /// </summary>
        private Form1 Start(string name, bool client)
        {
            TestApp.NewSettingsFolder();
            NetworkBandAndChat.thisClientName = name;
            NetworkBandAndChat.NetworkFunctionsEnabled = !client;
            NetworkLogging.TCPNetworkLogging = true;
            NetworkLogging.TCPNetworkClient = client;
            MainWorker.RefreshRate = 300;
            Variables.userCheck = DateTime.Now.ToString("yy");
            Variables.ModeForThisContest = Variables.currentMode = "SSB";
            Variables.currentBand = "20";
            int port = NetworkBandAndChat.Port = TestApp.FreePort();
            TcpListener server = new TcpListener(IPAddress.Loopback, port);
            // As a client, the program connects during its start, so the listener must already be
            // running.
            if (client) server.Start();
            Form1 f = TestApp.Start();
            TcpClient peer = client ? server.AcceptTcpClient() : new TcpClient("localhost", port);
            // Only one connection is needed, so the listener stops once it is made.
            server.Stop();
            reader = new StreamReader(peer.GetStream());
            writer = new StreamWriter(peer.GetStream()) { AutoFlush = true };
            return f;
        }

        /// <summary>
        /// xUnit calls this after each test, so the next test starts with networking off and the
        /// usual refresh rate.
        /// </summary>
        public void Dispose()
        {
            NetworkBandAndChat.NetworkFunctionsEnabled = NetworkLogging.TCPNetworkLogging = NetworkLogging.TCPNetworkClient = false;
            MainWorker.RefreshRate = 5000;
        }

        private void Send(string transaction, string data)
        {
            writer.WriteLine("<BOR><NTWK><FROM>station2</FROM><TRANSACTION>" + transaction + "</TRANSACTION><XMLDATA>" + data + "</XMLDATA><EOR>");
        }

        private void Add(int key, string call)
        {
            Send("ADD", NetworkLogging.CreateStringRecord(new VariablesQSORecord { fldPrimaryKey = key, fldCall = call, fldSPCNum = "CT", fldBand = "20", fldPoints = 1 }));
        }

        /// <summary>
        /// Gives each read up to 6 seconds of pumping and fails, with the sought text as the
        /// message, if none arrives. It skips lines that don't contain the text and pumps a further
        /// 100 ms before returning.
        /// </summary>
        private string Next(string text)
        {
            while (true)
            {
                Task<string> line = reader.ReadLineAsync();
                TestApp.PumpUntil(() => line.IsCompleted, 6000);
                Assert.True(line.IsCompleted, text);
                if (!line.Result.Contains(text)) continue;
                TestApp.Pump(100);  //what the window was handed before the line went out
                return line.Result;
            }
        }

        private static void Log(Form1 f, string call)
        {
            f.Controls["txtEntryCall"].Text = call;
            f.Controls["txtEntryNameR"].Text = "Al";
            f.Controls["txtEntryCheck"].Text = "75";
            f.Controls["txtEntrySpcNum"].Text = "NY";
            f.LogTheContact();
        }

        /// <summary>
        /// Joins the chosen columns of each row, and the rows with commas; for example, columns 0
        /// and 4 of two rows give "2W2XYZ,1K1ABC".
        /// </summary>
        private static string Rows(Form form, string list, params int[] columns)
        {
            return string.Join(",", TestApp.Get<ListView>(form, list).Items.Cast<ListViewItem>().Select(item => string.Concat(columns.Select(column => item.SubItems[column].Text))));
        }

        [Fact]
        public void ServerSharesBandChatAndContactsWithAStation()
        {
            Form1 f = Start("localhost", false);
            Form display = TestApp.Get<Form>(f, "formNetworkDisplay");
            Assert.False(display.Visible);  //our own HELLO
            TestApp.MenuItem(f, "networkStatusAndChatToolStripMenuItem").PerformClick();
            Assert.True(display.Visible);
            display.Hide();
            // A station's HELLO shows the display again and is answered with the server's STATUS
            // for 20 SSB.
            Send("HELLO", "40\tCW");
            Next("localhost</FROM><TRANSACTION>STATUS</TRANSACTION><XMLDATA>20\tSSB");
            Assert.True(display.Visible);
            // Chat text travels escaped and is shown unescaped in the chat box.
            Send("CHAT", "hi &amp; 73");
            Next("hi &amp; 73");
            Assert.Equal("localhost20SSB,station240CW", Rows(display, "lvStations", 0, 1, 2));
            Assert.Contains("station2: hi & 73", TestApp.Get<TextBox>(display, "txtChat").Text);
            // Calls the display's chat delegate as if the user had typed a line, which must go out
            // as CHAT.
            TestApp.Get<Action<string>>(display, "ChatEntered")("73");
            Next("CHAT</TRANSACTION><XMLDATA>73<");

            // The station offers key 7, yet the list later shows K1ABC as 1, and the server keys
            // its own next contact as 2.
            Add(7, "K1ABC");
            Next("K1ABC");
            Log(f, "W2XYZ");
            Assert.Contains(">2</fldPrimaryKey>", Next("W2XYZ"));  //the server's own contact, keyed
            // A bare CHECK, with no sender or transaction, is answered with the count and the last
            // key.
            writer.WriteLine("<BOR><NTWK><CHECK>");
            Assert.Contains("<COUNT>2</COUNT><LAST>2</LAST>", Next("CHECK"));
            // SEND makes the server replay its contacts as ADD messages.
            Send("SEND", "");
            Assert.Contains("K1ABC", Next("ADD"));
            Assert.Equal("2W2XYZ,1K1ABC", Rows(f, "listView1", 0, 4));
            Assert.Equal(2, AccessDatabaseManager.Query(MainWorker.userPathFile, "select * from tblContacts").Count);
            Assert.Equal("4", f.Controls["lblQSOPoints"].Text);
            Assert.True(TestApp.Get<bool>(f, "TCPEntryVerified"));
            TestApp.Close(f);
        }

        [Fact]
        public void LateClientCatchesUpAndSeesItsOwnContactBack()
        {
            Form1 f = Start("station2", true);
            Add(2, "W2XYZ");
            // The server side claims two contacts while the client holds one, so the client asks
            // for SEND.
            Send("CHECK", "<COUNT>2</COUNT><LAST>2</LAST>");
            Next("<TRANSACTION>SEND");
            Add(1, "K1ABC");
            Add(2, "W2XYZ");
            // After the full replay, the same check is sent again.
            Send("CHECK", "<COUNT>2</COUNT><LAST>2</LAST>");
            TestApp.Pump(500);
            Log(f, "K3DEF");
            string own = Next("<TRANSACTION>");
            Assert.Contains("K3DEF", own);
            // The client's own contact stays unverified until the server sends it back.
            Assert.False(TestApp.Get<bool>(f, "TCPEntryVerified"));
            writer.WriteLine(own.Replace(">1</fldPrimaryKey>", ">3</fldPrimaryKey>"));  //keyed by the server
            TestApp.Pump(1200);
            Assert.True(TestApp.Get<bool>(f, "TCPEntryVerified"));
            Assert.Equal("3K3DEF,2W2XYZ,1K1ABC", Rows(f, "listView1", 0, 4));
            TestApp.Close(f);
        }

        /// <summary>
        /// A contact is added to the shared file, and later edited in it, without going through the
        /// window; both changes must show in the open window after its periodic check.
        /// </summary>
        [Fact]
        public void FileShareCopyListsWhatAnotherCopyAddedOrEdited()
        {
            TestApp.NewSettingsFolder();
            MainWorker.RefreshRate = 300;
            Form1 f = TestApp.Start();
            MainWorker.AddRecord(new VariablesQSORecord { fldCall = "K1ABC", fldSPCNum = "CT", fldBand = "20" }, 0);
            TestApp.Pump(800);
            Assert.Equal("1K1ABC", Rows(f, "listView1", 0, 4));
            AccessDatabaseManager.Execute(MainWorker.userPathFile, "update tblContacts set fldCall = 'K1ABD'", new VariablesQSORecord());
            // Marks the file as edited so the window's next check reloads it.
            MainWorker.WriteEditDeleteFile(MainWorker.userPathFile, false);
            TestApp.Pump(800);
            Assert.Equal("1K1ABD", Rows(f, "listView1", 0, 4));
            TestApp.Close(f);
        }
    }
}
