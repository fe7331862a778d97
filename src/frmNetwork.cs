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
            Add(new CheckBox { Checked = NetworkLogging.TCPNetworkLogging }, "TCPNetworkLogging", "TCP networking", 10);
            Add(new TextBox { Text = NetworkLogging.ServerHost }, "TCPServerHost", "Log server host", 40);
            Add(new TextBox { Text = NetworkLogging.ServerPort.ToString() }, "TCPServerPort", "Log server port", 70);
            Add(new CheckBox { Checked = WebContestStatusUploader.ScoreUpload }, "ScoreUpload", "Live score upload", 110);
            Add(new TextBox { Text = WebContestStatusUploader.ScoreUploadAddress }, "ScoreUploadAddress", "Scoreboard address", 140);
            Add(new TextBox { Text = WebContestStatusUploader.ScoreUploadMinutes.ToString() }, "ScoreUploadMinutes", "Minutes between uploads", 170);
            Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(315, 205) };
            btnOK.Click += btnOK_Click;
            Controls.Add(btnOK);
            AcceptButton = btnOK;
        }

        private void Add(Control c, string name, string label, int y)
        {
            Controls.Add(new Label { Text = label, Location = new Point(10, y + 3), AutoSize = true });
            c.Name = name;
            c.SetBounds(170, y, 220, 20);
            Controls.Add(c);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            foreach (Control c in Controls)
            {
                if (c.Name != "")
                {
                    MainWorker.Settings[c.Name] = c is CheckBox ? ((CheckBox)c).Checked.ToString() : c.Text;
                }
            }
            MainWorker.SaveSettings();
            NetworkLogging.LoadSettings();
            WebContestStatusUploader.LoadSettings();
        }
    }
}
