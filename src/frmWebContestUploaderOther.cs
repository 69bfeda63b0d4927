/*
 * Dialog for the web scoreboard upload settings: five labelled rows start from
 * WebContestStatusUploader's current values, and the OK button writes them all back before the
 * form closes.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    public class frmWebContestUploaderOther : Form
    {
        private CheckBox chkEnabled;
        private TextBox txtAddress, txtCall, txtPassword;
        private NumericUpDown numMinutes;

        public frmWebContestUploaderOther()
        {
            Text = "Web Upload";
            ClientSize = new Size(440, 210);
            chkEnabled = Row(new CheckBox { Checked = WebContestStatusUploader.Enabled }, "Upload", 0);
            txtAddress = Row(new TextBox { Text = WebContestStatusUploader.Address }, "Scoreboard address", 1);
            txtCall = Row(new TextBox { Text = WebContestStatusUploader.Call }, "Your call there", 2);
            txtPassword = Row(new TextBox { Text = WebContestStatusUploader.Password, UseSystemPasswordChar = true }, "Password", 3);
            // Maximum keeps NumericUpDown's default of 100, so Minutes must be 1 to 100 when the
            // form opens.
            numMinutes = Row(new NumericUpDown { Minimum = 1, Value = WebContestStatusUploader.Minutes }, "Every (minutes)", 4);
            Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(340, 170, 80, 28) };
            Controls.Add(btnOK);
            AcceptButton = btnOK;
            btnOK.Click += (s, e) => Save();
        }

        /// <summary>
        /// Places a caption and its control on one row, 32 pixels per row, with the caption 4
        /// pixels lower. Row 2 puts the caption at y 78 and the control at y 74, and the control is
        /// returned typed for the field.
        /// </summary>
        private T Row<T>(T c, string caption, int row) where T : Control
        {
            Controls.Add(new Label { Text = caption, Bounds = new Rectangle(10, 14 + row * 32, 150, 24) });
            c.Bounds = new Rectangle(160, 10 + row * 32, 260, 24);
            Controls.Add(c);
            return c;
        }

        private void Save()
        {
            WebContestStatusUploader.Enabled = chkEnabled.Checked;
            WebContestStatusUploader.Address = txtAddress.Text;
            WebContestStatusUploader.Call = txtCall.Text;
            WebContestStatusUploader.Password = txtPassword.Text;
            WebContestStatusUploader.Minutes = (int)numMinutes.Value;
        }
    }
}
