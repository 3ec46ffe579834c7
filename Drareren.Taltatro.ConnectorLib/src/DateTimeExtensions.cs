/*
 * Converts a DateTime to whole seconds since the Unix epoch.
 */
using System;

namespace Drareren.Taltatro.ConnectorLib
{
    public static class DateTimeExtensions
    {
        static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Seconds since 1970-01-01 UTC.
        /// </summary>
        public static long DateTimeToUnix(this DateTime value)
        {
            // ToUniversalTime treats Unspecified values as local time, and the cast truncates, so
            // 1.9 s gives 1.
            return (long)(value.ToUniversalTime() - UnixEpoch).TotalSeconds;
        }
    }
}
