/*
 * Adds nothing to Win32Account; both constructors hand the WMI object, or null, to its
 * constructor.
 */
using System.Management;
using System.Security.Principal;

namespace TorvaTra.RALTALIX.WMI
{
    public class Win32Group : Win32Account
    {
        public Win32Group() : this(null)
        { }

        public Win32Group(ManagementObject mo) : base(mo) { }

    }
}
