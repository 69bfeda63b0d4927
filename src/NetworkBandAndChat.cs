/*
 * Links the stations of a network in a star: the station whose host name is ServerName accepts
 * connections, and each other station keeps one link to it, retrying while running. Every received
 * line goes to MessageReceived; on the server a non-empty answer is written to all linked peers,
 * which is how messages pass between clients. Peers holds the writers of live links and is locked
 * because each link runs on its own thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ZalleDor
{
    //The station named ServerName listens on Port, the others connect to it; a message a line
    public class NetworkBandAndChat
    {
        public static bool NetworkFunctionsEnabled = false;
        public static string ServerName = "localhost";
        public static int Port = 7710;
        public static string thisClientName = Dns.GetHostName();

        //On a network thread; on the server the answer goes on to every client
        public event Func<string, string> MessageReceived;

        private readonly List<StreamWriter> peers = new List<StreamWriter>();
        private TcpListener listener;
        private bool running = true;

        public static bool Serving()
        {
            // Case-insensitive, so host names that differ only in case still pick the server.
            return string.Equals(thisClientName, ServerName, StringComparison.OrdinalIgnoreCase);
        }

        public void StartService()
        {
            new Thread(() =>
            {
                while (running)
                {
                    try
                    {
                        if (!Serving())
                        {
                            // Blocks until the link drops, then reconnects at once; a failed
                            // connect throws and waits the 2 seconds below.
                            Read(new TcpClient(ServerName, Port), false);
                            continue;
                        }
                        listener = new TcpListener(IPAddress.Any, Port);
                        listener.Start();
                        // Loops accepting, one reading thread per client; only an error such as
                        // StopService stopping the listener leaves it, through the catch.
                        while (true)
                        {
                            TcpClient client = listener.AcceptTcpClient();
                            new Thread(() => Read(client, true)) { IsBackground = true }.Start();
                        }
                    }
                    catch
                    {
                    }
                    Thread.Sleep(2000);
                }
            }) { IsBackground = true }.Start();
        }

        private void Read(TcpClient peer, bool fromClient)
        {
            StreamWriter writer = new StreamWriter(peer.GetStream()) { AutoFlush = true };
            lock (peers) peers.Add(writer);
            try
            {
                StreamReader reader = new StreamReader(peer.GetStream());
                for (string line; (line = reader.ReadLine()) != null; )
                {
                    string answer = MessageReceived(line);
                    // Clients ignore answers; the server sends them to every peer, the sender
                    // included.
                    if (fromClient && !string.IsNullOrEmpty(answer)) Write(answer);
                }
            }
            catch  //the link dropped
            {
            }
            lock (peers) peers.Remove(writer);
            peer.Close();
        }

        private void Write(string message)
        {
            // A failed write to one peer is skipped so the others still get the message.
            lock (peers) peers.ForEach(peer => { try { peer.WriteLine(message); } catch { } });
        }

        public bool ClientConnectionStatus()
        {
            // On a client this is true while its link to the server is in peers.
            return Serving() || peers.Count > 0;
        }

        public void SendFromClientToServer(string message)
        {
            SendFromServerToClients(message);
        }

        //The server hears itself too, and sends on its answer
        public void SendFromServerToClients(string message)
        {
            if (!Serving())
            {
                // A client only writes to its link; the server handles the message as if it had
                // received it.
                Write(message);
                return;
            }
            string answer = MessageReceived(message);
            if (!string.IsNullOrEmpty(answer)) Write(answer);
        }

        public void StopService()
        {
            running = false;
            listener?.Stop();
            // Closing each stream makes the reading threads fail out of ReadLine and remove
            // themselves.
            lock (peers) peers.ForEach(peer => peer.BaseStream.Close());
        }
    }
}
