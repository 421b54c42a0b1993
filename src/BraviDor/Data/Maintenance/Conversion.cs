using System;

namespace BraviDor.Data.Maintenance
{
    /// <summary>
    /// Time conversions for the dashboard.
    /// </summary>
    public static class Conversion
    {
        /// <summary>
        /// The local time of a UTC time given in ticks.
        /// </summary>
        public static DateTime UtcToLocalTime(long ticks)
        {
            return new DateTime(ticks, DateTimeKind.Utc).ToLocalTime();
        }
    }
}
