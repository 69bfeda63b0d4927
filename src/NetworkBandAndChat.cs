using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalleDor
{
    public class NetworkBandAndChat
    {
        public static bool NetworkFunctionsEnabled = false;
        public static string ServerName = "";
        public static string thisClientName = System.Net.Dns.GetHostName();

        public bool ClientConnectionStatus() { return false; }
        public void SendFromClientToServer(string message) { }
        public void SendFromServerToClients(string message) { }
        public void StopService() { }
    }
}
