/*
 * Holds one installed program's attributes as strings, copied from a dictionary whose keys are the
 * property names. A null or empty dictionary leaves every property null. Records are compared by
 * InstalledProgramDetailComparer.
 */
#region Using Directives

using System.Collections.Generic;
using TorvaTra.RALTALIX.CustomExtensions;

#endregion

namespace TorvaTra.RALTALIX.SystemInfo
{
    public class InstalledProgramDetail
    {
        #region Properties

        public string SystemComponent { get; set; }
        public string ParentKeyName { get; set; }
        public string ParentDisplayName { get; set; }
        public string DisplayName { get; set; }
        public string DisplayVersion { get; set; }
        public string EstimatedSize { get; set; }
        public string Publisher { get; set; }
        public string InstallDate { get; set; }

        #endregion

        public InstalledProgramDetail() : this(null)
        {
        }

        public InstalledProgramDetail(Dictionary<string, string> dic)
        {
            // An empty dictionary is treated like null, so no lookups happen.
            if (dic == null || dic.Count == 0)
            {
                return;
            }

            // Keys are the exact property names produced by nameof, for example "DisplayName".
            SystemComponent = dic.GetValueOrDefault(nameof(SystemComponent));
            ParentKeyName = dic.GetValueOrDefault(nameof(ParentKeyName));
            ParentDisplayName = dic.GetValueOrDefault(nameof(ParentDisplayName));
            DisplayName = dic.GetValueOrDefault(nameof(DisplayName));
            DisplayVersion = dic.GetValueOrDefault(nameof(DisplayVersion));
            EstimatedSize = dic.GetValueOrDefault(nameof(EstimatedSize));
            // Only Publisher has trailing NUL characters removed, so "Pub\0\0" becomes "Pub". The
            // null-conditional keeps a missing publisher null.
            Publisher = dic.GetValueOrDefault(nameof(Publisher))?.TrimEnd('\0');
            InstallDate = dic.GetValueOrDefault(nameof(InstallDate));
        }
    }
}
