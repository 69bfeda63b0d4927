using System;
using System.Windows.Forms;

namespace ZalleDor
{
    public class frmNetworkDisplay : Form
    {
        public frmNetworkDisplay()
        {
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            //On Mono, a hidden form whose handle is recreated (ShowInTaskbar) is mapped again: hide it once more
            if (!Visible)
            {
                BeginInvoke(new Action(() => { if (!Visible) { Show(); Hide(); } }));
            }
        }
    }
}
