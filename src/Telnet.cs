/*
 * Reads DX spots from a telnet DX cluster. LoadSettings fills the public fields from settings.
 * OpenTelnet closes any old connection and, when spots are on, starts a background reader for the
 * main form. ReadCluster connects, answers the login prompt with the call, parses each line into a
 * spot and passes it to the main form on the UI thread. IncrementKeepAliveCounter sends a blank
 * line after five minutes without data.
 */
namespace ZalleDor
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Net.Sockets;
    using System.Reflection;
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

        // saved as "Telnet" + name; the DX spotting form shows each
        public string Host = "127.0.0.1", Port = "7373", LoginCall = "";
        public bool SpotsOn = false, KeepAlive = true, NeededSound = true, DXSound = false;
        private TcpClient client;
        private int idleMinutes;

        public void LoadSettings()
        {
            // GetFields with no flags returns only public instance fields, so client and
            // idleMinutes are skipped; each default comes from a fresh Telnet, for example Port
            // "7373".
            foreach (FieldInfo f in typeof(Telnet).GetFields())
            {
                f.SetValue(this, Convert.ChangeType(MainWorker.Setting("Telnet" + f.Name, f.GetValue(new Telnet()).ToString()), f.FieldType));
            }
            // An empty login call falls back to the user's own call.
            LoginCall = LoginCall == "" ? Variables.userCall : LoginCall;
        }

        public bool TelnetEnabled()
        {
            return SpotsOn;
        }

        public int TelnetDXDataSource()
        {
            return (int)TelnetDXSource.DXCluster;
        }

        public bool TelnetKeepAliveEnabled()
        {
            return KeepAlive;
        }

        // every 5 minutes without data an empty line goes
        public void IncrementKeepAliveCounter()
        {
            // Each byte received resets idleMinutes to 0, so with no data the empty line goes at
            // counts 5, 10, 15 and so on.
            if (++idleMinutes % 5 == 0)
            {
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

        public void OpenTelnet()
        {
            client?.Close();
            // Only a Form1 among the open forms gets a reader, and only when SpotsOn is true.
            foreach (Form f in Application.OpenForms)
            {
                if (SpotsOn && f is Form1 main)
                {
                    new Thread(() => ReadCluster(main)) { IsBackground = true }.Start();
                }
            }
        }

        private void ReadCluster(Form1 main)
        {
            TcpClient c = null;
            try
            {
                // A Port that is not a number throws here, with c still null, so it is reported
                // like a failed connect.
                c = client = new TcpClient(Host, int.Parse(Port));
                string line = "";
                int ch;
                while ((ch = c.GetStream().ReadByte()) > -1)
                {
                    idleMinutes = 0;
                    line += (char)ch;
                    // The login prompt ends without a newline, so it is matched while the line is
                    // still building.
                    if (line.EndsWith("login: "))
                    {
                        SendLine(LoginCall);
                        line = "";
                    }
                    if (ch == '\n')
                    {
                        VariablesDXSpotRecord dx = ParseSpotLine(line);
                        if (dx != null)
                        {
                            // BeginInvoke moves the spot onto the UI thread, because controls must
                            // not be touched from this reader thread.
                            main.BeginInvoke((MethodInvoker)delegate { main.ShowNewDXSpot(dx); });
                        }
                        line = "";
                    }
                }
            }
            catch (Exception ex)
            {
                // only a failed connect is told
                if (c == null)
                {
                    // Once connected, a dropped or closed connection ends the thread silently.
                    MessageBox.Show(ex.Message, "DX cluster");
                }
            }
        }

        // "DX de SPOTTER: 28025.0 CALL comment 1234Z" as a spot (MHz); any other line gives null
        public static VariablesDXSpotRecord ParseSpotLine(string line)
        {
            // The frequency is taken in kHz and divided by 1000, so "28025.0" becomes 28.025; the
            // time group is optional.
            Match m = Regex.Match(line, @"^DX de [^:]+:\s*([\d.]+)\s+(\S+)\s*(.*?)\s*(\d{4}Z)?\s*$");
            // With no match, Groups[2] is an empty string, so this line runs harmlessly before the
            // Success check.
            string call = m.Groups[2].Value.ToUpper();
            return !m.Success ? null : new VariablesDXSpotRecord { dxCall = call, dxFrequency = (double.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture) / 1000).ToString(), dxComments = m.Groups[3].Value, dxQTH = BandSectionStateLookup.CountryFromCall(call) };
        }

        public void SendLine(string s)
        {
            try
            {
                // Any failure is ignored, including the case where no client exists yet.
                client.Client.Send(Encoding.ASCII.GetBytes(s + "\r\n"));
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
        /// <summary>
        /// A static list shared across the program; the band map filters it by band.
        /// </summary>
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
