using System.Drawing;

namespace ZalleDor
{
    /// <summary>
    /// Program-wide values. Every public static field that is not read-only is kept in the
    /// settings file under its own name (MainWorker.SaveSettings / LoadSettings).
    /// </summary>
    public static class Variables
    {
        public static string currentMode = "CW";
        public static string currentBand = "10";
        public static string ModeForThisContest = "";
        public static string userCall = "";
        public static string userState = "";
        // Never read from the settings file nor set anywhere: the registration notice shows on
        // every start.
        public static readonly string userPasswordStatus = "";
        public static double userFormSize = 1;
        public static bool userShowSettingsFormOnStartup = false;
        public static bool ListPreviousMatchesOnCallTab = false;
        public static bool FillFieldsWhenTabbingFromCall = true;
        public static bool ShowSeparateDXFormOnStart = false;
        public static bool ShowFrequencyChangeFormOnStart = false;
        public static bool ShowBandMapOnStart = false;
        public static bool DisplayDXSpotsSumGraphOnStartUp = false;

        public static Color MultiplierColorWorked = Color.Red;
        public static Color MultiplierColorRemaining = Color.Black;
        public static Color MultiplierColorNeededSpot = Color.Blue;
        public static Color MainListForecolor = Color.Black;
        public static Color MainListBackcolor = Color.White;
        public static Font MainListFont = new Font("Microsoft Sans Serif", 8.25f);
        public static Color DXListForecolor = Color.Black;
        public static Color DXListBackcolor = Color.White;
        public static Font DXListFont = new Font("Microsoft Sans Serif", 8.25f);
        public static Color FormColor = SystemColors.Control;
        public static Color ActiveTextBoxBackColor = Color.LightYellow;
    }
}
