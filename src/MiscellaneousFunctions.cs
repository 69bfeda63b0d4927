using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalleDor
{
    public static class MiscellaneousFunctions
    {
        public static void StateAndSectionLatLong(string section, string country, Label lblBearing, Label lblMiles) { }
        public static string ConvertBearingToLetters(double bearing) { return ""; }
        public static void DisplayHelpAbout() { }
    }
}
