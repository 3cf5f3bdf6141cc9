using System;
using System.Collections.Generic;
using System.IO;
using TorvaTra.RALTALIX.Properties;
using TorvaTra.RALTALIX.Util;

namespace TorvaTra.RALTALIX.System32
{
    /// <summary>
    /// Exports the security settings with secedit.exe into a temporary INF and keeps one of its
    /// sections as key-value pairs.
    /// </summary>
    public class SecEdit
    {
        /// <summary>
        /// Only the executable name is given, so the program is found through the search path.
        /// </summary>
        private const string SecEditPath = @"secedit.exe";

        /// <summary>
        /// Areas and INF path are filled in through string.Format.
        /// </summary>
        private const string ExportParameter = "/export /areas {0} /cfg \"{1}\"";

        /// <summary>
        /// Added when the merged (local and domain) policy is asked for.
        /// </summary>
        private const string MergedPolicyParameter = " /mergedpolicy";

        private readonly string _areas;
        private readonly string _section;
        private readonly bool _merged;
        private readonly int _timeout;

        /// <summary>
        /// Keys and values of the section, keys compared without regard to case. Empty until Exec
        /// has run.
        /// </summary>
        public Dictionary<string, string> Data { get; private set; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <param name="areas">Security areas to export, e.g. SECURITYPOLICY.</param>
        /// <param name="section">INF section to keep, e.g. System Access.</param>
        /// <param name="merged">Export the merged policy.</param>
        /// <param name="timeout">Timeout in milliseconds; -1 waits without limit.</param>
        public SecEdit(string areas, string section, bool merged, int timeout)
        {
            _areas = areas;
            _section = section;
            _merged = merged;
            _timeout = timeout;
        }

        /// <summary>
        /// Runs the export and reads the section into Data. The temporary INF is removed afterwards.
        /// </summary>
        public void Exec()
        {
            var infPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".inf");
            try
            {
                var parameter = string.Format(ExportParameter, _areas, infPath) + (_merged ? MergedPolicyParameter : string.Empty);
                try
                {
                    ProcessUtil.Execute(SecEditPath, parameter, _timeout);
                }
                catch (TimeoutException ex)
                {
                    throw new TimeoutException(Resources.Msg_SecEdit_Timeout, ex);
                }

                Data = ReadSection(File.ReadAllLines(infPath), _section);
            }
            finally
            {
                if (File.Exists(infPath)) { File.Delete(infPath); }
            }
        }

        /// <summary>
        /// Reads the "key = value" lines between the [section] header and the next header.
        /// </summary>
        private static Dictionary<string, string> ReadSection(string[] lines, string section)
        {
            var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            var inSection = false;
            foreach (var rawLine in lines)
            {
                var line = rawLine.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                    continue;
                }

                var separator = line.IndexOf('=');
                if (!inSection || separator < 1)
                {
                    continue;
                }

                result[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim();
            }

            return result;
        }
    }
}
