using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalleDor
{
    public static class NetworkLogging
    {
        public static bool TCPNetworkLogging = false;
        public static bool TCPNetworkClient = false;

        public static string CreateStringRecord(VariablesQSORecord qso) { return ""; }
    }
}
