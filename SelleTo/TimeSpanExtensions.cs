using System;

namespace SelleTo
{
    public static class TimeSpanExtensions
    {
        /// <summary>
        /// The time rounded to the nearest multiple of Minutes: with 15, 14:07 gives 14:00 and
        /// 14:53 gives 15:00.
        /// </summary>
        public static TimeSpan RoundToNearestMinutes(this TimeSpan value, int Minutes)
        {
            return TimeSpan.FromMinutes(Math.Round(value.TotalMinutes / Minutes) * Minutes);
        }
    }
}
