/*
 * Builds a 360 by 180 bitmap, one pixel per degree, coloring each pixel by IsDay for the current
 * UTC time. The map is stretched to a 720 by 360 window. When the user's state has a latitude and
 * longitude, a red dot marks it. The map is computed once at construction and isn't redrawn later.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    //The gray line: day and night over the world now, the user's state marked
    public class SolarTerminatorForm : Form
    {
        public SolarTerminatorForm(Form1 owner)
        {
            DateTime utc = DateTime.UtcNow;
            Text = "Gray Line " + utc.ToString("yyyy/MM/dd HH:mm") + " UTC";
            ClientSize = new Size(720, 360);
            Bitmap map = new Bitmap(360, 180);
            for (int x = 0; x < 360; x++)
                for (int y = 0; y < 180; y++)
                    map.SetPixel(x, y, IsDay(utc, 89.5 - y, x - 179.5) ? Color.LightSkyBlue : Color.MidnightBlue);
            double lat, lon;
            if (MiscellaneousFunctions.LatLong(Variables.userState, out lat, out lon))
                using (Graphics g = Graphics.FromImage(map))
                    g.FillEllipse(Brushes.Red, (float)lon + 177, 87 - (float)lat, 5, 5);
            BackgroundImage = map;
            BackgroundImageLayout = ImageLayout.Stretch;
            Show(owner);
        }

        //Whether the sun is above the horizon there: from its declination and the equation of time
        public static bool IsDay(DateTime utc, double lat, double lon)
        {
            // b is the day-of-year angle, zero at day 81, where the declination's sine is zero.
            double r = Math.PI / 180, b = 2 * Math.PI * (utc.DayOfYear - 81) / 365;
            double declination = 23.44 * r * Math.Sin(b);
            double equationMinutes = 9.87 * Math.Sin(2 * b) - 7.53 * Math.Cos(b) - 1.5 * Math.Sin(b);
            // The longitude where the sun is highest: 0 at 12:00 UTC with a zero equation of time,
            // moving 15 degrees west each hour.
            double sunLon = -15 * (utc.TimeOfDay.TotalHours - 12 + equationMinutes / 60);
            // The sine of the sun's elevation; day where it is above zero.
            return Math.Sin(lat * r) * Math.Sin(declination) + Math.Cos(lat * r) * Math.Cos(declination) * Math.Cos((lon - sunLon) * r) > 0;
        }
    }
}
