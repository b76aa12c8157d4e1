using System;

namespace Utils
{
    public static class DataTimeExtensions
    {
        public static string ToUTCString(this DateTime dt)
        {
            // Keeps local time with its offset, for example "2024-01-02 03:04:05 GMT+01:00"; a UTC
            // time is shown as local time first, as the offset is always the local one.
            return (dt.Kind == DateTimeKind.Utc ? dt.ToLocalTime() : dt).ToString("yyyy-MM-dd HH:mm:ss \"GMT\"zzz");
        }
        public static string ToXMLString(this DateTime dt)
        {
            // ISO 8601 style with a quoted literal T and the local offset.
            return (dt.Kind == DateTimeKind.Utc ? dt.ToLocalTime() : dt).ToString("yyyy-MM-dd\"T\"HH:mm:sszzz");
        }
    }
}
