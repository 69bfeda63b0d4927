using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalleDor
{
    public static class OtherMultiplierLists
    {
        public static List<string> OtherMultipliersSections160 = new List<string>();

        public static void ClearMultiplierLists() { }
        public static void AddToList(string band, string multiplier) { }
        public static void AddSingleToList(string band, string multiplier, Form1 f, ListBox lst) { }
        public static void RefreshListboxForCurrentBand(Form1 f, ListBox lst, string band) { }
        public static void ColorSectionsOnLoad(Form1 f) { }
        public static void ColorSectionsSingle(Form1 f, string section) { }
    }
}
