namespace ZalleDor
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text;
    using System.Windows.Forms;

    public static class StringFunctions
    {
        /// <summary>
        /// True when word stands in text bounded by the start, the end or a space, so "CT" is found
        /// in "QRV CT 599" but not in "CTX".
        /// </summary>
        public static bool InStringSpaceBeginningEndCheck(string text, string word)
        {
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(word))
            {
                return false;
            }
            return (" " + text + " ").IndexOf(" " + word + " ", StringComparison.Ordinal) > -1;
        }

        /// <summary>
        /// A date such as 2024/03/05 or a time such as 14:07.
        /// </summary>
        public static bool CheckValidDateTime(string s)
        {
            DateTime d;
            return DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out d);
        }

        /// <summary>
        /// Lets only digits through, and the date and time separators when allowSeparators is set;
        /// any other key is swallowed.
        /// </summary>
        public static void NumberForceDateTime(KeyPressEventArgs e, bool allowSeparators)
        {
            if (!char.IsDigit(e.KeyChar) && !(allowSeparators && (e.KeyChar == '/' || e.KeyChar == ':')))
            {
                e.KeyChar = '\0';
                e.Handled = true;
            }
        }

        /// <summary>
        /// Splits one comma-delimited line; a field in double quotes may hold commas.
        /// </summary>
        public static List<string> ParseCommaDelimitedData(string line)
        {
            List<string> fields = new List<string>();
            StringBuilder sb = new StringBuilder();
            bool quoted = false;
            foreach (char c in line)
            {
                if (c == '"')
                {
                    quoted = !quoted;
                }
                else if (c == ',' && !quoted)
                {
                    fields.Add(sb.ToString());
                    sb.Clear();
                }
                else
                {
                    sb.Append(c);
                }
            }
            fields.Add(sb.ToString());
            return fields;
        }

        /// <summary>
        /// Hours, minutes and seconds, for example 3725 seconds is "1:02:05".
        /// </summary>
        public static string FormatElapsedTime(TimeSpan t)
        {
            return ((int)t.TotalHours).ToString() + ":" + t.Minutes.ToString("00") + ":" + t.Seconds.ToString("00");
        }
    }
}
