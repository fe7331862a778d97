namespace ZalleDor
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Text.RegularExpressions;

    public static class BandSectionStateLookup
    {
        public static readonly string[] Bands = { "160", "80", "60", "40", "30", "20", "17", "15", "12", "10", "6", "2", "1.25", "70", "33", "23", "13", "9", "6cm", "3" };
        private static readonly double[] BandLow = { 1.8, 3.5, 5.3, 7.0, 10.1, 14.0, 18.068, 21.0, 24.89, 28.0, 50, 144, 222, 420, 902, 1240, 2300, 3300, 5650, 10000 };
        private static readonly double[] BandHigh = { 2.0, 4.0, 5.45, 7.3, 10.15, 14.35, 18.168, 21.45, 24.99, 29.7, 54, 148, 225, 450, 928, 1300, 2450, 3500, 5925, 10500 };

        /// <summary>
        /// The band of a frequency in MHz, as the band menu names it ("10" for 28.025), or "" when
        /// it lies in no band.
        /// </summary>
        public static string BandFromFrequency(string mhz)
        {
            double f;
            if (double.TryParse(mhz, NumberStyles.Float, CultureInfo.CurrentCulture, out f) || double.TryParse(mhz, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
            {
                for (int i = 0; i < Bands.Length; i++)
                {
                    if (f >= BandLow[i] && f <= BandHigh[i])
                    {
                        return Bands[i];
                    }
                }
            }
            return "";
        }

        private static List<string> Prefixes;

        /// <summary>
        /// The section of a Canadian prefix such as VE3 or VA3 (ON), or "" when it names none.
        /// </summary>
        public static string CanadianSectionFromCall(string prefix, int option)
        {
            string table = " VE1NS VE2QC VE3ON VE4MB VE5SK VE6AB VE7BC VE8NT VE9NB VO1NF VO2LB VY0NU VY1YT VY2PE";
            int i = table.IndexOf(" " + prefix.Replace("VA", "VE"), StringComparison.Ordinal);
            return prefix.Length == 3 && i > -1 ? table.Substring(i + 4, 2) : "";
        }

        /// <summary>
        /// The country of a call from the prefix table, or "" when no prefix matches.
        /// </summary>
        public static string CountryFromCall(string call)
        {
            if (Prefixes == null)
            {
                // prefix,country lines shipped beside the program
                Prefixes = FileFunctions.ReadAsciiFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Prefixes.txt"), true);
            }
            string best = ",";
            foreach (string line in Prefixes)
            {
                // the longest prefix the call starts with wins, so KL7 is Alaska, not USA
                if (line.IndexOf(',') > best.IndexOf(',') && call.StartsWith(line.Substring(0, line.IndexOf(',')), StringComparison.Ordinal))
                {
                    best = line;
                }
            }
            return best.Substring(best.IndexOf(',') + 1);
        }

        /// <summary>
        /// The prefix of a call up to its digits: K1 for K1ABC, VE3 for VE3ABC, 9A2 for 9A2AA.
        /// </summary>
        public static string PrefixFromCall(string call)
        {
            return Regex.Match(call, "^[A-Z0-9]?[A-Z]+[0-9]+").Value;
        }
    }
}
