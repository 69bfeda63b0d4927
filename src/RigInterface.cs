using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalleDor
{
    public class RigInterface
    {
        public static string RigName = "None";
        public static bool PollingRig = false;
        public static string strFrequency = "";

        public bool OpenPort() { return false; }
        public void ClosePort() { }
        public static void ChangeFrequency(double frequency, bool a, bool b) { }
        public static string DetermineMode(double frequency, string mode, bool a) { return mode; }
        /// <summary>
        /// The mode's group: "CW", "PH" for phone modes or "DIG" for data modes.
        /// </summary>
        public static string PH_CWorDig(string mode)
        {
            switch (mode.ToUpper())
            {
                case "CW":
                    return "CW";
                case "SSB":
                case "USB":
                case "LSB":
                case "AM":
                case "FM":
                case "PH":
                    return "PH";
                default:
                    return "DIG";
            }
        }
    }
}
