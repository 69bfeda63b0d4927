/*
 * Colors the main window's direct child controls from the theme fields in Variables and, when
 * asked, sets their fonts. The two Reset methods only overwrite those fields. Nothing changes on
 * screen until ColorContestConfigurable runs again.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    /// <summary>
    /// Applies the user's colors and fonts to the main window, and resets them to a light or dark theme.
    /// </summary>
    public static class DarkMode
    {
        public static void ColorContestConfigurable(Form f, ListView mainList, ListView dxList, bool adjustFonts)
        {
            f.BackColor = Variables.FormColor;
            // f.Controls holds only direct children, so controls nested inside panels or group
            // boxes are not colored here.
            foreach (Control c in f.Controls)
            {
                if (c is TextBox)
                {
                    c.BackColor = Variables.TextBoxBackColor;
                    c.ForeColor = Variables.TextBoxForeColor;
                    if (adjustFonts) c.Font = Variables.TextBoxFont;
                }
                else if (c is Label && !c.Name.StartsWith("lblSec"))
                {
                    c.BackColor = Variables.LabelBackColor;
                    c.ForeColor = Variables.LabelForeColor;
                    if (adjustFonts && c.Name != "lblBand" && c.Name != "lblMode") c.Font = Variables.LabelFont;  //these two keep their bold
                }
                else if (c is ListView || c is ListBox)
                {
                    c.BackColor = Variables.TextBoxBackColor;
                    c.ForeColor = Variables.TextBoxForeColor;
                }
                else if (!(c is MenuStrip))
                {
                    // Any other control, such as a button, gets only the form's text color. The
                    // MenuStrip is left untouched.
                    c.ForeColor = Variables.FormForeColor;
                }
            }
            if (adjustFonts)
            {
                mainList.Font = Variables.MainListFont;
                dxList.Font = Variables.DXListFont;
            }
        }

        /// <summary>
        /// No is the default button, so pressing Enter does not reset. This method only asks; the
        /// caller must do the reset when it returns true.
        /// </summary>
        public static bool VerifyResetMessage(Label lblDialogue)
        {
            if (MessageBox.Show("Are you sure that you want to reset your colors?", "Are You Sure?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                lblDialogue.Text = "Colors reset.";
                return true;
            }
            return false;
        }

        public static void ResetLightThemeColors()
        {
            // The light theme follows the system's own colors. Fonts and the multiplier colors are
            // not touched by either reset.
            SetTheme(SystemColors.Control, SystemColors.ControlText, SystemColors.Window, SystemColors.WindowText, Color.LightYellow);
        }

        public static void ResetDarkThemeColors()
        {
            SetTheme(Color.FromArgb(32, 32, 32), Color.Gainsboro, Color.FromArgb(48, 48, 48), Color.White, Color.FromArgb(0, 64, 96));
        }

        /// <summary>
        /// The form and its labels share one back color and one fore color, and text boxes get
        /// their own pair.
        /// </summary>
        private static void SetTheme(Color back, Color fore, Color textBack, Color textFore, Color active)
        {
            Variables.FormColor = back;
            Variables.LabelBackColor = back;
            Variables.FormForeColor = fore;
            Variables.LabelForeColor = fore;
            Variables.TextBoxBackColor = textBack;
            Variables.TextBoxForeColor = textFore;
            Variables.ActiveTextBoxBackColor = active;
        }
    }
}
