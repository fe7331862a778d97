namespace ZalleDor
{
    using System.Net.NetworkInformation;
    using System.Resources;
    using System.Windows.Forms;

    public static class LoTWUsers
    {
        /// <summary>
        /// Always answers false, so no callsign is ever treated as an online-logbook user.
        /// </summary>
        public static bool CheckIfInList(string call)
        {
            return false;
        }
    } // end of class LoTWUsers
} // end of namespace
