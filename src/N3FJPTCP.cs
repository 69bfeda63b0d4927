/*
 * Lets programs on the same PC drive the entry fields over TCP on the loopback address. Open
 * starts a listener and a Serve thread; each accepted program gets its own thread, whose lines
 * Execute runs on the window's thread through Invoke. The writers kept in clients also get a
 * CHANGE line whenever UpdateAllTextboxChanges is raised. Initialize has to run first, because
 * Serve and Execute use the form and controls it stores.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;

namespace ZalleDor
{
    /// <summary>
    /// The program's API: programs on this PC read and set the entry fields, log the entry and hear each change.
    /// </summary>
    public static class N3FJPTCP
    {
        public static int TCPPort = 7800;
        internal static Label Dialogue;
        private static Form1 form;
        private static List<Control> entryControls;
        private static TcpListener listener;
        private static List<StreamWriter> clients = new List<StreamWriter>();

        public static void Initialize(Form1 f, List<Control> controls, Label lblDialogue, RigInterface rfi)
        {
            form = f;
            entryControls = controls;
            Dialogue = lblDialogue;
        }

        public static void Open()
        {
            // Stops any earlier listener and drops its programs before the port is bound again.
            Close();
            try
            {
                listener = new TcpListener(IPAddress.Loopback, TCPPort);
                listener.Start();
                new Thread(Serve) { IsBackground = true }.Start();
            }
            catch (SocketException ex)
            {
                Dialogue.Text = "The API can't listen on port " + TCPPort + ": " + ex.Message;
            }
        }

        public static void Close()
        {
            if (listener != null)
            {
                listener.Stop();
            }
            clients.ForEach(w => w.BaseStream.Close());
            clients.Clear();
        }

        public static void UpdateAllTextboxChanges(object sender, EventArgs e)
        {
            // Iterates over a copy because Send removes a writer whose program has gone.
            foreach (StreamWriter w in clients.ToArray())
            {
                Send(w, Line("CHANGE", (Control)sender));
            }
        }

        //serves the next program to connect while a new thread waits for the one after; links are used on the window's thread
        private static void Serve()
        {
            try
            {
                Stream stream = listener.AcceptTcpClient().GetStream();
                // The next acceptor starts before this link is served, so more programs can
                // connect while this one is open.
                new Thread(Serve) { IsBackground = true }.Start();
                StreamReader reader = new StreamReader(stream);
                StreamWriter writer = new StreamWriter(stream) { AutoFlush = true };
                form.Invoke(new Action(() => clients.Add(writer)));
                for (string line; (line = reader.ReadLine()) != null; )
                {
                    // Invoke blocks until the window's thread has run the request and written its
                    // answer, so answers keep request order.
                    form.Invoke(new Action(() => Send(writer, Execute(line))));
                }
                // Reached when the program closes its end; a stopped listener or a broken link
                // ends the thread through the empty catch.
                stream.Close();
            }
            catch (Exception)
            {
            }
        }

        private static void Send(StreamWriter w, string line)
        {
            try
            {
                w.WriteLine(line);
            }
            catch (Exception)
            {
                clients.Remove(w);
            }
        }

        //GET field, SET field text, ENTER; on the window's thread
        private static string Execute(string line)
        {
            // At most three words, so SET text keeps its spaces: SET name A B sets that field to A
            // B.
            string[] words = line.Split(new char[] { ' ' }, 3);
            if (line == "ENTER")
            {
                form.LogTheContact();
                return "OK";
            }
            Control c = entryControls.Find(x => words.Length > 1 && x.Name == words[1]);
            // GET must be exactly two words naming the control.
            if (c != null && line == "GET " + c.Name)
            {
                return Line("VALUE", c);
            }
            if (c != null && words[0] == "SET")
            {
                // SET with no text clears the field.
                c.Text = words.Length > 2 ? words[2] : "";
                return "OK";
            }
            return "ERROR " + line;
        }

        private static string Line(string kind, Control c)
        {
            // Line breaks are flattened so a multi-line field stays one protocol line: a, CR LF, b
            // goes out as a b.
            return kind + " " + c.Name + " " + c.Text.Replace("\r", "").Replace("\n", " ");
        }
    }
}
