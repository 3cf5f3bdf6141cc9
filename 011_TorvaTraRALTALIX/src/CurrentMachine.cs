/*
 * Answers questions about the local Windows machine: which optional features are installed and
 * whether it runs a server edition. The installed-feature list comes from one WMI query run when
 * the type is first initialized, and every feature lookup, static or instance, scans that shared
 * list by Name with an ordinal, case-insensitive match. IsServer is computed per instance in the
 * constructor.
 */
using TorvaTra.RALTALIX.Common;
using TorvaTra.RALTALIX.WMI;
using System;
using System.Collections.Generic;
using System.Linq;
using TorvaTra.RALTALIX.CustomExtensions;

namespace TorvaTra.RALTALIX
{
    public class CurrentMachine
    {
        private const int OsAnyServer = 29;
        /// <summary>
        /// Declared before IsDomainController because static initializers run in textual order, and
        /// that field's initializer reads this list.
        /// </summary>
        internal static readonly List<CustomExtensions.RegDataDictionary> _installedOptionalFeatures = WMIUtil.GetRootCimv2Data("SELECT * FROM Win32_OptionalFeature WHERE InstallState=1");
        internal static readonly bool IsDomainController = HasFeatureStatic("DirectoryServices-DomainController");
        public bool IsServer { get; private set; }
        public CurrentMachine()
        {
            IsServer = GetIsServer();
        }
        public bool HasFeature(string name) => HasFeatureStatic(name);
        public static bool HasFeatureStatic(string name)
        {
            var r = false;
            if(_installedOptionalFeatures.Exists(o => string.Compare(name, o.GetValue("Name")?.ToString(), StringComparison.OrdinalIgnoreCase) == 0))
            {
                r = true;
            }
            return r;
        }

        /// <summary>
        /// True as soon as any one name is installed; null or empty input gives false.
        /// </summary>
        public bool ContainFeature(string[] names)
        {
            if (names == null || !names.Any()) return false;
            foreach(var i in names)
            {
                if(HasFeature(i)) return true;
            }
            return false;
        }

        private static bool GetIsServer()
        {
            try
            {
                return NativeMethods.IsOS(OsAnyServer);
            }
            catch
            {
                // A failed native call counts the machine as a server.
                return true;
            }
        }
    }
}
