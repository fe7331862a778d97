namespace ZalleDor
{
    using System.IO;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;

    public static class NetworkLogging
    {
        public static bool TCPNetworkLogging = false;
        public static string ServerHost = "127.0.0.1";
        public static int ServerPort = 7002;

        public static void LoadSettings()
        {
            bool.TryParse(MainWorker.Setting("TCPNetworkLogging", "False"), out TCPNetworkLogging);
            ServerHost = MainWorker.Setting("TCPServerHost", "127.0.0.1");
            int.TryParse(MainWorker.Setting("TCPServerPort", "7002"), out ServerPort);
        }
    }

    /// <summary>
    /// The log server's client: one contact a line, as the log file holds it, both ways.
    /// </summary>
    public static class LogServerClient
    {
        private static TcpClient client;  // set while connected
        private static int run = 0;  // StartClient counts up, which ends the earlier loop

        public static bool ClientConnectionStatus()
        {
            return client != null;
        }

        /// <summary>
        /// Drops any connection and, when networking is on, connects in the background, again
        /// every 3 s while the server is away.
        /// </summary>
        public static void StartClient(Form f)
        {
            int thisRun = ++run;
            client?.Close();
            client = null;
            if (NetworkLogging.TCPNetworkLogging)
            {
                new Thread(() => ClientLoop(f, thisRun)) { IsBackground = true }.Start();
            }
        }

        private static void ClientLoop(Form f, int thisRun)
        {
            while (thisRun == run)
            {
                TcpClient c = new TcpClient();
                try
                {
                    c.Connect(NetworkLogging.ServerHost, NetworkLogging.ServerPort);
                    client = c;
                    StreamReader r = new StreamReader(c.GetStream());
                    string line;
                    while ((line = r.ReadLine()) != null)
                    {
                        VariablesQSORecord q = VariablesQSORecord.FromLogLine(line);
                        f.BeginInvoke((MethodInvoker)delegate { ((Form1)f).ContactFromServer(q); });
                    }
                }
                catch { }
                if (client == c)
                {
                    client = null;
                }
                c.Close();
                Thread.Sleep(3000);
            }
        }

        /// <summary>
        /// Sends a contact logged here to the log server, which echoes it to every client.
        /// </summary>
        public static void SendContact(VariablesQSORecord q)
        {
            byte[] b = Encoding.UTF8.GetBytes(q.ToLogLine() + "\n");
            try
            {
                client.GetStream().Write(b, 0, b.Length);
            }
            catch { }
        }
    }
}
