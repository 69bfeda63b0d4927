// Stand-in for a DX cluster: asks "login: ", relays each "DX <kHz> <call> <comment>" as "DX de <login>: ... <hhmm>Z".
// Run: mono stubs/StandIns/bin/Debug/net48/StandIns.exe DXCluster [port]
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace StandIns
{
    public static class DXCluster
    {
        private static ConcurrentDictionary<StreamWriter, string> users = new ConcurrentDictionary<StreamWriter, string>();

        public static void Run(string[] args)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, args.Length > 0 ? int.Parse(args[0]) : 7300);
            listener.Start();
            while (true)
            {
                new Thread(Serve) { IsBackground = true }.Start(listener.AcceptTcpClient().GetStream());
            }
        }

        private static void Serve(object stream)
        {
            StreamReader reader = new StreamReader((Stream)stream);
            StreamWriter writer = new StreamWriter((Stream)stream) { AutoFlush = true, NewLine = "\r\n" };
            try
            {
                writer.Write("login: ");
                string login = reader.ReadLine().Trim();
                users[writer] = login;
                writer.WriteLine("Hello " + login);
                for (string line; (line = reader.ReadLine()) != null; )
                {
                    string[] w = line.Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
                    // Any other line, a SH/DX command for one, is dropped here without a reply,
                    // whereas a real cluster answers its commands.
                    if (w.Length < 3 || w[0].ToUpper() != "DX") continue;
                    foreach (StreamWriter user in users.Keys)
                    {
                        lock (user) user.WriteLine("DX de {0}: {1} {2} {3} {4:HHmm}Z", login, w[1], w[2].ToUpper(), w.Length > 3 ? w[3] : "", DateTime.UtcNow);
                    }
                }
            }
            catch (Exception)
            { }
            users.TryRemove(writer, out string gone);
        }
    }
}
