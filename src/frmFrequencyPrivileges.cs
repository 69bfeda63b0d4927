using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalleDor
{
    public class frmFrequencyPrivileges : Form
    {
        public frmFrequencyPrivileges() { }
    }
}
