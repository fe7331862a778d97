namespace ZalleDor
{
    public static class NetworkLogging
    {
        public static bool TCPNetworkLogging = false;
    }

    public static class NBaC
    {
        public static bool ClientConnectionStatus()
        {
            return false;
        }
    }
}
