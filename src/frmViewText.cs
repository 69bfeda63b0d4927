using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalleDor
{
    public class frmViewText : Form
    {
        public frmViewText(string text, string title, bool wordWrap) { }
    }
}
