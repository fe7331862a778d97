/*
 * Keys CW text through a Winkeyer-style keyer on a serial port, and plays WAV files for phone.
 * LoadSettings fills the static fields from stored settings. SendBuffer opens the port on first
 * use; OpenPort starts a background reader that copies the keyer's status into Winkey.WKStatus,
 * then sends the opening command with the speed. ClosePort drops both streams so that the next
 * send opens them again.
 */
namespace ZalleDor
{
    using System;
    using System.IO;
    using System.IO.Ports;
    using System.Media;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using NAudio.Wave;

    public static class CW
    {
        public static int KeyingOption = 0;
        public static string F1String = "";
        public static bool keyboardSending = false;
        public static bool ShowMiniOnStartup = false;
        public static string RSTSentField = "";
        public static string PortName, PhoneF1File;
        public static int Speed, LoopDelay;
        public static bool LoopEnabled;
        static Stream port, status;

        public static void LoadSettings()
        {
            // Only the Winkeyer option exists: 3 when the setting reads "True", otherwise 0, and
            // under 0 SendBuffer sends nothing but still returns true.
            KeyingOption = MainWorker.Setting("CWWinkeyer", "") == "True" ? 3 : 0;
            PortName = MainWorker.Setting("CWPort", "COM1");
            // Text that is not a number leaves Speed at 0, because TryParse writes 0 when it
            // fails; the same holds for LoopDelay.
            int.TryParse(MainWorker.Setting("CWSpeed", "20"), out Speed);
            F1String = MainWorker.Setting("CWF1", "CQ TEST");
            LoopEnabled = MainWorker.Setting("CWLoop", "") == "True";
            int.TryParse(MainWorker.Setting("CWLoopDelay", "3"), out LoopDelay);
            ShowMiniOnStartup = MainWorker.Setting("CWShowMini", "") == "True";
            PhoneF1File = MainWorker.Setting("PhoneF1Wav", "");
        }

        // {RST} becomes the RST sent; busy until the keyer says idle. False when the send failed.
        public static bool SendBuffer(string text, Label smallDialogue)
        {
            try
            {
                if (KeyingOption == 3)
                {
                    // port is null before the first send and after a failure or ClosePort, so the
                    // port is opened here only when first needed.
                    if (port == null)
                    {
                        OpenPort();
                    }
                    // The value 4 stands until ReadStatus stores the low bits of the next status
                    // byte the keyer sends.
                    Winkey.WKStatus = 4;
                    // For example, "cq {RST}" with RSTSentField "599" goes out as the ASCII bytes
                    // of "CQ 599".
                    Write(Encoding.ASCII.GetBytes(text.Replace("{RST}", RSTSentField).ToUpper()));
                }
            }
            catch (Exception ex)
            {
                // Clearing port makes the next SendBuffer call OpenPort again.
                port = null;
                smallDialogue.Text = PortName + ": " + ex.Message;
                smallDialogue.Visible = true;
                return false;
            }
            return true;
        }

        static void OpenPort()
        {
            try
            {
                // 1200 baud, 8 data bits, no parity and two stop bits; the one base stream serves
                // both writing and the status reader.
                SerialPort sp = new SerialPort(PortName, 1200, Parity.None, 8, StopBits.Two);
                sp.Open();
                port = status = sp.BaseStream;
            }
            catch (IOException) when (PortName.StartsWith("/"))
            {
                // Mono cannot set a pty's modem lines: it opens as a file.
                port = new FileStream(PortName, FileMode.Open, FileAccess.Write, FileShare.ReadWrite);
                // The same path is opened twice, once to write and once to read;
                // FileShare.ReadWrite lets both streams stay open together.
                status = new FileStream(PortName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            }
            // The reader receives its stream as the thread argument, so it keeps reading that
            // stream even after port and status are replaced.
            new Thread(ReadStatus) { IsBackground = true }.Start(status);
            Write(new byte[] { 0, 2, 2, (byte)Speed });   // host open, speed
        }

        static void Write(byte[] bytes)
        {
            port.Write(bytes, 0, bytes.Length);
            // Each command is flushed at once so it reaches the keyer without waiting in a buffer.
            port.Flush();
        }

        // Status bytes are 11xxxxxx, the low bits 0 when idle.
        static void ReadStatus(object s)
        {
            try
            {
                // ReadByte gives -1 at end of stream, which ends the loop; a port closed while
                // reading throws, and the empty catch ends the thread without a message.
                for (int b; (b = ((Stream)s).ReadByte()) >= 0;)
                {
                    // For example, 0xC4 stores 4 and 0xC0 stores 0 (idle); any byte below 0xC0
                    // leaves the stored status as it was.
                    Winkey.WKStatus = b >= 0xC0 ? b & 0x3F : Winkey.WKStatus;
                }
            }
            catch { }
        }

        public static void StopSendingNow()
        {
            try
            {
                // Errors are swallowed, including the null reference thrown when no port is open.
                Write(new byte[] { 0x0A });   // clear the keyer's buffer
            }
            catch { }
        }

        public static void ClosePort()
        {
            port?.Close();
            status?.Close();
            // With both set to null, the next SendBuffer opens the port again.
            port = status = null;
        }

        public static void PlayWav(string file, Label dialogue)
        {
            try
            {
                // The reader only checks that the file is a WAV file.
                using (new WaveFileReader(file))
                using (SoundPlayer p = new SoundPlayer(file))
                {
                    p.Load();
                    p.Play();
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a file the WaveFileReader rejects, is shown as the file
                // name plus the error text.
                dialogue.Text = file + ": " + ex.Message;
            }
        }

        /// <summary>
        /// For example, "RI:xyz" passes "xyz"; a command shorter than three characters throws.
        /// </summary>
        public static void APIProcessCWCommands(string command)
        {
            // The text after "RI:" is one rigctld command.
            RigInterface.RigCommand(command.Substring(3));
        }
    }

    public static class Winkey
    {
        /// <summary>
        /// Written by the status reader thread and by SendBuffer; 0 means the keyer is idle.
        /// </summary>
        public static int WKStatus = 0;
    }
}
