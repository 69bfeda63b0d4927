/*
 * Base window for read-only text in a monospaced, docked box; subclasses such as frmStatistics
 * pass the text in, and txtView is protected for them.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    //Shows a text read-only
    public class frmViewText : Form
    {
        protected TextBox txtView;

        public frmViewText(string text, string title, bool wordWrap)
        {
            Text = title;
            ClientSize = new Size(640, 480);
            StartPosition = FormStartPosition.CenterScreen;
            txtView = new TextBox { Multiline = true, ReadOnly = true, WordWrap = wordWrap, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, Font = new Font(FontFamily.GenericMonospace, 10), Text = text };
            Controls.Add(txtView);
            // Leaves the caret at the start with no text selected.
            txtView.Select(0, 0);
        }
    }
}
