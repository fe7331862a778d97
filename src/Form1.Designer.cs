namespace ZalleDor
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    partial class Form1
    {
        private System.ComponentModel.IContainer components = new System.ComponentModel.Container();
        private TextBox txtEntryCall, txtEntryRSTS, txtEntryRSTR, txtEntrySpcNum, txtEntryNameR, txtEntryCountryWorked, txtEntryPrefix,
            txtEntryMode, txtEntryBand, txtEntryFrequency, txtEntryDate, txtEntryTimeOn, txtEntryClass, txtEntryComments, txtEntryState, txtEntryCountyR;
        private Label lblEntryDate, lblEntryTimeOn, lblDialogue, lblPossibleDuplicates, lblSmallDialogue, lblTimeRegular, lblAMPM, lblTimeUTC, label5,
            lblOperatingTime, lblUserFrequency, lblUrCall, lblUrSec, lblQSO1, lblQSO2, lblQSO3, lblQSOPoints, lblQSO20, lblQSO60, lblSerialNext,
            lblBand, lblMode, lblRecentContacts, lblScore;
        private ListView listView1, lvDXSpot;
        private ListBox lstDXMultipliers;
        private RichTextBox rtbSuperCP;
        private CheckBox checkBox1, chkAnyPortionOfCall;
        private RadioButton radioButtonLast20, radioButtonAl;
        private Button btnLogContact, btnClear, btnFind, btnDelete, btnSpotLast;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem openToolStripMenuItem, setupToolStripMenuItem, colorsToolStripMenuItem, refreshRateToolStripMenuItem,
            listPreviousContactsToolStripMenuItem, allowDuplicatesToolStripMenuItem, postContestModeToolStripMenuItem,
            qSOsHrRateThisPCOnlyToolStripMenuItem, networkToolStripMenuItem, cWSetupToolStripMenuItem, phoneSetupToolStripMenuItem,
            configureToolStripMenuItem, dXSpotsSummaryGraphToolStripMenuItem, mnuModeCW, mnuModePH, mnuModeDIG;
        private ToolStripMenuItem mnuBand160, mnuBand80, mnuBand60, mnuBand40, mnuBand30, mnuBand20, mnuBand17, mnuBand15, mnuBand12, mnuBand10,
            mnuBand6, mnuBand2, mnuBand125, mnuBand70, mnuBand33, mnuBand23, mnuBand13, mnuBand9, mnuBand6cm, mnuBand3;
        private Timer fileTimer, tmrSecond, tmrMinute, tmrOnStartAfterLoad, LooptimerDelay, tmrWinkeyStatus;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private T Add<T>(T c, string name, string text, int x, int y, int w, int h) where T : Control
        {
            c.Name = name;
            c.Text = text;
            c.SetBounds(x, y, w, h);
            Controls.Add(c);
            return c;
        }

        private ToolStripMenuItem Item(ToolStripMenuItem parent, string text, EventHandler click)
        {
            ToolStripMenuItem m = new ToolStripMenuItem(text, null, click);
            parent.DropDownItems.Add(m);
            return m;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            Text = "ZalleDor - ARRL 10 Meter Contest";
            ClientSize = new Size(1000, 700);
            KeyPreview = true;
            Load += Form1_Load;
            FormClosing += Form1_FormClosing;
            KeyDown += Form1_KeyDown;
            MouseMove += Form1_MouseMove;

            lblTimeRegular = Add(new Label(), "lblTimeRegular", "", 10, 30, 65, 20);
            lblAMPM = Add(new Label(), "lblAMPM", "", 75, 30, 30, 20);
            lblTimeUTC = Add(new Label(), "lblTimeUTC", "", 110, 30, 65, 20);
            label5 = Add(new Label(), "label5", "", 180, 30, 80, 20);
            lblOperatingTime = Add(new Label(), "lblOperatingTime", "", 265, 30, 70, 20);
            lblUserFrequency = Add(new Label(), "lblUserFrequency", "", 340, 30, 90, 20);
            lblUserFrequency.Visible = false;
            lblBand = Add(new Label(), "lblBand", "", 440, 30, 60, 20);
            lblBand.MouseClick += lblBand_MouseClick;
            lblMode = Add(new Label(), "lblMode", "", 505, 30, 60, 20);
            lblMode.MouseDown += lblMode_MouseDown;
            Add(new Label(), "", "Next serial:", 570, 30, 70, 20);
            lblSerialNext = Add(new Label(), "lblSerialNext", "", 640, 30, 50, 20);
            Add(new Label(), "", "Your exchange:", 700, 30, 90, 20);
            lblUrCall = Add(new Label(), "lblUrCall", "", 790, 30, 90, 20);
            lblUrSec = Add(new Label(), "lblUrSec", "", 880, 30, 60, 20);

            string[] captions = { "Call", "RST S", "RST R", "Sec/Nr", "Name", "Country", "Prefix", "Mode", "Band", "Freq" };
            int[] widths = { 110, 45, 45, 60, 90, 110, 50, 50, 45, 80 };
            TextBox[] boxes = new TextBox[10];
            string[] names = { "txtEntryCall", "txtEntryRSTS", "txtEntryRSTR", "txtEntrySpcNum", "txtEntryNameR", "txtEntryCountryWorked", "txtEntryPrefix", "txtEntryMode", "txtEntryBand", "txtEntryFrequency" };
            for (int i = 0, x = 10; i < 10; x += widths[i] + 5, i++)
            {
                Add(new Label(), "", captions[i], x, 60, widths[i], 16);
                boxes[i] = Add(new TextBox(), names[i], "", x, 78, widths[i], 20);
                boxes[i].KeyPress += ThisFormTxtEntryKeypressGeneric;
            }
            txtEntryCall = boxes[0]; txtEntryRSTS = boxes[1]; txtEntryRSTR = boxes[2]; txtEntrySpcNum = boxes[3]; txtEntryNameR = boxes[4];
            txtEntryCountryWorked = boxes[5]; txtEntryPrefix = boxes[6]; txtEntryMode = boxes[7]; txtEntryBand = boxes[8]; txtEntryFrequency = boxes[9];
            txtEntryCall.CharacterCasing = CharacterCasing.Upper;
            txtEntryCall.TextChanged += txtEntryCall_TextChanged;
            txtEntryCall.Leave += txtEntryCall_Leave;
            txtEntryRSTS.TextChanged += txtEntryRSTS_TextChanged;
            txtEntrySpcNum.CharacterCasing = CharacterCasing.Upper;

            lblEntryDate = Add(new Label(), "lblEntryDate", "Date", 825, 60, 80, 16);
            txtEntryDate = Add(new TextBox(), "txtEntryDate", "", 825, 78, 80, 20);
            lblEntryTimeOn = Add(new Label(), "lblEntryTimeOn", "Time", 910, 60, 50, 16);
            txtEntryTimeOn = Add(new TextBox(), "txtEntryTimeOn", "", 910, 78, 50, 20);
            txtEntryDate.KeyPress += txtEntryDate_KeyPress;
            txtEntryDate.Enter += txtEntryDate_Enter;
            txtEntryDate.Leave += txtEntryDate_Leave;
            txtEntryTimeOn.KeyPress += txtEntryTimeOn_KeyPress;
            txtEntryTimeOn.Enter += txtEntryTimeOn_Enter;
            txtEntryTimeOn.Leave += txtEntryTimeOn_Leave;
            txtEntryClass = Add(new TextBox(), "txtEntryClass", "", 0, 0, 10, 20);
            txtEntryComments = Add(new TextBox(), "txtEntryComments", "", 0, 0, 10, 20);
            txtEntryState = Add(new TextBox(), "txtEntryState", "", 0, 0, 10, 20);
            txtEntryCountyR = Add(new TextBox(), "txtEntryCountyR", "", 0, 0, 10, 20);
            foreach (Control c in new Control[] { lblEntryDate, txtEntryDate, lblEntryTimeOn, txtEntryTimeOn, txtEntryClass, txtEntryComments, txtEntryState, txtEntryCountyR })
            {
                c.Visible = false;
            }

            btnLogContact = Add(new Button(), "btnLogContact", "Log", 10, 105, 80, 24);
            btnLogContact.Click += btnLogContact_Click;
            btnClear = Add(new Button(), "btnClear", "Clear", 95, 105, 80, 24);
            btnClear.Click += btnClear_Click;
            btnFind = Add(new Button(), "btnFind", "Find", 180, 105, 80, 24);
            btnFind.Click += btnFind_Click;
            btnDelete = Add(new Button(), "btnDelete", "Delete", 265, 105, 80, 24);
            btnDelete.Visible = false;
            btnDelete.Click += btnDelete_Click;
            btnSpotLast = Add(new Button(), "btnSpotLast", "Spot Last", 350, 105, 80, 24);
            btnSpotLast.Click += btnSpotLast_Click;
            checkBox1 = Add(new CheckBox(), "checkBox1", "Current band only", 440, 105, 125, 24);
            checkBox1.CheckedChanged += checkBox1_CheckedChanged;
            radioButtonLast20 = Add(new RadioButton(), "radioButtonLast20", "Last 20", 570, 105, 70, 24);
            radioButtonLast20.Checked = true;
            radioButtonLast20.Enter += radioButtonLast20_Enter;
            radioButtonLast20.CheckedChanged += radioButtonLast20_CheckedChanged;
            radioButtonAl = Add(new RadioButton(), "radioButtonAl", "All", 645, 105, 50, 24);
            radioButtonAl.Enter += radioButtonAl_Enter;
            chkAnyPortionOfCall = Add(new CheckBox(), "chkAnyPortionOfCall", "Dupes: any portion of call", 700, 105, 200, 24);
            chkAnyPortionOfCall.Enter += chkAnyPortionOfCall_Enter;

            lblDialogue = Add(new Label(), "lblDialogue", "", 10, 135, 480, 80);
            lblPossibleDuplicates = Add(new Label(), "lblPossibleDuplicates", "", 500, 135, 490, 80);
            rtbSuperCP = Add(new RichTextBox(), "rtbSuperCP", "", 500, 135, 490, 80);
            rtbSuperCP.Visible = false;
            rtbSuperCP.ReadOnly = true;
            lblSmallDialogue = Add(new Label(), "lblSmallDialogue", "", 10, 220, 480, 20);
            lblSmallDialogue.Visible = false;

            lblRecentContacts = Add(new Label(), "lblRecentContacts", "Recent Contacts (click to copy the last one)", 10, 245, 300, 18);
            lblRecentContacts.Click += lblRecentContacts_Click;
            listView1 = Add(new ListView(), "listView1", "", 10, 265, 600, 200);
            listView1.View = View.Details;
            listView1.FullRowSelect = true;
            listView1.MultiSelect = false;
            listView1.HideSelection = false;
            foreach (string h in new[] { "Date", "Time", "Call", "Band", "Mode", "Sent", "Rcvd", "Exch", "Name", "Country" })
            {
                listView1.Columns.Add(h, h == "Date" || h == "Country" ? 75 : 55);
            }
            listView1.SelectedIndexChanged += listView1_SelectedIndexChanged;

            lblScore = Add(new Label(), "lblScore", "Score", 620, 245, 170, 18);
            string[] scoreCaptions = { "QSOs", "Multipliers", "Points", "Score", "Rate (20 min x3)", "Last 60 min" };
            Label[] scores = new Label[6];
            string[] scoreNames = { "lblQSO1", "lblQSO2", "lblQSO3", "lblQSOPoints", "lblQSO20", "lblQSO60" };
            for (int i = 0; i < 6; i++)
            {
                Add(new Label(), "", scoreCaptions[i], 620, 268 + i * 22, 100, 20);
                scores[i] = Add(new Label(), scoreNames[i], "0", 720, 268 + i * 22, 70, 20);
            }
            lblQSO1 = scores[0]; lblQSO2 = scores[1]; lblQSO3 = scores[2]; lblQSOPoints = scores[3]; lblQSO20 = scores[4]; lblQSO60 = scores[5];
            Add(new Label(), "", "DX multipliers", 800, 245, 190, 18);
            lstDXMultipliers = Add(new ListBox(), "lstDXMultipliers", "", 800, 265, 190, 200);

            lvDXSpot = Add(new ListView(), "lvDXSpot", "", 10, 470, 430, 220);
            lvDXSpot.View = View.Details;
            lvDXSpot.FullRowSelect = true;
            lvDXSpot.MultiSelect = false;
            foreach (string h in new[] { "Time", "Call", "Freq", "QTH", "Needed", "Comments" })
            {
                lvDXSpot.Columns.Add(h, 70);
            }
            lvDXSpot.Click += lvDXSpot_Click;
            lvDXSpot.SelectedIndexChanged += lvDXSpot_SelectedIndexChanged;

            // The 100 section labels, named lblSec plus the abbreviation, ten to a row.
            string[] sections = { "YT", "CT", "MA", "ME", "NH", "RI", "VT", "NY", "NJ", "DE", "MD", "PA", "AL", "FL", "GA", "KY", "NC", "SC", "TN", "VA",
                "AR", "LA", "MS", "NM", "TX", "OK", "CA", "DC", "AZ", "WA", "ID", "MT", "NV", "OR", "UT", "WY", "BC", "MI", "OH", "WV",
                "IL", "IN", "WI", "CO", "IA", "KS", "MN", "MO", "NE", "ND", "SD", "NF", "LB", "NB", "NS", "PE", "QC", "ON", "MB", "NT",
                "SK", "AB", "NU", "AK", "HI", "R1", "R2", "R3", "ZAC", "AGS", "BAC", "BCS", "CAM", "CHI", "CHH", "COA", "COL", "CMX", "DGO", "EMX",
                "GTO", "GRO", "HGO", "JAL", "MIC", "MOR", "NAY", "NLE", "OAX", "PUE", "QRO", "QUI", "SLP", "SIN", "SON", "TAB", "TAM", "TLX", "VER", "YUC" };
            for (int i = 0; i < sections.Length; i++)
            {
                Add(new Label(), "lblSec" + sections[i], sections[i], 450 + (i % 10) * 54, 470 + (i / 10) * 22, 50, 20);
            }

            menuStrip1 = new MenuStrip { Name = "menuStrip1" };
            ToolStripMenuItem file = new ToolStripMenuItem("&File"), settings = new ToolStripMenuItem("&Settings"), band = new ToolStripMenuItem("&Band"),
                mode = new ToolStripMenuItem("&Mode"), dx = new ToolStripMenuItem("&DX Spots");
            menuStrip1.Items.AddRange(new ToolStripItem[] { file, settings, band, mode, dx });
            openToolStripMenuItem = Item(file, "&Open Log File...", openToolStripMenuItem_Click);
            setupToolStripMenuItem = Item(settings, "&Setup...", setupToolStripMenuItem_Click);
            colorsToolStripMenuItem = Item(settings, "&Colors and Fonts...", colorsToolStripMenuItem_Click);
            refreshRateToolStripMenuItem = Item(settings, "&Refresh Rate...", refreshRateToolStripMenuItem_Click);
            listPreviousContactsToolStripMenuItem = Item(settings, "&List Previous Contacts", listPreviousContactsToolStripMenuItem_Click);
            allowDuplicatesToolStripMenuItem = Item(settings, "Allow &Duplicates", allowDuplicatesToolStripMenuItem_Click);
            postContestModeToolStripMenuItem = Item(settings, "&Post Contest Mode", postContestModeToolStripMenuItem_Click);
            qSOsHrRateThisPCOnlyToolStripMenuItem = Item(settings, "QSOs/Hr Rate This PC Only", null);
            qSOsHrRateThisPCOnlyToolStripMenuItem.CheckOnClick = true;
            networkToolStripMenuItem = Item(settings, "&Network...", networkToolStripMenuItem_Click);
            cWSetupToolStripMenuItem = Item(settings, "C&W Setup...", cWSetupToolStripMenuItem_Click);
            phoneSetupToolStripMenuItem = Item(settings, "P&hone Setup...", phoneSetupToolStripMenuItem_Click);
            mnuBand160 = Item(band, "160", mnuBand160_Click);
            mnuBand80 = Item(band, "80", mnuBand80_Click);
            mnuBand60 = Item(band, "60", mnuBand60_Click);
            mnuBand40 = Item(band, "40", mnuBand40_Click);
            mnuBand30 = Item(band, "30", mnuBand30_Click);
            mnuBand20 = Item(band, "20", mnuBand20_Click);
            mnuBand17 = Item(band, "17", mnuBand17_Click);
            mnuBand15 = Item(band, "15", mnuBand15_Click);
            mnuBand12 = Item(band, "12", mnuBand12_Click);
            mnuBand10 = Item(band, "10", mnuBand10_Click);
            mnuBand6 = Item(band, "6", mnuBand6_Click);
            mnuBand2 = Item(band, "2", mnuBand2_Click);
            mnuBand125 = Item(band, "1.25", mnuBand125_Click);
            mnuBand70 = Item(band, "70 cm", mnuBand70_Click);
            mnuBand33 = Item(band, "33 cm", mnuBand33_Click);
            mnuBand23 = Item(band, "23 cm", mnuBand23_Click);
            mnuBand13 = Item(band, "13 cm", mnuBand13_Click);
            mnuBand9 = Item(band, "9 cm", mnuBand9_Click);
            mnuBand6cm = Item(band, "6 cm", mnuBand6cm_Click);
            mnuBand3 = Item(band, "3 cm", mnuBand3_Click);
            mnuModeCW = Item(mode, "&CW", mnuModeCW_Click);
            mnuModePH = Item(mode, "&Phone (SSB)", mnuModePH_Click);
            mnuModeDIG = Item(mode, "&Digital (RTTY)", mnuModeDIG_Click);
            configureToolStripMenuItem = Item(dx, "&Configure...", configureToolStripMenuItem_Click);
            dXSpotsSummaryGraphToolStripMenuItem = Item(dx, "DX Spots Summary &Graph", dXSpotsSummaryGraphToolStripMenuItem_Click);
            Controls.Add(menuStrip1);
            MainMenuStrip = menuStrip1;

            fileTimer = new Timer(components) { Interval = 60000 };
            fileTimer.Tick += fileTimer_Tick;
            tmrSecond = new Timer(components) { Interval = 1000 };
            tmrSecond.Tick += tmrSecond_Tick;
            tmrMinute = new Timer(components) { Interval = 60000 };
            tmrMinute.Tick += tmrMinute_Tick;
            tmrOnStartAfterLoad = new Timer(components) { Interval = 500 };
            tmrOnStartAfterLoad.Tick += tmrOnStartAfterLoad_Tick;
            LooptimerDelay = new Timer(components) { Interval = 3000 };
            LooptimerDelay.Tick += CWtimerDelay_Tick;
            tmrWinkeyStatus = new Timer(components) { Interval = 100 };
            tmrWinkeyStatus.Tick += tmrWinkeyStatus_Tick;
            ResumeLayout(false);
        }
    }
}
