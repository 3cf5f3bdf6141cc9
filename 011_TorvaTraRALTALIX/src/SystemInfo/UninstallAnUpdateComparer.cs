using System.Collections.Generic;

namespace TorvaTra.RALTALIX.SystemInfo
{
    // ReSharper disable once InconsistentNaming
    internal class UninstallAnUpdateComparer : IEqualityComparer<UninstallAnUpdate>
    {
        // Entries are equal if all their compared properties are equal.
        public bool Equals(UninstallAnUpdate x, UninstallAnUpdate y)
        {
            //Check whether the compared objects reference the same data.
            if (ReferenceEquals(x, y))
            {
                // The same reference, including two nulls, is equal.
                return true;
            }
            // If either entry is null, they are not equal.

            if (x == null || y == null)
            {
                return false;
            }
            //Check whether the entries' properties are equal.
            return x.DisplayName == y.DisplayName && x.ProgramName == y.ProgramName 
                                                  && x.ParentName == y.ParentName && x.DisplayVersion == y.DisplayVersion 
                                                  && x.Publisher == y.Publisher && x.InstallDate == y.InstallDate 
                                                  && x.Uninstallable == y.Uninstallable && x.InstallClient == y.InstallClient 
                                                  && x.InstallDateDateTime == y.InstallDateDateTime;
        }

        // If Equals() returns true for a pair of objects
        // then GetHashCode() must return the same value for these objects.

        public int GetHashCode(UninstallAnUpdate obj)
        {
            //Check whether the entry is null.
            if (obj == null)
            {
                // Null hashes to 0, matching the 0 used below for each null property.
                return 0;
            }

            //Calculate the hash code for each property.
            int hashDisplayName = obj.DisplayName == null ? 0 : obj.DisplayName.GetHashCode();
            // Each property hashed here is also compared in Equals, so equal entries always
            // produce equal hashes.
            int hashProgramName = obj.ProgramName == null ? 0 : obj.ProgramName.GetHashCode();
            int hashParentName = obj.ParentName == null ? 0 : obj.ParentName.GetHashCode();
            int hashDisplayVersion = obj.DisplayVersion == null ? 0 : obj.DisplayVersion.GetHashCode();
            int hashPublisher = obj.Publisher == null ? 0 : obj.Publisher.GetHashCode();
            int hashInstallDate = obj.InstallDate == null ? 0 : obj.InstallDate.GetHashCode();
            int hashUninstallable = obj.Uninstallable == null ? 0 : obj.Uninstallable.GetHashCode();
            int hashInstallClient = obj.InstallClient == null ? 0 : obj.InstallClient.GetHashCode();
            // Combining with XOR is order-independent. Entries whose property hashes swap places
            // can therefore collide, but they are still kept apart by Equals.
            int hashInstallDateDateTime = !obj.InstallDateDateTime.HasValue ? 0 : obj.InstallDateDateTime.GetHashCode();
            
            //Calculate the hash code for the entry.
            return hashDisplayName ^ hashProgramName 
                                   ^ hashParentName ^ hashDisplayVersion 
                                   ^ hashPublisher ^ hashInstallDate 
                                   ^ hashUninstallable ^ hashInstallClient
                                   ^ hashInstallDateDateTime;
        }
    }
}
