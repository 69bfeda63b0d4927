// Stands in for the maker's registration server, which can't be had: it takes "REGISTER <call> <password>" lines over TCP
// and refuses every one (no call sign or password is ever accepted).
// Start: mono stubs/StandIns/bin/Debug/net48/StandIns.exe RegistrationServer [port]   (port 7301 unless given)
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace StandIns
{
    public static class RegistrationServer
    {
        public static void Run(string[] args)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, args.Length > 0 ? int.Parse(args[0]) : 7301);
            listener.Start();
            Console.WriteLine("Registration server stand-in listening on " + listener.LocalEndpoint);
            while (true)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    string[] request = (new StreamReader(client.GetStream()).ReadLine() ?? "").Split(' ');
                    StreamWriter writer = new StreamWriter(client.GetStream());
                    writer.Write(request.Length == 3 && request[0] == "REGISTER" ? "REFUSED " + request[1] + ": no registration for this call sign and password\n" : "REFUSED bad request\n");
                    writer.Flush();
                }
            }
        }
    }
}
