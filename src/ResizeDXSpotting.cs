/*
 * Gives half of listView1's height to the spot list c, moving c up by the same amount so its
 * bottom edge stays where it was; f and c must be set first.
 */
using System.Windows.Forms;

namespace ZalleDor
{
    public static class ResizeDXSpotting
    {
        public static Form1 f;
        public static ListView c;

        public static void ResizeForDXSpotting()
        {
            Control list = f.Controls["listView1"];
            int more = list.Height / 2;
            list.Height -= more;
            c.Top -= more;
            c.Height += more;
        }
    }
}
