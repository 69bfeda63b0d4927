/*
 * Dialog whose three radio buttons map to VoiceNavigationEnabled values 0, 1 and 2, built with
 * MakeDialog.
 */
using System.Windows.Forms;

namespace ZalleDor
{
    //Plays Shared/Call.wav, or Shared/<field>.wav, as a field is entered
    public class frmVoiceNavigation : Form
    {
        public frmVoiceNavigation()
        {
            RadioButton[] choices = { new RadioButton { Text = "Off" }, new RadioButton { Text = "Call field only (Call.wav)" }, new RadioButton { Text = "Every field (Call.wav, NameR.wav, ...)" } };
            // The stored value must be 0, 1 or 2, since it indexes the array; on OK the index of
            // the checked button is stored back.
            choices[Variables.VoiceNavigationEnabled].Checked = true;
            frmSuperCPSettings.MakeDialog(this, "Voice Navigation", choices);
            FormClosed += (s, e) =>
            {
                if (DialogResult == DialogResult.OK)
                    Variables.VoiceNavigationEnabled = System.Array.FindIndex(choices, c => c.Checked);
            };
        }
    }
}
