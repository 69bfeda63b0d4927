/*
 * Sends requests to the general log over one shared TCP link, one line out and one line back per
 * request. Ask opens the link on first use and drops it on any failure so the next call
 * reconnects; AddDirect and CheckMasterFileForEntity build their requests on top of it.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Windows.Forms;

namespace ZalleDor
{
    /// <summary>
    /// Client of the general log's (AC Log's) API, one request a line (see README).
    /// </summary>
    public static class N3FJPAPIClient
    {
        public static string Address = "localhost";
        public static int Port = 7801;
        private static TcpClient client;
        private static StreamReader reader;
        private static StreamWriter writer;

        public static void AddDirect(string all)
        {
            foreach (VariablesQSORecord q in QSOList.QSOlist)
            {
                // Each public field of the record becomes name=value, tab separated, after ADD;
                // the first failed request ends the loop, and Ask has already reported it on the
                // label that N3FJPTCP.Initialize stored.
                if (Ask("ADD " + string.Join("\t", typeof(VariablesQSORecord).GetFields().Select(fi => fi.Name + "=" + fi.GetValue(q))), N3FJPTCP.Dialogue) == null)
                {
                    return;
                }
            }
            N3FJPTCP.Dialogue.Text = "Contacts sent to the general log via API: " + QSOList.QSOlist.Count;
        }

        public static void CheckMasterFileForEntity(string entity, Label lblDialogue, string field)
        {
            // An empty entity sends nothing, and passing no label keeps a missing general log
            // silent here.
            if (entity.Length > 0 && Ask("WORKED " + field + " " + entity, null) == "NO")
            {
                FormFunctions.AddToDialogue(lblDialogue, "New country: " + entity);
            }
        }

        public static void CloseClient()
        {
            if (client != null)
            {
                client.Close();
                client = null;
            }
        }

        //One request, its one-line answer; null, said in the dialogue if one is given, when the general log is not there
        private static string Ask(string line, Label lblDialogue)
        {
            try
            {
                if (client == null)
                {
                    client = new TcpClient { ReceiveTimeout = 3000 };
                    // Waits at most half a second; if the link is not up by then, GetStream throws
                    // and the catch below resets it.
                    client.ConnectAsync(Address, Port).Wait(500);
                    reader = new StreamReader(client.GetStream());
                    writer = new StreamWriter(client.GetStream()) { AutoFlush = true };
                }
                writer.WriteLine(line);
                // A closed link reads as null, which is turned into an error so the link is reset;
                // the 3000 ms receive timeout ends a silent wait the same way.
                return reader.ReadLine() ?? throw new IOException();
            }
            catch (Exception)
            {
                CloseClient();
                if (lblDialogue != null)
                {
                    FormFunctions.AddToDialogue(lblDialogue, "The general log (AC Log) is not there at " + Address + ":" + Port + ".");
                }
                return null;
            }
        }
    }
}
