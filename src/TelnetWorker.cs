/*
 * Connects to a telnet DX cluster on a background thread, turns each "DX de" line into a spot and
 * keeps the newest 100 in the shared Spots list. Lines reach the UI thread by BeginInvoke on
 * ResizeDXSpotting.f, so that form must exist before OpenTelnet. AddSpot looks up the QTH and
 * distance, then ShowSpots rechecks every spot's status, refills the list and recolors the section
 * labels. A spot holds 1 call, 2 MHz, 3 QTH, 4 status, 5 comment, 6 and 8 country data, 7 time, 9
 * bearing and 10 miles.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace ZalleDor
{
    //The telnet DX cluster and its spots, newest first
    public class TelnetWorker
    {
        public static bool Enabled = false;
        public static string Host = "localhost", LoginCall = "";
        public static int Port = 7300, KeepAliveMinutes = 10;
        public static List<string[]> Spots = new List<string[]>();
        private TcpClient client;
        private StreamWriter writer;
        private frmDXSpotting form;
        /// <summary>
        /// Calls of IncrementKeepAliveCounter so far; a blank line goes out on each multiple of
        /// KeepAliveMinutes, calls 10, 20, 30 with the default of 10.
        /// </summary>
        private int minutes;

        public bool TelnetEnabled() { return Enabled; }
        public int TelnetDXDataSource() { return 0; }
        public bool TelnetKeepAliveEnabled() { return KeepAliveMinutes > 0; }

        public void IncrementKeepAliveCounter()
        {
            // KeepAliveMinutes must be above 0, as TelnetKeepAliveEnabled reports, since the
            // modulo by 0 throws.
            if (++minutes % KeepAliveMinutes == 0)
            {
                Send("");
            }
        }

        public bool Send(string line)
        {
            // Returns false instead of throwing when no connection has set writer yet or the
            // socket has dropped.
            try
            {
                writer.WriteLine(line);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void OpenTelnet()
        {
            // An earlier connection is closed first, and the new client is stored before its
            // thread starts, so Read can tell whether it is still the current one.
            CloseTelnet();
            client = new TcpClient();
            new Thread(Read) { IsBackground = true }.Start(client);
        }

        public void CloseTelnet()
        {
            // Swapping in null before closing marks the client as closed on purpose: Read's
            // filtered catch then sees client != c and stays silent.
            Interlocked.Exchange(ref client, null)?.Close();
        }

        public void StartDXSpottingFormInvisibly()
        {
            form = new frmDXSpotting();
            if (Enabled)
            {
                OpenTelnet();
            }
        }

        public void ShowDXSpottingForm()
        {
            form.Show();
        }

        private void Read(object tcp)
        {
            TcpClient c = (TcpClient)tcp;
            try
            {
                c.Connect(Host, Port);
                writer = new StreamWriter(c.GetStream()) { AutoFlush = true, NewLine = "\r\n" };
                // The login is LoginCall when set, otherwise the user's own call.
                Send(LoginCall.Length > 0 ? LoginCall : Variables.userCall);
                // Reads until the cluster closes the stream; a null line at the end is turned into
                // an exception so it leaves by the same catch as a dropped socket.
                for (StreamReader reader = new StreamReader(c.GetStream()); ; )
                {
                    string line = reader.ReadLine() ?? throw new EndOfStreamException();
                    // Each line is handled on the UI thread, where Spots and the form's controls
                    // are changed.
                    ResizeDXSpotting.f.BeginInvoke(new Action(() => AddSpot(line)));
                }
            }
            catch (Exception) when (client == c)  //not closed by CloseTelnet: the cluster is gone, drop it
            {
                // Only a connection that is still current reports its loss in the main window's
                // dialogue label; a client closed or replaced by CloseTelnet ends quietly in the
                // second catch.
                c.Close();
                ResizeDXSpotting.f.BeginInvoke(new Action(() => FormFunctions.AddToDialogue((Label)ResizeDXSpotting.f.Controls["lblDialogue"], "No connection to the DX cluster at " + Host + ":" + Port + ".")));
            }
            catch (Exception)
            { }
        }

        //A "DX de" line becomes the newest spot
        private void AddSpot(string line)
        {
            form.txtRaw.AppendText(line + "\r\n");
            // Groups: 1 frequency in kHz, 2 call, 3 comment, 4 HHMMZ time; "DX de ABC: 7025.5 XYZ
            // test 0130Z" gives 7025.5, XYZ, "test" and 0130Z.
            Match m = Regex.Match(line, @"^DX de [^:]*:\s*(\d+\.?\d*)\s+(\S+)\s*(.*?)\s*(\d{4}Z)");
            double lat1, lon1, lat2, lon2, bearing, miles;
            if (!m.Success)
            {
                return;
            }
            string call = m.Groups[2].Value.ToUpper();
            string[] country = CountryList.Lookup(call) ?? new[] { "", "", "" }, history;
            VariablesQSORecord logged = QSOList.QSOlist.FindLast(q => q.fldCall == call && !string.IsNullOrEmpty(q.fldSPCNum));
            // The QTH comes from the last logged contact with this call that has fldSPCNum, else
            // from field 9 of its history entry, else for Canada a section from the call, else "".
            string qth = logged != null ? logged.fldSPCNum : HistoryFile.History.TryGetValue(call, out history) && history[9].Length > 0 ? history[9]
                : country[1] == "Canada" ? BandSectionStateLookup.CanadianSectionFromCall(country[0], 1) : "";
            // NWT, PEI, NF and LB become NT, PE and NL, and an empty QTH becomes the country name
            // country[1].
            qth = qth == "NWT" ? "NT" : qth == "PEI" ? "PE" : qth == "NF" || qth == "LB" ? "NL" : qth.Length > 0 ? qth : country[1];  //as the call field's Leave has them
            // The kHz frequency is kept in MHz to five places: 7025.5 becomes "7.02550".
            string[] spot = { "", call, (double.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture) / 1000).ToString("N5"), qth, "", m.Groups[3].Value, country[0], m.Groups[4].Value, country[2], "", "" };
            // Bearing and miles are filled only when both the user's state and the QTH have known
            // coordinates; otherwise fields 9 and 10 stay "".
            if (MiscellaneousFunctions.LatLong(Variables.userState, out lat1, out lon1) && MiscellaneousFunctions.LatLong(qth, out lat2, out lon2))
            {
                MiscellaneousFunctions.BearingAndMiles(lat1, lon1, lat2, lon2, out bearing, out miles);
                spot[9] = Math.Round(bearing).ToString();
                spot[10] = Math.Round(miles).ToString();
            }
            Spots.Insert(0, spot);
            // The new spot goes first and Spots is trimmed to its 100 newest.
            Spots = Spots.Take(100).ToList();
            ShowSpots();
        }

        //Decides their status again and shows them
        public static void ShowSpots()
        {
            // Status depends on what has been logged, so every spot is rechecked on each call, not
            // just the newest.
            Spots.ForEach(s => s[4] = DXFiltering.SpotStatus(s[1], s[3], DXFiltering.Band(s)));
            DXFiltering.Fill(ResizeDXSpotting.c, Spots);
            OtherMultiplierLists.ColorSectionsOnLoad(ResizeDXSpotting.f);
            // Each open window whose Tag holds an Action is redrawn, as frmDXSpottingGraph2 stores
            // its draw method there.
            foreach (Form w in Application.OpenForms)
            {
                (w.Tag as Action)?.Invoke();  //a spot window's
            }
        }

        //The newest spot of a needed section
        public static string[] NeededSpot(string section)
        {
            // With Spots newest first, Find returns the most recent matching spot, or null when
            // there is none.
            return Spots.Find(s => s[3] == section && s[4] == "New section");
        }
    }
}
