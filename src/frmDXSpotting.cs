namespace ZalleDor
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The DX spotting settings; OK keeps and saves them.
    /// </summary>
    public class frmDXSpotting : Form
    {
        private CheckBox chkEnabled, chkKeepAlive, chkNeededSound, chkDXSound;
        private TextBox txtHost, txtPort, txtLoginCall;
        private int y = 10;

        public frmDXSpotting()
        {
            Telnet t = MainWorker.telnetWorker;
            Text = "DX Spotting";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            chkEnabled = Check("Show DX spots from the cluster", t.Enabled);
            txtHost = Box("Cluster host", t.Host);
            txtPort = Box("Port", t.Port);
            txtLoginCall = Box("Login call", t.LoginCall);
            chkKeepAlive = Check("Keep the link alive", t.KeepAlive);
            chkNeededSound = Check("Sound for needed spots", t.NeededSound);
            chkDXSound = Check("Sound for other spots", t.DXSound);
            Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(120, y + 10) };
            Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(205, y + 10) };
            btnOK.Click += btnOK_Click;
            Controls.AddRange(new Control[] { btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(290, y + 45);
        }

        private CheckBox Check(string text, bool value)
        {
            CheckBox c = new CheckBox { Text = text, Checked = value, Location = new Point(10, y), Width = 270 };
            Controls.Add(c);
            y += 28;
            return c;
        }

        private TextBox Box(string text, string value)
        {
            Controls.Add(new Label { Text = text, Location = new Point(10, y + 3), Width = 90 });
            TextBox b = new TextBox { Text = value, Location = new Point(100, y), Width = 180 };
            Controls.Add(b);
            y += 28;
            return b;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Telnet t = MainWorker.telnetWorker;
            t.Enabled = chkEnabled.Checked;
            t.Host = txtHost.Text.Trim();
            t.Port = txtPort.Text.Trim();
            t.LoginCall = txtLoginCall.Text.Trim().ToUpper();
            t.KeepAlive = chkKeepAlive.Checked;
            t.NeededSound = chkNeededSound.Checked;
            t.DXSound = chkDXSound.Checked;
            MainWorker.Settings["TelnetEnabled"] = t.Enabled.ToString();
            MainWorker.Settings["TelnetHost"] = t.Host;
            MainWorker.Settings["TelnetPort"] = t.Port;
            MainWorker.Settings["TelnetLoginCall"] = t.LoginCall;
            MainWorker.Settings["TelnetKeepAlive"] = t.KeepAlive.ToString();
            MainWorker.Settings["TelnetNeededSpotSound"] = t.NeededSound.ToString();
            MainWorker.Settings["TelnetDXSound"] = t.DXSound.ToString();
            MainWorker.SaveSettings();
        }
    }
}
