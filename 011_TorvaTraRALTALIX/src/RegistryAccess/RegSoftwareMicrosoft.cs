using TorvaTra.RALTALIX.CustomExtensions;

namespace TorvaTra.RALTALIX.RegistryAccess
{
    /// <summary>
    /// Reads under HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft.
    /// </summary>
    public static class RegSoftwareMicrosoft
    {
        private const string PathInetStp = @"SOFTWARE\Microsoft\InetStp";

        /// <summary>
        /// The IIS setup values (InstallPath, MajorVersion, ...); empty when IIS is not installed.
        /// </summary>
        public static RegDataDictionary GetInetStp()
        {
            return RegistryData.GetLocalMachineData(PathInetStp).ToRegData();
        }
    }
}
