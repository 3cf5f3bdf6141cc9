/*
 * Builds the list of installed programs from registry Uninstall subkeys. It reads the machine hive
 * and every user hive under HKEY_USERS, each in both the 64-bit and 32-bit views. GetDetails turns
 * each subkey's values into an InstalledProgramDetail and drops hidden system components, entries
 * that name a parent key, and entries without a display name. A missing or malformed install date
 * falls back to the subkey's last write time, and the four result sets are then deduplicated and
 * sorted.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Microsoft.Win32;
using TorvaTra.RALTALIX.RegistryAccess;

namespace TorvaTra.RALTALIX.SystemInfo
{
    [Obfuscation(ApplyToMembers = false)]
    // ReSharper disable once InconsistentNaming
    public static class InstalledPrograms
    {
        /// <summary>
        /// The list is rebuilt from the registry on every read and is not cached. An entry found in
        /// both views or in several hives collapses to one item through
        /// InstalledProgramDetailComparer.
        /// </summary>
        public static List<InstalledProgramDetail> Details
        {
            get
            {
                List<InstalledProgramDetail> retVal = new List<InstalledProgramDetail>();
                retVal.AddRange(GetDetails(RegistryHive.LocalMachine, RegistryView.Registry64));
                retVal.AddRange(GetDetails(RegistryHive.LocalMachine, RegistryView.Registry32));
                retVal.AddRange(GetDetailsFromUsers(RegistryView.Registry64));
                retVal.AddRange(GetDetailsFromUsers(RegistryView.Registry32));
                retVal = retVal.Distinct(new InstalledProgramDetailComparer()).ToList();

                // InstallDate is a string, so the descending order is textual; for yyyyMMdd values
                // this matches date order, and null dates sort last.
                return retVal.OrderBy(o => o.DisplayName).ThenByDescending(o => o.InstallDate).ToList();
            }
        }

        private static List<InstalledProgramDetail> GetDetails(RegistryHive hKey, RegistryView view)
        {
            var subKeys = RegInstalledProgram.GetSubKeysFromUninstall(hKey, view);
            return GetDetails(hKey, view, subKeys);
        }

        private static List<InstalledProgramDetail> GetDetailsFromUsers(RegistryView view)
        {
            List<InstalledProgramDetail> retList = new List<InstalledProgramDetail>();

            var hKey = RegistryHive.Users;
            // Each subkey name of HKEY_USERS is treated as a user hive and searched for its own
            // Uninstall entries.
            var sids = RegCommon.GetSubKeyNameList(hKey, view).ToList();
            foreach (var sid in sids)
            {
                var subKeys = RegInstalledProgram.GetSubKeysFromUserUninstall(hKey, view, sid);
                retList.AddRange(GetDetails(hKey, view, subKeys));
            }
            return retList;
        }

        private static List<InstalledProgramDetail> GetDetails(RegistryHive hKey, RegistryView view, List<string> keys)
        {
            List<InstalledProgramDetail> retList = new List<InstalledProgramDetail>();
            foreach (var key in keys)
            {
                var dic = RegCommon.GetRegistryKeyValues(hKey, view, key);
                if (dic == null || dic.Count == 0) { continue; }
                InstalledProgramDetail detail = new InstalledProgramDetail(dic);
                if (!string.IsNullOrEmpty(detail.SystemComponent) && detail.SystemComponent == "1")
                {
                    continue;
                }
                // Entries with ParentKeyName are left out here;
                // UpdatePrograms.GetDetailsFromProductReg accepts exactly those entries instead.
                if (!string.IsNullOrEmpty(detail.ParentKeyName) || string.IsNullOrEmpty(detail.DisplayName))
                {
                    continue;
                }
                DateTime dt;
                // Only an exact eight-digit yyyyMMdd value is kept. An empty value, or one in
                // another layout such as with separators, is replaced by the key's last write
                // time, which can itself be null.
                if (string.IsNullOrEmpty(detail.InstallDate) || !DateTime.TryParseExact(detail.InstallDate, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
                {
                    detail.InstallDate = GetLastWriteTime(hKey, view, key);
                }
                retList.Add(detail);
            }
            return retList;
        }

        private static string GetLastWriteTime(RegistryHive hKey, RegistryView view, string subKey)
        {
            DateTime? writeTime = RegCommon.GetLastWriteTime(hKey, view, subKey);
            if (!writeTime.HasValue) { return null; }
            return writeTime.Value.ToString("yyyyMMdd");
        }
    }
}
