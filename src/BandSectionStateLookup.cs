using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalleDor
{
    public static class BandSectionStateLookup
    {
        private static readonly double[] BandEdges = { 1.8, 2.0, 3.5, 4.0, 5.3, 5.41, 7.0, 7.3, 10.1, 10.15, 14.0, 14.35, 18.068, 18.168, 21.0, 21.45, 24.89, 24.99, 28.0, 29.7, 50, 54, 144, 148 };
        private static readonly string[] BandNames = { "160", "80", "60", "40", "30", "20", "17", "15", "12", "10", "6", "2" };

        /// <summary>
        /// The band of a frequency in MHz, or "" outside the amateur bands.
        /// </summary>
        public static string BandFromFrequency(string frequency)
        {
            double mhz;
            if (double.TryParse(frequency, out mhz))
            {
                for (int i = 0; i < BandNames.Length; i++)
                {
                    if (mhz >= BandEdges[2 * i] && mhz <= BandEdges[2 * i + 1])
                    {
                        return BandNames[i];
                    }
                }
            }
            return "";
        }

        //The province of a Canadian prefix's call area (VE3 is ON), with the NWT, PEI, NF and LB forms; "" when none
        public static string CanadianSectionFromCall(string prefix, int mode)
        {
            switch (prefix.Length > 2 ? prefix.Substring(0, 3) : "")
            {
                case "VO1": return "NF";
                case "VO2": return "LB";
                case "VY0": return "NU";
                case "VY1": return "YT";
                case "VY2": return "PEI";
            }
            int area = prefix.Length > 0 ? "123456789".IndexOf(prefix[prefix.Length - 1]) : -1;
            return area < 0 ? "" : "NS,QC,ON,MB,SK,AB,BC,NWT,NB".Split(',')[area];
        }

        //1 for a US state or DC, 2 for a Canadian province (the only ones when provincesOnly), else 0
        public static int CheckIfStateOrProvince(string abbreviation, bool provincesOnly)
        {
            int i = Array.FindIndex(MiscellaneousFunctions.SectionLatLong, s => s.StartsWith(abbreviation + " "));
            if (i < 0 || i >= MiscellaneousFunctions.FirstMexican)
            {
                return 0;
            }
            return i >= MiscellaneousFunctions.FirstProvince ? 2 : provincesOnly ? 0 : 1;
        }
    }
}
