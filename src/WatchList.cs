/*
 * Loads a comma-delimited watch list file into a shared static list and answers callsign lookups
 * against it. OpenWatchListFile rebuilds WatchListRecords.WatchlistRecords from WatchList.txt in a
 * folder derived from MainWorker.userPathSettings. SearchWatchList and SearchWatchListBool then
 * scan that list for an exact callsign match, so they find nothing until the file has been loaded.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalleDor
{
    public static class WatchList
    {
        public static void OpenWatchListFile()
        {
            string legacySharedLocation = MainWorker.userPathSettings;
            // The folder is the settings path with "ARRL-10-DX" replaced by "ACLog"; if the path
            // lacks that text, it is used unchanged.
            legacySharedLocation = legacySharedLocation.Replace("ARRL-10-DX", "ACLog");
            if (ApplicationPath.DirectoryExists(legacySharedLocation))
            {
                string PersonalFile = legacySharedLocation + "\\WatchList.txt";
                try
                {
                    // Clearing before reading makes a reload replace the old entries; if the file
                    // is missing, the list ends up empty.
                    WatchListRecords.WatchlistRecords.Clear();
                    if (ApplicationPath.FileExists(PersonalFile))
                    {
                        foreach (string LogLine in FileFunctions.ReadAsciiFile(PersonalFile, true))
                        {
                            VariablesWatchListRecords WLline = new VariablesWatchListRecords();
                            // Each line needs at least two fields; a line with fewer makes
                            // fields[1] throw, which the catch reports, keeping only the entries
                            // added before that line.
                            List<string> fields = StringFunctions.ParseCommaDelimitedData(LogLine);
                            WLline.Call = fields[0];
                            WLline.Description = fields[1];
                            WatchListRecords.WatchlistRecords.Add(WLline);
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error Opening Watch List", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }
        /// <summary>
        /// Returns the description of the first entry whose Call equals Callsign exactly, or ""
        /// when none matches; the comparison is case-sensitive, so "K1ABC" does not match "k1abc".
        /// </summary>
        public static string SearchWatchList(string Callsign)
        {
            VariablesWatchListRecords WL = WatchListRecords.WatchlistRecords.Find(
                delegate (VariablesWatchListRecords line)
                {
                    return line.Call == Callsign;
                });

            if (WL != null)
            {
                return WL.Description;
            }
            return "";
        }
        /// <summary>
        /// Uses the same lookup as SearchWatchList but reports only whether a match exists; any
        /// exception yields false.
        /// </summary>
        public static bool SearchWatchListBool(string Callsign)
        {
            try
            {
                VariablesWatchListRecords WL = WatchListRecords.WatchlistRecords.Find(
                    delegate (VariablesWatchListRecords line)
                    {
                        return line.Call == Callsign;
                    });
                if (WL != null)
                {
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }
    }
    public class WatchListRecords
    {
        /// <summary>
        /// OpenWatchListFile fills this list, and both search methods read it.
        /// </summary>
        public static List<VariablesWatchListRecords> WatchlistRecords = new List<VariablesWatchListRecords>();
    }

    /// <summary>
    /// holds data for a single watch list entry
    /// </summary>
    public class VariablesWatchListRecords
    {
        public string Call;
        public string Description;
    }
    public class DXSpotsListACLog
    {
        public static List<VariablesWatchListRecords> DXSpotslist = new List<VariablesWatchListRecords>();
    }

}
