using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalleDor
{
    public static class AccessDatabaseManager
    {
        public static void CloseMDBConnection() { }
    }
}
