using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalleDor
{
    public class SolarTerminatorForm : Form
    {
        public SolarTerminatorForm(Form1 owner) { }
    }
}
