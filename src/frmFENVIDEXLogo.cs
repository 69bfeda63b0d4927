using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalleDor
{
    public class frmFENVIDEXLogo : Form
    {
        public frmFENVIDEXLogo() { }
    }
}
