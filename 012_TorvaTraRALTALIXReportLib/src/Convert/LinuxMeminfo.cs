/*
 * Looks up one key in text made of "Name: value" lines and returns the value text; the key matches
 * ignoring case and surrounding spaces. A kB value of 1024 MB or more gets a GB figure with two
 * decimals appended. Null or empty text, or a missing key, gives null.
 */
using System;
using System.Text.RegularExpressions;

namespace TorvaTra.RALTALIXReportLib.Convert
{
    public static class LinuxMeminfo
    {
        /// <summary>
        /// meminfo の値を取得する
        /// </summary>
        /// <param name="text">ファイルの中身</param>
        /// <param name="name">キー</param>
        /// <returns>該当の値</returns>
        public static string GetValueOnMeminfo(string text, string name)
        {
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }

            var m = Regex.Match(text, @"(?:^|[\r\n]+) *" + Regex.Escape(name) + @" *: *(.+)(?:$|[\r\n]+)", RegexOptions.IgnoreCase);
            if (!m.Success)
            {
                return null;
            }

            // Trim removes a trailing carriage return, which the . in the pattern can capture.
            var valueText = m.Groups[1].Value.Trim();
            var integerMatch = Regex.Match(valueText, "(^[0-9]+)[ \t]*kB", RegexOptions.IgnoreCase);
            if (!integerMatch.Success)
            {
                return valueText;
            }

            var mb = double.Parse(integerMatch.Groups[1].Value) / 1024;
            if (mb < 1024)
            {
                return valueText;
            }
            // Example: "16318480 kB" is about 15936 MB, or 15.5625 GB. That rounds half away from
            // zero to 15.56 and is appended as "(15.56 GB)".
            var value = Math.Round(mb / 1024 * 100, MidpointRounding.AwayFromZero) / 100;
            return $"{valueText} ({value.ToString("#.00")} GB)";
        }
    }
}
