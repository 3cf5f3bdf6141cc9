using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

namespace TorvaTra.RALTALIX.RegistryAccess
{
    /// <summary>
    /// Registry reads for installed programs (the Uninstall keys) and for the Windows Installer
    /// patches recorded under Installer\UserData.
    /// </summary>
    public static class RegInstalledProgram
    {
        private const string PathUninstall = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
        private const string PathUserData = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Installer\UserData";

        /// <summary>
        /// Full paths of the keys under the machine Uninstall key, e.g.
        /// "SOFTWARE\...\Uninstall\{GUID}".
        /// </summary>
        public static List<string> GetSubKeysFromUninstall(RegistryHive hive, RegistryView view)
        {
            return GetSubKeyPaths(hive, view, PathUninstall);
        }

        /// <summary>
        /// Full paths of the keys under one user's Uninstall key, e.g. "SID\SOFTWARE\...\Uninstall\X".
        /// </summary>
        public static List<string> GetSubKeysFromUserUninstall(RegistryHive hive, RegistryView view, string sid)
        {
            return GetSubKeyPaths(hive, view, sid + @"\" + PathUninstall);
        }

        /// <summary>
        /// DisplayName of the Uninstall entry of a product, or null when there is none.
        /// </summary>
        public static string GetProgramDisplayName(RegistryHive hive, RegistryView view, string productGuid)
        {
            var values = RegCommon.GetRegistryKeyValues(hive, view, PathUninstall + @"\" + productGuid);
            return values.TryGetValue("DisplayName", out string name) ? name : null;
        }

        /// <summary>
        /// SIDs under Installer\UserData.
        /// </summary>
        public static List<string> GetUserDataSubKeys(RegistryHive hive, RegistryView view)
        {
            return RegCommon.GetSubKeyNames(hive, view, PathUserData);
        }

        /// <summary>
        /// Product codes (in the installer's packed form) under one SID.
        /// </summary>
        public static List<string> GetProductsSubKeys(RegistryHive hive, RegistryView view, string sid)
        {
            return RegCommon.GetSubKeyNames(hive, view, GetProductPath(sid, null));
        }

        public static Dictionary<string, string> GetInstallPropertiesKeyValues(RegistryHive hive, RegistryView view, string sid, string productGuid)
        {
            return RegCommon.GetRegistryKeyValues(hive, view, GetProductPath(sid, productGuid) + @"\InstallProperties");
        }

        /// <summary>
        /// Patch codes applied to one product.
        /// </summary>
        public static List<string> GetPatchesSubKeys(RegistryHive hive, RegistryView view, string sid, string productGuid)
        {
            return RegCommon.GetSubKeyNames(hive, view, GetProductPath(sid, productGuid) + @"\Patches");
        }

        public static Dictionary<string, string> GetPatchKeyValues(RegistryHive hive, RegistryView view, string sid, string productGuid, string patchGuid)
        {
            return RegCommon.GetRegistryKeyValues(hive, view, GetPatchPath(sid, productGuid, patchGuid));
        }

        /// <summary>
        /// Last write time of a patch key as yyyyMMdd, or null when it cannot be read.
        /// </summary>
        public static string GetLastWriteTimePatch(RegistryHive hive, RegistryView view, string sid, string productGuid, string patchGuid)
        {
            DateTime? writeTime = RegCommon.GetLastWriteTime(hive, view, GetPatchPath(sid, productGuid, patchGuid));
            return writeTime?.ToString("yyyyMMdd");
        }

        private static string GetProductPath(string sid, string productGuid)
        {
            string path = PathUserData + @"\" + sid + @"\Products";
            return productGuid == null ? path : path + @"\" + productGuid;
        }

        private static string GetPatchPath(string sid, string productGuid, string patchGuid)
        {
            return GetProductPath(sid, productGuid) + @"\Patches\" + patchGuid;
        }

        private static List<string> GetSubKeyPaths(RegistryHive hive, RegistryView view, string keyPath)
        {
            return RegCommon.GetSubKeyNames(hive, view, keyPath).Select(o => keyPath + @"\" + o).ToList();
        }
    }
}
