namespace ZalleDor
{
    public static class RigInterface
    {
        public static string RigName = "None";
        public static bool PollingRig = false;
        public static string strFrequency = "";

        /// <summary>
        /// The mode class of a mode name: "PH" for SSB, USB, LSB, AM, FM and PH, "CW" for CW, and
        /// "DIG" for anything else, such as RTTY.
        /// </summary>
        public static string PH_CWorDig(string mode)
        {
            switch ((mode ?? "").ToUpper())
            {
                case "SSB":
                case "USB":
                case "LSB":
                case "AM":
                case "FM":
                case "PH":
                    return "PH";
                case "CW":
                    return "CW";
            }
            return "DIG";
        }

        /// <summary>
        /// On 10 m, the mode of the band segment: CW below 28.3 MHz and SSB from there up. Off
        /// 10 m the given mode stays.
        /// </summary>
        public static string DetermineMode(double freq, string mode, bool digitalAllowed)
        {
            if (freq >= 28.0 && freq < 28.3)
            {
                return "CW";
            }
            if (freq >= 28.3 && freq <= 29.7)
            {
                return "SSB";
            }
            return mode;
        }

        public static void LoadSettings()
        {
        }

        public static void OpenRig()
        {
        }

        public static void ChangeFrequency(double mhz, bool setBand, bool setMode)
        {
        }
    }
}
