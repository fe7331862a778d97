namespace ZalleDor
{
    using System.Collections.Generic;
    using System.Windows.Forms;

    public static class HistoryFile
    {
        /// <summary>
        /// Fills the empty name and section boxes from the call's line of History.txt
        /// (call,name,section) in the Settings folder.
        /// </summary>
        public static void LookupCall(string call, Label dialogue, TextBox t1, TextBox t2, TextBox t3, TextBox t4, TextBox t5, TextBox name, TextBox t7, TextBox t8, TextBox section,
            TextBox t10, TextBox t11, TextBox t12, TextBox t13, TextBox t14, TextBox t15, TextBox t16, TextBox t17, int option)
        {
            string file = MainWorker.userPathSettings + "\\History.txt";
            if (!ApplicationPath.FileExists(file))
            {
                return;
            }
            foreach (string line in FileFunctions.ReadAsciiFile(file, true))
            {
                List<string> f = StringFunctions.ParseCommaDelimitedData(line);
                if (f.Count > 2 && f[0] == call)
                {
                    if (name.TextLength == 0)
                    {
                        name.Text = f[1];
                    }
                    if (section.TextLength == 0)
                    {
                        section.Text = f[2];
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// Greets the station by name in the dialogue when the name is known, else empties it.
        /// </summary>
        public static void NameForDialogue(TextBox name, Label dialogue, string call)
        {
            dialogue.Text = name.TextLength > 0 ? "Hello " + name.Text + "! (" + call + ")" : "";
        }
    }
}
