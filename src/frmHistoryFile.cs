using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalleDor
{
    public class frmHistoryFile : Form
    {
        public frmHistoryFile() { }
    }
}
