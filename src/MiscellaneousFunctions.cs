/*
 * Looks up sections and countries by latitude and longitude and turns two positions into a
 * great-circle bearing and distance shown on two labels. StateAndSectionLatLong gets both
 * positions through LatLong, passes them to BearingAndMiles and hands the result to
 * ShowBearingAndMiles, which also keeps the bearing in the shared LastBearing.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace ZalleDor
{
    public static class MiscellaneousFunctions
    {
        /// <summary>
        /// BearingAndMiles turns the central angle into miles with this figure.
        /// </summary>
        public const double EarthCircumferenceMiles = 24901;
        /// <summary>
        /// These match the indexes in SectionLatLong where the Canadian entries (NL at 51) and the
        /// Mexican entries (XE1 at 64) begin.
        /// </summary>
        public const int FirstProvince = 51, FirstMexican = 64;
        public static double LastBearing;

        //Each section's latitude and longitude: US states and DC, then Canadian provinces, then Mexican districts
        public static readonly string[] SectionLatLong = ("CT 41.6 -72.7,MA 42.3 -71.8,ME 45.3 -69.2,NH 43.7 -71.6,RI 41.7 -71.5,VT 44.0 -72.7," +
            "NY 42.9 -75.5,NJ 40.1 -74.7,DE 39.0 -75.5,MD 39.0 -76.8,PA 40.9 -77.8,HI 21.3 -157.9,AL 32.8 -86.8,FL 28.6 -82.4,GA 32.7 -83.4," +
            "KY 37.5 -85.3,NC 35.6 -79.4,SC 33.9 -80.9,TN 35.9 -86.4,VA 37.5 -78.9,AR 34.9 -92.4,LA 31.1 -92.0,MS 32.7 -89.7,NM 34.4 -106.1," +
            "TX 31.5 -99.3,OK 35.6 -97.5,CA 37.2 -119.5,AZ 34.3 -111.7,WA 47.4 -120.5,ID 44.4 -114.6,MT 47.0 -109.6,NV 39.3 -116.6," +
            "OR 43.9 -120.6,UT 39.3 -111.7,WY 43.0 -107.6,MI 44.3 -85.4,OH 40.3 -82.8,WV 38.6 -80.6,IL 40.0 -89.2,IN 39.9 -86.3,WI 44.6 -89.9," +
            "CO 39.0 -105.5,IA 42.1 -93.5,KS 38.5 -98.4,MN 46.3 -94.3,MO 38.4 -92.5,NE 41.5 -99.8,ND 47.5 -100.5,SD 44.4 -100.2,AK 61.2 -149.9," +
            "DC 38.9 -77.0,NL 47.6 -52.7,NB 46.0 -66.6,NS 44.7 -63.6,PE 46.2 -63.1,QC 46.8 -71.2,ON 43.7 -79.4,MB 49.9 -97.1,NT 62.5 -114.4," +
            "SK 52.1 -106.7,AB 53.5 -113.5,NU 63.7 -68.5,BC 49.3 -123.1,YT 60.7 -135.1,XE1 19.4 -99.1,XE2 28.6 -106.1,XE3 21.0 -89.6," +
            "XF1 28.0 -113.0,XF4 18.8 -111.0").Split(',');

        //The position of a section or else of a country of CountryList (north and east positive); false when neither
        public static bool LatLong(string place, out double lat, out double lon)
        {
            // Matching the name plus a space stops a shorter name from matching a longer one that
            // starts with it.
            string section = Array.Find(SectionLatLong, s => s.StartsWith(place + " "));
            string[] country = CountryList.Lines.Find(l => l[1] == place);
            // A section wins over a country of the same name; with neither, both fields parse as
            // NaN and the method returns false.
            string[] f = section != null ? section.Split(' ') : country != null ? new[] { "", country[5], country[6] } : new[] { "", "NaN", "NaN" };
            lat = double.Parse(f[1], CultureInfo.InvariantCulture);
            lon = double.Parse(f[2], CultureInfo.InvariantCulture);
            return !double.IsNaN(lat);
        }

        //Great circle bearing (degrees from north) and miles from one position to another
        public static void BearingAndMiles(double lat1, double lon1, double lat2, double lon2, out double bearing, out double miles)
        {
            double r = Math.PI / 180, p1 = lat1 * r, p2 = lat2 * r, dl = (lon2 - lon1) * r;
            // Math.Min clamps rounding just above 1 so Acos does not return NaN for two equal
            // positions; the angle in degrees over 360 times the circumference gives miles, so
            // positions 90 degrees apart are about 6225 miles apart.
            miles = Math.Acos(Math.Min(1, Math.Sin(p1) * Math.Sin(p2) + Math.Cos(p1) * Math.Cos(p2) * Math.Cos(dl))) / r / 360 * EarthCircumferenceMiles;
            // Atan2 gives -180 to 180; adding 360 and taking the remainder maps that to 0 up to
            // 360, so -90 becomes 270.
            bearing = (Math.Atan2(Math.Sin(dl) * Math.Cos(p2), Math.Cos(p1) * Math.Sin(p2) - Math.Sin(p1) * Math.Cos(p2) * Math.Cos(dl)) / r + 360) % 360;
        }

        //Bearing and miles from the user's own state to the section, or else to the country; both cleared when unknown
        public static void StateAndSectionLatLong(string section, string country, Label lblBearing, Label lblMiles)
        {
            double lat1, lon1, lat2, lon2, bearing, miles;
            // Cleared first so a failed lookup leaves both labels blank instead of an old result.
            lblBearing.Text = lblMiles.Text = "";
            // The country is looked up only when the section is unknown, and its values replace
            // the NaN the section lookup left.
            if (LatLong(Variables.userState, out lat1, out lon1) && (LatLong(section, out lat2, out lon2) || LatLong(country, out lat2, out lon2)))
            {
                BearingAndMiles(lat1, lon1, lat2, lon2, out bearing, out miles);
                ShowBearingAndMiles(lblBearing, lblMiles, bearing, miles);
            }
        }

        public static void ShowBearingAndMiles(Label lblBearing, Label lblMiles, double bearing, double miles)
        {
            LastBearing = bearing;
            lblBearing.Text = "Bearing: " + Math.Round(bearing);
            lblMiles.Text = "Miles: " + Math.Round(miles);
        }

        public static string ConvertBearingToLetters(double bearing)
        {
            // Each name covers 22.5 degrees; the double remainder wraps the index, so 350 rounds
            // to 16, giving N, and -30 rounds to -1, giving NNW. Math.Round rounds halves to even,
            // so 11.25 gives N.
            return "N NNE NE ENE E ESE SE SSE S SSW SW WSW W WNW NW NNW".Split(' ')[((int)Math.Round(bearing / 22.5) % 16 + 16) % 16];
        }

        public static void DisplayHelpAbout()
        {
            new frmViewText("\r\n FENVIDEX's ARRL Rookie Roundup Contest Log\r\n Version " + Constants.ProgramVersion + "\r\n www.fenvidex.example\r\n", "About", true).ShowDialog();
        }
    }
}
