namespace TorvaTra.RALTALIXReportLib.Convert
{
    using System;
    using System.Globalization;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Class DisplayTree
    /// </summary>
    public static class DisplayTree
    {
        /// <summary>
        /// Checks the box tree format.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns>System.String.</returns>
        public static string CheckBoxTreeFormat(string data)
        {
            // Booleans are matched only in these three casings, so "tRue" is left unconverted.
            const string reg = @"^([0-9]+) (true|True|TRUE|false|False|FALSE) (.+)$";

            if (string.IsNullOrEmpty(data))
            {
                return data;
            }

            Match m = Regex.Match(data, reg);
            // Input that does not match the pattern is returned unchanged.
            if (m == null || !m.Success || m.Groups.Count < 4)
            {
                return data;
            }

            string number = m.Groups[1].Value;
            string enab = m.Groups[2].Value;
            string name = m.Groups[3].Value;

            // A long digit run can exceed int and make int.Parse throw.
            return CheckBoxTreeFormat(int.Parse(number, CultureInfo.CurrentCulture), bool.Parse(enab), name);
        }

        /// <summary>
        /// Checks the box tree format.
        /// </summary>
        /// <param name="depth">The depth.</param>
        /// <param name="enabled">if set to <c>true</c> [enabled].</param>
        /// <param name="name">The name.</param>
        /// <returns>System.String.</returns>
        public static string CheckBoxTreeFormat(int depth, bool enabled, string name)
        {
            // Indent is two spaces per level, capped at 200 once depth exceeds 100; a negative
            // depth makes the string constructor throw.
            int n = depth > 100 ? 200 : depth * 2;
            string blank = new string(' ', n);
            string chkBox = "□";
            if (enabled)
            {
                chkBox = "■";
            }

            return string.Format(CultureInfo.CurrentCulture, "{0}{1} {2}", blank, chkBox, name);
        }

        /// <summary>
        /// Plains the tree format.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns>System.String.</returns>
        public static string PlainTreeFormat(string data)
        {
            const string reg = @"^([0-9]+) (.+)$";

            if (string.IsNullOrEmpty(data))
            {
                return data;
            }

            Match m = Regex.Match(data, reg);
            if (m == null || !m.Success || m.Groups.Count < 3)
            {
                return data;
            }

            string number = m.Groups[1].Value;
            string name = m.Groups[2].Value;

            return PlainTreeFormat(int.Parse(number, CultureInfo.CurrentCulture), name);
        }

        /// <summary>
        /// Plains the tree format.
        /// </summary>
        /// <param name="depth">The depth.</param>
        /// <param name="name">The name.</param>
        /// <returns>System.String.</returns>
        public static string PlainTreeFormat(int depth, string name)
        {
            // Same two-spaces-per-level indent and 200-space cap as the check box form.
            int n = depth > 100 ? 200 : depth * 2;
            string blank = new string(' ', n);
            return string.Format(CultureInfo.CurrentCulture, "{0}{1}", blank, name);
        }
    }
}
