namespace TorvaTra.RALTALIXReportLib.Convert
{
    using System;
    using System.Globalization;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Class DisplayInterval
    /// </summary>
    public static class DisplayInterval
    {
        /// <summary>
        /// Converts the specified source.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns>System.String.</returns>
        public static string Convert(string source)
        {
            return Convert(source, IntervalType.None);
        }

        /// <summary>
        /// Converts the days.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns>System.String.</returns>
        public static string ConvertDays(string source)
        {
            return Convert(source, IntervalType.Days);
        }

        /// <summary>
        /// Converts the days without unit.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns>System.String.</returns>
        public static string ConvertDaysWithoutUnit(string source)
        {
            return Convert(source, IntervalType.DaysWithoutUnit);
        }

        /// <summary>
        /// Converts the hours.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns>System.String.</returns>
        public static string ConvertHours(string source)
        {
            return Convert(source, IntervalType.Hours);
        }

        /// <summary>
        /// Converts the hours without unit.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns>System.String.</returns>
        public static string ConvertHoursWithoutUnit(string source)
        {
            return Convert(source, IntervalType.HoursWithoutUnit);
        }

        /// <summary>
        /// Converts the minutes.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns>System.String.</returns>
        public static string ConvertMinutes(string source)
        {
            return Convert(source, IntervalType.Minutes);
        }

        /// <summary>
        /// Converts the minutes without unit.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns>System.String.</returns>
        public static string ConvertMinutesWithoutUnit(string source)
        {
            return Convert(source, IntervalType.MinutesWithoutUnit);
        }

        /// <summary>
        /// Converts the seconds.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns>System.String.</returns>
        public static string ConvertSeconds(string source)
        {
            return Convert(source, IntervalType.Seconds);
        }

        /// <summary>
        /// Converts the seconds without unit.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns>System.String.</returns>
        public static string ConvertSecondsWithoutUnit(string source)
        {
            return Convert(source, IntervalType.SecondsWithoutUnit);
        }

        /// <summary>
        /// Converts the specified source.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="type">The type.</param>
        /// <returns>System.String.</returns>
        public static string Convert(string source, IntervalType type)
        {
            // Null and empty pass through; any text not in [d.]h:m:s form is also returned
            // unchanged below.
            if (string.IsNullOrEmpty(source))
            {
                return source;
            }

            string day = null;
            // The day part is optional; without a "d." prefix the day count stays zero.
            Match m = DayRegex.Match(source);
            if (m.Success)
            {
                day = m.Groups[1].Value;
            }

            string hour = null;
            string minute = null;
            string sec = null;
            m = TimeRegex.Match(source);
            // Both the time and any day prefix must fill the whole string, so "1.02:03:04"
            // converts but "02:03:04.5" does not.
            if (!m.Success || m.Groups.Count < 4)
            {
                return source;
            }

            hour = m.Groups[1].Value;
            minute = m.Groups[2].Value;
            sec = m.Groups[3].Value;

            // The numbers come from \d runs, so int.Parse cannot fail on format, though a very
            // long day run can overflow int.
            return new TimeSpan(
                    string.IsNullOrEmpty(day) ? 0 : int.Parse(day, CultureInfo.CurrentCulture),
                    int.Parse(hour, CultureInfo.CurrentCulture),
                    int.Parse(minute, CultureInfo.CurrentCulture),
                    int.Parse(sec, CultureInfo.CurrentCulture)).ToJPString(type);
        }

        /// <summary>
        /// Toes the jp string.
        /// </summary>
        /// <param name="timeSpan">The time span.</param>
        /// <param name="type">The type.</param>
        /// <returns>System.String.</returns>
        public static string ToJPString(this TimeSpan timeSpan, IntervalType type)
        {
            IntervalType effectiveType = type;

            string result = null;

            // None lets the span pick its own unit, the largest one that divides it evenly.
            if (effectiveType == IntervalType.None)
            {
                effectiveType = OptimizeIntervalType(timeSpan);
            }

            switch (effectiveType)
            {
                case IntervalType.Days:
                    // Totals are doubles, so a span not a whole number of days prints a fraction,
                    // e.g. 36 hours as 1.5 日間.
                    result = string.Format("{0} 日間", timeSpan.TotalDays);
                    break;
                case IntervalType.DaysWithoutUnit:
                    result = string.Format("{0}", timeSpan.TotalDays);
                    break;
                case IntervalType.Hours:
                    result = string.Format("{0} 時間", timeSpan.TotalHours);
                    break;
                case IntervalType.HoursWithoutUnit:
                    result = string.Format("{0}", timeSpan.TotalHours);
                    break;
                case IntervalType.Minutes:
                    result = string.Format("{0} 分間", timeSpan.TotalMinutes);
                    break;
                case IntervalType.MinutesWithoutUnit:
                    result = string.Format("{0}", timeSpan.TotalMinutes);
                    break;
                case IntervalType.Seconds:
                    result = string.Format("{0} 秒間", timeSpan.TotalSeconds);
                    break;
                // SecondsWithoutUnit and any unlisted value fall here and print the bare total
                // seconds.
                default:
                    result = string.Format("{0}", timeSpan.TotalSeconds);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Interval の単位タイプ (秒 分 時間 日間)
        /// </summary>
        public enum IntervalType
        {
            /// <summary>
            /// The none
            /// </summary>
            None,

            /// <summary>
            /// The days
            /// </summary>
            Days,

            /// <summary>
            /// The days without unit
            /// </summary>
            DaysWithoutUnit,

            /// <summary>
            /// The hours
            /// </summary>
            Hours,

            /// <summary>
            /// The hours without unit
            /// </summary>
            HoursWithoutUnit,

            /// <summary>
            /// The minutes
            /// </summary>
            Minutes,

            /// <summary>
            /// The minutes without unit
            /// </summary>
            MinutesWithoutUnit,

            /// <summary>
            /// The seconds
            /// </summary>
            Seconds,

            /// <summary>
            /// The seconds without unit
            /// </summary>
            SecondsWithoutUnit,
        }

        #region private

        private static readonly Regex DayRegex = new Regex(@"^(\d+)\.", RegexOptions.IgnoreCase);

        /// <summary>
        /// The atomic group consumes the optional "d." prefix without backtracking, so the three
        /// captures always hold hours, minutes and seconds.
        /// </summary>
        private static readonly Regex TimeRegex = new Regex(@"(?>^(?:\d+\.){0,1})(\d{1,2}):(\d{1,2}):(\d{1,2})$", RegexOptions.IgnoreCase);

        private static IntervalType OptimizeIntervalType(TimeSpan timeSpan)
        {
            double s = timeSpan.TotalSeconds;

            // Anything under a minute, including zero, is shown in seconds.
            if (60 > s)
            {
                return IntervalType.Seconds;
            }

            // A remainder drops to the smaller unit; e.g. 90 s stays as 90 秒間, while 120 s becomes
            // 2 分間.
            if (s % 60 != 0)
            {
                return IntervalType.Seconds;
            }
            else
            {
                double timeVal = s / 60f;
                if (60 > timeVal)
                {
                    return IntervalType.Minutes;
                }

                if (timeVal % 60 != 0)
                {
                    return IntervalType.Minutes;
                }

                // Example: 7200 s gives 120 minutes, then 2, which is under 24, so 2 時間; 172800 s
                // reaches 2 日間.
                timeVal /= 60f;
                if (24 > timeVal)
                {
                    return IntervalType.Hours;
                }

                if (timeVal % 24 != 0)
                {
                    return IntervalType.Hours;
                }

                return IntervalType.Days;
            }
        }

        #endregion
    }
}
