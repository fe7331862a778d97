namespace ZalleDor
{
    using System.Windows.Forms;

    public static class CW
    {
        public static int KeyingOption = 0;
        public static string F1String = "";
        public static bool keyboardSending = false;
        public static bool ShowMiniOnStartup = false;
        public static string RSTSentField = "";

        public static void LoadSettings()
        {
        }

        public static void SendBuffer(string text, Label smallDialogue)
        {
        }

        public static void StopSendingNow()
        {
        }

        public static void ClosePort()
        {
        }

        public static void APIProcessCWCommands(string command)
        {
            // The text after "RI:" is one rigctld command.
            RigInterface.RigCommand(command.Substring(3));
        }
    }

    public static class Winkey
    {
        public static int WKStatus = 0;
    }
}
