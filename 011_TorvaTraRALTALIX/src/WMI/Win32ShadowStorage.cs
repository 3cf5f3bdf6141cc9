/*
 * Turns a WMI shadow storage object into strings. Sizes are kept as trimmed text, and the Volume
 * and DiffVolume references are cut down to their device IDs, each then resolved to a drive letter
 * by a further Win32Volume query. A null object leaves every property null.
 */
using System.Text.RegularExpressions;
using System.Management;

namespace TorvaTra.RALTALIX.WMI
{
    public class Win32ShadowStorage
    {
        public string AllocatedSpace { get; set; }
        public string DiffVolume { get; set; }
        public string DiffVolumeDriveLetter { get; set; }
        public string MaxSpace { get; set; }
        public string UsedSpace { get; set; }
        public string Volume { get; set; }
        public string VolumeDriveLetter { get; set; }

        /// <summary>
        /// Captures the quoted text after Win32_Volume.DeviceID=, up to the next quote.
        /// </summary>
        private string deviceIdPtn = "Win32_Volume.DeviceID=\\\"([^\\\"]+)\\\"";

        public Win32ShadowStorage(ManagementObject mo)
        {
            SetProperties(mo);
        }

        private void SetProperties(ManagementObject mo)
        {
            if (mo == null) { return; }
            AllocatedSpace = mo["AllocatedSpace"]?.ToString().Trim();
            string diffVol = mo["DiffVolume"]?.ToString().Trim();
            DiffVolume = GetDeviceId(diffVol);
            DiffVolumeDriveLetter = Win32Volume.GetDriveLetter(DiffVolume);
            MaxSpace = mo["MaxSpace"]?.ToString().Trim();
            UsedSpace = mo["UsedSpace"]?.ToString().Trim();
            string vol = mo["Volume"]?.ToString().Trim();
            Volume = GetDeviceId(vol);
            VolumeDriveLetter = Win32Volume.GetDriveLetter(Volume);
        }

        /// <summary>
        /// Returns the first capture only, or null when the pattern doesn't match; for
        /// Win32_Volume.DeviceID="abc" it returns abc.
        /// </summary>
        private string GetDeviceId(string source)
        {
            MatchCollection mcs = Regex.Matches(source, deviceIdPtn);
            string ret = null;
            foreach (Match mc in mcs)
            {
                ret = mc.Groups[1].Value.Trim();
                break;
            }
            return ret;
        }
    }
}
