/*
 * Tracks an open flag and a status number; closing clears the flag.
 */
namespace ZalleDor
{
    public static class Winkey
    {
        public static bool WinkeyOpen = false;
        public static int WKStatus = 0;

        public static void CloseWinkey()
        {
            WinkeyOpen = false;
        }
    }
}
