using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;

namespace TorvaTra.RALTALIX.RegistryAccess
{
    /// <summary>
    /// Common registry reads. Values come back as text: numbers in decimal (DWORD and QWORD
    /// unsigned), binary data as "XX-XX" hex pairs, multi-strings joined with ", ".
    /// </summary>
    public static class RegCommon
    {
        /// <summary>
        /// Values of a key under HKEY_LOCAL_MACHINE; an absent key gives an empty dictionary.
        /// </summary>
        public static Dictionary<string, string> GetHKLMKeyValue(string keyPath)
        {
            return GetRegistryKeyValues(RegistryHive.LocalMachine, RegistryView.Default, keyPath);
        }

        /// <summary>
        /// Names of the keys directly under the hive root, e.g. the user SIDs under HKEY_USERS.
        /// </summary>
        public static IEnumerable<string> GetSubKeyNameList(RegistryHive hive, RegistryView view)
        {
            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(hive, view))
            {
                return baseKey.GetSubKeyNames();
            }
        }

        /// <summary>
        /// Names of the keys directly under a key; an absent key gives an empty list.
        /// </summary>
        internal static List<string> GetSubKeyNames(RegistryHive hive, RegistryView view, string keyPath)
        {
            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(hive, view))
            using (RegistryKey key = baseKey.OpenSubKey(keyPath))
            {
                return key == null ? new List<string>() : key.GetSubKeyNames().ToList();
            }
        }

        /// <summary>
        /// Values of a key as text, keyed by value name without regard to case; an absent key
        /// gives an empty dictionary.
        /// </summary>
        public static Dictionary<string, string> GetRegistryKeyValues(RegistryHive hive, RegistryView view, string keyPath)
        {
            return ReadKeyValues(hive, view, keyPath) ?? new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// As GetRegistryKeyValues, but null when the key is absent.
        /// </summary>
        internal static Dictionary<string, string> ReadKeyValues(RegistryHive hive, RegistryView view, string keyPath)
        {
            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(hive, view))
            using (RegistryKey key = baseKey.OpenSubKey(keyPath))
            {
                if (key == null) { return null; }
                var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                foreach (string name in key.GetValueNames())
                {
                    result[name] = ToValueString(key.GetValue(name));
                }
                return result;
            }
        }

        /// <summary>
        /// Last write time of a key in local time, or null when the key is absent or the query
        /// fails.
        /// </summary>
        public static DateTime? GetLastWriteTime(RegistryHive hive, RegistryView view, string keyPath)
        {
            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(hive, view))
            using (RegistryKey key = baseKey.OpenSubKey(keyPath))
            {
                if (key == null) { return null; }
                int ret = RegQueryInfoKey(key.Handle, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero,
                    IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, out long fileTime);
                if (ret != 0) { return null; }
                return DateTime.FromFileTime(fileTime);
            }
        }

        /// <summary>
        /// Text form of a registry value as GetValue returns it.
        /// </summary>
        internal static string ToValueString(object value)
        {
            switch (value)
            {
                case null:
                    return null;
                case byte[] bytes:
                    return BitConverter.ToString(bytes);
                case string[] strings:
                    return string.Join(", ", strings);
                case int dword:
                    return unchecked((uint)dword).ToString();
                case long qword:
                    return unchecked((ulong)qword).ToString();
                default:
                    return value.ToString();
            }
        }

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int RegQueryInfoKey(SafeRegistryHandle hKey, IntPtr lpClass, IntPtr lpcchClass, IntPtr lpReserved,
            IntPtr lpcSubKeys, IntPtr lpcbMaxSubKeyLen, IntPtr lpcbMaxClassLen, IntPtr lpcValues, IntPtr lpcbMaxValueNameLen,
            IntPtr lpcbMaxValueLen, IntPtr lpcbSecurityDescriptor, out long lpftLastWriteTime);
    }
}
