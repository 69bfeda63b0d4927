using System.IO.Ports;

namespace ZalleDor
{
    public static class Winkey
    {
        public static bool WinkeyOpen = false;
        public static int WKStatus = 0;
        private static SerialPort port;

        public static void CloseWinkey()
        {
            if (port != null && port.IsOpen)
            {
                port.Close();
            }
            WinkeyOpen = false;
        }
    }
}
