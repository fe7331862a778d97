namespace ZalleDor
{
    using System.IO;
    using System.Net.Sockets;
    using System.Windows.Forms;

    /// <summary>
    /// Asks the operator's everyday logging program, over its TCP API, how many of its contacts
    /// hold a value: the line "FIELD=value" is answered with a count such as "3".
    /// </summary>
    public static class CompanionLogClient
    {
        public static bool CompanionLogEnabled = true;
        public static string CompanionLogHost = "127.0.0.1";
        public static int CompanionLogPort = 7001;

        public static void LoadSettings()
        {
            bool.TryParse(MainWorker.Setting("CompanionLogEnabled", "True"), out CompanionLogEnabled);
            CompanionLogHost = MainWorker.Setting("CompanionLogHost", "127.0.0.1");
            int.TryParse(MainWorker.Setting("CompanionLogPort", "7001"), out CompanionLogPort);
        }

        /// <summary>
        /// Adds a note to the dialogue when no contact of the companion log has this value in the
        /// field; says nothing when the companion program cannot be reached.
        /// </summary>
        public static void CheckMasterFileForEntity(string value, Label dialogue, string fieldName)
        {
            if (!CompanionLogEnabled || value.Length == 0)
            {
                return;
            }
            try
            {
                using (TcpClient client = new TcpClient())
                {
                    // A short wait, so a companion program that is not running does not hold up the call box.
                    if (!client.ConnectAsync(CompanionLogHost, CompanionLogPort).Wait(500))
                    {
                        return;
                    }
                    client.ReceiveTimeout = 1000;
                    NetworkStream stream = client.GetStream();
                    new StreamWriter(stream) { AutoFlush = true }.WriteLine(fieldName + "=" + value);
                    if (new StreamReader(stream).ReadLine() == "0")
                    {
                        dialogue.Text += "  " + value + " is new in the companion log!";
                    }
                }
            }
            catch
            {
            }
        }
    }
}
