namespace ZalleDor
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Net.Sockets;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Windows.Forms;

    public class Telnet
    {
        public enum TelnetDXSource
        {
            DXCluster
        }

        public bool Enabled, KeepAlive, NeededSound, DXSound;
        public string Host, Port, LoginCall;
        private TcpClient client;
        private int idleMinutes = 0;

        public void LoadSettings()
        {
            Enabled = MainWorker.Setting("TelnetEnabled", "False") == "True";
            Host = MainWorker.Setting("TelnetHost", "127.0.0.1");
            Port = MainWorker.Setting("TelnetPort", "7373");
            LoginCall = MainWorker.Setting("TelnetLoginCall", Variables.userCall);
            KeepAlive = MainWorker.Setting("TelnetKeepAlive", "True") == "True";
            NeededSound = MainWorker.Setting("TelnetNeededSpotSound", "True") == "True";
            DXSound = MainWorker.Setting("TelnetDXSound", "False") == "True";
        }

        public bool TelnetEnabled()
        {
            return Enabled;
        }

        public int TelnetDXDataSource()
        {
            return (int)TelnetDXSource.DXCluster;
        }

        public bool TelnetKeepAliveEnabled()
        {
            return KeepAlive;
        }

        /// <summary>
        /// Called each minute; after 5 minutes without data from the cluster an empty line is sent.
        /// </summary>
        public void IncrementKeepAliveCounter()
        {
            if (++idleMinutes >= 5)
            {
                idleMinutes = 0;
                SendLine("");
            }
        }

        public void ShowDXSpottingForm()
        {
            if (new frmDXSpotting().ShowDialog() == DialogResult.OK)
            {
                OpenTelnet();
            }
        }

        /// <summary>
        /// Drops any link and, with spotting on, connects to the cluster in the background; each
        /// spot goes to the main window on its own thread.
        /// </summary>
        public void OpenTelnet()
        {
            if (client != null)
            {
                client.Close();
                client = null;
            }
            Form1 main = null;
            foreach (Form f in Application.OpenForms)
            {
                if (f is Form1)
                {
                    main = (Form1)f;
                }
            }
            if (Enabled && main != null)
            {
                new Thread(() => ReadCluster(main)) { IsBackground = true }.Start();
            }
        }

        private void ReadCluster(Form1 main)
        {
            TcpClient c;
            try
            {
                c = new TcpClient(Host, int.Parse(Port));
            }
            catch (Exception ex)
            {
                MessageBox.Show("Could not connect to the DX cluster " + Host + ":" + Port + "\r\n" + ex.Message, "DX Spots", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            client = c;
            try
            {
                NetworkStream ns = c.GetStream();
                byte[] buf = new byte[4096];
                string text = "";
                int n;
                while (client == c && (n = ns.Read(buf, 0, buf.Length)) > 0)
                {
                    idleMinutes = 0;
                    text += Encoding.ASCII.GetString(buf, 0, n);
                    int nl;
                    while ((nl = text.IndexOf('\n')) > -1)
                    {
                        VariablesDXSpotRecord dx = ParseSpotLine(text.Substring(0, nl));
                        text = text.Substring(nl + 1);
                        if (dx != null)
                        {
                            main.BeginInvoke((MethodInvoker)delegate { main.ShowNewDXSpot(dx); });
                        }
                    }
                    // the prompt has no line end
                    if (text.ToLower().TrimEnd().EndsWith("login:"))
                    {
                        text = "";
                        SendLine(LoginCall);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// A spot from a "DX de SPOTTER: 28025.0 CALL comment 1234Z" line, frequency in MHz, or
        /// null for any other line.
        /// </summary>
        public static VariablesDXSpotRecord ParseSpotLine(string line)
        {
            Match m = Regex.Match(line, @"^DX de [^:]+:\s*([\d.]+)\s+(\S+)\s*(.*?)\s*(\d{4}Z)?\s*$");
            if (!m.Success)
            {
                return null;
            }
            string call = m.Groups[2].Value.ToUpper();
            return new VariablesDXSpotRecord
            {
                dxCall = call,
                dxFrequency = (double.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture) / 1000).ToString(),
                dxComments = m.Groups[3].Value,
                dxQTH = BandSectionStateLookup.CountryFromCall(call)
            };
        }

        /// <summary>
        /// Sends one line to the cluster; nothing goes while there is no link.
        /// </summary>
        public void SendLine(string s)
        {
            try
            {
                byte[] b = Encoding.ASCII.GetBytes(s + "\r\n");
                client.GetStream().Write(b, 0, b.Length);
            }
            catch { }
        }

        public bool PlayNeededSpotAudio()
        {
            return NeededSound;
        }

        public bool PlayDXAudio()
        {
            return DXSound;
        }
    }

    public class DXSpotsList
    {
        public static List<VariablesDXSpotRecord> DXSpotslist = new List<VariablesDXSpotRecord>();
    }

    /// <summary>
    /// holds data for a single cluster spot
    /// </summary>
    public class VariablesDXSpotRecord
    {
        public string dxCall = "";
        public string dxFrequency = "";  // MHz, e.g. "28.025"
        public string dxComments = "";
        public string dxQTH = "";  // country of the spotted call
    }
}
