/*
 * Helpers for form controls. The setters, the length reader and the timer switch run themselves
 * again through Invoke when called off the form's UI thread. The dialogue, clearing and tabbing
 * helpers touch controls directly, so they belong on the UI thread.
 */
using System;
using System.Windows.Forms;

namespace ZalleDor
{
    /// <summary>
    /// Safe access to a form's controls from any thread (Invoke when required).
    /// </summary>
    public static class FormFunctions
    {
        //A line more in the dialogue, under what is there
        public static void AddToDialogue(Label lblDialogue, string text)
        {
            // For example, empty text plus "A" gives "A", and then adding "B" gives "A\r\nB".
            lblDialogue.Text += (lblDialogue.Text.Length > 0 ? "\r\n" : "") + text;
        }

        public static void SetTextToControl(Form f, Control c, string text, int position, bool replace)
        {
            if (f.InvokeRequired)
            {
                // Invoke blocks until the UI thread has run the call again, so the text is set
                // when this returns.
                f.Invoke(new Action(() => SetTextToControl(f, c, text, position, replace)));
                return;
            }
            // A position past the end inserts at the end, for example 10 on a text of length 4
            // inserts at 4. The position must not be negative.
            c.Text = replace ? text : c.Text.Insert(Math.Min(position, c.Text.Length), text);
        }

        public static void SetControlVisibility(Form f, Control c, bool visible)
        {
            if (f.InvokeRequired)
            {
                f.Invoke(new Action(() => c.Visible = visible));
                return;
            }
            c.Visible = visible;
        }

        public static int ReadControlTextLength(Form f, Control c)
        {
            if (f.InvokeRequired)
            {
                return (int)f.Invoke(new Func<int>(() => c.Text.Length));
            }
            return c.Text.Length;
        }

        public static void SetTimerEnableSafe(Form f, Timer t, bool enabled)
        {
            if (f.InvokeRequired)
            {
                f.Invoke(new Action(() => t.Enabled = enabled));
                return;
            }
            t.Enabled = enabled;
        }

        /// <summary>
        /// Only direct children named txtEntry… are cleared; boxes inside containers are not.
        /// </summary>
        public static void ClearAllEntryTextBoxes(Form f)
        {
            foreach (Control c in f.Controls)
            {
                if (c is TextBox && c.Name.StartsWith("txtEntry"))
                {
                    c.Text = "";
                }
            }
        }

        /// <summary>
        /// Space moves to the next entry field, as tab does.
        /// </summary>
        public static void TabToNextField(object sender, KeyPressEventArgs e)
        {
            Control c = (Control)sender;
            // The arguments mean forward, tab stops only, not nested, and wrap to the first field
            // after the last.
            c.Parent.SelectNextControl(c, true, true, false, true);
        }
    }
}
