using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalleDor
{
    public class Juliet : Form
    {
        public Juliet(Form1 owner) { }
    }
}
