/*
 * Treats two program records as equal when all eight string properties match. The hash is built
 * from the same eight properties, so the comparer can drive hash-based deduplication.
 */
#region Using Directives

using System.Collections.Generic;
using TorvaTra.RALTALIX.CustomExtensions;

#endregion

namespace TorvaTra.RALTALIX.SystemInfo
{
    internal class InstalledProgramDetailComparer : IEqualityComparer<InstalledProgramDetail>
    {
        public bool Equals(InstalledProgramDetail x, InstalledProgramDetail y)
        {
            // Reference equality covers the same instance and the case where both are null.
            if (x == y)
            {
                return true;
            }

            if (x == null || y == null)
            {
                return false;
            }

            // String == is ordinal and case-sensitive, so "App" and "app" differ. Two null fields
            // count as equal.
            return x.SystemComponent == y.SystemComponent &&
                   x.ParentKeyName == y.ParentKeyName &&
                   x.ParentDisplayName == y.ParentDisplayName &&
                   x.DisplayName == y.DisplayName &&
                   x.DisplayVersion == y.DisplayVersion &&
                   x.EstimatedSize == y.EstimatedSize &&
                   x.Publisher == y.Publisher &&
                   x.InstallDate == y.InstallDate;
        }

        /// <summary>
        /// A null record hashes to 0.
        /// </summary>
        public int GetHashCode(InstalledProgramDetail obj)
        {
            if (obj == null)
            {
                return 0;
            }

            // A null field contributes 0. This matches Equals treating two nulls as equal, so
            // equal records always produce equal hashes.
            int p1 = (obj.SystemComponent == null) ? 0 : obj.SystemComponent.GetHashCode();
            int p2 = (obj.ParentKeyName == null) ? 0 : obj.ParentKeyName.GetHashCode();
            int p3 = (obj.ParentDisplayName == null) ? 0 : obj.ParentDisplayName.GetHashCode();
            int p4 = (obj.DisplayName == null) ? 0 : obj.DisplayName.GetHashCode();
            int p5 = (obj.DisplayVersion == null) ? 0 : obj.DisplayVersion.GetHashCode();
            int p6 = (obj.EstimatedSize == null) ? 0 : obj.EstimatedSize.GetHashCode();
            int p7 = (obj.Publisher == null) ? 0 : obj.Publisher.GetHashCode();
            int p8 = (obj.InstallDate == null) ? 0 : obj.InstallDate.GetHashCode();

            // XOR combines the parts without regard to which property each came from.
            return p1 ^ p2 ^ p3 ^ p4 ^ p5 ^ p6 ^ p7 ^ p8;
        }
    }
}
