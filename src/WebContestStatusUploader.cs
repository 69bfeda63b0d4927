/*
 * Posts the contest score and rates as an XML status to a web address. Each MinuteTick counts a
 * minute, and once Minutes of them pass with uploading enabled, the current labels and values are
 * sent synchronously; a failure is shown in the main window's dialogue label.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;

namespace ZalleDor
{
    public static class WebContestStatusUploader
    {
        public static string LabelScore1 = "", LabelScore2 = "", LabelScore3 = "", LabelScore4 = "";
        public static string ValueScore1 = "", ValueScore2 = "", ValueScore3 = "", ValueScore4 = "";
        public static string Q20 = "", Q60 = "";
        public static bool Enabled;
        public static string Address = "http://localhost:7900/", Call = "", Password = "";
        public static int Minutes = 5;
        private static int minutesWaited;
        private static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

        public static void LoadPreferences()
        {
            if (Call == "")
            {
                Call = Variables.userCall;
            }
        }

        public static void MinuteTick()
        {
            // minutesWaited counts only while Enabled; with Minutes 5 the fifth tick sends and
            // restarts the count, and Minutes 0 or less sends on every tick.
            if (Enabled && ++minutesWaited >= Minutes)
            {
                minutesWaited = 0;
                // Needs an open form named Form1 with a lblDialogue control; a successful send
                // returns null and leaves the label's text as it was.
                Control lbl = Application.OpenForms["Form1"].Controls["lblDialogue"];
                lbl.Text = Send() ?? lbl.Text;
            }
        }

        //null when sent, else why not
        private static string Send()
        {
            // Call and Password go in as plain element text, the contest name is fixed, and the
            // time is UTC to the minute.
            XElement status = new XElement("ContestStatus", new XElement("Call", Call), new XElement("Password", Password),
                new XElement("Contest", "ARRL Rookie Roundup"), new XElement("Mode", Variables.ModeForThisContest),
                Score(LabelScore1, ValueScore1), Score(LabelScore2, ValueScore2), Score(LabelScore3, ValueScore3), Score(LabelScore4, ValueScore4),
                new XElement("Rate20", Q20), new XElement("Rate60", Q60), new XElement("TimeUTC", DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm")));
            try
            {
                // Waiting on Result blocks the calling thread for up to the 5 s client timeout; a
                // non-success status throws from EnsureSuccessStatusCode and lands in the catch.
                client.PostAsync(Address, new StringContent(status.ToString(), Encoding.UTF8, "text/xml")).Result.EnsureSuccessStatusCode();
                return null;
            }
            catch (Exception e)
            {
                // Result wraps failures in an AggregateException, so the inner exception's message
                // is shown when there is one.
                return "Web upload to " + Address + " failed: " + (e.InnerException ?? e).Message;
            }
        }

        private static XElement Score(string label, string value)
        {
            // Each score is an element with its label as an attribute and its value as text, such
            // as Label "QSOs" with value 42.
            return new XElement("Score", new XAttribute("Label", label), value);
        }
    }
}
