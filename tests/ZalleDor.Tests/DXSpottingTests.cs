using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Xunit;

namespace ZalleDor.Tests
{
    public class DXSpottingTests
    {
        static readonly int Port = TestApp.FreePort();
        static StreamWriter other;

        //Logged in (K1ABC in MA by history), with another user's spots
        static Form1 Start(params string[] spots)
        {
            if (other == null)
            {
                TestApp.RunStandIn(StandIns.DXCluster.Run, Port);
                other = new StreamWriter(new TcpClient("127.0.0.1", Port).GetStream()) { AutoFlush = true };
                other.WriteLine("W9X");
            }
            TestApp.NewSettingsFolder();
            TelnetWorker.Enabled = true;
            TelnetWorker.Port = Port;
            Variables.userState = "IL";
            Form1 f = TestApp.Start();
            HistoryFile.History["K1ABC"] = "K1ABC,,,,,,,,,MA".Split(',');
            TestApp.PumpUntil(() => TestApp.Get<TextBox>(TestApp.Get<Form>(MainWorker.telnetWorker, "form"), "txtRaw").Text.Contains("Hello"), 3000);
            Array.ForEach(spots, s => other.WriteLine("DX " + s));
            // Spots arrive over another connection; pumping until the count matches keeps the
            // assertions from running ahead of the relay.
            TestApp.PumpUntil(() => TelnetWorker.Spots.Count == spots.Length, 3000);
            return f;
        }

        static string Text(Form f, params string[] names) => string.Join(" ", names.Select(n => f.Controls[n].Text));

        [Fact]
        public void SpotsAreListedAndTaken()
        {
            Form1 f = Start("3550 K1ABC", "14025 G3ABC cq rr");
            // Spots[0] is G3ABC, the later of the two spots, and its eighth field is left out of
            // the comparison; 14025 kHz shows as 14.02500.
            Assert.Equal(" G3ABC 14.02500 England New country cq rr G EU 46 4052", string.Join(" ", TelnetWorker.Spots[0].Where((s, i) => i != 7)));
            Label ma = (Label)f.Controls["lblSecMA"];
            // K1ABC is spotted and lies in MA by history, while nothing is logged there, so MA
            // takes the needed-spot colour.
            Assert.Equal(Variables.MultiplierColorNeededSpot, ma.ForeColor);
            TestApp.Call(f, "SectionMouseHover", ma, EventArgs.Empty);
            TestApp.Call(f, "SectionMouseClick", ma, EventArgs.Empty);
            // Taking the MA spot fills the call, the frequency (3550 kHz as 3.55000) and the
            // section, and the hover text names the spot.
            Assert.StartsWith("K1ABC 3.55000 MA Massachusetts   Contacts: 0   Spot: K1ABC on 3.55000", Text(f, "txtEntryCall", "txtEntryFrequency", "txtEntrySpcNum", "lblPossibleDuplicates"));
            ListView lv = TestApp.Get<ListView>(f, "lvDXSpot");
            lv.Items[0].Selected = true;
            TestApp.Call(f, "lvDXSpot_Click", lv, EventArgs.Empty);
            // Clicking the selected spot takes G3ABC; 14025 kHz gives band 20 and mode CW.
            Assert.Equal("G3ABC 14.02500 20 CW", Text(f, "txtEntryCall", "txtEntryFrequency", "lblBand", "lblMode"));
            Variables.MultiplierColorNeededSpot = f.Controls["lblSecCT"].ForeColor;  //the user's colour for unworked sections too
            // With the two colours made equal, hovering CT must still run without throwing;
            // nothing is asserted after it.
            TestApp.Call(f, "SectionMouseHover", f.Controls["lblSecCT"], EventArgs.Empty);
            TestApp.Close(f);
        }

        [Fact]
        public void SpotOnEntryAndJumpOnEntry()
        {
            Form1 f = Start("14250 VE3XYZ", "21025 JA1ABC", "7200 W1AW");
            // Nothing has been logged yet, so there is nothing to spot.
            TestApp.Call(f, "btnSpotLast_Click", null, null);
            Assert.StartsWith("Nothing", Text(f, "lblDialogue"));
            foreach (string item in new[] { "spotOnEntry", "jumpToNextSpotOnEntry" })
            {
                // Both options are clicked on in the fresh settings, so each acts on the next
                // enter.
                TestApp.MenuItem(f, item + "DisableWhenRunningAFrequencyToolStripMenuItem").PerformClick();
            }
            QSOList.QSOlist.Add(new VariablesQSORecord { fldCall = "W1AW", fldBand = "20", fldFrequency = "14.2" });
            MainWorker.PostEnterProcessing(f, null, null);
            // The form's own spot of W1AW comes back through the cluster, which relays to every
            // user, making four spots.
            TestApp.PumpUntil(() => TelnetWorker.Spots.Count == 4, 3000);
            Assert.Equal("JA1ABC 21.02500", Text(f, "txtEntryCall", "txtEntryFrequency"));
            // The first field is empty, so no extra space follows the dialogue. Field 4 runs
            // newest first: W1AW on 20 m is a Dupe of the logged contact, and W1AW on 7200 kHz was
            // Worked on another band. JA1ABC is a New country and VE3XYZ a New section.
            Assert.Equal("Spotted W1AW on 14.2. W1AW 14.20000 USA Dupe,Worked,New country,New section", Text(f, "lblDialogue") + string.Join(" ", TelnetWorker.Spots[0].Take(4)) + " " + string.Join(",", TelnetWorker.Spots.Select(s => s[4])));

            //the cluster goes down: the dialogue says so, and nothing is spotted
            TcpListener gone = new TcpListener(IPAddress.Loopback, 0);
            // Port 0 lets the system pick a free port; the listener accepts the form's connection,
            // reads one line and drops it, so the cluster seems to go down.
            gone.Start();
            TelnetWorker.Port = ((IPEndPoint)gone.LocalEndpoint).Port;
            MainWorker.telnetWorker.OpenTelnet();
            TcpClient cluster = gone.AcceptTcpClient();
            new StreamReader(cluster.GetStream()).ReadLine();
            cluster.Close();
            // Waits for the worker to report the lost connection before the next enter.
            TestApp.PumpUntil(() => Text(f, "lblDialogue").Contains("No connection"), 3000);
            string said = Text(f, "lblDialogue");
            MainWorker.PostEnterProcessing(f, null, null);
            // said holds the message about the lost connection, and the enter after it adds that
            // the form is not connected.
            Assert.EndsWith("No connection to the DX cluster at localhost:" + TelnetWorker.Port + ". Not connected to the DX cluster.", said + " " + Text(f, "lblDialogue"));
            TestApp.Close(f);
        }

        [Fact]
        public void SpotWindowsAndClusterWindow()
        {
            Form1 f = Start("14250 VE3ABC", "7200 W2XYZ", "14025 G3ABC");
            // Opens the band map, the large spot list, the summary graph and the cluster window;
            // their forms are then found in Application.OpenForms.
            foreach (string item in new[] { "bandMap", "largeDXSpotsForm", "dXSpotsSummaryGraph", "configure" })
            {
                TestApp.MenuItem(f, item + "ToolStripMenuItem").PerformClick();
            }
            Form[] windows = Application.OpenForms.Cast<Form>().ToArray();
            ListView map = (ListView)windows.OfType<frmBandMap>().Single().Controls[0];
            // The band map lists only the 20 m spots, G3ABC at 14025 and VE3ABC at 14250, so item
            // 1 is VE3ABC, which is taken as 20 m SSB.
            map.Items[1].Selected = true;
            TestApp.Call(map, "OnClick", EventArgs.Empty);
            Assert.Equal("VE3ABC 14.25000 20 SSB", Text(f, "txtEntryCall", "txtEntryFrequency", "txtEntryBand", "txtEntryMode"));
            TextBox command = TestApp.Get<TextBox>(windows.OfType<frmDXSpotting>().Single(), "txtCommand");
            command.Text = "DX 14030 K2ABC";
            // Enter sends the typed line to the cluster, which relays it back as a fourth spot.
            TestApp.Call(command, "OnKeyPress", new KeyPressEventArgs('\r'));
            TestApp.PumpUntil(() => map.Items.Count == 3, 3000);
            Assert.Equal("G3ABC K2ABC VE3ABC", string.Join(" ", map.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text)));
            // The large list shows all four spots, W2XYZ on 40 m included.
            Assert.Equal(4, ((ListView)windows.Single(w => w.Text == "DX Spots").Controls[0]).Items.Count);
            // One mark per spot: W2XYZ on 40 m, and G3ABC, VE3ABC and K2ABC on 20 m.
            Assert.Equal(" 40 m # 1\r\n 20 m ### 3", TestApp.Get<Label>(windows.OfType<frmDXSpottingGraph2>().Single(), "bars").Text);
            TestApp.Close(f);
        }
    }
}
