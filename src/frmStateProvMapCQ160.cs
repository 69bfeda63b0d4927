using System;
using System.Drawing;
using System.Globalization;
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
                    string[] f = section.Split(' ');
                    Color color = OtherMultiplierLists.OtherMultipliersSections160.Contains(f[0]) ? Variables.MultiplierColorWorked : Variables.LabelForeColor;
                    float x = (float)(double.Parse(f[2], CultureInfo.InvariantCulture) + 162) * 7, y = (float)(68 - double.Parse(f[1], CultureInfo.InvariantCulture)) * 10;
                    using (Brush b = new SolidBrush(color))
                    {
                        e.Graphics.DrawString(f[0], Font, b, x, y);
                    }
                }
            };
        }
    }
}
