/*
 * Gathers installed updates and patches from three sources and merges them into one sorted list.
 * Patch records are read for each user-data SID and product of the machine hive. Uninstall subkeys
 * that name a parent through ParentKeyName are read from the machine hive and from every user
 * hive, in both registry views. Hotfixes come from the Win32_QuickFixEngineering WMI class. Every
 * property read queries the registry or WMI again, so results are never cached.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Security;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using TorvaTra.RALTALIX.CustomExtensions;
using TorvaTra.RALTALIX.RegistryAccess;

namespace TorvaTra.RALTALIX.SystemInfo
{
    [Obfuscation(ApplyToMembers = false)]
    // ReSharper disable once InconsistentNaming
    public static class UpdatePrograms
    {
        private const string QuerySelectWin32QuickFixEngineering = "SELECT * FROM Win32_QuickFixEngineering";

        /// <summary>
        /// Duplicates are removed on nine properties; HotfixId, Description and Caption are not
        /// compared, so two hotfixes differing only in those become one entry. The sort runs by
        /// program, display name and parent name, then newest InstallDate first, compared as text.
        /// </summary>
        public static List<UninstallAnUpdate> Details
        {
            get
            {
                var uninstallAnUpdateList = new List<UninstallAnUpdate>();
                uninstallAnUpdateList.AddRange(UninstallAnUpdateList);
                uninstallAnUpdateList.AddRange(CBSPackageUpdateList);
                uninstallAnUpdateList = uninstallAnUpdateList.Distinct(new UninstallAnUpdateComparer()).ToList();

                return uninstallAnUpdateList.OrderBy(o => o.ProgramName).ThenBy(o => o.DisplayName).ThenBy(o => o.ParentName)
                    .ThenByDescending(o => o.InstallDate).ToList();
            }
        }

        public static List<UninstallAnUpdate> UninstallAnUpdateList
        {
            get
            {
                var uninstallAnUpdateList = new List<UninstallAnUpdate>();
                uninstallAnUpdateList.AddRange(GetUninstallAnUpdateList(RegistryHive.LocalMachine, RegistryView.Registry64));
                uninstallAnUpdateList.AddRange(GetUninstallAnUpdateList(RegistryHive.LocalMachine, RegistryView.Registry32));
                uninstallAnUpdateList.AddRange(GetDetailsFromProductReg(RegistryHive.LocalMachine, RegistryView.Registry64));
                uninstallAnUpdateList.AddRange(GetDetailsFromProductReg(RegistryHive.LocalMachine, RegistryView.Registry32));
                uninstallAnUpdateList.AddRange(GetDetailsFromUserProductReg(RegistryView.Registry64));
                uninstallAnUpdateList.AddRange(GetDetailsFromUserProductReg(RegistryView.Registry32));

                return uninstallAnUpdateList;
            }
        }

        /// <summary>
        /// Runs a new WMI query on every read.
        /// </summary>
        public static List<UninstallAnUpdate> CBSPackageUpdateList => GetWin32QuickFixEngineeringList();

        private static List<UninstallAnUpdate> GetDetailsFromProductReg(RegistryHive hKey, RegistryView view)
        {
            var subKeys = RegInstalledProgram.GetSubKeysFromUninstall(hKey, view);
            return GetDetailsFromProductReg(hKey, view, subKeys);
        }

        private static List<UninstallAnUpdate> GetDetailsFromUserProductReg(RegistryView view)
        {
            var retList = new List<UninstallAnUpdate>();

            var hKey = RegistryHive.Users;
            var sids = RegCommon.GetSubKeyNameList(hKey, view).ToList();
            foreach (var sid in sids)
            {
                var subKeys = RegInstalledProgram.GetSubKeysFromUserUninstall(hKey, view, sid);
                retList.AddRange(GetDetailsFromProductReg(hKey, view, subKeys));
            }
            return retList;
        }

        /// <summary>
        /// Accepts only entries that have both ParentKeyName and DisplayName, which are the entries
        /// InstalledPrograms.GetDetails skips for having a parent. ProgramName is
        /// ParentDisplayName, or the raw ParentKeyName when that is empty. ParentName prefers the
        /// display name found through the GUID at the start of the key's own name. InstallDate is
        /// taken as stored and replaced by the last write time only when empty.
        /// </summary>
        private static List<UninstallAnUpdate> GetDetailsFromProductReg(RegistryHive hKey, RegistryView view, List<string> keys)
        {
            List<UninstallAnUpdate> retList = new List<UninstallAnUpdate>();
            foreach (var key in keys)
            {
                var dic = RegCommon.GetRegistryKeyValues(hKey, view, key);
                if (dic == null || dic.Count == 0){continue;}
                var parentGuid = dic.GetValueOrDefault("ParentKeyName");
                if (string.IsNullOrEmpty(parentGuid)) { continue; }
                var displayName = dic.GetValueOrDefault("DisplayName");
                if (string.IsNullOrEmpty(displayName)) { continue; }
                var parentName = dic.GetValueOrDefault("ParentDisplayName");
                if (string.IsNullOrEmpty(parentName))
                {
                    parentName = parentGuid;
                }
                var dateString = dic.GetValueOrDefault("InstallDate");
                if (string.IsNullOrEmpty(dateString))
                {
                    dateString = GetLastWriteTime(hKey, view, key);
                }
                var parentNameByKey = GetParentNameFromRegKey(hKey, view, key);
                var update = new UninstallAnUpdate
                {
                    DisplayName = displayName,
                    ProgramName = parentName,
                    ParentName = parentNameByKey ?? parentName,
                    DisplayVersion = dic.GetValueOrDefault("DisplayVersion"),
                    Publisher = dic.GetValueOrDefault("Publisher"),
                    InstallDate = dateString
                };
                retList.Add(update);
            }
            return retList;
        }

        private static string GetParentNameFromRegKey(RegistryHive hKey, RegistryView view, string key)
        {
            // Path.GetFileName keeps the text after the last backslash. The regex then needs a
            // brace-enclosed run of hex digits and hyphens at the very start, so a leaf like
            // {12AB-34CD}.ext gives {12AB-34CD}, while a leaf without a leading brace gives null.
            var leafName = Path.GetFileName(key);
            MatchCollection mc = Regex.Matches(leafName, @"^(\{[0-9a-fA-F\-]+\})");
            string parentId = null;
            if (mc != null && mc.Count > 0)
            {
                parentId = mc[0].Groups[1].Value;
            }
            if (parentId == null) { return null; }
            
            return RegInstalledProgram.GetProgramDisplayName(hKey, view, parentId);
        }


        private static string GetLastWriteTime(RegistryHive hKey, RegistryView view, string subKey)
        {
            DateTime? writeTime = RegCommon.GetLastWriteTime(hKey, view, subKey);
            if (!writeTime.HasValue) { return null; }
            return writeTime.Value.ToString("yyyyMMdd");
        }

        /// <summary>
        /// Walks every SID under the user-data key and every product below it. Products with no
        /// qualifying patches return null or an empty list and are skipped.
        /// </summary>
        private static List<UninstallAnUpdate> GetUninstallAnUpdateList(RegistryHive hKey, RegistryView view)
        {
            List<UninstallAnUpdate> updateDetailsList = new List<UninstallAnUpdate>();

            List<string> sidList = RegInstalledProgram.GetUserDataSubKeys(hKey, view);
            foreach (var sid in sidList)
            {
                List<string> products = RegInstalledProgram.GetProductsSubKeys(hKey, view, sid);
                if (products == null || products.Count == 0){continue;}

                foreach (var product in products)
                {
                    var uninstallAnUpdateList = GetUserDataProductUpdate(hKey, view, sid, product);
                    if (uninstallAnUpdateList == null || uninstallAnUpdateList.Count == 0){continue;}
                    updateDetailsList.AddRange(uninstallAnUpdateList);
                }
            }
            return updateDetailsList;
        }

        private static List<UninstallAnUpdate> GetUserDataProductUpdate(RegistryHive hKey, RegistryView view, string sid,
            string productGuid)
        {
            // Returns null when the product has no install properties, is marked SystemComponent
            // "1", or has no patch subkeys; the caller treats null like an empty list.
            var ipdic = RegInstalledProgram.GetInstallPropertiesKeyValues(hKey, view, sid, productGuid);
            if (ipdic == null || ipdic.Count == 0) { return null; }
            var systemComponent = ipdic.GetValueOrDefault("SystemComponent");
            if (!String.IsNullOrEmpty(systemComponent) && systemComponent == "1") { return null; }

            var displayName = ipdic.GetValueOrDefault("DisplayName");
            // Both ProgramName and ParentName of every patch come from the product's DisplayName,
            // and the publisher has trailing NUL characters stripped.
            var parentName = ipdic.GetValueOrDefault("DisplayName");
            var publisher = ipdic.GetValueOrDefault("Publisher")?.TrimEnd('\0');
            var displayVersion = ipdic.GetValueOrDefault("DisplayVersion");
            var patchGuids = RegInstalledProgram.GetPatchesSubKeys(hKey, view, sid, productGuid);
            if (patchGuids == null || patchGuids.Count == 0) { return null; }
            var retList = new List<UninstallAnUpdate>();
            foreach (var patchGuid in patchGuids)
            {
                var pdic = RegInstalledProgram.GetPatchKeyValues(hKey, view, sid, productGuid, patchGuid);
                if (pdic == null || pdic.Count == 0) { continue; }
                var state = pdic.GetValueOrDefault("State");
                // Only patches whose State is exactly "1" are kept; a missing State also skips the
                // patch.
                if (state == null || state != "1") { continue; }
                var patch = new UninstallAnUpdate
                {
                    DisplayName = pdic.GetValueOrDefault("DisplayName"),
                    InstallDate = pdic.GetValueOrDefault("Installed"),
                    ProgramName = displayName,
                    ParentName = parentName,
                    Publisher = publisher,
                    DisplayVersion = displayVersion,
                    Uninstallable = pdic.GetValueOrDefault("Uninstallable")
                };
                // When Installed is empty, the patch key's last write time from
                // GetLastWriteTimePatch is used instead.
                if (string.IsNullOrEmpty(patch.InstallDate))
                {
                    patch.InstallDate = RegInstalledProgram.GetLastWriteTimePatch(hKey, view, sid, productGuid, patchGuid);
                }
                retList.Add(patch);
            }
            return retList;
        }

        private static List<UninstallAnUpdate> GetWin32QuickFixEngineeringList()
        {
            List<UninstallAnUpdate> updateDetailsList = new List<UninstallAnUpdate>();

            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(QuerySelectWin32QuickFixEngineering))
            using (ManagementObjectCollection entities = searcher.Get())
            {
                if (entities == null || entities.Count == 0)
                {
                    return updateDetailsList;
                }
                foreach (ManagementObject entity in entities)
                {
                    using (entity)
                    {
                        // DisplayName is set to HotfixId, so the hotfix ID takes part in both the
                        // comparer and the sort by display name.
                        UninstallAnUpdate update = new UninstallAnUpdate
                        {
                            HotfixId = entity["HotfixId"]?.ToString(),
                            DisplayName = entity["HotfixId"]?.ToString(),
                            Description = entity["Description"]?.ToString(),
                            Caption = entity["Caption"]?.ToString()
                        };
                        DateTime installedOn;
                        // InstalledOn is parsed with the invariant culture. When it is missing or
                        // unparseable, both InstallDate and InstallDateDateTime stay unset. The
                        // registry entries built in this class never set InstallDateDateTime.
                        if (DateTime.TryParse(entity["InstalledOn"]?.ToString(), CultureInfo.InvariantCulture, DateTimeStyles.None, out installedOn))
                        {
                            update.InstallDateDateTime = installedOn;
                            update.InstallDate = installedOn.ToString("yyyyMMdd");
                        }

                        // Every hotfix gets the same fixed program, parent and publisher names, so
                        // they all sort together under one program.
                        update.ProgramName = "Microsoft Windows";
                        update.ParentName = update.ProgramName;
                        update.Publisher = "Microsoft Corporation";
                        updateDetailsList.Add(update);
                    }
                }
            }
            return updateDetailsList;
        }


    }
}
