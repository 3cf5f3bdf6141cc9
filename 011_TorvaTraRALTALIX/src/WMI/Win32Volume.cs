/*
 * Loads a volume's drive letter by device ID through a 64-bit WMI query, or takes it from a given
 * WMI object. GetDriveLetter uses this to map device IDs to drive letters.
 */
using TorvaTra.RALTALIX.CustomExtensions;
using System.Management;

namespace TorvaTra.RALTALIX.WMI
{
    public class Win32Volume
    {
        public string DeviceID { get; set; }
        public string DriveLetterRaw { get; set; }

        public Win32Volume(string deviceId)
        {
            if (string.IsNullOrEmpty(deviceId)) { return; }
            DeviceID = deviceId;
            // Single quotes in the ID are escaped with a backslash so they don't end the WQL
            // string literal.
            string Query = string.Format("SELECT * FROM Win32_Volume WHERE DeviceID = '{0}'", DeviceID.Replace("'", "\\'"));
            using (var searcher = new ManagementObjectSearcher("root\\cimv2", Query))
            {
                searcher.Options?.Context?.Add("__ProviderArchitecture", 64);
                searcher.Options?.Context?.Add("__RequiredArchitecture", true);
                foreach (ManagementObject managementObject in searcher.Get())
                {
                    using (managementObject)
                    {
                        SetProperties(managementObject);
                    }
                }
            }
        }

        public Win32Volume(ManagementObject mo)
        {
            if (mo == null) { return; }
            SetProperties(mo);
        }

        /// <summary>
        /// Falls back to the device ID itself when no drive letter is found. Null or empty input
        /// comes back unchanged, since the constructor then runs no query.
        /// </summary>
        public static string GetDriveLetter(string deviceid)
        {
            string ret = deviceid;
            Win32Volume volume = new Win32Volume(deviceid);
            if (!string.IsNullOrEmpty(volume.DriveLetterRaw))
            {
                ret = volume.DriveLetterRaw;
            }
            return ret;
        }

        private void SetProperties(ManagementObject mo)
        {
            DriveLetterRaw = mo["DriveLetter"]?.ToString().Trim();
        }

    }
}
