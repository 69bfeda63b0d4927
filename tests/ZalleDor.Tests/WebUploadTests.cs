using System;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace ZalleDor.Tests
{
    public class WebUploadTests
    {
        static readonly int Port = TestApp.FreePort();
        static readonly string Board = "http://localhost:" + Port + "/";

        static WebUploadTests()
        {
            TestApp.RunStandIn(StandIns.Scoreboard.Run, Port);
        }

        static XElement Status(string call)
        {
            // Null when the board holds no entry for the call.
            return XElement.Parse(new WebClient().DownloadString(Board)).Elements().SingleOrDefault(s => s.Element("Call").Value == call);
        }

        [Fact]
        public void MinuteTickSendsTheNewScoreOnceTheMinutesPassAndSaysWhenTheBoardIsDown()
        {
            TestApp.NewSettingsFolder();
            WebContestStatusUploader.Enabled = true;
            WebContestStatusUploader.Address = Board;
            WebContestStatusUploader.Call = "KD9TIC";
            // With two minutes, the first tick sends nothing and the second sends a score of 1 for
            // the one listed contact.
            WebContestStatusUploader.Minutes = 2;
            Form1 f = TestApp.Start();
            QSOList.QSOlist.Add(new VariablesQSORecord());
            TestApp.Call(f, "UpdateScoreLabels");
            TestApp.Call(f, "tmrMinute_Tick", null, null);
            Assert.Null(Status("KD9TIC"));
            TestApp.Call(f, "tmrMinute_Tick", null, null);
            Assert.Equal("1", Status("KD9TIC").Element("Score").Value);
            // With an unused port and one minute, the next tick's upload fails and the dialogue
            // line says so.
            WebContestStatusUploader.Address = "http://localhost:" + TestApp.FreePort() + "/";
            WebContestStatusUploader.Minutes = 1;
            TestApp.Call(f, "tmrMinute_Tick", null, null);
            // Turned off before asserting, so a failed assertion leaves no upload enabled for
            // later tests.
            WebContestStatusUploader.Enabled = false;
            Assert.Contains("failed", TestApp.Get<Label>(f, "lblDialogue").Text);
            TestApp.Close(f);
        }
    }
}
