/*
 * Settings dialog for Super Check Partial, plus MakeDialog, the shared builder also used by the
 * history-file and voice-navigation dialogs. Settings are written only when the form closes with
 * OK.
 */
using System;
using System.Windows.Forms;

namespace ZalleDor
{
    public class frmSuperCPSettings : Form
    {
        public frmSuperCPSettings()
        {
            CheckBox chkEnabled = new CheckBox { Text = "Enable Super Check Partial", Checked = SuperCheckPartial.SCPEnabled };
            CheckBox chkSeparate = new CheckBox { Text = "Show the results on a separate window", Checked = SuperCheckPartial.showResultsOnSeperateForm };
            MakeDialog(this, "Super Check Partial", chkEnabled, chkSeparate);
            FormClosed += (s, e) =>
            {
                if (DialogResult != DialogResult.OK) return;
                SuperCheckPartial.SCPEnabled = chkEnabled.Checked;
                SuperCheckPartial.showResultsOnSeperateForm = chkSeparate.Checked;
            };
        }

        //A settings dialog: the controls one under another, then OK
        public static void MakeDialog(Form f, string title, params Control[] controls)
        {
            FlowLayoutPanel panel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(8) };
            panel.Controls.AddRange(controls);
            // The OK button's DialogResult closes the form with OK; closing any other way leaves
            // the settings unchanged.
            panel.Controls.Add(new Button { Text = "OK", DialogResult = DialogResult.OK });
            foreach (Control c in panel.Controls) c.AutoSize = true;
            f.Controls.Add(panel);
            f.Text = title;
            f.FormBorderStyle = FormBorderStyle.FixedDialog;
            // Auto-sizing the form with GrowAndShrink fits it to the panel, which itself sizes to
            // the auto-sized controls.
            f.AutoSize = true;
            f.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        }
    }
}
