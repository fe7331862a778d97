/*
 * Shows the network logging and score upload settings, filled from NetworkLogging and
 * WebContestStatusUploader. Each control is added through FormFunctions.AddSettingControl with its
 * setting key, a caption and a vertical offset. OK first stores all such controls, then both
 * classes reload so they pick up the new values.
 */
namespace ZalleDor
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Settings > Network: TCP networking to the log server, and the live score upload. Each box
    /// is named after the setting it holds.
    /// </summary>
    public class frmNetwork : Form
    {
        public frmNetwork()
        {
            Text = "Network";
            ClientSize = new Size(400, 240);
            FormFunctions.AddSettingControl(this, new CheckBox { Checked = NetworkLogging.TCPNetworkLogging }, "TCPNetworkLogging", "TCP networking", 10);
            FormFunctions.AddSettingControl(this, new TextBox { Text = NetworkLogging.ServerHost }, "TCPServerHost", "Log server host", 40);
            // Port and minutes are shown as text, so what the boxes hold is what gets saved.
            FormFunctions.AddSettingControl(this, new TextBox { Text = NetworkLogging.ServerPort.ToString() }, "TCPServerPort", "Log server port", 70);
            // The offset jumps by 40 instead of 30 to set the upload group apart from the log
            // server group.
            FormFunctions.AddSettingControl(this, new CheckBox { Checked = WebContestStatusUploader.ScoreUpload }, "ScoreUpload", "Live score upload", 110);
            FormFunctions.AddSettingControl(this, new TextBox { Text = WebContestStatusUploader.ScoreUploadAddress }, "ScoreUploadAddress", "Scoreboard address", 140);
            FormFunctions.AddSettingControl(this, new TextBox { Text = WebContestStatusUploader.ScoreUploadMinutes.ToString() }, "ScoreUploadMinutes", "Minutes between uploads", 170);
            // When the form is shown with ShowDialog, DialogResult closes it after the Click
            // handler runs; AcceptButton also ties the button to Enter.
            Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(315, 205) };
            btnOK.Click += btnOK_Click;
            Controls.Add(btnOK);
            AcceptButton = btnOK;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            FormFunctions.SaveSettingControls(this);
            // Both reloads follow the save, so each class reads the values just stored.
            NetworkLogging.LoadSettings();
            WebContestStatusUploader.LoadSettings();
        }
    }
}
