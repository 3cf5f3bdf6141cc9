using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Text;
using Microsoft.Win32;

namespace TorvaTra.RALTALIX.Common
{
    #region "Native static method class"

    /// <summary>
    /// External library to message.
    /// </summary>
    public static class ExternalLibraryMsg
    {
        #region "New"

        /// <summary>
        /// Parse to external library message.
        /// </summary>
        /// <param name="line">External library message like '@path\to\filename(.dll),-resid'.</param>
        /// <returns>Extracted message.</returns>
        public static string ExtractMsgFromDLL(string line)
        {
            string value = null;

            // Matches '@file,-id'; for example "@lib.dll,-101" gives the file lib.dll and id 101.
            // Any other line (null too), or an empty lookup result, is returned unchanged.
            Match match = Regex.Match(line ?? string.Empty, @"^\@(.+),-(\d+)$");
            string fileName = null;
            if (match.Success)
            {
                if (match.Groups.Count > 2)
                {
                    fileName = match.Groups[1].Value;
                    int resId = int.Parse(match.Groups[2].Value);
                    value = ExtractMsgFromDLL(fileName, resId);
                }
            }

            if (string.IsNullOrEmpty(value))
            {
                return line;
            }

            return value;
        }

        /// <summary>
        /// Extracted message from External library.
        /// </summary>
        /// <param name="path">Path to library.</param>
        /// <param name="resId">Resource Id at the library.</param>
        /// <returns>Extracted message.</returns>
        public static string ExtractMsgFromDLL(string path, int resId)
        {
            // Environment variables in the path are expanded before loading.
            path = Environment.ExpandEnvironmentVariables(path);
            // 0x20 maps the file only as a resource image, so none of its code runs.
            IntPtr lib = NativeMethods.LoadLibraryEx(path, IntPtr.Zero, 0x20u); // LOAD_LIBRARY_AS_IMAGE_RESOURCE
            // A string longer than the 2048-character buffer is cut to fit.
            StringBuilder sb = new StringBuilder(2048);
            string value = null;
            try
            {
                int len = NativeMethods.LoadString(lib, resId, sb, sb.Capacity);
                if (len >= 0)
                {
                    value = sb.ToString();
                }
                return value;
            }
            finally
            {
                // The library is freed even when LoadString throws.
                NativeMethods.FreeLibrary(lib);
            }
        }
        #endregion
    }
    #endregion
}
