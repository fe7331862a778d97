/*
 * Picks the WAV path that phone F1 plays. Test plays the typed path at once through CW.PlayWav,
 * with any report shown in the status label. OK stores the path in CW.PhoneF1File and in Settings
 * under PhoneF1Wav, saves and closes. The box starts from CW.PhoneF1File as it stands when the
 * form is created.
 */
namespace ZalleDor
{
    using System;
    using System.Windows.Forms;

    // Settings > Phone Setup: the WAV file F1 plays in phone.
    public class frmPhone : Form
    {
        TextBox txtWav = new TextBox { Text = CW.PhoneF1File, Width = 280 };
        Label lblStatus = new Label { Top = 55, Width = 280, Height = 40 };

        public frmPhone()
        {
            Text = "Phone F1 WAV file";
            Button btnTest = new Button { Text = "Test", Top = 25 }, btnOK = new Button { Text = "OK", Top = 25, Left = 100 };
            btnTest.Click += btnTest_Click;
            btnOK.Click += btnOK_Click;
            Controls.AddRange(new Control[] { txtWav, btnTest, btnOK, lblStatus });
        }

        private void btnTest_Click(object sender, EventArgs e)
        {
            // Test uses the typed path without storing it, so a cancelled form leaves the saved
            // file unchanged.
            CW.PlayWav(txtWav.Text, lblStatus);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The chained assignment sets the setting and CW's field to the same text before
            // saving.
            MainWorker.Settings["PhoneF1Wav"] = CW.PhoneF1File = txtWav.Text;
            MainWorker.SaveSettings();
            Close();
        }
    }
}
