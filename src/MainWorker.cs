namespace ZalleDor
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;

    public static class MainWorker
    {
        public static Label[] lblSecCtl = new Label[100];
        public static string[] lblSecAbbr = new string[100];
        public static int SectionCounter = 0;
        public static Telnet telnetWorker = new Telnet();

        // e.g. "C:\Users\Me\Documents\ARRL-10-DX\Settings"; created on first start.
        public static string userPathSettings = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "\\ARRL-10-DX\\Settings";
        public static string LogFile = "";
        public static Dictionary<string, string> Settings = new Dictionary<string, string>();

        public static int ContestSecondsElapsed = 0;
        public static int RefreshRate = 60000;
        public static bool AllowDuplicates = false;
        public static bool NeedToList = false;
        public static bool ListingNow = false;
        public static bool ListCurrentBandOnly = false;
        public static double TotalScore = 0;
        public static int CWContactCount = 0;
        public static int PHContactCount = 0;
        public static int DIGContactCount = 0;

        /// <summary>
        /// The saved value of a setting, or the fallback when the settings file has none.
        /// </summary>
        public static string Setting(string name, string fallback)
        {
            string value;
            return Settings.TryGetValue(name, out value) ? value : fallback;
        }

        /// <summary>
        /// Reads the Name=Value lines of the settings file, creating the folder on first start,
        /// and applies them to Variables and to the values kept here.
        /// </summary>
        public static void LoadSettings()
        {
            Directory.CreateDirectory(userPathSettings);
            Settings.Clear();
            string file = userPathSettings + "\\Settings.txt";
            if (ApplicationPath.FileExists(file))
            {
                foreach (string line in FileFunctions.ReadAsciiFile(file, true))
                {
                    int eq = line.IndexOf('=');
                    if (eq > 0)
                    {
                        Settings[line.Substring(0, eq)] = line.Substring(eq + 1);
                    }
                }
            }

            foreach (FieldInfo f in typeof(Variables).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                if (!f.IsInitOnly && Settings.ContainsKey(f.Name))
                {
                    try
                    {
                        f.SetValue(null, TypeDescriptor.GetConverter(f.FieldType).ConvertFromInvariantString(Settings[f.Name]));
                    }
                    catch { }
                }
            }

            int.TryParse(Setting("ContestSecondsElapsed", "0"), out ContestSecondsElapsed);
            int.TryParse(Setting("RefreshRate", "60000"), out RefreshRate);
            LogFile = Setting("LogFile", userPathSettings + "\\ARRL-10-DX-Log.txt");
            CW.LoadSettings();
            RigInterface.LoadSettings();
            telnetWorker.LoadSettings();
            NetworkLogging.LoadSettings();
            WebContestStatusUploader.LoadSettings();
            CompanionLogClient.LoadSettings();
        }

        public static void SaveSettings()
        {
            foreach (FieldInfo f in typeof(Variables).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                if (!f.IsInitOnly)
                {
                    Settings[f.Name] = TypeDescriptor.GetConverter(f.FieldType).ConvertToInvariantString(f.GetValue(null));
                }
            }
            Settings["ContestSecondsElapsed"] = ContestSecondsElapsed.ToString();
            Settings["RefreshRate"] = RefreshRate.ToString();
            Settings["LogFile"] = LogFile;

            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> kv in Settings)
            {
                lines.Add(kv.Key + "=" + kv.Value);
            }
            Directory.CreateDirectory(userPathSettings);
            File.WriteAllLines(userPathSettings + "\\Settings.txt", lines);
        }

        /// <summary>
        /// Local time such as "2:05:09" with "PM", UTC time "14:05:09" and the UTC date
        /// "2024/03/05".
        /// </summary>
        public static void UpdateClocks(Label regular, Label ampm, Label utc, Label utcDate)
        {
            DateTime now = DateTime.Now;
            DateTime utcNow = DateTime.UtcNow;
            regular.Text = now.ToString("h:mm:ss");
            ampm.Text = now.Hour < 12 ? "AM" : "PM";
            utc.Text = utcNow.ToString("HH:mm:ss");
            utcDate.Text = utcNow.ToString("yyyy/MM/dd");
        }

        public static void OnStartAfterLoad(Form f, Label dialogue, Label possibleDuplicates, Label operatingTime, Label band, Label mode, Label recentContacts, Label score)
        {
            WatchList.OpenWatchListFile();
            RigInterface.OpenRig();
            LogServerClient.StartClient(f);
        }

        /// <summary>
        /// Lists the log newest first; a count of -1 follows the form's Last 20 / All choice.
        /// </summary>
        public static void ListCallsInMainList(Form f, ListView lv, int count)
        {
            ListingNow = true;
            NeedToList = false;
            if (count < 0)
            {
                count = ((RadioButton)f.Controls.Find("radioButtonLast20", true)[0]).Checked ? 20 : int.MaxValue;
            }
            lv.BeginUpdate();
            lv.Items.Clear();
            for (int i = QSOList.QSOlist.Count - 1; i > -1 && lv.Items.Count < count; i--)
            {
                VariablesQSORecord q = QSOList.QSOlist[i];
                if (!ListCurrentBandOnly || q.fldBand == Variables.currentBand)
                {
                    // The record rides in the Tag so Delete removes exactly this contact.
                    lv.Items.Add(new ListViewItem(new[] { q.fldDateStr, q.fldTimeOnStr, q.fldCall, q.fldBand, q.fldMode, q.fldRSTS, q.fldRSTR, q.fldSPCNum, q.fldNameR, q.fldCountryWorked }) { Tag = q });
                }
            }
            lv.EndUpdate();
            ListingNow = false;
        }

        /// <summary>
        /// Clears the old warnings and trims the call; a call of anything but letters, digits
        /// and "/" is refused, since a quote or comma would break its line in the log file.
        /// </summary>
        public static bool PreLogCheck(TextBox call, Label dialogue, Label possibleDuplicates)
        {
            possibleDuplicates.Text = "";
            call.Text = call.Text.Trim();
            foreach (char c in call.Text)
            {
                if (!char.IsLetterOrDigit(c) && c != '/')
                {
                    System.Media.SystemSounds.Beep.Play();
                    dialogue.Text = call.Text + " is not a valid call sign.";
                    call.Focus();
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The serial number for the next contact (next) or the last one, such as "007".
        /// </summary>
        public static string DetermineSerialNumberSent(bool next)
        {
            return (QSOList.QSOlist.Count + (next ? 1 : 0)).ToString("000");
        }

        /// <summary>
        /// How many contacts sent this section, per mode, such as "CW: 2  PH: 1".
        /// </summary>
        public static string SectionContactTotals(string section)
        {
            int cw = 0, ph = 0;
            foreach (VariablesQSORecord q in QSOList.QSOlist)
            {
                if (q.fldSPCNum == section)
                {
                    if (RigInterface.PH_CWorDig(q.fldMode) == "PH")
                    {
                        ph++;
                    }
                    else
                    {
                        cw++;
                    }
                }
            }
            return "CW: " + cw + "  PH: " + ph;
        }

        public static void CopyLastContactToClipboard()
        {
            if (QSOList.QSOlist.Count > 0)
            {
                Clipboard.SetText(QSOList.QSOlist[QSOList.QSOlist.Count - 1].ToLogLine());
            }
        }

        /// <summary>
        /// Shows the call's watch-list note and whether it uses the online logbook in the small
        /// dialogue, which stays hidden when there is nothing to say.
        /// </summary>
        public static void CallTab(TextBox call, Label dialogue, Label possibleDuplicates, Label smallDialogue)
        {
            string note = WatchList.SearchWatchList(call.Text);
            if (LoTWUsers.CheckIfInList(call.Text))
            {
                note = (note + "  LoTW user").Trim();
            }
            smallDialogue.Text = note;
            smallDialogue.Visible = note.Length > 0;
        }

        public static void PlayNeededSpotSound()
        {
            System.Media.SystemSounds.Exclamation.Play();
        }

        public static void PlayDXSound()
        {
            System.Media.SystemSounds.Asterisk.Play();
        }
    }
}
