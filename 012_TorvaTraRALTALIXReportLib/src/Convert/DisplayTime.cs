namespace TorvaTra.RALTALIXReportLib.Convert
{
    using System;
    using System.Globalization;
    using System.Management;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Class DisplayTime
    /// </summary>
    public static class DisplayTime
    {
        /// <summary>
        /// The DMTF time interval infinity
        /// </summary>
        public const string DmtfTimeIntervalInfinity = "99999999235959.000000:000";

        /// <summary>
        /// Time Interval Format 日付時刻埋め込み変数
        /// </summary>
        public const string TimeIntervalFormat = "{0}.{1}:{2}:{3}.{4}";

        /// <summary>
        /// DM TFs to display interval with unlimited string.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns>System.String.</returns>
        public static string ToDisplayIntervalWithUnlimitedString(string source)
        {
            return ToDisplayIntervalFromDmtfTimeInterval(source, Properties.Resources.DisplayInterval_Unlimited);
        }

        /// <summary>
        /// DM TFs to display interval with indefinite period.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns>System.String.</returns>
        public static string ToDisplayIntervalWithIndefinitePeriod(string source)
        {
            return ToDisplayIntervalFromDmtfTimeInterval(source, Properties.Resources.DisplayInterval_IndefinitePeriod);
        }

        /// <summary>
        /// DM TFs to display interval from DMTF time interval.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns>System.String.</returns>
        public static string ToDisplayIntervalFromDmtfTimeInterval(string source)
        {
            return ToDisplayIntervalFromDmtfTimeInterval(source, null);
        }

        /// <summary>
        /// DM TFs to display interval from DMTF time interval.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="unlimited">The unlimited.</param>
        /// <returns>System.String.</returns>
        public static string ToDisplayIntervalFromDmtfTimeInterval(string source, string unlimited)
        {
            if (string.IsNullOrEmpty(source))
            {
                return source;
            }

            // The infinity marker is only replaced when the caller supplies a label; otherwise it
            // goes through the normal conversion.
            if (!string.IsNullOrEmpty(unlimited) && string.Compare(source, DmtfTimeIntervalInfinity, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return unlimited;
            }

            try
            {
                // The "c" format yields [d.]hh:mm:ss[.fffffff]; e.g. 00000001020304.000000:000
                // becomes 1.02:03:04.
                return ManagementDateTimeConverter.ToTimeSpan(source).ToString("c", CultureInfo.CurrentCulture);
            }
            catch
            {
                // do nothing
            }

            return ToDisplayInterval(source);
        }

        /// <summary>
        /// 表示に適した時間形式に変換する。
        /// </summary>
        /// <param name="source">変換する値</param>
        /// <returns>時間形式</returns>
        public static string ToDisplayInterval(string source)
        {
            if (string.IsNullOrEmpty(source))
            {
                return source;
            }

            // The pattern needs 8 day digits, 6 time digits, 6 microsecond digits and the ":000"
            // suffix; other text is returned as is.
            Match m = DmtfTimeIntervalRegex.Match(source);
            if (!m.Success)
            {
                return source;
            }

            string day = m.Groups[1].Value;
            string hour = m.Groups[2].Value;
            string minute = m.Groups[3].Value;
            string sec = m.Groups[4].Value;
            string usec = m.Groups[5].Value;

            string result = hour + ":" + minute + ":" + sec;

            // Leading zeros are removed so a zero day count leaves no prefix; e.g.
            // 00000000010203.000000:000 gives 01:02:03.
            day = day.TrimStart('0');
            if (!string.IsNullOrEmpty(day))
            {
                result = day + "." + result;
            }

            // Microseconds are appended only when nonzero, as a six-digit fraction.
            if (string.Compare(usec, "000000", StringComparison.OrdinalIgnoreCase) != 0)
            {
                result = result + "." + usec;
            }

            return result;
        }

        #region private

        private static readonly Regex DmtfTimeIntervalRegex = new Regex("^(\\d{8})(\\d{2})(\\d{2})(\\d{2})\\.(\\d{6}):000");

        #endregion
    }
}
