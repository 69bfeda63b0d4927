/*
 * Window that lists each networked station in a four-column list and shows the network chat.
 * ShowMessage is fed incoming messages, and ChatEntered hands typed chat lines back to its
 * subscriber. Closing by the user only hides it, so the same instance keeps its list and chat.
 */
using System;
using System.Windows.Forms;

namespace ZalleDor
{
    //Each station's band, mode and operator, and the stations' chat
    public class frmNetworkDisplay : Form
    {
        public Action<string> ChatEntered;
        private ListView lvStations = new ListView { Dock = DockStyle.Top, View = View.Details, Sorting = SortOrder.Ascending };
        private TextBox txtChat = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
        private TextBox txtChatEntry = new TextBox { Dock = DockStyle.Bottom };

        public frmNetworkDisplay()
        {
            Text = "Network Status and Chat";
            foreach (string column in new[] { "Station", "Band", "Mode", "Operator" }) lvStations.Columns.Add(column, 90);
            txtChatEntry.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                {
                    ChatEntered(txtChatEntry.Text);
                    txtChatEntry.Text = "";
                }
            };
            Controls.AddRange(new Control[] { txtChat, txtChatEntry, lvStations });
            FormClosing += (s, e) =>
            {
                // Only a close by the user is cancelled; other close reasons, such as application
                // exit, still close the form.
                e.Cancel = e.CloseReason == CloseReason.UserClosing;
                Hide();
            };
        }

        //Shows itself for a chat line or a new station
        public void ShowMessage(string message)
        {
            string from = NetworkLogging.Field(message, "FROM");
            if (NetworkLogging.Field(message, "TRANSACTION") == "CHAT")
            {
                txtChat.AppendText(from + ": " + NetworkLogging.Field(message, "XMLDATA") + Environment.NewLine);
                Show();
                return;
            }
            // Pops up only for a station that is not yet listed and is not this client itself; the
            // test runs before the old row is removed below.
            if (!lvStations.Items.ContainsKey(from) && from != NetworkBandAndChat.thisClientName)
            {
                Show();
            }
            lvStations.Items.RemoveByKey(from);
            // The station's row is replaced rather than duplicated, keyed by the sender, and the
            // tab-separated XMLDATA parts fill the columns after Station, so "20\tCW\tOP" gives
            // Band 20, Mode CW, Operator OP.
            lvStations.Items.Add(new ListViewItem((from + "\t" + NetworkLogging.Field(message, "XMLDATA")).Split('\t')) { Name = from });
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            //On Mono, a hidden form whose handle is recreated (ShowInTaskbar) is mapped again: hide it once more
            if (!Visible)
            {
                BeginInvoke(new Action(() => { if (!Visible) { Show(); Hide(); } }));
            }
        }
    }
}
