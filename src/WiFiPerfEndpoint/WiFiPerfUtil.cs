using System;
using System.Globalization;

namespace WiFiPerfEndpoint
{
    public static class WiFiPerfUtil
    {
        public static string getCurrentDateTime()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// Turns a byte count or a bits-per-second figure into millions with two decimals, e.g.
        /// "12500000" gives "12.50". A value that is not a number comes back as it was.
        /// </summary>
        public static string convertBpsToMbps(string value)
        {
            double number;
            if (!Double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                return value;
            }
            return (number / 1000000).ToString("0.00", CultureInfo.InvariantCulture);
        }
    }
}
