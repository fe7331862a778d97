namespace ZalleDor
{
    using System.Windows.Forms;

    public static class NetworkLogging
    {
        public static bool TCPNetworkLogging = false;

        public static void LoadSettings()
        {
        }
    }

    public static class NBaC
    {
        public static bool ClientConnectionStatus()
        {
            return false;
        }

        public static void StartClient(Form f)
        {
        }

        /// <summary>
        /// Sends a contact logged here to the log server, which echoes it to every client.
        /// </summary>
        public static void SendContact(VariablesQSORecord q)
        {
        }
    }
}
