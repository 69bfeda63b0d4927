/*
 * Shared flags for CW sending. StopSendingNow clears both busy flags before raising
 * SendingComplete, so any handler already sees sending as stopped.
 */
using System;

namespace ZalleDor
{
    public static class CW
    {
        public static int KeyingOption = 0;
        public static bool RepeatOn = false;
        public static double RepeatDelay = 1.0;
        public static bool keyboardSending = false;
        public static bool processingCWBuffer = false;

        public static event Action SendingComplete;

        public static void StopSendingNow()
        {
            processingCWBuffer = false;
            keyboardSending = false;
            SendingComplete?.Invoke();
        }
    }
}
