/*
 * Opens the statistics, graph and chatbot windows from the menu, over contacts added straight to
 * the in-memory list, and reads their results.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ZalleDor.Tests
{
    public class WindowsTests
    {
        /// <summary>
        /// Arms a timer before clicking, because a modal window blocks PerformClick until it
        /// closes. 200 ms later the timer finds the one open window of type T and closes it with OK
        /// if it is modal, leaving its fields readable.
        /// </summary>
        static T Open<T>(Form1 f, string item) where T : Form
        {
            T w = null;
            Timer t = new Timer { Interval = 200, Enabled = true };
            t.Tick += (s, e) =>
            {
                t.Stop();
                w = Application.OpenForms.OfType<T>().Single();
                if (w.Modal) w.DialogResult = DialogResult.OK;
            };
            TestApp.MenuItem(f, item).PerformClick();
            TestApp.Pump(400);
            return w;
        }

        static void Add(string band, string mode, double points, string place, string time)
        {
            QSOList.QSOlist.Add(new VariablesQSORecord { fldBand = band, fldMode = mode, fldPoints = points, fldSPCNum = place, fldDateStr = "2024/04/21", fldTimeOnStr = time });
        }

        [Fact]
        public void StatisticsAndGraphCountTheLog()
        {
            TestApp.NewSettingsFolder();
            Form1 f = TestApp.Start();
            Add("20", "SSB", 2, "CT", "18:05");
            Add("20", "SSB", 1, "Japan", "18:40");
            Add("40", "CW", 1, "CT", "20:10");
            string text = TestApp.Get<TextBox>(Open<frmStatistics>(f, "statisticsToolStripMenuItem"), "txtView").Text;
            // The three contacts give 2 on 20 SSB and 1 on 40 CW, one contact worth 2 points and
            // two worth 1, CT counted once as a section, and Japan as DX.
            Assert.Contains(" 20    SSB   2\r\n 40    CW    1\r\n\r\n Rookies (2 points): 1\r\n Veterans (1 point): 2\r\n\r\n Sections worked: 1\r\n CT\r\n\r\n DX worked: 1\r\n Japan", text);
            // The expected counts fit two contacts in the 18:00 hour, none in the 19:00 hour and
            // one in the 20:00 hour.
            Assert.Equal(new[] { 2, 0, 1 }, TestApp.Get<int[]>(Open<frmGraph>(f, "graphToolStripMenuItem1"), "counts"));
            TestApp.Close(f);
        }

        [Fact]
        public void JulietShowsTheChatServiceAnswerOrTheError()
        {
            TestApp.NewSettingsFolder();
            int port = TestApp.FreePort();
            TestApp.RunStandIn(StandIns.ChatService.Run, port);
            Juliet.Address = "http://localhost:" + port + "/";
            Form1 f = TestApp.Start();
            Juliet j = Open<Juliet>(f, "askJulietChatbotToolStripMenuItem");
            TextBox txtAnswers = TestApp.Get<TextBox>(j, "txtAnswers");
            foreach (string question in new[] { "What band?", "Down?" })
            {
                TestApp.Get<TextBox>(j, "txtQuestion").Text = question;
                j.AcceptButton.PerformClick();
                TestApp.PumpUntil(() => txtAnswers.Text.EndsWith("\r\n\r\n"), 10000);  //the answer, or the error
                Juliet.Address = "http://localhost:" + TestApp.FreePort() + "/";
            }
            string answers = txtAnswers.Text;
            Assert.Contains("Juliet: You asked me: \"What band?\"", answers);
            // The failed question's answer is an error text in parentheses.
            Assert.Matches("You: Down\\?\r\nJuliet: \\(.+\\)", answers);
            TestApp.Close(f);
        }
    }
}
