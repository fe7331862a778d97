/*
 * Edits the user's call and section, the contest mode and eight start-up switches. The first six
 * checkboxes map by index to bool fields of Variables named in Fields, read and written by
 * reflection. The last two map to SuperCheckPartial. OK uppercases and stores call and section,
 * stores the mode, writes all switches, records the two SCP switches in Settings, saves, and opens
 * the SCP file when SCP is on. Controls carry names such as chk0 to chk7 and btnOK so they can be
 * found by name.
 */
namespace ZalleDor
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Settings > Setup: your call and section, the contest mode and the start-up choices.
    /// </summary>
    public class frmSetupSpecific : Form
    {
        private TextBox txtCall = new TextBox { Name = "txtCall", Text = Variables.userCall, Location = new Point(160, 10) };
        private TextBox txtState = new TextBox { Name = "txtState", Text = Variables.userState, Location = new Point(160, 40) };
        private ComboBox cboMode = new ComboBox { Name = "cboMode", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(160, 70) };
        /// <summary>
        /// Indices 0 to 5 follow Fields, index 6 is SCPEnabled and index 7 is
        /// showResultsOnSeparateForm; the texts array below must keep that order.
        /// </summary>
        private CheckBox[] checks = new CheckBox[8];
        /// <summary>
        /// Each name must be a public static bool field of Variables, because it is cast to bool on
        /// load and set from a bool on OK.
        /// </summary>
        private static readonly string[] Fields = { "FillFieldsWhenTabbingFromCall", "userShowSettingsFormOnStartup", "ShowBandMapOnStart", "ShowFrequencyChangeFormOnStart",
            "ShowSeparateDXFormOnStart", "DisplayDXSpotsSumGraphOnStartUp" };

        public frmSetupSpecific()
        {
            Text = "Setup";
            ClientSize = new Size(320, 340);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            cboMode.Items.AddRange(new object[] { "Mixed", "CW", "SSB", "RTTY" });
            // A mode not in the list gives IndexOf -1, which Math.Max turns into 0, so Mixed is
            // selected.
            cboMode.SelectedIndex = Math.Max(0, cboMode.Items.IndexOf(Variables.ModeForThisContest));
            Controls.AddRange(new Control[] { txtCall, txtState, cboMode, new Label { Text = "Your call", Location = new Point(10, 13) },
                new Label { Text = "Your state/section", Location = new Point(10, 43) }, new Label { Text = "Contest mode", Location = new Point(10, 73) } });
            string[] texts = { "Fill RST when tabbing from the call", "Show Setup on start", "Open on start: band map", "Open on start: frequency change",
                "Open on start: separate DX form", "Open on start: DX spots graph", "Super check partial", "Super check partial on its own form" };
            for (int i = 0; i < checks.Length; i++)
            {
                checks[i] = new CheckBox { Name = "chk" + i, Text = texts[i], AutoSize = true, Location = new Point(10, 105 + i * 24) };
                // For i < 6 the value comes from the Variables field named Fields[i]; i == 6 reads
                // SCPEnabled and i == 7 reads showResultsOnSeparateForm.
                checks[i].Checked = i < Fields.Length ? (bool)typeof(Variables).GetField(Fields[i]).GetValue(null) : i == Fields.Length ? SuperCheckPartial.SCPEnabled : SuperCheckPartial.showResultsOnSeparateForm;
                Controls.Add(checks[i]);
            }
            Button ok = new Button { Name = "btnOK", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(235, 305) };
            ok.Click += btnOK_Click;
            Controls.Add(ok);
            AcceptButton = ok;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Variables.userCall = txtCall.Text.Trim().ToUpper();
            Variables.userState = txtState.Text.Trim().ToUpper();
            // Mixed (index 0) is stored as "", and any other choice by its text, e.g. "CW".
            Variables.ModeForThisContest = cboMode.SelectedIndex > 0 ? cboMode.Text : "";
            for (int i = 0; i < Fields.Length; i++)
            {
                typeof(Variables).GetField(Fields[i]).SetValue(null, checks[i].Checked);
            }
            // The fixed indices 6 and 7 hold only while Fields has six entries.
            SuperCheckPartial.SCPEnabled = checks[6].Checked;
            SuperCheckPartial.showResultsOnSeparateForm = checks[7].Checked;
            // These two are also put into Settings as "True"/"False" under SCPEnabled and
            // SCPOnSeparateForm before the save.
            MainWorker.Settings["SCPEnabled"] = checks[6].Checked.ToString();
            MainWorker.Settings["SCPOnSeparateForm"] = checks[7].Checked.ToString();
            MainWorker.SaveSettings();
            // Start opened it only if on then.
            if (SuperCheckPartial.SCPEnabled)
            {
                SuperCheckPartial.OpenSCPFile();
            }
        }
    }
}
