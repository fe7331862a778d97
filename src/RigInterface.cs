namespace ZalleDor
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;

    /// <summary>
    /// The rig, reached through hamlib's rigctld text protocol.
    /// </summary>
    public static class RigInterface
    {
        public static string RigName = "None";
        public static bool PollingRig = false;
        public static string strFrequency = "";
        public static string RigHost = "127.0.0.1";
        public static int RigPort = 4532;
        private static Timer pollTimer;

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
        /// On 10 m, the mode of the band segment: CW up to and including 28.3 MHz and SSB above. Off
        /// 10 m the given mode stays.
        /// </summary>
        public static string DetermineMode(double freq, string mode, bool digitalAllowed)
        {
            if (freq >= 28.0 && freq <= 28.3)
            {
                return "CW";
            }
            if (freq > 28.3 && freq <= 29.7)
            {
                return "SSB";
            }
            return mode;
        }

        public static void LoadSettings()
        {
            RigName = MainWorker.Setting("RigName", "None");
            RigHost = MainWorker.Setting("RigHost", "127.0.0.1");
            int.TryParse(MainWorker.Setting("RigPort", "4532"), out RigPort);
        }

        /// <summary>
        /// Polls a named rig's frequency once a second in the background.
        /// </summary>
        public static void OpenRig()
        {
            pollTimer?.Dispose();
            PollingRig = false;
            pollTimer = RigName == "None" ? null : new Timer(PollRig, null, 0, 1000);
        }

        private static void PollRig(object state)
        {
            double hz;
            PollingRig = double.TryParse(RigCommand("f"), NumberStyles.Float, CultureInfo.InvariantCulture, out hz);
            if (PollingRig)
            {
                strFrequency = (hz / 1000000).ToString("N5");
            }
        }

        /// <summary>
        /// Sends one rigctld command line and answers the first line of the reply, "" when the
        /// rig does not answer.
        /// </summary>
        public static string RigCommand(string command)
        {
            try
            {
                using (TcpClient c = new TcpClient(RigHost, RigPort) { ReceiveTimeout = 2000 })
                {
                    byte[] line = Encoding.ASCII.GetBytes(command + "\n");
                    c.GetStream().Write(line, 0, line.Length);
                    return new StreamReader(c.GetStream()).ReadLine() ?? "";
                }
            }
            catch
            {
                return "";
            }
        }

        public static void ChangeFrequency(double mhz, bool setBand, bool setMode)
        {
            RigCommand("F " + (long)Math.Round(mhz * 1000000));
        }
    }
}
