/*
 * Wraps a WMI user account and adds its object path, a list of group names and a directory entry.
 * The list is filled through SetGroups, and callers assign ADSI after construction.
 */
#region Using Directives

using System.Collections.Generic;
using System.Management;

using TorvaTra.RALTALIX.ActiveDirectory;
using TorvaTra.RALTALIX.WMI;

#endregion

namespace TorvaTra.RALTALIX.ComputerManagement
{
    public class UserSetting : Win32UserAccount
    {
        #region Properties

        /// <summary>
        /// Neither constructor sets this, so it stays null until a caller assigns it.
        /// </summary>
        public UserDirectoryEntry ADSI { get; set; }

        public string Path { get; set; }

        public List<string> Groups { get; }

        #endregion

        #region Constructors

        public UserSetting() : this(null)
        {
        }

        public UserSetting(ManagementObject mo) : base(mo)
        {
            // Groups is created before the null check, so it is never null, even after the
            // parameterless constructor passes null.
            Groups = new List<string>();
            if (mo == null)
            {
                return;
            }

            Path = mo.Path?.Path.ToString();
        }

        #endregion

        /// <summary>
        /// Appends to the existing list, so repeated calls accumulate names, duplicates included. A
        /// null argument leaves the list unchanged.
        /// </summary>
        public void SetGroups(List<string> groups)
        {
            if (groups == null)
            {
                return;
            }

            Groups.AddRange(groups);
        }
    }
}
