/*
 * Settings dialog for the history file, built by frmSuperCPSettings.MakeDialog from a check box
 * and a file-name box; on OK it stores both and reopens the history file.
 */
using System;
using System.Windows.Forms;

namespace ZalleDor
{
    public class frmHistoryFile : Form
    {
        public frmHistoryFile()
        {
            CheckBox chkUse = new CheckBox { Text = "Fill name, year and section from the history file:", Checked = HistoryFile.UseHistoryFile };
            TextBox txtFile = new TextBox { Text = HistoryFile.FileName(), MinimumSize = new System.Drawing.Size(500, 0) };
            frmSuperCPSettings.MakeDialog(this, "History File", chkUse, txtFile);
            FormClosed += (s, e) =>
            {
                if (DialogResult != DialogResult.OK) return;
                HistoryFile.UseHistoryFile = chkUse.Checked;
                HistoryFile.HistoryFileName = txtFile.Text;
                // Runs after the name is stored, so the file is opened from the newly entered
                // path.
                HistoryFile.OpenHistoryFile();
            };
        }
    }
}
