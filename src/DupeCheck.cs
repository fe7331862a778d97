namespace ZalleDor
{
    using System;
    using System.Windows.Forms;

    public static class DupeCheck
    {
        /// <summary>
        /// Lists the logged contacts with exactly this call.
        /// </summary>
        public static void ListPreviousContacts(string call, ListView lv)
        {
            ListMatches(q => q.fldCall == call, lv);
        }

        /// <summary>
        /// Lists the logged contacts whose call contains the text anywhere.
        /// </summary>
        public static void ListPreviousContactsIncludingPartials(string part, ListView lv)
        {
            ListMatches(q => q.fldCall.Contains(part), lv);
        }

        private static void ListMatches(Predicate<VariablesQSORecord> match, ListView lv)
        {
            lv.Items.Clear();
            foreach (VariablesQSORecord q in QSOList.QSOlist.FindAll(match))
            {
                lv.Items.Add(new ListViewItem(new[] { q.fldDateStr, q.fldTimeOnStr, q.fldCall, q.fldBand, q.fldMode, q.fldRSTS, q.fldRSTR, q.fldSPCNum, q.fldNameR, q.fldCountryWorked }) { Tag = q });
            }
        }
    }
}
