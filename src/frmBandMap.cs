using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalleDor
{
    public class frmBandMap : Form
    {
        public frmBandMap(TextBox call, TextBox frequency, TextBox date, TextBox time, TextBox band, TextBox mode, TextBox name, TextBox comments, TextBox state, TextBox county) { }
    }
}
