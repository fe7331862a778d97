using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ZalleDor
{
    /// <summary>
    /// Four static lists of worked multipliers, split by kind (long DX names, short section codes)
    /// and by mode (PH, CW); a value is stored at most once per list.
    /// </summary>
    class OtherMultiplierLists
    {
        // Below is for 2BSIQ multipliers and also ARRL Sweepstakes Sections
        public static List<string> OtherMultipliersDXPH = new List<string>();
        public static List<string> OtherMultipliersDXCW = new List<string>();
        public static List<string> OtherMultipliersSecPH = new List<string>();
        public static List<string> OtherMultipliersSecCW = new List<string>();
        

        public static void ClearMultiplierLists() // called at Start and Clear
        {
            OtherMultipliersDXPH.Clear();
            OtherMultipliersDXCW.Clear();
            OtherMultipliersSecPH.Clear();
            OtherMultipliersSecCW.Clear();
        }

        // Below for called during CQP LOAD
        public static void AddToListDX(string mode, string value)
        {
            // Only values longer than three characters count as DX, so "NA", "VA" and any other
            // section code of up to three letters are rejected here.
            if (value == null || value.Length <= 3)  // Will also prevent NA&VA from being added to multiplier list
            {
                return;
            }
            if (mode == "PH" && !OtherMultipliersDXPH.Contains(value))
            {
                OtherMultipliersDXPH.Add(value);
            }

            if (mode == "CW" && !OtherMultipliersDXCW.Contains(value))
            {
                OtherMultipliersDXCW.Add(value);
            }
        }

        // For ARRL Sweepstakes during LOAD and for ALL CTests during LOAD. Note in Form1, mode must be CW or PH only in the calls, so no need to check that here
        // Limit length to 3 to allow NA&VA through
        public static void AddToListSec(string mode, string value)
        {
            // Sections are one to three characters; this bound keeps three-letter codes like "NA"
            // while leaving longer DX names to the DX lists.
            if (value == null || value.Length <= 0 || value.Length > 3)  
            {
                return;
            }
            if (mode == "PH" && !OtherMultipliersSecPH.Contains(value))
            {
                OtherMultipliersSecPH.Add(value);
            }

            if (mode == "CW" && !OtherMultipliersSecCW.Contains(value))
            {
                OtherMultipliersSecCW.Add(value);
            }
        }

        // for single use during manual entry
         public static void AddSingleToListDX(string mode, string value, System.Windows.Forms.Form f, ListBox l)
        {
            if (value == null || value.Length <= 3)  // Will also prevent NA&VA from being added to multiplier list
            {
                return;
            }
            if (mode == "PH" && !OtherMultipliersDXPH.Contains(value))
            {
                OtherMultipliersDXPH.Add(value);
                // The listbox is updated only when the value is new for this mode, so a repeat
                // entry never adds a duplicate row.
                FormFunctions.SetAddTextListboxItem(f, l, value);
            }

            if (mode == "CW" && !OtherMultipliersDXCW.Contains(value))
            {
                OtherMultipliersDXCW.Add(value);
                FormFunctions.SetAddTextListboxItem(f, l, value);
            }
        }

        // For ARRL Sweepstakes and ALL CTests during manual entry. Note in Form1, mode must be CW or PH only in the calls, so no need to check that here
        // Max length is 3, as that allows NA as a multiplier. 
        public static void AddSingleToListSec(string mode, string value)
        {
            // Unlike the load path, a one-character value is rejected here, so manual entry needs
            // at least two characters.
            if (value == null || value.Length <= 1 || value.Length > 3)
            {
                return;
            }
            if (mode == "PH" && !OtherMultipliersSecPH.Contains(value))
            {
                OtherMultipliersSecPH.Add(value);
            }

            if (mode == "CW" && !OtherMultipliersSecCW.Contains(value))
            {
                OtherMultipliersSecCW.Add(value);
            }
        }

        public static void RefreshListboxForCurrentBand(System.Windows.Forms.Form f, ListBox l, string mode)
        {
            // Rebuild multiplier list for current band
            // First, clear multiplier listbox
            FormFunctions.SetClearAllListboxTextItems(f, l);
            // Only DX multipliers are shown in the listbox; section lists are shown through label
            // colors instead.
            if (mode == "PH")
            {
                foreach (string s in OtherMultipliersDXPH)
                {
                    FormFunctions.SetAddTextListboxItem(f, l, s);
                }
            }
            if (mode == "CW")
            {
                foreach (string s in OtherMultipliersDXCW)
                {
                    FormFunctions.SetAddTextListboxItem(f, l, s);
                }
            }
        }

        public static void ResetSectionColors(System.Windows.Forms.Form f)
        {
            // For ARRL Sweeps -- The colors of the section has to be reset for the next mode and both modes show up on the card
            for (int i = 0; i < MainWorker.SectionCounter; i++)
            {
                // Every section label goes back to the remaining color before the current mode's
                // worked sections are recolored.
                FormFunctions.SetNewControlColor(f, MainWorker.lblSecCtl[i], Variables.MultiplierColorRemaining, f.BackColor);
            }
        }

        public static void ColorSectionsOnLoad(System.Windows.Forms.Form f)
        {
            ResetSectionColors(f);
            // A mode that maps to neither PH nor CW leaves all sections in the remaining color.
            switch (RigInterface.PH_CWorDig(Variables.currentMode))
            {
                case "PH":
                    foreach (string s in OtherMultipliersSecPH)
                    {
                        ColorSectionsSingle(f, s);
                    }
                    break;
                case "CW":
                    foreach (string s in OtherMultipliersSecCW)
                    {
                        ColorSectionsSingle(f, s);
                    }
                    break;
            }
        }

        public static void ColorSectionsSingle(System.Windows.Forms.Form f, string section)
        {
            // For Sweeps - This is also called after Save / Load or by a new sectioon entry.
            for (int i = 0; i < MainWorker.SectionCounter; i++)
            {
                if (section == MainWorker.lblSecAbbr[i])
                {
                    // An already worked label is left as is; breaking out skips the repaint but
                    // still ends the search.
                    if (MainWorker.lblSecCtl[i].ForeColor == Variables.MultiplierColorWorked)
                    {
                        break;
                    }
                    FormFunctions.SetNewControlColor(f, MainWorker.lblSecCtl[i], Variables.MultiplierColorWorked, f.BackColor);
                    // Section abbreviations are matched exactly, so the first matching label is
                    // the only one recolored.
                    return;
                }
            }
        }

        public static int TotalMultipliers()
        {
            // The same value in both PH and CW is counted twice, e.g. one section worked on each
            // mode gives 2.
            return OtherMultipliersDXPH.Count +
                   OtherMultipliersDXCW.Count +
                   OtherMultipliersSecPH.Count +
                   OtherMultipliersSecCW.Count;
        }
    }
}
