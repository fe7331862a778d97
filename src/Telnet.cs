namespace ZalleDor
{
    using System.Collections.Generic;

    public class Telnet
    {
        public enum TelnetDXSource
        {
            DXCluster
        }

        public void LoadSettings()
        {
        }

        public bool TelnetEnabled()
        {
            return false;
        }

        public int TelnetDXDataSource()
        {
            return (int)TelnetDXSource.DXCluster;
        }

        public bool TelnetKeepAliveEnabled()
        {
            return false;
        }

        public void IncrementKeepAliveCounter()
        {
        }

        public void ShowDXSpottingForm()
        {
        }

        public void OpenTelnet()
        {
        }

        public bool PlayNeededSpotAudio()
        {
            return false;
        }

        public bool PlayDXAudio()
        {
            return false;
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
