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
        public static string CanadianSectionFromCall(string prefix, int mode) { return ""; }
        public static int CheckIfStateOrProvince(string abbreviation, bool provincesOnly) { return 0; }
    }
}
