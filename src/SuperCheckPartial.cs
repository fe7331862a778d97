namespace ZalleDor
{
    using System.Windows.Forms;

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

        /// <summary>
        /// Shows the known calls that contain the typed text, in the box or on frmSCP.
        /// </summary>
        public static void ShowMatches(string partial, RichTextBox box)
        {
        }
    }
}
