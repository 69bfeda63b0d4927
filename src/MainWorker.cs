using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace ZalleDor
{
    /// <summary>
    /// The program's work behind the main window: paths and settings, the log file, the score and the lists.
    /// </summary>
    public static class MainWorker
    {
        public static string userPathSettings = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ZalleDor");
        public static string userPathShared = Path.Combine(userPathSettings, "Shared");
        public static string userPathFile = Path.Combine(userPathShared, "RookieRoundup.db");

        public static TelnetWorker telnetWorker = new TelnetWorker();
        public static string[] lblSecAbbr = new string[69];
        public static Label[] lblSecCtl = new Label[69];
        public static int SectionCounter = 0;

        public static int LastLoadedPrimaryKeyNumberIncrement = 0;
        public static int CCounter = 0;
        public static double TotalContactPoints = 0;
        public static double TotalScore = 0;
        public static int ContestSecondsElapsed = 0;
        public static int RefreshRate = 5000;
        public static bool AllowDuplicates = false;
        public static bool ListCurrentBandOnly = false;
        public static bool ListingNow = false;
        public static bool NeedToList = false;

        /// <summary>
        /// Every setting kept in Settings.xml, as Class.field.
        /// </summary>
        private static readonly string[] SettingNames =
        {
            "Variables.userCall", "Variables.userName", "Variables.userCheck", "Variables.userState", "Variables.userOther1",
            "Variables.userInitials", "Variables.userOperator", "Variables.userTransmitterID", "Variables.ModeForThisContest",
            "Variables.currentBand", "Variables.currentMode", "Variables.RSTDefaultCW", "Variables.RSTDefaultPH", "Variables.RSTDefaultDIG",
            "Variables.RecordRST", "Variables.LeapOverRSTFields", "Variables.ListPreviousMatchesOnCallTab", "Variables.FillFieldsWhenTabbingFromCall",
            "Variables.BearingAsCompassPoint", "Variables.SpotStationsOnEntry", "Variables.N3FJPTCPEnabled", "Variables.VoiceNavigationEnabled",
            "Variables.userFormSize", "Variables.FormLocationX", "Variables.FormLocationY", "Variables.FormWidth", "Variables.FormHeight",
            "Variables.ResetFormWidthandHeight", "Variables.FormColor", "Variables.FormForeColor", "Variables.LabelBackColor",
            "Variables.LabelForeColor", "Variables.TextBoxBackColor", "Variables.TextBoxForeColor", "Variables.ActiveTextBoxBackColor",
            "Variables.MultiplierColorWorked", "Variables.MultiplierColorNeededSpot", "Variables.MainListFont", "Variables.DXListFont",
            "Variables.FormFont", "Variables.LabelFont", "Variables.TextBoxFont",
            "MainWorker.userPathFile", "MainWorker.AllowDuplicates", "MainWorker.ContestSecondsElapsed", "MainWorker.RefreshRate",
        };

        private static FieldInfo SettingField(string name)
        {
            string[] parts = name.Split('.');
            return Type.GetType("ZalleDor." + parts[0]).GetField(parts[1]);
        }

        /// <summary>
        /// Reads Settings.xml from userPathSettings into the settings' fields.
        /// </summary>
        public static void LoadSettings()
        {
            Directory.CreateDirectory(userPathSettings);
            Directory.CreateDirectory(userPathShared);
            UserPreferencesGeneric userPref = new UserPreferencesGeneric();
            userPref.LoadSettingsFile(userPathSettings + "\\Settings.xml");
            foreach (string name in SettingNames)
            {
                string text = userPref.GetUserPerferences(name, "");
                if (text.Length > 0)
                {
                    FieldInfo field = SettingField(name);
                    field.SetValue(null, TypeDescriptor.GetConverter(field.FieldType).ConvertFromInvariantString(text));
                }
            }
        }

        public static void SaveSettings()
        {
            UserPreferencesGeneric userPref = new UserPreferencesGeneric();
            foreach (string name in SettingNames)
            {
                FieldInfo field = SettingField(name);
                object value = field.GetValue(null);
                if (value != null)
                {
                    userPref.UpdateUserPreferences(name, TypeDescriptor.GetConverter(field.FieldType).ConvertToInvariantString(value));
                }
            }
            userPref.SaveSettingsFile(userPathSettings + "\\Settings.xml");
        }

        public static void UpdateClocks(Label lblLocal, Label lblAMPM, Label lblUTC, Label lblUTCDate)
        {
            DateTime now = DateTime.Now;
            DateTime utc = DateTime.UtcNow;
            lblLocal.Text = now.ToString("h:mm:ss");
            lblAMPM.Text = now.Hour < 12 ? "AM" : "PM";
            lblUTC.Text = utc.ToString("HH:mm");
            lblUTCDate.Text = utc.ToString("yyyy/MM/dd") + " UTC";
        }

        //Log file, score and list
        public static void OpenLogFile(string path) { }
        public static void AddRecord(VariablesQSORecord qso, int mode) { }
        public static void CreateNewAccessDatabase(string path) { }
        public static void RetrieveTempRecordsQuery(string path, string query) { }
        public static int DetermineLastIndexNumberEntered(string path, string call, string date, string time) { return 0; }
        public static void UpdateLogFile(string path) { }
        public static void WriteEditDeleteFile(string path, bool deleted) { }
        public static void ListCallsInMainList(Form1 f, ListView lv, int count = -1) { }
        public static void InsertCallInMainList(Form1 f, ListView lv, int position, VariablesQSORecord qso) { }
        public static void UpdateScoreTotals(VariablesQSORecord qso) { }
        public static string DetermineSerialNumberSent(bool next) { return ""; }
        public static bool PreLogCheck(TextBox txtCall, Label lblDialogue, Label lblPossibleDuplicates) { return true; }
        public static bool CheckCorrectModeSingleModeContest(TextBox txtMode) { return true; }
        public static void OverrideMode(TextBox txtMode) { }
        public static void CheckStatusOfSavingThread(BackgroundWorker worker, Label lblDialogue) { }

        //Entry fields
        private static string callTabbed = "";

        //Adds the call's country and continent to the dialogue and shows its earlier contacts
        public static void CallTab(TextBox txtCall, Label lblDialogue, Label lblPossibleDuplicates, Label lblSmallDialogue)
        {
            callTabbed = txtCall.Text;
            string[] country = CountryList.Lookup(txtCall.Text);
            if (country != null)
            {
                lblDialogue.Text += (lblDialogue.Text.Length > 0 ? "\r\n" : "") + txtCall.Text + ": " + country[1] + ", " + country[2];
            }
            lblPossibleDuplicates.Text = "";
            foreach (VariablesQSORecord q in QSOList.QSOlist.FindAll(x => x.fldCall == txtCall.Text))
            {
                lblPossibleDuplicates.Text += (lblPossibleDuplicates.Text.Length > 0 ? ";  " : "Worked before: ") + q.fldBand + " " + q.fldMode + " " + q.fldDateStr + " " + q.fldTimeOnStr;
            }
        }

        //CallTab's work when the name field is entered without the call field's Leave having done it
        public static void SecondFieldEntry(Form1 f, TextBox txtCall, Label lblDialogue, Label lblPossibleDuplicates, Label lblSmallDialogue)
        {
            if (txtCall.TextLength > 0 && txtCall.Text != callTabbed)
            {
                CallTab(txtCall, lblDialogue, lblPossibleDuplicates, lblSmallDialogue);
            }
        }

        //Switches the bearing and miles between the short and the long path
        public static void LabelBearingLongPath(Label lblBearing)
        {
            Label lblMiles = (Label)lblBearing.Parent.Controls["lblFormMiles"];
            double miles;
            if (lblMiles.Text.Length > 7 && double.TryParse(lblMiles.Text.Substring(7), out miles))
            {
                MiscellaneousFunctions.ShowBearingAndMiles(lblBearing, lblMiles, (MiscellaneousFunctions.LastBearing + 180) % 360, MiscellaneousFunctions.EarthCircumferenceMiles - miles);
            }
        }

        public static string SectionContactTotals(string section)
        {
            return "Contacts: " + QSOList.QSOlist.FindAll(q => q.fldSPCNum == section).Count;
        }

        public static void CopyLastContactToClipboard()
        {
            try
            {
                VariablesQSORecord q = QSOList.QSOlist[QSOList.QSOlist.Count - 1];
                Clipboard.SetText(string.Join(" ", q.fldCall, q.fldNameR, q.fldCheck, q.fldSPCNum, q.fldBand, q.fldMode, q.fldDateStr, q.fldTimeOnStr));
            }
            catch
            { }
        }

        //Asks for the operating time so far, hours:minutes, and sets ContestSecondsElapsed from it
        public static void UpdateOpTimeClockToRobotQuestion()
        {
            string answer = ContestSecondsElapsed / 3600 + ":" + (ContestSecondsElapsed / 60 % 60).ToString("00");
            TimeSpan time;
            if (InputBox.Display("Operating Time", "Please enter your operating time so far as hours:minutes, for example 2:30.", ref answer) == DialogResult.OK
                && TimeSpan.TryParse(answer, out time))
            {
                ContestSecondsElapsed = (int)time.TotalSeconds;
            }
        }

        //DX spotting
        public static void SpotLast(Label lblDialogue) { }
        public static void ToggleSpotStationsOnEntry(Form1 f, Label lblDialogue, ToolStripMenuItem item) { }
        public static void ToggleJumpToNextDXSpotOnEntry(Form1 f, Label lblDialogue, ToolStripMenuItem item) { }
        public static void PostEnterProcessing(Form1 f, TextBox txtCall, TextBox txtFrequency) { }

        //Windows
        public static void DisplayShortcutListForm(Form1 f) { }
    }
}
