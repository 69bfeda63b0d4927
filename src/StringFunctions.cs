using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalleDor
{
    public static class StringFunctions
    {
        public static void CapitalForce(KeyPressEventArgs e) { }
        public static bool CheckValidDateTime(string text) { return true; }
        public static string FormatElapsedTime(TimeSpan span) { return ""; }
        public static void InStringKeyPressLookup(KeyPressEventArgs e, TextBox tb, string[] names, int count) { }
    }
}
