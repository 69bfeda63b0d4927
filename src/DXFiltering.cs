using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalleDor
{
    public static class DXFiltering
    {
        public static bool JumpToNextDXSpotOnEntry = false;
    }
}
