// Stand-in for the scoreboard Web upload posts the status to: keeps each call's latest, a GET lists them.
// Start: StandIns.exe Scoreboard [port, default 7900]
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace StandIns
{
    public static class Scoreboard
    {
        public static void Run(string[] args)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://localhost:" + (args.Length > 0 ? args[0] : "7900") + "/");
            listener.Start();
            Dictionary<string, XElement> latest = new Dictionary<string, XElement>();
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                if (context.Request.HttpMethod == "POST")
                {
                    XElement status = XElement.Parse(new StreamReader(context.Request.InputStream).ReadToEnd());
                    status.Element("Password").Remove();
                    latest[status.Element("Call").Value] = status;
                }
                byte[] answer = Encoding.UTF8.GetBytes(new XElement("Scoreboard", latest.Values).ToString());
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
            }
        }
    }
}
