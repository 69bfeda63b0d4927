// Stand-in for the chat service that Ask Juliet posts each question to (plain text): answers by saying what it was asked.
// Start: StandIns.exe ChatService [port, default 7950]
using System.IO;
using System.Net;
using System.Text;

namespace StandIns
{
    public static class ChatService
    {
        public static void Run(string[] args)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://localhost:" + (args.Length > 0 ? args[0] : "7950") + "/");
            listener.Start();
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string question = new StreamReader(context.Request.InputStream).ReadToEnd();
                byte[] answer = Encoding.UTF8.GetBytes("You asked me: \"" + question + "\"");
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
            }
        }
    }
}
