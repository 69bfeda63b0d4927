using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalleDor
{
    public class frmWebContestUploaderOther : Form
    {
        public frmWebContestUploaderOther() { }
    }
}
