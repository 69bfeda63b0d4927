// Stand-in for the general log (AC Log) and its API (N3FJPAPIClient; README): keeps the contacts it is sent.
// Lines: "ADD <fldName=value>..." (tab-separated) -> OK; "WORKED COUNTRYWORKED <country>" -> YES or NO.
// Run: mono stubs/StandIns/bin/Debug/net48/StandIns.exe GeneralLog [port, default 7801]
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace StandIns
{
    public static class GeneralLog
    {
        private static List<string> contacts = new List<string>();

        public static void Run(string[] args)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, args.Length > 0 ? int.Parse(args[0]) : 7801);
            listener.Start();
            while (true)
            {
                new Thread(Serve) { IsBackground = true }.Start(listener.AcceptTcpClient().GetStream());
            }
        }

        private static void Serve(object stream)
        {
            StreamReader reader = new StreamReader((Stream)stream);
            StreamWriter writer = new StreamWriter((Stream)stream) { AutoFlush = true };
            for (string line; (line = reader.ReadLine()) != null; )
            {
                string[] words = line.ToUpper().Split(new char[] { ' ' }, 3);
                bool add = line.StartsWith("ADD ");
                lock (contacts)
                {
                    if (add)
                    {
                        contacts.Add("\t" + line.Substring(4).ToUpper() + "\t");
                    }
                    //WORKED <FIELD> <value>: YES when a contact has fld<FIELD>=<value>
                    writer.WriteLine(add ? "OK" : words.Length == 3 && contacts.Exists(c => c.Contains("\tFLD" + words[1] + "=" + words[2] + "\t")) ? "YES" : "NO");
                }
            }
            ((Stream)stream).Close();
        }
    }
}
