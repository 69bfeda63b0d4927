/*
 * Window that lists Super Check Partial matches for the text of a call box owned by another form,
 * refreshing on every change, and copies a clicked match back into that box.
 */
using System;
using System.Windows.Forms;

namespace ZalleDor
{
    public class frmSCP : Form
    {
        private TextBox txtCall;
        private ListBox lstCalls = new ListBox();

        public frmSCP(TextBox txtCall)
        {
            this.txtCall = txtCall;
            Text = "Super Check Partial";
            lstCalls.Dock = DockStyle.Fill;
            lstCalls.Click += lstCalls_Click;
            Controls.Add(lstCalls);
            SuperCheckPartial.ReadMasterFile();
            SuperCheckPartial.currentlyShowingForm = true;
            txtCall.TextChanged += txtCall_TextChanged;
            FormClosed += (s, e) =>
            {
                // Unhooking stops the closed window from reacting to the call box, and the flag
                // tells SuperCheckPartial that the window is gone.
                txtCall.TextChanged -= txtCall_TextChanged;
                SuperCheckPartial.currentlyShowingForm = false;
            };
            // Fills the list for the text already in the box.
            txtCall_TextChanged(null, null);
        }

        private void txtCall_TextChanged(object sender, EventArgs e)
        {
            lstCalls.Items.Clear();
            lstCalls.Items.AddRange(SuperCheckPartial.Matches(txtCall.Text).ToArray());
        }

        private void lstCalls_Click(object sender, EventArgs e)
        {
            if (lstCalls.SelectedItem == null) return;
            txtCall.Text = lstCalls.SelectedItem.ToString();
            txtCall.FindForm().Activate();
        }
    }
}
