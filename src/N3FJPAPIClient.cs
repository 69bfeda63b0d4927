using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalleDor
{
    public static class N3FJPAPIClient
    {
        public static void AddDirect(string all) { }
        public static void CheckMasterFileForEntity(string entity, Label lblDialogue, string field) { }
        public static void CloseClient() { }
    }
}
