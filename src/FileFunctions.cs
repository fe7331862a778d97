/*
 * Small static helpers: reading a text file into a list of lines, testing whether a file or folder
 * exists, getting the current time in UTC, and applying the configured colours and fonts to a form
 * and its two list views.
 */
namespace ZalleDor
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows.Forms;

    public static class FileFunctions
    {
        /// <summary>
        /// The lines of a text file; with skipBlank, empty lines are left out.
        /// </summary>
        public static List<string> ReadAsciiFile(string path, bool skipBlank)
        {
            List<string> lines = new List<string>();
            // FileShare.ReadWrite lets the file be read while another process still has it open
            // for writing.
            using (StreamReader sr = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    // A line of nothing but spaces also counts as blank, but kept lines are added
                    // untrimmed.
                    if (!skipBlank || line.Trim().Length > 0)
                    {
                        lines.Add(line);
                    }
                }
            }
            return lines;
        }
    }

    public static class ApplicationPath
    {
        public static bool FileExists(string path)
        {
            return File.Exists(path);
        }

        public static bool DirectoryExists(string path)
        {
            return Directory.Exists(path);
        }
    }

    public static class GetAndSetSystemTime
    {
        public static DateTime GetCurrentSystemDateAndTimeFormatted()
        {
            // Returns the UTC time as a DateTime; no formatting is applied.
            return DateTime.UtcNow;
        }
    }

    public static class DarkMode
    {
        /// <summary>
        /// Applies the chosen form and list colours, and the list fonts when adjustfonts is set.
        /// </summary>
        public static void ColorContestConfigurable(Form f, ListView mainList, ListView dxList, bool adjustfonts)
        {
            f.BackColor = Variables.FormColor;
            mainList.ForeColor = Variables.MainListForecolor;
            mainList.BackColor = Variables.MainListBackcolor;
            dxList.ForeColor = Variables.DXListForecolor;
            dxList.BackColor = Variables.DXListBackcolor;
            // Without adjustfonts only the colours change and the fonts stay as they were.
            if (adjustfonts)
            {
                mainList.Font = Variables.MainListFont;
                dxList.Font = Variables.DXListFont;
            }
        }
    }
}
