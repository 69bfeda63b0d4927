using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalleDor
{
    public static class HistoryFile
    {
        public static void OpenHistoryFile() { }
        public static void CreateHistoryFile() { }
        public static void NameForDialogue(TextBox txtName, Label lblDialogue, string call) { }
        public static void LookupCall(string call, Label lblDialogue, TextBox t1, TextBox t2, TextBox t3, TextBox t4, TextBox t5, TextBox t6, TextBox t7, TextBox t8, TextBox t9, TextBox t10, TextBox t11, TextBox t12, TextBox t13, TextBox t14, TextBox t15, TextBox t16, TextBox t17, int mode) { }
    }
}
