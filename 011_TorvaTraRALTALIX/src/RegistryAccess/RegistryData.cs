using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace TorvaTra.RALTALIX.RegistryAccess
{
    /// <summary>
    /// Registry values as the registry returns them: strings, numbers, byte arrays, and
    /// multi-strings as string arrays.
    /// </summary>
    public static class RegistryData
    {
        /// <summary>
        /// Raw values of a key under HKEY_LOCAL_MACHINE; an absent key gives an empty dictionary.
        /// </summary>
        public static Dictionary<string, object> GetLocalMachineData(string subKey)
        {
            var result = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default))
            using (RegistryKey key = baseKey.OpenSubKey(subKey))
            {
                if (key == null) { return result; }
                foreach (string name in key.GetValueNames())
                {
                    result[name] = key.GetValue(name);
                }
            }
            return result;
        }
    }
}
