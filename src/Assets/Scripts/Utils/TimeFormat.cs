using System;

namespace Assets.Scripts.Utils
{
    public static class TimeFormat
    {
        /// <summary>
        /// A time left as hours:minutes:seconds; the hours are not wrapped at a day.
        /// </summary>
        public static string Format(int seconds)
        {
            var time = TimeSpan.FromSeconds(seconds);
            return string.Format("{0}:{1:00}:{2:00}", (int)time.TotalHours, time.Minutes, time.Seconds);
        }
    }
}
