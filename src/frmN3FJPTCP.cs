using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalleDor
{
    public class frmN3FJPTCP : Form
    {
        public frmN3FJPTCP() { }
    }
}
