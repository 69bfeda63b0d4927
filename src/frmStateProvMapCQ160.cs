/*
 * Map window that repaints every section name from MiscellaneousFunctions.SectionLatLong at its
 * coordinates. Names in OtherMultipliersSections160 get the worked colour, and the rest get the
 * label colour.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    //Each section at its latitude and longitude, worked or needed
    public class frmStateProvMapCQ160 : Form
    {
        public frmStateProvMapCQ160()
        {
            Text = "Sections Worked";
            ClientSize = new Size(820, 540);
            BackColor = Variables.FormColor;
            Paint += (s, e) =>
            {
                foreach (string section in MiscellaneousFunctions.SectionLatLong)
                {
                    string name = section.Split(' ')[0];
                    double lat, lon;
                    MiscellaneousFunctions.LatLong(name, out lat, out lon);
                    Color color = OtherMultiplierLists.OtherMultipliersSections160.Contains(name) ? Variables.MultiplierColorWorked : Variables.LabelForeColor;
                    using (Brush b = new SolidBrush(color))
                    {
                        // Longitude and latitude map linearly to pixels: at latitude 40, longitude
                        // -100, the name is drawn at x = (-100+162)*7 = 434, y = (68-40)*10 = 280.
                        e.Graphics.DrawString(name, Font, b, (float)(lon + 162) * 7, (float)(68 - lat) * 10);
                    }
                }
            };
        }
    }
}
