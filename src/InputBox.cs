using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalleDor
{
    public static class InputBox
    {
        public static DialogResult Display(string title, string prompt, ref string answer) { return DialogResult.Cancel; }
    }
}
