using System.Collections.Generic;
using Microsoft.Win32;

namespace TorvaTra.RALTALIX.RegistryAccess
{
    /// <summary>
    /// Registry reads for the date and time settings. Each read gives null when its key is absent.
    /// </summary>
    public static class RegDateAndTime
    {
        private const string PathTZAutoUpdate = @"SYSTEM\CurrentControlSet\Services\tzautoupdate";
        private const string PathTimeZoneInformation = @"SYSTEM\CurrentControlSet\Control\TimeZoneInformation";
        private const string PathTimeDate = @"Control Panel\TimeDate";
        private const string PathAdditionalClocks = PathTimeDate + @"\AdditionalClocks";
        private const string PathW32Time = @"SYSTEM\CurrentControlSet\Services\W32Time";

        /// <summary>HKLM: the time zone auto update service (Start).</summary>
        public static Dictionary<string, string> TZAutoUpdate => GetLocalMachineValues(PathTZAutoUpdate);

        /// <summary>HKCU: the current user's date and time settings (DstNotification).</summary>
        public static Dictionary<string, string> TimeDate => GetValues(RegistryHive.CurrentUser, PathTimeDate);

        /// <summary>HKLM: the time zone in use (TimeZoneKeyName, DynamicDaylightTimeDisabled).</summary>
        public static Dictionary<string, string> TimeZoneInformation => GetLocalMachineValues(PathTimeZoneInformation);

        /// <summary>HKCU: one additional clock, subKey "1" or "2".</summary>
        public static Dictionary<string, string> GetTimeDateAdditionalClocks(string subKey)
        {
            return GetValues(RegistryHive.CurrentUser, PathAdditionalClocks + @"\" + subKey);
        }

        public static Dictionary<string, string> GetW32TimeConfigData()
        {
            return GetLocalMachineValues(PathW32Time + @"\Config");
        }

        public static Dictionary<string, string> GetW32TimeParametersData()
        {
            return GetLocalMachineValues(PathW32Time + @"\Parameters");
        }

        public static Dictionary<string, string> GetW32TimeNtpClient()
        {
            return GetLocalMachineValues(PathW32Time + @"\TimeProviders\NtpClient");
        }

        public static Dictionary<string, string> GetW32TimeNtpServer()
        {
            return GetLocalMachineValues(PathW32Time + @"\TimeProviders\NtpServer");
        }

        private static Dictionary<string, string> GetLocalMachineValues(string keyPath)
        {
            return GetValues(RegistryHive.LocalMachine, keyPath);
        }

        private static Dictionary<string, string> GetValues(RegistryHive hive, string keyPath)
        {
            return RegCommon.ReadKeyValues(hive, RegistryView.Default, keyPath);
        }
    }
}
