namespace TorvaTra.RALTALIXReportLib.Convert
{
    using System;
    using System.Globalization;

    /// <summary>
    /// Class DisplayDateTime
    /// </summary>
    public static class DisplayDateTime
    {
        /// <summary>
        /// Converts the adjust to universal.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>System.String.</returns>
        public static string ConvertAdjustToUniversal(string value)
        {
            // With AdjustToUniversal, input carrying an offset is shifted to UTC before
            // formatting, which the caller labels as UTC.
            return Convert(value, DateTimeStyles.AdjustToUniversal);
        }

        /// <summary>
        /// Converts the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="styles">The styles.</param>
        /// <returns>System.String.</returns>
        public static string Convert(string value, DateTimeStyles styles)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            // Parsing uses the invariant culture so the input format does not depend on the
            // machine's locale; only the output uses the current culture.
            if (DateTime.TryParse(value, CultureInfo.InvariantCulture, styles, out DateTime d))
            {
                // Example: 2020-01-02T03:04:05 renders as 2020年1月2日 3:04:05, with no leading zeros
                // on month, day or hour.
                return d.ToString(DateTimeStringJpFormat, CultureInfo.CurrentCulture);
            }

            return value;
        }

        #region private

        private const string DateTimeStringJpFormat = "yyyy年M月d日 H:mm:ss";

        #endregion
    }
}
