/*
 * Shows a modal one-line prompt built afresh on each call. Enter acts as OK and Esc as Cancel,
 * through AcceptButton and CancelButton.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    public static class InputBox
    {
        //Asks for one line of text: answer holds the default and, on OK, what was typed
        public static DialogResult Display(string title, string prompt, ref string answer)
        {
            Form form = new Form { Text = title, ClientSize = new Size(440, 150), FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterScreen };
            TextBox box = new TextBox { Name = "txtAnswer", Text = answer, Bounds = new Rectangle(10, 75, 420, 24) };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(250, 110, 85, 28) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(345, 110, 85, 28) };
            form.Controls.AddRange(new Control[] { new Label { Text = prompt, Bounds = new Rectangle(10, 10, 420, 60) }, box, ok, cancel });
            form.AcceptButton = ok;
            form.CancelButton = cancel;
            // ShowDialog blocks until a button or the close box ends the dialog. Closing the
            // window returns Cancel.
            DialogResult result = form.ShowDialog();
            if (result == DialogResult.OK)
            {
                answer = box.Text;
            }
            // The form is disposed only after the typed text has been read from it.
            form.Dispose();
            return result;
        }
    }
}
