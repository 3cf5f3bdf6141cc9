/*
 * Reads Win32_OperatingSystem through the default WMI scope in the constructor and copies chosen
 * properties as strings, null when absent. Only the first returned instance is used. Edition is
 * derived from Name afterwards and stays null when Name is null or empty.
 */
using System.Management;

namespace TorvaTra.RALTALIX.WMI
{
    public class Win32OperatingSystem
    {
        private const string Query = "SELECT * FROM Win32_OperatingSystem";
        public string Name { get; set; }
        public string CSDVersion { get; set; }
        public string Version { get; set; }
        public string OSArchitecture { get; set; }
        public string Description { get; set; }
        public string SerialNumber { get; set; }
        public string DataExecutionPreventionSupportPolicy { get; set; }
        public string TotalVirtualMemorySize { get; set; }
        public string TotalVisibleMemorySize { get; set; }
        public string SystemDevice { get; set; }
        public string BootDevice { get; set; }
        public string ProductType { get; set; }
        public string Edition { get; set; }

        public Win32OperatingSystem()
        {
            using (var searcher = new ManagementObjectSearcher(Query))
            {
                foreach (ManagementObject managementObject in searcher.Get())
                {
                    using (managementObject)
                    {
                        Name = managementObject["Name"]?.ToString();
                        CSDVersion = managementObject["CSDVersion"]?.ToString();
                        Version = managementObject["Version"]?.ToString();
                        OSArchitecture = managementObject["OSArchitecture"]?.ToString();
                        Description = managementObject["Description"]?.ToString();
                        SerialNumber = managementObject["SerialNumber"]?.ToString();
                        // The WMI property name has an underscore that the C# property drops.
                        DataExecutionPreventionSupportPolicy = managementObject["DataExecutionPrevention_SupportPolicy"]?.ToString();
                        TotalVirtualMemorySize = managementObject["TotalVirtualMemorySize"]?.ToString();
                        TotalVisibleMemorySize = managementObject["TotalVisibleMemorySize"]?.ToString();
                        SystemDevice = managementObject["SystemDevice"]?.ToString();
                        BootDevice = managementObject["BootDevice"]?.ToString();
                        ProductType = managementObject["ProductType"]?.ToString();
                        // Stops after the first instance; the using block still disposes it on the
                        // way out.
                        break;
                    }
                }
                if (!string.IsNullOrEmpty(Name))
                {
                    // Edition is the text before the first '|': "A|B|C" gives "A", and a Name
                    // without '|' is copied whole.
                    Edition = Name.Split('|')[0];
                }
            }
        }
    }
}
