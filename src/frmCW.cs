/*
 * Builds a keyer settings dialog. Each control is filled from the current CW values and handed to
 * FormFunctions.AddSettingControl with a setting key, a caption and a vertical offset. OK stores
 * every such control through FormFunctions.SaveSettingControls, has CW reload and then closes the
 * form.
 */
namespace ZalleDor
{
    using System;
    using System.Windows.Forms;

    // Settings > CW Setup; each box is named after its setting.
    public class frmCW : Form
    {
        public frmCW()
        {
            Text = "CW Setup";
            ClientSize = new System.Drawing.Size(380, 250);
            // The box is ticked only when CW.KeyingOption equals 3; any other keying option shows
            // it unticked.
            FormFunctions.AddSettingControl(this, new CheckBox { Checked = CW.KeyingOption == 3 }, "CWWinkeyer", "Winkeyer keying", 10);
            FormFunctions.AddSettingControl(this, new TextBox { Text = CW.PortName }, "CWPort", "Serial port", 40);
            // Numbers are shown as text, so a reload reads whatever the box held when OK was
            // pressed.
            FormFunctions.AddSettingControl(this, new TextBox { Text = CW.Speed.ToString() }, "CWSpeed", "Speed (WPM)", 70);
            FormFunctions.AddSettingControl(this, new TextBox { Text = CW.F1String }, "CWF1", "F1 ({RST} = RST sent)", 100);
            FormFunctions.AddSettingControl(this, new CheckBox { Checked = CW.LoopEnabled }, "CWLoop", "Loop F1", 130);
            FormFunctions.AddSettingControl(this, new TextBox { Text = CW.LoopDelay.ToString() }, "CWLoopDelay", "Loop delay (s)", 160);
            FormFunctions.AddSettingControl(this, new CheckBox { Checked = CW.ShowMiniOnStartup }, "CWShowMini", "Mini CW form on start", 190);
            Button btnOK = new Button { Text = "OK", Top = 220 };
            btnOK.Click += btnOK_Click;
            Controls.Add(btnOK);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            FormFunctions.SaveSettingControls(this);
            // This runs after the save, so CW reloads from the values just stored rather than the
            // ones the form opened with.
            CW.LoadSettings();
            Close();
        }
    }
}
