using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalleDor
{
    public class frmSCP : Form
    {
        public frmSCP(TextBox txtCall) { }
    }
}
