using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalleDor
{
    public static class N3FJPTCP
    {
        public static void Initialize(Form1 f, List<Control> controls, Label lblDialogue, RigInterface rfi) { }
        public static void Open() { }
        public static void Close() { }
        public static void UpdateAllTextboxChanges(object sender, EventArgs e) { }
    }
}
