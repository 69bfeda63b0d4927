using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ZalleDor.Tests
{
    public class RigInterfaceTests
    {
        [Fact]
        public void WindowFollowsTheRigASpotMovesItCloseClosesThePort()
        {
            string folder = TestApp.NewSettingsFolder(), a = Path.GetTempFileName(), b = a + "b";
            Process socat = Process.Start("socat", "pty,raw,echo=0,link=" + a + " pty,raw,echo=0,link=" + b);
            // Waits up to 5 seconds for socat to create the second link.
            SpinWait.SpinUntil(() => File.Exists(b), 5000);
            Console.SetIn(TextReader.Null);  //the stand-in's dial takes no typed lines from the test run's own input
            new Thread(() => { try { StandIns.Rig.Run(new[] { b, "14.2" }); } catch { } }) { IsBackground = true }.Start();
            RigInterface.RigName = "Kenwood";
            RigInterface.PortName = a;
            Form1 f = TestApp.Start();
            TestApp.Pump(1500);
            // Formatted with N5 in the current culture, matching how the label is expected to show
            // it.
            Assert.Equal(14.2.ToString("N5"), TestApp.Get<Label>(f, "lblUserFrequency").Text);
            Assert.Equal("20", TestApp.Get<Label>(f, "lblBand").Text);
            Assert.Equal("CW", Variables.currentMode);

            ListView spots = TestApp.Get<ListView>(f, "lvDXSpot");
            // A spot at 7.2, selected before the click handler runs.
            spots.Items.Add(new ListViewItem(new[] { "", "K1ABC", 7.2.ToString(), "" })).Selected = true;
            TestApp.Call(f, "lvDXSpot_Click", spots, EventArgs.Empty);
            TestApp.Pump(900);
            Assert.Equal("40", TestApp.Get<Label>(f, "lblBand").Text);

            //the radio stops answering: the window says so, and closing still saves the settings
            Process.Start("kill", "-STOP " + socat.Id).WaitForExit();
            TestApp.Pump(2000);
            Assert.EndsWith("stopped answering.", TestApp.Get<Label>(f, "lblDialogue").Text);
            TestApp.Close(f);
            // Set back so later windows don't open a rig port.
            RigInterface.RigName = "None";
            socat.Kill();
            File.Delete(a);
            File.Delete(b);
            Assert.False(RigInterface.PollingRig || TestApp.Get<Stream>(TestApp.Get<RigInterface>(f, "RFI"), "reader").CanRead);
            Assert.True(File.Exists(Path.Combine(folder, "Settings.xml")));
        }
    }
}
