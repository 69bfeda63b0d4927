/*
 * Static state and work behind the main window. It holds the paths and loads and saves every
 * setting named in SettingNames through reflection. It loads the log into QSOList and keeps the
 * contact count and points in step. It fills the main list from QSOList, newest first, and checks
 * calls and modes before a contact is logged. It also handles the entry fields, the clocks and DX
 * spotting through TelnetWorker.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ZalleDor
{
    /// <summary>
    /// The program's work behind the main window: paths and settings, the log file, the score and the lists.
    /// </summary>
    public static class MainWorker
    {
        /// <summary>
        /// The settings live in a ZalleDor folder under the user's application data. The Shared
        /// folder below it holds the log file, the backups and the default history file.
        /// </summary>
        public static string userPathSettings = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ZalleDor");
        public static string userPathShared = Path.Combine(userPathSettings, "Shared");
        public static string userPathFile = Path.Combine(userPathShared, "RookieRoundup.db");

        public static TelnetWorker telnetWorker = new TelnetWorker();
        /// <summary>
        /// 69 slots, one label and abbreviation per section.
        /// </summary>
        public static string[] lblSecAbbr = new string[69];
        public static Label[] lblSecCtl = new Label[69];
        public static int SectionCounter = 0;

        /// <summary>
        /// The key of the last contact loaded, 0 for an empty log.
        /// </summary>
        public static int LastLoadedPrimaryKeyNumberIncrement = 0;
        public static int CCounter = 0;
        public static double TotalContactPoints = 0;
        public static double TotalScore = 0;
        public static int ContestSecondsElapsed = 0;
        public static int RefreshRate = 5000;
        public static bool AllowDuplicates = false;
        public static bool ListCurrentBandOnly = false;
        /// <summary>
        /// True only while ListCallsInMainList is filling the list.
        /// </summary>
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
            "frmSplash.RegistrationServer",
            "HistoryFile.UseHistoryFile", "HistoryFile.HistoryFileName", "SuperCheckPartial.SCPEnabled", "SuperCheckPartial.showResultsOnSeperateForm",
            "N3FJPTCP.TCPPort", "N3FJPAPIClient.Address", "N3FJPAPIClient.Port",
            "RigInterface.RigName", "RigInterface.PortName", "RigInterface.PortSpeed",
            "WebContestStatusUploader.Enabled", "WebContestStatusUploader.Address", "WebContestStatusUploader.Call", "WebContestStatusUploader.Password", "WebContestStatusUploader.Minutes",
            "Juliet.Address",
            "NetworkBandAndChat.NetworkFunctionsEnabled", "NetworkBandAndChat.ServerName", "NetworkBandAndChat.Port", "NetworkBandAndChat.thisClientName", "NetworkLogging.TCPNetworkLogging", "NetworkLogging.TCPNetworkClient",
            "TelnetWorker.Enabled", "TelnetWorker.Host", "TelnetWorker.Port", "TelnetWorker.LoginCall", "TelnetWorker.KeepAliveMinutes", "DXFiltering.JumpToNextDXSpotOnEntry",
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
            // The folders are created first, so a later save always has somewhere to write.
            Directory.CreateDirectory(userPathSettings);
            Directory.CreateDirectory(userPathShared);
            UserPreferencesGeneric userPref = new UserPreferencesGeneric();
            userPref.LoadSettingsFile(userPathSettings + "\\Settings.xml");
            foreach (string name in SettingNames)
            {
                // An absent or empty value is skipped, so the field keeps its default. A missing
                // Settings.xml therefore leaves every default in place.
                string text = userPref.GetUserPerferences(name, "");
                if (text.Length > 0)
                {
                    FieldInfo field = SettingField(name);
                    // Each field type's converter reads the text, which covers Color, Font, bool
                    // and numbers. The invariant culture lets a value such as 1.5, saved on one
                    // locale, read back on any other.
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
                // Null fields are not written, so on load they keep their defaults.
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
            // For example, local 14:05:09 shows as "2:05:09" with "PM".
            lblLocal.Text = now.ToString("h:mm:ss");
            lblAMPM.Text = now.Hour < 12 ? "AM" : "PM";
            lblUTC.Text = utc.ToString("HH:mm");
            lblUTCDate.Text = utc.ToString("yyyy/MM/dd") + " UTC";
        }

        //Log file, score and list
        public static void OpenLogFile(string path)
        {
            // Ordering by key puts the newest contact last, which the key and list code below rely
            // on.
            List<VariablesQSORecord> qsos = AccessDatabaseManager.Query(path, "select * from tblContacts order by fldPrimaryKey");
            // The list object itself is kept and only refilled inside the lock, so other holders
            // of QSOList.QSOlist see the new contacts.
            lock (QSOList.QSOlist)
            {
                QSOList.QSOlist.Clear();
                QSOList.QSOlist.AddRange(qsos);
            }
            // For example, keys 1, 2 and 7 give 7.
            LastLoadedPrimaryKeyNumberIncrement = qsos.Count > 0 ? qsos[qsos.Count - 1].fldPrimaryKey : 0;
            CCounter = qsos.Count;
            // Only the contact points are summed here; TotalScore is left as it is.
            TotalContactPoints = qsos.Sum(q => q.fldPoints);
        }

        /// <summary>
        /// Adds a contact to the log file, which gives it the next key (mode 0: a new contact; 1: rewriting the sorted log).
        /// </summary>
        public static void AddRecord(VariablesQSORecord qso, int mode)
        {
            // The insert always goes to userPathFile, and the file assigns the key.
            AccessDatabaseManager.Insert(userPathFile, qso);
        }

        /// <summary>
        /// An empty log file in place of the one at path (it is created with its table when next opened).
        /// </summary>
        public static void CreateNewAccessDatabase(string path)
        {
            // The connection is closed first, so the file is not held open when it is deleted.
            AccessDatabaseManager.CloseMDBConnection();
            File.Delete(ApplicationPath.ToLocalPath(path));
        }

        public static void RetrieveTempRecordsQuery(string path, string query)
        {
            QSOListTemp.QSOlistTemp = AccessDatabaseManager.Query(path, query);
        }

        /// <summary>
        /// The key the log file gave the contact with this call, date and time.
        /// </summary>
        public static int DetermineLastIndexNumberEntered(string path, string call, string date, string time)
        {
            // The record carries the values, whose field names match the query's @ parameters.
            VariablesQSORecord qso = new VariablesQSORecord { fldCall = call, fldDateStr = date, fldTimeOnStr = time };
            object key = AccessDatabaseManager.Execute(path, "select max(fldPrimaryKey) from tblContacts where fldCall = @fldCall and fldDateStr = @fldDateStr and fldTimeOnStr = @fldTimeOnStr", qso);
            // No matching row gives DBNull, returned as 0.
            return key is DBNull ? 0 : Convert.ToInt32(key);
        }

        public static void UpdateLogFile(string path)
        {
            OpenLogFile(path);
        }

        /// <summary>
        /// Rewrites the marker beside the log file that tells other stations sharing it that it was edited.
        /// </summary>
        public static void WriteEditDeleteFile(string path, bool deleted)
        {
            // The marker is the log's path plus ".edit". It holds a round-trip UTC timestamp
            // followed by "edited" or "deleted".
            File.WriteAllText(ApplicationPath.ToLocalPath(path) + ".edit", DateTime.UtcNow.ToString("o") + (deleted ? " deleted" : " edited"));
        }

        //The main list's columns as Form1_Load names them: Rec, then the fields in alphabetical order, the date with the time
        private static readonly FieldInfo[] MainListColumns = typeof(VariablesQSORecord).GetFields()
            .Where(f => f.Name != "fldPrimaryKey" && f.Name != "fldTimeOnStr").OrderBy(f => f.Name, StringComparer.OrdinalIgnoreCase).ToArray();

        //A hidden (zero-width) column shows nothing: Mono draws a right-aligned one's text over the column before it
        public static ListViewItem MainListItem(VariablesQSORecord qso, ListView lv)
        {
            // The first column holds the key.
            ListViewItem item = new ListViewItem(qso.fldPrimaryKey.ToString());
            foreach (FieldInfo field in MainListColumns)
            {
                // Each field goes into column SubItems.Count, so column i+1 gets field i. The date
                // column gets the date, a space and the time, for example "2024/01/07 1830". The
                // ListView needs at least as many columns as fields plus one.
                item.SubItems.Add(lv.Columns[item.SubItems.Count].Width == 0 ? "" : Convert.ToString(field.GetValue(qso), CultureInfo.InvariantCulture) + (field.Name == "fldDateStr" ? " " + qso.fldTimeOnStr : ""));
            }
            return item;
        }

        private static bool ListsQSO(VariablesQSORecord qso)
        {
            // With the band filter on, only contacts on Variables.currentBand are listed.
            return !ListCurrentBandOnly || qso.fldBand == Variables.currentBand;
        }

        /// <summary>
        /// Lists the newest contacts first: count of them, or with -1 all (the newest 20 while Last 20 is checked).
        /// </summary>
        public static void ListCallsInMainList(Form1 f, ListView lv, int count = -1)
        {
            // When called off the UI thread, the call runs again there through Invoke.
            if (f.InvokeRequired)
            {
                f.Invoke(new Action(() => ListCallsInMainList(f, lv, count)));
                return;
            }
            ListingNow = true;
            // An explicit count wins. Only the default -1 turns into 20 when Last 20 is checked.
            if (count < 0 && ((RadioButton)f.Controls["radioButtonLast20"]).Checked)
            {
                count = 20;
            }
            lv.BeginUpdate();
            lv.Items.Clear();
            // The loop walks from the newest contact and counts only listed items, so with the
            // band filter on it goes back until 20 matching contacts are shown.
            for (int i = QSOList.QSOlist.Count - 1; i >= 0 && (count < 0 || lv.Items.Count < count); i--)
            {
                if (ListsQSO(QSOList.QSOlist[i]))
                {
                    lv.Items.Add(MainListItem(QSOList.QSOlist[i], lv));
                }
            }
            lv.EndUpdate();
            NeedToList = false;
            ListingNow = false;
        }

        /// <summary>
        /// Puts a contact in the main list at position (-1: on top, as the newest).
        /// </summary>
        public static void InsertCallInMainList(Form1 f, ListView lv, int position, VariablesQSORecord qso)
        {
            if (f.InvokeRequired)
            {
                f.Invoke(new Action(() => InsertCallInMainList(f, lv, position, qso)));
                return;
            }
            if (ListsQSO(qso))
            {
                // Position -1 becomes 0, the top. In Last 20 mode the 21st item, at index 20, is
                // dropped to keep 20.
                lv.Items.Insert(Math.Max(position, 0), MainListItem(qso, lv));
                if (lv.Items.Count > 20 && ((RadioButton)f.Controls["radioButtonLast20"]).Checked)
                {
                    lv.Items.RemoveAt(20);
                }
            }
        }

        public static void UpdateScoreTotals(VariablesQSORecord qso)
        {
            // Only the points change here; CCounter is not updated.
            TotalContactPoints += qso.fldPoints;
        }

        public static string DetermineSerialNumberSent(bool next)
        {
            // For example, 5 logged contacts give "6" for the next serial and "5" for the current
            // one.
            return (QSOList.QSOlist.Count + (next ? 1 : 0)).ToString();
        }

        /// <summary>
        /// Refuses a call that is not a call sign (letters and at least one digit); an empty one is Form1's to refuse.
        /// </summary>
        public static bool PreLogCheck(TextBox txtCall, Label lblDialogue, Label lblPossibleDuplicates)
        {
            // The call must be 3 or more uppercase letters, digits or slashes, with at least one
            // digit and one letter. "K1ABC/P" passes, while "k1abc" and "W1" are refused.
            if (txtCall.TextLength == 0 || Regex.IsMatch(txtCall.Text, "^(?=.*[0-9])(?=.*[A-Z])[A-Z0-9/]{3,}$"))
            {
                return true;
            }
            System.Media.SystemSounds.Beep.Play();
            lblDialogue.Text = txtCall.Text + " is not a call sign.  A call sign has letters and at least one digit, such as K1ABC.";
            txtCall.Focus();
            return false;
        }

        /// <summary>
        /// The contact's mode (typed, or else the current one) must belong to the contest's mode.
        /// </summary>
        public static bool CheckCorrectModeSingleModeContest(TextBox txtMode)
        {
            string mode = txtMode.TextLength > 0 ? txtMode.Text : Variables.currentMode;
            // Only the category returned by RigInterface.PH_CWorDig must match, not the exact
            // mode.
            if (RigInterface.PH_CWorDig(mode) == RigInterface.PH_CWorDig(Variables.ModeForThisContest))
            {
                return true;
            }
            System.Media.SystemSounds.Beep.Play();
            // The dialogue label is found by name on the text box's own form.
            txtMode.FindForm().Controls["lblDialogue"].Text = mode + " contacts don't count in this " + Variables.ModeForThisContest + " contest.  Please change the mode.";
            return false;
        }

        /// <summary>
        /// A mode typed for this contact overrides the current mode: in the log's form.
        /// </summary>
        public static void OverrideMode(TextBox txtMode)
        {
            txtMode.Text = txtMode.Text.Trim().ToUpper();
        }

        /// <summary>
        /// Waits a few seconds for the previous contact's save to end, so that this one's can start.
        /// </summary>
        public static void CheckStatusOfSavingThread(BackgroundWorker worker, Label lblDialogue)
        {
            // The method polls for up to 5 seconds. DoEvents keeps the window responsive, and the
            // sleep keeps the loop from spinning.
            DateTime end = DateTime.Now.AddSeconds(5);
            while (worker.IsBusy && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            // The method returns either way; a still-busy worker only produces this message.
            if (worker.IsBusy)
            {
                lblDialogue.Text = "The previous contact is still being saved, so this one is listed but not saved in the log file.  Please check your network connection.";
            }
        }

        //Entry fields
        private static string callTabbed = "";

        //Adds the call's country and continent to the dialogue and shows its earlier contacts
        public static void CallTab(TextBox txtCall, Label lblDialogue, Label lblPossibleDuplicates, Label lblSmallDialogue)
        {
            // The call handled is remembered, so SecondFieldEntry does not repeat the work for the
            // same call.
            callTabbed = txtCall.Text;
            string[] country = CountryList.Lookup(txtCall.Text);
            if (country != null)
            {
                FormFunctions.AddToDialogue(lblDialogue, txtCall.Text + ": " + country[1] + ", " + country[2]);
            }
            lblPossibleDuplicates.Text = "";
            // The match is exact and case-sensitive. The result reads like "Worked before: 20 CW
            // 2024/01/07 1830;  40 CW …".
            foreach (VariablesQSORecord q in QSOList.QSOlist.FindAll(x => x.fldCall == txtCall.Text))
            {
                lblPossibleDuplicates.Text += (lblPossibleDuplicates.Text.Length > 0 ? ";  " : "Worked before: ") + q.fldBand + " " + q.fldMode + " " + q.fldDateStr + " " + q.fldTimeOnStr;
            }
        }

        //CallTab's work when the name field is entered without the call field's Leave having done it
        public static void SecondFieldEntry(Form1 f, TextBox txtCall, Label lblDialogue, Label lblPossibleDuplicates, Label lblSmallDialogue)
        {
            // The lookup runs only when there is a call and it differs from the last one handled.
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
            // The miles label's first 7 characters are a prefix and the rest is a number. With
            // 3000 miles and a bearing of 45 the long path shows 225 and the circumference minus
            // 3000.
            if (lblMiles.Text.Length > 7 && double.TryParse(lblMiles.Text.Substring(7), out miles))
            {
                MiscellaneousFunctions.ShowBearingAndMiles(lblBearing, lblMiles, (MiscellaneousFunctions.LastBearing + 180) % 360, MiscellaneousFunctions.EarthCircumferenceMiles - miles);
            }
        }

        public static string SectionContactTotals(string section)
        {
            // The count is of every contact whose section field equals the section, on any band.
            return "Contacts: " + QSOList.QSOlist.FindAll(q => q.fldSPCNum == section).Count;
        }

        public static void CopyLastContactToClipboard()
        {
            // The catch also covers an empty log, where indexing the last contact throws, so the
            // clipboard is then left unchanged.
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
            // For example, 9000 seconds shows as "2:30", which parses back to 9000.
            string answer = ContestSecondsElapsed / 3600 + ":" + (ContestSecondsElapsed / 60 % 60).ToString("00");
            TimeSpan time;
            if (InputBox.Display("Operating Time", "Please enter your operating time so far as hours:minutes, for example 2:30.", ref answer) == DialogResult.OK
                && TimeSpan.TryParse(answer, out time))
            {
                ContestSecondsElapsed = (int)time.TotalSeconds;
            }
        }

        //DX spotting
        public static void SpotLast(Label lblDialogue)
        {
            // With an empty log the blank record has no frequency, so the dialogue says there is
            // nothing to spot.
            VariablesQSORecord q = QSOList.QSOlist.LastOrDefault() ?? new VariablesQSORecord();
            double mhz;
            // MHz is sent as kHz, so 14.025 goes out as "DX 14025.0 K1ABC". Send's result chooses
            // between the two messages.
            lblDialogue.Text = !double.TryParse(q.fldFrequency, out mhz) ? "Nothing to spot."
                : telnetWorker.Send("DX " + (mhz * 1000).ToString("0.0", CultureInfo.InvariantCulture) + " " + q.fldCall) ? "Spotted " + q.fldCall + " on " + q.fldFrequency + "."
                : "Not connected to the DX cluster.";
        }

        public static void ToggleSpotStationsOnEntry(Form1 f, Label lblDialogue, ToolStripMenuItem item)
        {
            Variables.SpotStationsOnEntry = Toggle(lblDialogue, item);
        }

        public static void ToggleJumpToNextDXSpotOnEntry(Form1 f, Label lblDialogue, ToolStripMenuItem item)
        {
            DXFiltering.JumpToNextDXSpotOnEntry = Toggle(lblDialogue, item);
        }

        private static bool Toggle(Label lblDialogue, ToolStripMenuItem item)
        {
            item.Checked = !item.Checked;
            // The text before "(" keeps its trailing space, which the message relies on. "Spot
            // Stations on Entry (…)" gives "Spot Stations on Entry is on."
            lblDialogue.Text = item.Text.Split('(')[0] + (item.Checked ? "is on." : "is off.");
            return item.Checked;
        }

        //On the saving thread after a contact
        public static void PostEnterProcessing(Form1 f, TextBox txtCall, TextBox txtFrequency)
        {
            // Invoke runs this on the UI thread and holds the saving thread until it is done.
            f.Invoke(new Action(() =>
            {
                TelnetWorker.ShowSpots();
                // With jumping off, the predicate matches nothing. With it on, the first spot
                // whose status column starts with "New" is taken, whether New section or New
                // country.
                int next = TelnetWorker.Spots.FindIndex(s => DXFiltering.JumpToNextDXSpotOnEntry && s[4].StartsWith("New"));
                if (next >= 0)
                {
                    f.TakeSpot(TelnetWorker.Spots[next]);
                }
                if (Variables.SpotStationsOnEntry)  //after the spot taken, so the dialogue says whether it was sent
                {
                    SpotLast((Label)f.Controls["lblDialogue"]);
                }
            }));
        }

        //Windows
        public static void DisplayShortcutListForm(Form1 f)
        {
            // The window shows a fixed help text and is owned by the main form, so it stays above
            // it.
            new frmViewText(" Space: on to the next field\r\n Enter, or a click on the dialogue: log the contact\r\n Esc: clear the fields\r\n\r\n" +
                " Clicks:\r\n Recent Contacts: copy the last contact\r\n A section: fill the section field\r\n" +
                " The bearing: toggle short and long path\r\n The operating time: enter it\r\n The call label: copy \"Trying: call, country, frequency, band mode!\"\r\n",
                "Shortcut List", true).Show(f);
        }
    }
}
