/*
 * Takes a one-time snapshot of the volume shadow copy storage associations by running a WMI query
 * for Win32_ShadowStorage in the constructor and wrapping each returned object in a
 * Win32ShadowStorage. Storages exposes that list, which is not refreshed after construction.
 */
using System.Collections.Generic;
using System.Management;
using TorvaTra.RALTALIX.WMI;

namespace TorvaTra.RALTALIX.ComputerManagement
{
    /// <summary>
    ///     ボリューム シャドウ コピー ストレージ アソシエーションを表します。
    /// </summary>
    /// <see cref="https://msdn.microsoft.com/ja-jp/library/aa383434(v=vs.85).aspx"/>
    public class ShadowStorage
    {
        #region Properties

        /// <summary>
        /// ボリューム シャドウ コピー ストレージ アソシエーションのリスト
        /// </summary>
        public List<Win32ShadowStorage> Storages
        {
            get
            {
                return this.storages;
            }
        }

        #endregion Properties

        #region Contract

        public ShadowStorage()
        {
            this.storages = new List<Win32ShadowStorage>();
            var wmiQuery = $"SELECT * FROM Win32_ShadowStorage";
            using (var searcher = new ManagementObjectSearcher(@"root\cimv2", wmiQuery))
            {
                // These context flags ask WMI for the 64-bit provider and require that
                // architecture, so a 32-bit process still gets the 64-bit data.
                searcher.Options?.Context?.Add("__ProviderArchitecture", 64);
                searcher.Options?.Context?.Add("__RequiredArchitecture", true);
                foreach (ManagementObject o in searcher.Get())
                {
                    // Each WMI object is disposed as soon as its wrapper has been constructed.
                    using (o)
                    {
                        this.storages.Add(new Win32ShadowStorage(o));
                    }
                }
            }
        }

        #endregion Contract

        #region Private Field

        private List<Win32ShadowStorage> storages;

        #endregion Private Field
    }
}
