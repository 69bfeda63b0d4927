using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalleDor
{
    public static class ResizeDXSpotting
    {
        public static Form1 f;
        public static ListView c;

        public static void ResizeForDXSpotting() { }
    }
}
