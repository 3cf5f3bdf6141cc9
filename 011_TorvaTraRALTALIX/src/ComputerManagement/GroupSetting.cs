/*
 * Wraps a WMI group object and adds its object path and a list of member user names. The list is
 * always created, and callers fill it through SetUsers after construction.
 */
#region Using Directives

using System.Collections.Generic;
using System.Management;

using TorvaTra.RALTALIX.WMI;

#endregion

namespace TorvaTra.RALTALIX.ComputerManagement
{
    public class GroupSetting : Win32Group
    {
        #region Properties

        public string Path { get; set; }

        public List<string> Users { get; }

        #endregion

        #region Constructors

        public GroupSetting() : this(null)
        {
        }

        public GroupSetting(ManagementObject mo) : base(mo)
        {
            // Users is created before the null check, so it is never null, even after the
            // parameterless constructor passes null.
            Users = new List<string>();
            if (mo == null)
            {
                return;
            }

            // When the object has no Path, the conditional access leaves Path null.
            Path = mo.Path?.Path.ToString();
        }

        #endregion

        public void SetUsers(List<string> users)
        {
            if (users == null)
            {
                return;
            }

            // Appends rather than replaces, so a second call keeps the first batch and any
            // duplicates. A null list is ignored.
            Users.AddRange(users);
        }
    }
}
