/*
 * Holds the user's details, entry options, window geometry, colors and fonts as static fields that
 * the rest of the program reads and writes directly. Only the multiplier colors and the text and
 * number fields start with values; the other colors start as Color.Empty and the fonts as null
 * until something assigns them.
 */
using System.Drawing;

namespace ZalleDor
{
    /// <summary>
    /// The user's settings and the program's current state, shared by every part of the program.
    /// </summary>
    public static class Variables
    {
        //The user and the contest
        public static string userCall = "";
        public static string userName = "";
        public static string userCheck = "";  //two digit year first licensed
        /// <summary>
        /// userState gives the home coordinates when a spot's bearing and miles are worked out.
        /// </summary>
        public static string userState = "";
        public static string userOther1 = "";
        public static string userInitials = "";
        public static string userOperator = "";
        public static string userTransmitterID = "";
        public static string userPasswordStatus = "";  //never read from the settings file
        public static string RegistrationCall = "";
        /// <summary>
        /// Sent as the Mode element of the web status upload.
        /// </summary>
        public static string ModeForThisContest = "SSB";
        /// <summary>
        /// The band is a wavelength in meters as text, as used in the band map title "Band Map: 20
        /// meters" and compared with DXFiltering.Band.
        /// </summary>
        public static string currentBand = "20";
        public static string currentMode = "SSB";

        //Entry options
        public static string RSTDefaultCW = "599";
        /// <summary>
        /// Phone reports have two digits, readability and strength, while CW and data reports add a
        /// third for tone.
        /// </summary>
        public static string RSTDefaultPH = "59";
        public static string RSTDefaultDIG = "599";
        public static bool RecordRST = true;
        public static bool LeapOverRSTFields = false;
        public static bool ListPreviousMatchesOnCallTab = false;
        public static bool FillFieldsWhenTabbingFromCall = true;
        public static bool BearingAsCompassPoint = false;
        public static bool SpotStationsOnEntry = false;
        public static bool N3FJPTCPEnabled = false;
        public static int VoiceNavigationEnabled = 0;  //0 off, 1 call field only, 2 every field

        //Window size and location
        public static double userFormSize = 1;
        public static int FormLocationX = 0;
        public static int FormLocationY = 0;
        public static int FormWidth = 0;
        public static int FormHeight = 0;
        public static bool ResetFormWidthandHeight = false;

        //Colors and fonts
        public static Color FormColor;
        public static Color FormForeColor;
        public static Color LabelBackColor;
        public static Color LabelForeColor;
        public static Color TextBoxBackColor;
        public static Color TextBoxForeColor;
        public static Color ActiveTextBoxBackColor;
        /// <summary>
        /// ColorSectionsOnLoad paints worked sections silver and sections with a needed spot red
        /// with these defaults.
        /// </summary>
        public static Color MultiplierColorWorked = Color.Silver;
        public static Color MultiplierColorNeededSpot = Color.Red;
        public static Font MainListFont;
        public static Font DXListFont;
        public static Font FormFont;
        public static Font LabelFont;
        public static Font TextBoxFont;
        public static Font RestoreTextBoxFont;
        public static Font RestoreFormFont;
        public static Font RestoreMainListFont;
        public static Font RestoreDXListFont;
        public static Font RestoreLabelFont;
    }
}
