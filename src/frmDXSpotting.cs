/*
 * Edits TelnetWorker's host, port, login call and keep-alive minutes, writing each change through
 * as it is typed. It connects, disconnects and sends typed commands through
 * MainWorker.telnetWorker. A user's close only hides the window, so the same instance and its
 * txtRaw remain for later.
 */
using System;
using System.Windows.Forms;

namespace ZalleDor
{
    //The DX cluster's settings, text and command line; closing hides it
    public class frmDXSpotting : Form
    {
        private FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Top };
        public TextBox txtRaw = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
        private TextBox txtCommand = new TextBox { Dock = DockStyle.Bottom };

        public frmDXSpotting()
        {
            Text = "DX Spotting";
            Width = 900;
            // Docking goes from the last-added control first: panel takes the top, then txtCommand
            // the bottom, and txtRaw fills the rest.
            Controls.AddRange(new Control[] { txtRaw, txtCommand, panel });
            Add("Host", TelnetWorker.Host, s => TelnetWorker.Host = s);
            // A port that doesn't parse keeps the previous one.
            Add("Port", TelnetWorker.Port, s => TelnetWorker.Port = int.TryParse(s, out int port) ? port : TelnetWorker.Port);
            Add("Login call", TelnetWorker.LoginCall, s => TelnetWorker.LoginCall = s);
            Add("Keep-alive minutes", TelnetWorker.KeepAliveMinutes, s => TelnetWorker.KeepAliveMinutes = int.TryParse(s, out int minutes) ? minutes : TelnetWorker.KeepAliveMinutes);
            CheckBox enabled = new CheckBox { Text = "Enabled", Checked = TelnetWorker.Enabled };
            enabled.CheckedChanged += (s, e) => TelnetWorker.Enabled = enabled.Checked;
            Button connect = new Button { Text = "Connect" }, disconnect = new Button { Text = "Disconnect" };
            connect.Click += (s, e) => MainWorker.telnetWorker.OpenTelnet();
            disconnect.Click += (s, e) => MainWorker.telnetWorker.CloseTelnet();
            panel.Controls.AddRange(new Control[] { enabled, connect, disconnect });
            txtCommand.KeyPress += (s, e) =>
            {
                // Cleared only when Send reports success, so a failed command stays to be sent
                // again.
                if (e.KeyChar == '\r' && MainWorker.telnetWorker.Send(txtCommand.Text))
                {
                    txtCommand.Text = "";
                }
            };
            FormClosing += (s, e) =>
            {
                // Only a user's close is cancelled; other close reasons go ahead after the Hide.
                e.Cancel = e.CloseReason == CloseReason.UserClosing;
                Hide();
            };
        }

        private void Add(string label, object value, Action<string> set)
        {
            TextBox box = new TextBox { Text = value.ToString() };
            // Every keystroke writes the box's text through its setter.
            box.TextChanged += (s, e) => set(box.Text);
            panel.Controls.AddRange(new Control[] { new Label { Text = label, AutoSize = true }, box });
        }
    }
}
