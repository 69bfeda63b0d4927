using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalleDor
{
    public static class BandSectionStateLookup
    {
        public static string BandFromFrequency(string frequency) { return ""; }
        public static string CanadianSectionFromCall(string prefix, int mode) { return ""; }
        public static int CheckIfStateOrProvince(string abbreviation, bool provincesOnly) { return 0; }
    }
}
