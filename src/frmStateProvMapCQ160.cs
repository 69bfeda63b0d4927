using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalleDor
{
    public class frmStateProvMapCQ160 : Form
    {
        public frmStateProvMapCQ160() { }
    }
}
