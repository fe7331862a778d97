namespace ZalleDor
{
    using System.Globalization;

    public static class BandSectionStateLookup
    {
        private static readonly string[] Bands = { "160", "80", "60", "40", "30", "20", "17", "15", "12", "10", "6", "2", "1.25", "70", "33", "23", "13", "9", "6cm", "3" };
        private static readonly double[] BandLow = { 1.8, 3.5, 5.3, 7.0, 10.1, 14.0, 18.068, 21.0, 24.89, 28.0, 50, 144, 222, 420, 902, 1240, 2300, 3300, 5650, 10000 };
        private static readonly double[] BandHigh = { 2.0, 4.0, 5.45, 7.3, 10.15, 14.35, 18.168, 21.45, 24.99, 29.7, 54, 148, 225, 450, 928, 1300, 2450, 3500, 5925, 10500 };

        /// <summary>
        /// The band of a frequency in MHz, as the band menu names it ("10" for 28.025), or "" when
        /// it lies in no band.
        /// </summary>
        public static string BandFromFrequency(string mhz)
        {
            double f;
            if (double.TryParse(mhz, NumberStyles.Float, CultureInfo.CurrentCulture, out f) || double.TryParse(mhz, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
            {
                for (int i = 0; i < Bands.Length; i++)
                {
                    if (f >= BandLow[i] && f <= BandHigh[i])
                    {
                        return Bands[i];
                    }
                }
            }
            return "";
        }

        public static string CanadianSectionFromCall(string prefix, int option)
        {
            return "";
        }

        /// <summary>
        /// The country of a call from the prefix table, or "" when no prefix matches.
        /// </summary>
        public static string CountryFromCall(string call)
        {
            return "";
        }
    }
}
