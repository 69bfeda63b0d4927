using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    partial class Form1
    {
        private IContainer components = null;

        private MenuStrip menuStrip1;
        private ToolStripMenuItem aboutToolStripMenuItem, allowDuplicatesToolStripMenuItem, fillFieldsWhenTabbingFromCallToolStripMenuItem,
            jumpToNextSpotOnEntryDisableWhenRunningAFrequencyToolStripMenuItem, leapOverRSTFieldToolStripMenuItem, listPreviousContactsToolStripMenuItem,
            mnuStartANewContestUsingTheCurrentDatabaseToolStripMenuItem, qSOsHrRateThisPCOnlyToolStripMenuItem, recordRSTToolStripMenuItem,
            spotOnEntryDisableWhenRunningAFrequencyToolStripMenuItem, mnuBand, mnuMode;
        private TextBox txtEntryCall, txtEntryNameR, txtEntryCheck, txtEntrySpcNum, txtEntryRSTS, txtEntryRSTR, txtEntryComments, txtEntryBand,
            txtEntryMode, txtEntryFrequency, txtEntryDate, txtEntryTimeOn, txtEntryCountryWorked, txtEntryPrefix, txtEntryContinent,
            txtEntry1010, txtEntryARCI, txtEntryAge, txtEntryCQZone, txtEntryCategory, txtEntryClass, txtEntryCountyR, txtEntryFists,
            txtEntryGrid, txtEntryIARUzone, txtEntryIOTA, txtEntryITUz, txtEntryLightHouse, txtEntryOther1, txtEntryOther2, txtEntryOther3,
            txtEntryOther4, txtEntryOther5, txtEntryOther6, txtEntryOther7, txtEntryOther8, txtEntryPoints, txtEntryPower, txtEntryPrecedence,
            txtEntryPropMode, txtEntryQSLConfByR, txtEntryQSLConfByS, txtEntryQSLR, txtEntryQSLS, txtEntryQTHGroup, txtEntrySatName,
            txtEntrySection, txtEntrySerialNoR, txtEntrySPC, txtEntryState, txtEntryTimeOff;
        private Label lblEntryCall, lblDialogue, lblPossibleDuplicates, lblSmallDialogue, lblNew, lblFormBearing, lblFormMiles, lblUserFrequency,
            lblBand, lblMode, lblRecentContacts, label4, lblTimeRegular, lblAMPM, lblTimeUTC, label5, lblUrCall, lblExchange2, lblExchange3,
            lblUrSec, lblUrClass, lblScore, label10, label11, label12, lblScorePoints, lblQSO1, lblQSO2, lblQSO3, lblQSOPoints, lblQSO20,
            lblQSO60, lblSerialNext, lblOperatingTime, lblDXList, labelSectionBottom;
        private Button btnClear, btnFind, btnSpotLast, btnOpTime, btnDelete;
        private RadioButton radioButtonLast20, radioButtonAl;
        private CheckBox checkBox1, chkAnyPortionOfCall;
        private ListView listView1, lvDXSpot;
        private ListBox lstCountryWorked;
        private ProgressBar progressBar1;
        private Timer tmrSecond, tmrMinute, fileTimer, tmrOnStartAfterLoad, tmrTCPCheckRequest, tmrWinkeyStatus, LooptimerDelay;
        private BackgroundWorker backgroundWorker1;

        private int nextTabIndex = 0;

        private T Place<T>(T c, string name, string text, int x, int y, int w, int h) where T : Control
        {
            c.Name = name;
            c.Text = text;
            c.Bounds = new Rectangle(x, y, w, h);
            c.TabIndex = nextTabIndex++;
            Controls.Add(c);
            return c;
        }

        private Label NewLabel(string name, string text, int x, int y, int w, int h = 28)
        {
            return Place(new Label(), name, text, x, y, w, h);
        }

        private TextBox NewEntry(string name, string caption, int x, int y, int w, KeyPressEventHandler keyPress, bool visible = true)
        {
            TextBox tb = Place(new TextBox(), name, "", x, y + 30, w, 36);
            tb.Font = new Font("Microsoft Sans Serif", 16F, FontStyle.Bold);
            tb.Visible = visible;
            tb.KeyPress += keyPress;
            if (visible && caption.Length > 0)
            {
                NewLabel("", caption, x, y, w);
            }
            return tb;
        }

        private ToolStripMenuItem NewItem(string name, string text, System.EventHandler click, ToolStripMenuItem parent)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(text);
            item.Name = name;
            if (click != null)
            {
                item.Click += click;
            }
            if (parent != null)
            {
                parent.DropDownItems.Add(item);
            }
            return item;
        }

        private Timer NewTimer(int interval, System.EventHandler tick, bool enabled = false)
        {
            Timer t = new Timer(components);
            t.Interval = interval;
            if (tick != null)
            {
                t.Tick += tick;
            }
            t.Enabled = enabled;
            return t;
        }

        private void InitializeComponent()
        {
            components = new Container();
            SuspendLayout();
            Name = "Form1";
            Font = new Font("Microsoft Sans Serif", 12F);
            ClientSize = new Size(1904, 1014);
            StartPosition = FormStartPosition.Manual;
            Location = new Point(0, 0);

            //Entry fields, in the order space and tab move through them
            txtEntryCall = NewEntry("txtEntryCall", "", 20, 40, 230, txtEntryCall_KeyPress);
            lblEntryCall = NewLabel("lblEntryCall", "Call", 20, 40, 230);
            txtEntryNameR = NewEntry("txtEntryNameR", "Name", 260, 40, 200, txtEntryNameR_KeyPress);
            txtEntryCheck = NewEntry("txtEntryCheck", "Yr Lic", 470, 40, 90, txtEntryCheck_KeyPress);
            txtEntrySpcNum = NewEntry("txtEntrySpcNum", "St / Prov / Cntry", 570, 40, 220, txtEntrySpcNum_KeyPress);
            txtEntryRSTS = NewEntry("txtEntryRSTS", "Snt", 800, 40, 80, txtEntryRSTS_KeyPress);
            txtEntryRSTR = NewEntry("txtEntryRSTR", "Rcv", 890, 40, 80, txtEntryRSTR_KeyPress);
            txtEntryComments = NewEntry("txtEntryComments", "Comments", 980, 40, 300, txtEntryComments_KeyPress);
            txtEntryBand = NewEntry("txtEntryBand", "Band", 20, 120, 90, txtEntryBand_KeyPress);
            txtEntryMode = NewEntry("txtEntryMode", "Mode", 120, 120, 100, txtEntryMode_KeyPress);
            txtEntryFrequency = NewEntry("txtEntryFrequency", "Frequency", 230, 120, 150, txtEntryFrequency_KeyPress);
            txtEntryDate = NewEntry("txtEntryDate", "Date", 390, 120, 150, ThisFormTxtEntryKeypressGeneric);
            txtEntryTimeOn = NewEntry("txtEntryTimeOn", "Time", 550, 120, 100, ThisFormTxtEntryKeypressGeneric);
            txtEntryCountryWorked = NewEntry("txtEntryCountryWorked", "Country", 660, 120, 220, ThisFormTxtEntryKeypressGeneric);
            txtEntryPrefix = NewEntry("txtEntryPrefix", "Prefix", 890, 120, 90, txtEntryPrefix_KeyPress);
            txtEntryContinent = NewEntry("txtEntryContinent", "Cont", 990, 120, 80, txtEntryContinent_KeyPress);

            //Record fields this contest does not show
            txtEntry1010 = NewEntry("txtEntry1010", "", 0, 0, 10, txtEntry1010_KeyPress, false);
            txtEntryARCI = NewEntry("txtEntryARCI", "", 0, 0, 10, txtEntryARCI_KeyPress, false);
            txtEntryAge = NewEntry("txtEntryAge", "", 0, 0, 10, txtEntryAge_KeyPress, false);
            txtEntryCQZone = NewEntry("txtEntryCQZone", "", 0, 0, 10, txtEntryCQZone_KeyPress, false);
            txtEntryCategory = NewEntry("txtEntryCategory", "", 0, 0, 10, txtEntryCategory_KeyPress, false);
            txtEntryClass = NewEntry("txtEntryClass", "", 0, 0, 10, txtEntryClass_KeyPress, false);
            txtEntryCountyR = NewEntry("txtEntryCountyR", "", 0, 0, 10, txtEntryCountyR_KeyPress, false);
            txtEntryFists = NewEntry("txtEntryFists", "", 0, 0, 10, txtEntryFists_KeyPress, false);
            txtEntryGrid = NewEntry("txtEntryGrid", "", 0, 0, 10, txtEntryGrid_KeyPress, false);
            txtEntryIARUzone = NewEntry("txtEntryIARUzone", "", 0, 0, 10, txtEntryIARUzone_KeyPress, false);
            txtEntryIOTA = NewEntry("txtEntryIOTA", "", 0, 0, 10, txtEntryIOTA_KeyPress, false);
            txtEntryITUz = NewEntry("txtEntryITUz", "", 0, 0, 10, txtEntryITUz_KeyPress, false);
            txtEntryLightHouse = NewEntry("txtEntryLightHouse", "", 0, 0, 10, txtEntryLightHouse_KeyPress, false);
            txtEntryOther1 = NewEntry("txtEntryOther1", "", 0, 0, 10, txtEntryOther1_KeyPress, false);
            txtEntryOther2 = NewEntry("txtEntryOther2", "", 0, 0, 10, txtEntryOther2_KeyPress, false);
            txtEntryOther3 = NewEntry("txtEntryOther3", "", 0, 0, 10, txtEntryOther3_KeyPress, false);
            txtEntryOther4 = NewEntry("txtEntryOther4", "", 0, 0, 10, txtEntryOther4_KeyPress, false);
            txtEntryOther5 = NewEntry("txtEntryOther5", "", 0, 0, 10, txtEntryOther5_KeyPress, false);
            txtEntryOther6 = NewEntry("txtEntryOther6", "", 0, 0, 10, txtEntryOther6_KeyPress, false);
            txtEntryOther7 = NewEntry("txtEntryOther7", "", 0, 0, 10, txtEntryOther7_KeyPress, false);
            txtEntryOther8 = NewEntry("txtEntryOther8", "", 0, 0, 10, txtEntryOther8_KeyPress, false);
            txtEntryPoints = NewEntry("txtEntryPoints", "", 0, 0, 10, txtEntryPoints_KeyPress, false);
            txtEntryPower = NewEntry("txtEntryPower", "", 0, 0, 10, txtEntryPower_KeyPress, false);
            txtEntryPrecedence = NewEntry("txtEntryPrecedence", "", 0, 0, 10, txtEntryPrecedence_KeyPress, false);
            txtEntryPropMode = NewEntry("txtEntryPropMode", "", 0, 0, 10, txtEntryPropMode_KeyPress, false);
            txtEntryQSLConfByR = NewEntry("txtEntryQSLConfByR", "", 0, 0, 10, txtEntryQSLConfByR_KeyPress, false);
            txtEntryQSLConfByS = NewEntry("txtEntryQSLConfByS", "", 0, 0, 10, txtEntryQSLConfByS_KeyPress, false);
            txtEntryQSLR = NewEntry("txtEntryQSLR", "", 0, 0, 10, txtEntryQSLR_KeyPress, false);
            txtEntryQSLS = NewEntry("txtEntryQSLS", "", 0, 0, 10, txtEntryQSLS_KeyPress, false);
            txtEntryQTHGroup = NewEntry("txtEntryQTHGroup", "", 0, 0, 10, txtEntryQTHGroup_KeyPress, false);
            txtEntrySatName = NewEntry("txtEntrySatName", "", 0, 0, 10, txtEntrySatName_KeyPress, false);
            txtEntrySection = NewEntry("txtEntrySection", "", 0, 0, 10, txtEntrySection_KeyPress, false);
            txtEntrySerialNoR = NewEntry("txtEntrySerialNoR", "", 0, 0, 10, txtEntrySerialNoR_KeyPress, false);
            txtEntrySPC = NewEntry("txtEntrySPC", "", 0, 0, 10, txtEntrySPC_KeyPress, false);
            txtEntryState = NewEntry("txtEntryState", "", 0, 0, 10, txtEntryState_KeyPress, false);
            txtEntryTimeOff = NewEntry("txtEntryTimeOff", "", 0, 0, 10, txtEntryTimeOff_KeyPress, false);

            txtEntryCall.Leave += txtEntryCall_Leave;
            txtEntryCall.TextChanged += txtEntryCall_TextChanged;
            txtEntryNameR.Enter += txtEntryNameR_Enter;
            txtEntryRSTR.Enter += txtEntryRSTR_Enter;
            txtEntryRSTS.Enter += txtEntryRSTS_Enter;
            txtEntryTimeOn.Leave += txtEntryTimeOn_Leave;
            txtEntryClass.Leave += txtEntryClass_Leave;
            txtEntrySpcNum.TextChanged += txtEntrySpcNum_TextChanged;
            txtEntryCountryWorked.TextChanged += txtEntryCountryWorked_TextChanged;
            txtEntryCQZone.TextChanged += txtEntryCQZone_TextChanged;
            txtEntry1010.TextChanged += txtEntry1010_TextChanged;
            txtEntryState.TextChanged += txtEntryState_TextChanged;
            lblEntryCall.Click += lblEntryCall_Click;

            //Dialogue and status
            lblDialogue = NewLabel("lblDialogue", "", 20, 200, 1060, 90);
            lblDialogue.BorderStyle = BorderStyle.FixedSingle;
            lblDialogue.Click += lblDialogue_Click;
            lblPossibleDuplicates = NewLabel("lblPossibleDuplicates", "", 20, 295, 1060, 30);
            lblSmallDialogue = NewLabel("lblSmallDialogue", "", 20, 325, 500, 28);
            lblSmallDialogue.Visible = false;
            lblNew = NewLabel("lblNew", "New!", 800, 8, 80, 30);
            lblNew.ForeColor = Color.Red;
            lblNew.Visible = false;
            lblFormBearing = NewLabel("lblFormBearing", "", 1090, 200, 200);
            lblFormBearing.TextChanged += lblFormBearing_TextChanged;
            lblFormBearing.Click += lblFormBearing_Click;
            lblFormMiles = NewLabel("lblFormMiles", "", 1090, 230, 200);
            lblUserFrequency = NewLabel("lblUserFrequency", "", 1090, 260, 200);
            lblUserFrequency.Visible = false;
            lblBand = NewLabel("lblBand", "", 1090, 150, 90, 36);
            lblMode = NewLabel("lblMode", "", 1190, 150, 90, 36);
            lblBand.Font = lblMode.Font = new Font("Microsoft Sans Serif", 16F, FontStyle.Bold);
            lblMode.Click += lblMode_Click;

            btnClear = Place(new Button(), "btnClear", "Clear", 20, 335, 100, 36);
            btnClear.Click += btnClear_Click;
            btnSpotLast = Place(new Button(), "btnSpotLast", "Spot last", 130, 335, 110, 36);
            btnSpotLast.Click += btnSpotLast_Click;
            btnOpTime = Place(new Button(), "btnOpTime", "Start tracking op time", 250, 335, 230, 36);
            btnOpTime.Click += btnOpTime_Click;
            btnDelete = Place(new Button(), "btnDelete", "Delete", 490, 335, 100, 36);
            btnDelete.Visible = false;
            progressBar1 = Place(new ProgressBar(), "progressBar1", "", 600, 340, 480, 26);
            progressBar1.Visible = false;
            CancelButton = btnClear;

            //Recent contacts
            lblRecentContacts = NewLabel("lblRecentContacts", "Recent Contacts", 20, 380, 200, 30);
            lblRecentContacts.Click += lblRecentContacts_Click;
            radioButtonLast20 = Place(new RadioButton(), "radioButtonLast20", "Last 20", 230, 380, 100, 30);
            radioButtonLast20.Checked = true;
            radioButtonLast20.Enter += radioButtonLast20_Enter;
            radioButtonLast20.CheckedChanged += checkBox1_CheckedChanged;
            radioButtonAl = Place(new RadioButton(), "radioButtonAl", "All", 335, 380, 70, 30);
            radioButtonAl.Enter += radioButtonAl_Enter;
            checkBox1 = Place(new CheckBox(), "checkBox1", "Current band only", 410, 380, 200, 30);
            checkBox1.CheckedChanged += checkBox1_CheckedChanged;
            btnFind = Place(new Button(), "btnFind", "Find", 620, 378, 90, 34);
            btnFind.Click += btnFind_Click;
            label4 = NewLabel("label4", "Dupe check:", 730, 380, 120, 30);
            chkAnyPortionOfCall = Place(new CheckBox(), "chkAnyPortionOfCall", "Any portion of call", 850, 380, 220, 30);
            chkAnyPortionOfCall.Enter += chkAnyPortionOfCall_Enter;
            listView1 = Place(new ListView(), "listView1", "", 20, 415, 1260, 330);
            listView1.AllowColumnReorder = true;
            listView1.MouseDown += listView1_MouseDown;
            listView1.ColumnReordered += listView1_ColumnReordered;
            listView1.ColumnWidthChanged += listView1_ColumnWidthChanged;
            listView1.SelectedIndexChanged += listView1_SelectedIndexChanged;
            lvDXSpot = Place(new ListView(), "lvDXSpot", "", 20, 755, 1260, 250);
            lvDXSpot.Click += lvDXSpot_Click;
            lvDXSpot.KeyPress += lvDXSpot_KeyPress;

            //Clocks, our exchange, score and rates
            lblTimeRegular = NewLabel("lblTimeRegular", "", 1300, 40, 130);
            lblAMPM = NewLabel("lblAMPM", "", 1430, 40, 50);
            lblTimeUTC = NewLabel("lblTimeUTC", "", 1500, 40, 90);
            label5 = NewLabel("label5", "", 1600, 40, 200);
            lblUrCall = NewLabel("lblUrCall", "", 1300, 75, 140);
            lblExchange2 = NewLabel("lblExchange2", "", 1450, 75, 150);
            lblExchange3 = NewLabel("lblExchange3", "", 1610, 75, 60);
            lblUrSec = NewLabel("lblUrSec", "", 1680, 75, 80);
            lblUrClass = NewLabel("lblUrClass", "", 1770, 75, 100);
            lblScore = NewLabel("lblScore", "Score", 1300, 110, 180);
            label10 = NewLabel("label10", "Contacts", 1300, 140, 180);
            label11 = NewLabel("label11", "QSO Points", 1300, 170, 180);
            label12 = NewLabel("label12", "Multipliers", 1300, 200, 180);
            lblScorePoints = NewLabel("lblScorePoints", "Score", 1300, 230, 180);
            lblQSO1 = NewLabel("lblQSO1", "0", 1490, 140, 120);
            lblQSO2 = NewLabel("lblQSO2", "0", 1490, 170, 120);
            lblQSO3 = NewLabel("lblQSO3", "0", 1490, 200, 120);
            lblQSOPoints = NewLabel("lblQSOPoints", "0", 1490, 230, 120);
            NewLabel("", "Rate last 20 min", 1630, 140, 170);
            lblQSO20 = NewLabel("lblQSO20", "0", 1810, 140, 80);
            NewLabel("", "Last 60 min", 1630, 170, 170);
            lblQSO60 = NewLabel("lblQSO60", "0", 1810, 170, 80);
            NewLabel("", "Next serial", 1630, 200, 170);
            lblSerialNext = NewLabel("lblSerialNext", "1", 1810, 200, 80);
            NewLabel("", "Operating time", 1630, 230, 170);
            lblOperatingTime = NewLabel("lblOperatingTime", "", 1810, 230, 90);
            lblOperatingTime.Click += lblOperatingTime_Click;

            //Sections and provinces, then the DX worked
            string[] sections = ("CT MA ME NH RI VT NY NJ DE MD PA DC AL FL GA KY NC SC TN VA AR LA MS NM TX OK CA AZ ID MT NV OR UT WA WY "
                + "MI OH WV IL IN WI CO IA KS MN MO NE ND SD AK HI NL NB NS PE QC ON MB SK AB BC NT NU YT XE1 XE2 XE3 XF1 XF4").Split(' ');
            for (int i = 0; i < sections.Length; i++)
            {
                Label lbl = NewLabel("lblSec" + sections[i], sections[i], 1300 + (i % 6) * 98, 270 + (i / 6) * 38, 94, 34);
                lbl.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold);
                lbl.TextAlign = ContentAlignment.MiddleCenter;
            }
            lblDXList = NewLabel("lblDXList", "DX - 0", 1300, 730, 300);
            lstCountryWorked = Place(new ListBox(), "lstCountryWorked", "", 1300, 760, 580, 230);
            lstCountryWorked.SelectedIndexChanged += lstCountryWorked_SelectedIndexChanged;
            labelSectionBottom = NewLabel("labelSectionBottom", "", 1300, 995, 580, 4);

            //Menus
            menuStrip1 = new MenuStrip();
            menuStrip1.Name = "menuStrip1";
            menuStrip1.ItemClicked += menuStrip1_ItemClicked;
            ToolStripMenuItem mnuFile = NewItem("mnuFile", "&File", null, null);
            mnuStartANewContestUsingTheCurrentDatabaseToolStripMenuItem = NewItem("mnuStartANewContestUsingTheCurrentDatabaseToolStripMenuItem", "Start a New Contest", null, mnuFile);
            NewItem("sortLogOnDateToolStripMenuItem", "Sort Log on Date", sortLogOnDateToolStripMenuItem_Click, mnuFile);
            NewItem("transferViaAPIToolStripMenuItem", "Transfer via API", transferViaAPIToolStripMenuItem_Click, mnuFile);
            NewItem("endToolStripMenuItem", "E&xit", endToolStripMenuItem_Click, mnuFile);

            ToolStripMenuItem mnuSettings = NewItem("mnuSettings", "&Settings", null, null);
            allowDuplicatesToolStripMenuItem = NewItem("allowDuplicatesToolStripMenuItem", "Allow Duplicates", allowDuplicatesToolStripMenuItem_Click, mnuSettings);
            listPreviousContactsToolStripMenuItem = NewItem("listPreviousContactsToolStripMenuItem", "List Previous Contacts", listPreviousContactsToolStripMenuItem_Click, mnuSettings);
            fillFieldsWhenTabbingFromCallToolStripMenuItem = NewItem("fillFieldsWhenTabbingFromCallToolStripMenuItem", "Fill Fields When Tabbing from Call", fillFieldsWhenTabbingFromCallToolStripMenuItem_Click, mnuSettings);
            recordRSTToolStripMenuItem = NewItem("recordRSTToolStripMenuItem", "Record RST", recordRSTToolStripMenuItem_Click, mnuSettings);
            leapOverRSTFieldToolStripMenuItem = NewItem("leapOverRSTFieldToolStripMenuItem", "Leap over RST Field", leapOverRSTFieldToolStripMenuItem_Click, mnuSettings);
            ToolStripMenuItem mnuRST = NewItem("mnuRSTDefaults", "RST Defaults", null, mnuSettings);
            NewItem("cWToolStripMenuItem", "CW...", cWToolStripMenuItem_Click, mnuRST);
            NewItem("phoneToolStripMenuItem", "Phone...", phoneToolStripMenuItem_Click, mnuRST);
            NewItem("digitalToolStripMenuItem", "Digital...", digitalToolStripMenuItem_Click, mnuRST);
            qSOsHrRateThisPCOnlyToolStripMenuItem = NewItem("qSOsHrRateThisPCOnlyToolStripMenuItem", "QSOs/Hr Rate This PC Only", qSOsHrRateThisPCOnlyToolStripMenuItem_Click, mnuSettings);
            NewItem("voiceNavigationToolStripMenuItem", "Voice Navigation...", voiceNavigationToolStripMenuItem_Click, mnuSettings);
            NewItem("superCheckPartialToolStripMenuItem", "Super Check Partial...", superCheckPartialToolStripMenuItem_Click, mnuSettings);
            NewItem("historyFileToolStripMenuItem", "History File...", historyFileToolStripMenuItem_Click, mnuSettings);
            NewItem("applicationProgramInterfaceAPIToolStripMenuItem", "Application Program Interface (API)...", applicationProgramInterfaceAPIToolStripMenuItem_Click, mnuSettings);
            ToolStripMenuItem mnuDX = NewItem("mnuDXSpotting", "DX Spotting", null, mnuSettings);
            NewItem("configureToolStripMenuItem", "Configure...", configureToolStripMenuItem_Click, mnuDX);
            spotOnEntryDisableWhenRunningAFrequencyToolStripMenuItem = NewItem("spotOnEntryDisableWhenRunningAFrequencyToolStripMenuItem", "Spot on Entry (Disable When Running a Frequency)", spotOnEntryDisableWhenRunningAFrequencyToolStripMenuItem_Click, mnuDX);
            jumpToNextSpotOnEntryDisableWhenRunningAFrequencyToolStripMenuItem = NewItem("jumpToNextSpotOnEntryDisableWhenRunningAFrequencyToolStripMenuItem", "Jump to Next Spot on Entry (Disable When Running a Frequency)", jumpToNextSpotOnEntryDisableWhenRunningAFrequencyToolStripMenuItem_Click, mnuDX);
            ToolStripMenuItem mnuWeb = NewItem("mnuWebUpload", "Web Upload", null, mnuSettings);
            NewItem("webUploadContestStatusToolStripMenuItem", "Web Upload Contest Status...", webUploadContestStatusToolStripMenuItem_Click, mnuWeb);
            NewItem("n3FJPHTMLFormattedToolStripMenuItem", "HTML Formatted...", n3FJPHTMLFormattedToolStripMenuItem_Click, mnuWeb);
            NewItem("otherOnlineScoreSitesToolStripMenuItem", "Other Online Score Sites...", otherOnlineScoreSitesToolStripMenuItem_Click, mnuWeb);
            ToolStripMenuItem mnuColumns = NewItem("mnuResetColumns", "Reset Column", null, mnuSettings);
            NewItem("widthsToolStripMenuItem1", "Widths", widthsToolStripMenuItem1_Click, mnuColumns);
            NewItem("orderToolStripMenuItem1", "Order", orderToolStripMenuItem1_Click, mnuColumns);
            NewItem("resetColorsToLightThemeToolStripMenuItem", "Reset Colors to Light Theme", resetColorsToLightThemeToolStripMenuItem_Click, mnuSettings);
            NewItem("resetColorsToDarkThemeToolStripMenuItem", "Reset Colors to Dark Theme", resetColorsToDarkThemeToolStripMenuItem_Click, mnuSettings);

            mnuBand = NewItem("mnuBand", "&Band", null, null);
            foreach (string band in new string[] { "80", "40", "20", "15", "10" })
            {
                NewItem("mnuBand" + band, band, mnuBand_Click, mnuBand);
            }
            mnuMode = NewItem("mnuMode", "&Mode", null, null);
            foreach (string mode in new string[] { "SSB", "CW", "RTTY" })
            {
                NewItem("mnuMode" + mode, mode, mnuMode_Click, mnuMode);
            }

            ToolStripMenuItem mnuView = NewItem("mnuView", "&View", null, null);
            NewItem("statisticsToolStripMenuItem", "Statistics", statisticsToolStripMenuItem_Click, mnuView);
            NewItem("graphToolStripMenuItem1", "Graph", graphToolStripMenuItem1_Click, mnuView);
            NewItem("mapToolStripMenuItem1", "Map", mapToolStripMenuItem1_Click, mnuView);
            NewItem("countryListToolStripMenuItem", "Country List", countryListToolStripMenuItem_Click, mnuView);
            NewItem("frequencyPrivilegesToolStripMenuItem", "Frequency Privileges", frequencyPrivilegesToolStripMenuItem_Click, mnuView);
            NewItem("multiplierScoreSummaryToolStripMenuItem", "Multiplier / Score Summary", multiplierScoreSummaryToolStripMenuItem_Click, mnuView);
            NewItem("bandMapToolStripMenuItem", "Band Map", bandMapToolStripMenuItem_Click, mnuView);
            NewItem("largeDXSpotsFormToolStripMenuItem", "Large DX Spots Form", largeDXSpotsFormToolStripMenuItem_Click, mnuView);
            NewItem("dXSpotsSummaryGraphToolStripMenuItem", "DX Spots Summary Graph", dXSpotsSummaryGraphToolStripMenuItem_Click, mnuView);
            NewItem("grayLineMapToolStripMenuItem", "Gray Line Map", grayLineMapToolStripMenuItem_Click, mnuView);
            NewItem("askJulietChatbotToolStripMenuItem", "Ask Juliet Chatbot", askJulietChatbotToolStripMenuItem_Click, mnuView);
            NewItem("networkStatusAndChatToolStripMenuItem", "Network Status and Chat", (s, e) => formNetworkDisplay.Show(), mnuView);

            ToolStripMenuItem mnuHelp = NewItem("mnuHelp", "&Help", null, null);
            aboutToolStripMenuItem = NewItem("aboutToolStripMenuItem", "About", aboutToolStripMenuItem_Click, mnuHelp);
            NewItem("veiwOnlineHelpToolStripMenuItem", "View Online Help", veiwOnlineHelpToolStripMenuItem_Click, mnuHelp);
            NewItem("shortcutListToolStripMenuItem", "Shortcut List", shortcutListToolStripMenuItem_Click, mnuHelp);
            NewItem("preContestChecklistToolStripMenuItem", "Pre-Contest Checklist", preContestChecklistToolStripMenuItem_Click, mnuHelp);
            NewItem("registerToolStripMenuItem", "Register", registerToolStripMenuItem_Click, mnuHelp);
            NewItem("donateToolStripMenuItem", "Donate", donateToolStripMenuItem_Click, mnuHelp);
            NewItem("logoToolStripMenuItem", "Logo", (s, e) => DisplayLogo(), mnuHelp);
            NewItem("thirdPartyAcknowledgementsToolStripMenuItem", "Third Party Acknowledgements", thirdPartyAcknowledgementsToolStripMenuItem_Click, mnuHelp);
            menuStrip1.Items.AddRange(new ToolStripItem[] { mnuFile, mnuSettings, mnuBand, mnuMode, mnuView, mnuHelp });
            Controls.Add(menuStrip1);
            MainMenuStrip = menuStrip1;

            //Timers and the saving thread
            tmrSecond = NewTimer(1000, tmrSecond_Tick, true);
            tmrMinute = NewTimer(60000, tmrMinute_Tick, true);
            fileTimer = NewTimer(5000, fileTimer_Tick);
            tmrOnStartAfterLoad = NewTimer(500, tmrOnStartAfterLoad_Tick);
            tmrTCPCheckRequest = NewTimer(10000, tmrTCPCheckRequest_Tick);
            tmrWinkeyStatus = NewTimer(50, tmrWinkeyStatus_Tick);
            LooptimerDelay = NewTimer(1000, null);
            backgroundWorker1 = new BackgroundWorker();
            backgroundWorker1.DoWork += backgroundWorker1_DoWork;
            backgroundWorker1.RunWorkerCompleted += backgroundWorker1_RunWorkerCompleted;

            Load += Form1_Load;
            FormClosed += Form1_FormClosed;
            Resize += Form1_Resize;
            ResizeBegin += Form1_ResizeBegin;
            ResizeEnd += Form1_ResizeEnd;
            MouseMove += Form1_MouseMove;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
