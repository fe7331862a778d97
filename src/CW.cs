namespace ZalleDor
{
    using System;
    using System.IO;
    using System.IO.Ports;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using NAudio.Wave;

    /// <summary>
    /// CW sent through a Winkeyer on a serial port (KeyingOption 3; 0 = none), and the phone F1
    /// message played from a WAV file.
    /// </summary>
    public static class CW
    {
        public static int KeyingOption = 0;
        public static string F1String = "";
        public static bool keyboardSending = false;
        public static bool ShowMiniOnStartup = false;
        public static string RSTSentField = "";
        public static string PortName = "";
        public static int Speed = 20;
        public static bool LoopEnabled = false;
        public static int LoopDelay = 3;
        public static string PhoneF1File = "";
        // Set by a stop, so the loop is not re-armed when the keyer then reports idle.
        public static bool Stopped = false;
        public const string RSTTag = "{RST}";
        static Stream port, status;
        static WaveOutEvent player;

        public static void LoadSettings()
        {
            KeyingOption = int.Parse(MainWorker.Setting("CWKeying", "0"));
            PortName = MainWorker.Setting("CWPort", "COM1");
            Speed = int.Parse(MainWorker.Setting("CWSpeed", "20"));
            F1String = MainWorker.Setting("CWF1", "CQ TEST");
            LoopEnabled = MainWorker.Setting("CWLoop", "False") == "True";
            LoopDelay = int.Parse(MainWorker.Setting("CWLoopDelay", "3"));
            ShowMiniOnStartup = MainWorker.Setting("CWShowMini", "False") == "True";
            PhoneF1File = MainWorker.Setting("PhoneF1Wav", "");
        }

        public static void SaveSettings()
        {
            MainWorker.Settings["CWKeying"] = KeyingOption.ToString();
            MainWorker.Settings["CWPort"] = PortName;
            MainWorker.Settings["CWSpeed"] = Speed.ToString();
            MainWorker.Settings["CWF1"] = F1String;
            MainWorker.Settings["CWLoop"] = LoopEnabled.ToString();
            MainWorker.Settings["CWLoopDelay"] = LoopDelay.ToString();
            MainWorker.Settings["CWShowMini"] = ShowMiniOnStartup.ToString();
            MainWorker.Settings["PhoneF1Wav"] = PhoneF1File;
            MainWorker.SaveSettings();
        }

        /// <summary>
        /// Sends the text to the keyer, the RST tag replaced by the RST sent; the keyer is busy
        /// until its status byte says idle. Nothing is sent with keying none.
        /// </summary>
        public static void SendBuffer(string text, Label smallDialogue)
        {
            if (KeyingOption != 3)
            {
                return;
            }
            try
            {
                if (port == null)
                {
                    OpenPort();
                }
                Stopped = false;
                Winkey.WKStatus = 4;
                Write(Encoding.ASCII.GetBytes(text.Replace(RSTTag, RSTSentField).ToUpper()));
            }
            catch (Exception ex)
            {
                port = null;
                smallDialogue.Text = "Winkeyer on " + PortName + ": " + ex.Message;
                smallDialogue.Visible = true;
            }
        }

        /// <summary>
        /// Opens the port at 1200 baud, starts reading the keyer's bytes, then sends host open
        /// and the speed.
        /// </summary>
        static void OpenPort()
        {
            try
            {
                SerialPort sp = new SerialPort(PortName, 1200, Parity.None, 8, StopBits.Two);
                sp.Open();
                port = status = sp.BaseStream;
            }
            catch (IOException) when (PortName.StartsWith("/"))
            {
                // Mono cannot set the modem lines of a pty (a virtual port): it is opened as a
                // file, one stream each way.
                port = new FileStream(PortName, FileMode.Open, FileAccess.Write, FileShare.ReadWrite);
                status = new FileStream(PortName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            }
            Stream s = status;
            new Thread(() => ReadStatus(s)) { IsBackground = true }.Start();
            Write(new byte[] { 0, 2, 2, (byte)Speed });
        }

        static void Write(byte[] bytes)
        {
            port.Write(bytes, 0, bytes.Length);
            port.Flush();
        }

        /// <summary>
        /// Status bytes are 11xxxxxx; the low bits say busy, break-in etc., all clear when idle.
        /// </summary>
        static void ReadStatus(Stream s)
        {
            try
            {
                int b;
                while ((b = s.ReadByte()) >= 0)
                {
                    if ((b & 0xC0) == 0xC0)
                    {
                        Winkey.WKStatus = b & 0x3F;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Clears the keyer's buffer, which stops the sending.
        /// </summary>
        public static void StopSendingNow()
        {
            Stopped = true;
            try
            {
                Write(new byte[] { 0x0A });
            }
            catch { }
        }

        /// <summary>
        /// Host close, then the port is closed.
        /// </summary>
        public static void ClosePort()
        {
            try
            {
                Write(new byte[] { 0, 3 });
                port.Close();
                status.Close();
            }
            catch { }
            port = null;
        }

        /// <summary>
        /// Plays a WAV file; what stops it (no file, no sound device) is shown in the label.
        /// </summary>
        public static void PlayWav(string file, Label dialogue)
        {
            try
            {
                player?.Dispose();
                player = new WaveOutEvent();
                player.Init(new WaveFileReader(file));
                player.Play();
            }
            catch (Exception ex)
            {
                dialogue.Text = "Cannot play " + file + ": " + ex.Message;
            }
        }

        public static void APIProcessCWCommands(string command)
        {
        }
    }

    public static class Winkey
    {
        public static int WKStatus = 0;
    }
}
