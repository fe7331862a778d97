namespace ZalleDor
{
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// The log: every contact in the order it was logged, kept in MainWorker.LogFile one contact a
    /// line, comma-delimited.
    /// </summary>
    public static class QSOList
    {
        public static List<VariablesQSORecord> QSOlist = new List<VariablesQSORecord>();
        // FileStamp() when this program last read or wrote the file.
        public static string LastStamp = "";

        /// <summary>
        /// The log file's time and size.
        /// </summary>
        public static string FileStamp()
        {
            FileInfo fi = new FileInfo(MainWorker.LogFile);
            return fi.Exists ? fi.LastWriteTimeUtc.Ticks + "/" + fi.Length : "";
        }

        public static void LoadLogFile()
        {
            QSOlist.Clear();
            if (ApplicationPath.FileExists(MainWorker.LogFile))
            {
                foreach (string line in FileFunctions.ReadAsciiFile(MainWorker.LogFile, true))
                {
                    QSOlist.Add(VariablesQSORecord.FromLogLine(line));
                }
            }
            LastStamp = FileStamp();
        }

        public static void AppendToLogFile(VariablesQSORecord q)
        {
            // Lines others added since the last read stay due for loading.
            bool unchanged = FileStamp() == LastStamp;
            File.AppendAllText(MainWorker.LogFile, q.ToLogLine() + "\r\n");
            if (unchanged)
            {
                LastStamp = FileStamp();
            }
        }

        public static void WriteLogFile()
        {
            List<string> lines = new List<string>();
            foreach (VariablesQSORecord q in QSOlist)
            {
                lines.Add(q.ToLogLine());
            }
            File.WriteAllLines(MainWorker.LogFile, lines);
            LastStamp = FileStamp();
        }
    }

    /// <summary>
    /// holds data for a single contact; the fields are stored in this order in the log file
    /// </summary>
    public class VariablesQSORecord
    {
        public string fldDateStr = "";  // yyyy/MM/dd, UTC
        public string fldTimeOnStr = "";  // HH:mm, UTC
        public string fldCall = "";
        public string fldBand = "";
        public string fldMode = "";
        public string fldFrequency = "";
        public string fldRSTS = "";
        public string fldRSTR = "";
        public string fldSPCNum = "";  // section, or serial number for DX
        public string fldNameR = "";
        public string fldCountryWorked = "";
        public string fldPrefix = "";
        public string fldComputerName = "";

        public string ToLogLine()
        {
            string[] f = { fldDateStr, fldTimeOnStr, fldCall, fldBand, fldMode, fldFrequency, fldRSTS, fldRSTR, fldSPCNum, fldNameR, fldCountryWorked, fldPrefix, fldComputerName };
            return "\"" + string.Join("\",\"", f) + "\"";
        }

        public static VariablesQSORecord FromLogLine(string line)
        {
            List<string> f = StringFunctions.ParseCommaDelimitedData(line);
            while (f.Count < 13)
            {
                f.Add("");
            }
            return new VariablesQSORecord
            {
                fldDateStr = f[0], fldTimeOnStr = f[1], fldCall = f[2], fldBand = f[3], fldMode = f[4],
                fldFrequency = f[5], fldRSTS = f[6], fldRSTR = f[7], fldSPCNum = f[8], fldNameR = f[9],
                fldCountryWorked = f[10], fldPrefix = f[11], fldComputerName = f[12]
            };
        }
    }
}
