namespace ZalleDor
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Settings > Network: TCP networking to the log server, and the live score upload.
    /// </summary>
    public class frmNetwork : Form
    {
        private CheckBox chkTCP, chkUpload;
        private TextBox txtHost, txtPort, txtAddress, txtMinutes;

        public frmNetwork()
        {
            Text = "Network";
            ClientSize = new Size(400, 250);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            chkTCP = new CheckBox { Name = "chkTCP", Text = "TCP networking to a log server", Checked = NetworkLogging.TCPNetworkLogging, Location = new Point(10, 10), AutoSize = true };
            txtHost = Box("txtHost", "Server host", NetworkLogging.ServerHost, 40);
            txtPort = Box("txtPort", "Server port", NetworkLogging.ServerPort.ToString(), 70);
            chkUpload = new CheckBox { Name = "chkUpload", Text = "Live score upload", Checked = WebContestStatusUploader.ScoreUpload, Location = new Point(10, 110), AutoSize = true };
            txtAddress = Box("txtAddress", "Scoreboard address", WebContestStatusUploader.ScoreUploadAddress, 140);
            txtMinutes = Box("txtMinutes", "Minutes between uploads", WebContestStatusUploader.ScoreUploadMinutes.ToString(), 170);
            Button btnOK = new Button { Name = "btnOK", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(230, 215) };
            btnOK.Click += btnOK_Click;
            Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(315, 215) };
            Controls.AddRange(new Control[] { chkTCP, chkUpload, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        private TextBox Box(string name, string label, string text, int y)
        {
            Controls.Add(new Label { Text = label, Location = new Point(10, y + 3), AutoSize = true });
            TextBox t = new TextBox { Name = name, Text = text, Location = new Point(170, y), Width = 220 };
            Controls.Add(t);
            return t;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            MainWorker.Settings["TCPNetworkLogging"] = chkTCP.Checked.ToString();
            MainWorker.Settings["TCPServerHost"] = txtHost.Text;
            MainWorker.Settings["TCPServerPort"] = txtPort.Text;
            MainWorker.Settings["ScoreUpload"] = chkUpload.Checked.ToString();
            MainWorker.Settings["ScoreUploadAddress"] = txtAddress.Text;
            MainWorker.Settings["ScoreUploadMinutes"] = txtMinutes.Text;
            MainWorker.SaveSettings();
            NetworkLogging.LoadSettings();
            WebContestStatusUploader.LoadSettings();
        }
    }
}
