namespace ZalleDor
{
    using System.Collections.Generic;
    using System.Windows.Forms;

    public static class SuperCheckPartial
    {
        public static bool SCPEnabled = false;
        public static bool showResultsOnSeparateForm = false;
        public static List<string> SCPCalls = new List<string>();

        public static void LoadSettings()
        {
            SCPEnabled = MainWorker.Setting("SCPEnabled", "False") == "True";
            showResultsOnSeparateForm = MainWorker.Setting("SCPOnSeparateForm", "False") == "True";
        }

        /// <summary>
        /// Reads the known calls, one a line, from SCP.txt in the Settings folder.
        /// </summary>
        public static void OpenSCPFile()
        {
            string file = MainWorker.userPathSettings + "\\SCP.txt";
            SCPCalls.Clear();
            if (!ApplicationPath.FileExists(file))
            {
                MessageBox.Show("The super check partial file was not found: " + file, "Super Check Partial", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            foreach (string line in FileFunctions.ReadAsciiFile(file, true))
            {
                SCPCalls.Add(line.Trim().ToUpper());
            }
        }

        /// <summary>
        /// Shows the known calls that contain the typed text, in the box or on frmSCP.
        /// </summary>
        public static void ShowMatches(string partial, RichTextBox box)
        {
            List<string> matches = new List<string>();
            if (SCPEnabled && partial.Length >= 2)
            {
                matches = SCPCalls.FindAll(c => c.Contains(partial.ToUpper()));
            }
            if (showResultsOnSeparateForm)
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f is frmSCP)
                    {
                        ((frmSCP)f).lstSCP.Items.Clear();
                        ((frmSCP)f).lstSCP.Items.AddRange(matches.ToArray());
                        return;
                    }
                }
            }
            // Until frmSCP is open, shown over the possible duplicates, only while there are matches.
            box.Text = string.Join("  ", matches);
            box.Visible = matches.Count > 0;
            box.BringToFront();
        }
    }
}
