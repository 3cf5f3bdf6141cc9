/*
 * Shared helpers for checking the OS version and administrator membership, and for formatting byte
 * counts into sized units. It also trims CR/LF and reads text from a file beside the assembly,
 * falling back to an embedded resource. The unit constants and the OS version are static and fixed
 * at type initialization.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Text;

#endregion

namespace TorvaTra.RALTALIX.Util
{
    public class CommonUtil : UtilBase
    {
        #region Constants

        /// <summary>
        /// Captured once when the type is initialized, and every OSVersionOver call compares
        /// against it.
        /// </summary>
        public static readonly Version MyVersion = Environment.OSVersion.Version;
        /// <summary>
        /// These powers of 1024 are decimal, so the divisions in ByteToFormatSize keep fractions
        /// instead of truncating.
        /// </summary>
        public static readonly decimal KiloByte = (decimal)Math.Pow(1024, 1);
        public static readonly decimal MegaByte = (decimal)Math.Pow(1024, 2);
        public static readonly decimal GigaByte = (decimal)Math.Pow(1024, 3);
        public static readonly decimal TeraByte = (decimal)Math.Pow(1024, 4);
        public static readonly decimal PetaByte = (decimal)Math.Pow(1024, 5);

        #endregion

        /// <summary>
        /// The test is "at least major.minor", not strictly above. On 10.0, (6,2) and (10,0) return
        /// true and (10,1) returns false.
        /// </summary>
        public static bool OSVersionOver(int major, int minor)
        {
            return MyVersion.Major > major || (MyVersion.Major == major && MyVersion.Minor >= minor);
        }

        /// <summary>
        /// Checks whether the current process token is in the built-in Administrators group. Under
        /// UAC, a non-elevated token of an administrator is filtered, so the check returns false.
        /// </summary>
        public static bool IsLocalAdmin()
        {
            SecurityIdentifier AdminSid =
                new SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null);
            WindowsPrincipal wp = new WindowsPrincipal(WindowsIdentity.GetCurrent());

            return wp != null && wp.IsInRole(AdminSid);
        }

        /// <summary>
        /// Null returns an empty string. Non-numeric or negative input makes Convert.ToUInt64
        /// throw. The branches pick the largest unit not above the value: 1023 gives "1,023B", 1536
        /// gives 1536/1024 = "1.5KB", and 1048576 gives "1MB". The format uses current-culture
        /// separators and at most two decimals.
        /// </summary>
        public static string ByteToFormatSize(object size)
        {
            string result = string.Empty;

            if (size == null)
            {
                return result;
            }

            ulong targetBytes = Convert.ToUInt64(size);

            if (targetBytes < KiloByte)
            {
                result = string.Format("{0:#,##0.##}B", targetBytes);
            }
            else if (targetBytes < MegaByte)
            {
                result = string.Format("{0:#,##0.##}KB", targetBytes / KiloByte);
            }
            else if (targetBytes < GigaByte)
            {
                result = string.Format("{0:#,##0.##}MB", targetBytes / MegaByte);
            }
            else if (targetBytes < TeraByte)
            {
                result = string.Format("{0:#,##0.##}GB", targetBytes / GigaByte);
            }
            else if (targetBytes < PetaByte)
            {
                result = string.Format("{0:#,##0.##}TB", targetBytes / TeraByte);
            }
            else
            {
                result = string.Format("{0:#,##0.##}PB", targetBytes / PetaByte);
            }

            return result;
        }

        /// <summary>
        /// Removes any run of CR and LF characters from both ends; line breaks inside the text
        /// stay.
        /// </summary>
        public static string TrimCRLF(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            return value.Trim('\r', '\n');
        }

        /// <summary>
        /// UTF-8 without a BOM is the fallback. StreamReader still switches encoding if the data
        /// starts with a byte order mark.
        /// </summary>
        public static string ReadTextFile(string path)
        {
            return ReadTextFile(path, new UTF8Encoding(false));
        }

        public static string ReadTextFile(string path, Encoding encoding)
        {
            string result = string.Empty;

            // An empty or null path yields an empty string without touching the disk.
            if (string.IsNullOrEmpty(path))
            {
                return result;
            }

            // A relative path is resolved against the assembly's folder, not the working
            // directory. An absolute path passes through Path.Combine unchanged.
            var dllPath = Directory.GetParent(Assembly.GetExecutingAssembly().Location).ToString();
            var targetPath = Path.Combine(dllPath, path);

            if (File.Exists(targetPath))
            {
                using (var sr = new StreamReader(targetPath, encoding))
                {
                    result = sr.ReadToEnd();
                }
            }
            else
            {
                // Fallback when no file exists: backslashes become dots and the result is prefixed
                // with the root namespace, then matched case-insensitively. For example,
                // "Data\Query.txt" looks for "TorvaTra.RALTALIX.Data.Query.txt". Forward slashes
                // are not converted. If nothing matches, the result stays empty.
                var assembly = Assembly.GetExecutingAssembly();
                List<string> listRes = new List<string>(assembly.GetManifestResourceNames());
                /* "\" change to "." */
                path = path.Replace(@"\", ".");
                var foundPath = listRes.FirstOrDefault(r =>
                    r.Equals($"{nameof(TorvaTra)}.{nameof(RALTALIX)}.{path}",
                        StringComparison.CurrentCultureIgnoreCase));

                if (!string.IsNullOrEmpty(foundPath))
                {
                    using (StreamReader sr = new StreamReader(assembly.GetManifestResourceStream(foundPath), encoding))
                    {
                        result = sr.ReadToEnd();
                    }
                }
            }

            return result;
        }
    }
}
