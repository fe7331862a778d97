namespace ZalleDor
{
    public static class SuperCheckPartial
    {
        public static bool SCPEnabled = false;
        public static bool showResultsOnSeperateForm = false;

        public static void LoadSettings()
        {
        }

        public static void OpenSCPFile()
        {
        }
    }
}
