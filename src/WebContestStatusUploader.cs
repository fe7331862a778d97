namespace ZalleDor
{
    public static class WebContestStatusUploader
    {
        public static string ValueScore1 = "";
        public static string ValueScore2 = "";
        public static string ValueScore3 = "";
        public static string ValueScore4 = "";
        public static string Q20 = "";
        public static string Q60 = "";

        public static void LoadSettings()
        {
        }

        public static void MinuteTick()
        {
        }
    }
}
