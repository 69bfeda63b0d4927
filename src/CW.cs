using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalleDor
{
    public static class CW
    {
        public static int KeyingOption = 0;
        public static bool RepeatOn = false;
        public static double RepeatDelay = 1.0;
        public static bool keyboardSending = false;
        public static bool processingCWBuffer = false;

        public static void StopSendingNow() { }
    }
}
