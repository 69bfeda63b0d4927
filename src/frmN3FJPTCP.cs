/*
 * Dialog that switches the TCP API on or off and sets its port; the controls start from the
 * current settings, and the settings change only when the form closes with OK.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    /// <summary>
    /// The program's API on or off, and its TCP port.
    /// </summary>
    public class frmN3FJPTCP : Form
    {
        private CheckBox chkEnabled = new CheckBox { Text = "Enable the API on TCP port", Checked = Variables.N3FJPTCPEnabled, Bounds = new Rectangle(12, 12, 200, 24) };
        /// <summary>
        /// N3FJPTCP.TCPPort must already lie in 1 to 65535, because NumericUpDown throws when Value
        /// is set outside Minimum and Maximum.
        /// </summary>
        private NumericUpDown numPort = new NumericUpDown { Minimum = 1, Maximum = 65535, Value = N3FJPTCP.TCPPort, Bounds = new Rectangle(215, 12, 80, 24) };

        public frmN3FJPTCP()
        {
            Text = "Application Program Interface (API)";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ClientSize = new Size(330, 80);
            AcceptButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(160, 46, 75, 26) };
            CancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(243, 46, 75, 26) };
            Controls.AddRange(new Control[] { chkEnabled, numPort, (Button)AcceptButton, (Button)CancelButton });
            FormClosed += frmN3FJPTCP_FormClosed;
        }

        private void frmN3FJPTCP_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                Variables.N3FJPTCPEnabled = chkEnabled.Checked;
                N3FJPTCP.TCPPort = (int)numPort.Value;
                // Closing first and reopening only when enabled makes a new port take effect, and
                // it leaves the API closed when it is switched off.
                N3FJPTCP.Close();
                if (chkEnabled.Checked)
                {
                    N3FJPTCP.Open();
                }
            }
        }
    }
}
