/*
 * Reads Win32_ComputerSystem through the default WMI scope in the constructor and copies chosen
 * properties as strings, null when a property is absent. Each returned instance overwrites the
 * fields, so the last one wins. FullComputerName starts as DNSHostName and gets "." plus Domain
 * appended unless DomainRole is "0" or "2"; a missing DomainRole also appends.
 */
using System.Management;

namespace TorvaTra.RALTALIX.WMI
{
    public class Win32ComputerSystem
    {
        private const string Query = "SELECT * FROM Win32_ComputerSystem";
        public string NumberOfProcessors { get; set; }
        public string TotalPhysicalMemory { get; set; }
        public string SystemType { get; set; }
        public string Name { get; set; }
        public string DNSHostName { get; set; }
        public string Domain { get; set; }
        public string FullComputerName { get; set; }

        public Win32ComputerSystem()
        {
            using (var searcher = new ManagementObjectSearcher(Query))
            {
                foreach (ManagementObject managementObject in searcher.Get())
                {
                    using (managementObject)
                    {
                        NumberOfProcessors = managementObject["NumberOfProcessors"]?.ToString();
                        TotalPhysicalMemory = managementObject["TotalPhysicalMemory"]?.ToString();
                        SystemType = managementObject["SystemType"]?.ToString();
                        Name = managementObject["Name"]?.ToString();
                        DNSHostName = managementObject["DNSHostName"]?.ToString();
                        Domain = managementObject["Domain"]?.ToString();
                        FullComputerName = DNSHostName;
                        string DomainRole = managementObject["DomainRole"]?.ToString();
                        // For example, DNSHostName "pc1", Domain "lab" and DomainRole "1" give
                        // "pc1.lab"; with DomainRole "2" it stays "pc1".
                        if (DomainRole != "0" && DomainRole != "2")
                        {
                            FullComputerName = FullComputerName + "." + Domain;
                        }
                    }
                }
            }
        }
    }
}
