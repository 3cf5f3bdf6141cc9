/*
 * Builds a user account record from a WMI object. The base constructor runs first with the same
 * object, then seven account fields are read as strings. With a null object, as from the
 * parameterless constructor, only the base runs and the fields stay null. Disabled and Lockout
 * pass through CollectCommon.FormatBoolString, and the rest are raw ToString values.
 */
using System.Management;
using System.Security.Principal;

namespace TorvaTra.RALTALIX.WMI
{
    public class Win32UserAccount : Win32Account
    {
        public string AccountType { get; set; }
        public string FullName { get; set; }
        public string PasswordChangeable { get; set; }
        public string PasswordExpires { get; set; }
        public string PasswordRequired { get; set; }
        public string Disabled { get; set; }
        public string Lockout { get; set; }

        public Win32UserAccount() : this(null)
        { }

        public Win32UserAccount(ManagementObject mo) : base(mo)
        {
            if (mo == null) { return; }
            AccountType = mo["AccountType"]?.ToString();
            FullName = mo["FullName"]?.ToString();
            PasswordChangeable = mo["PasswordChangeable"]?.ToString();
            PasswordExpires = mo["PasswordExpires"]?.ToString();
            PasswordRequired = mo["PasswordRequired"]?.ToString();
            Disabled = CollectCommon.FormatBoolString(mo["Disabled"]?.ToString());
            Lockout = CollectCommon.FormatBoolString(mo["Lockout"]?.ToString());
        }
    }
}
