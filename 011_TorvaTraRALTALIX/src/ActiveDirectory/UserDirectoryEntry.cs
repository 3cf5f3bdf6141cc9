using System;
using System.DirectoryServices;
using System.Reflection;

namespace TorvaTra.RALTALIX.ActiveDirectory
{
    /// <summary>
    /// ADSI settings of a user account that WMI does not give: the account options of the General
    /// tab and the Profile tab of the user's properties. Read once from the directory entry; a
    /// null entry leaves every value null.
    /// </summary>
    public abstract class UserDirectoryEntry
    {
        // ADS_USER_FLAG_ENUM
        private const int AccountDisableFlag = 0x2;
        private const int LockoutFlag = 0x10;
        private const int PasswordCantChangeFlag = 0x40;
        private const int DontExpirePasswordFlag = 0x10000;

        public string Path { get; }

        public bool? UserMustChangePassword { get; protected set; }

        public bool? UserCannotChangePassword { get; private set; }

        public bool? PasswordNeverExpires { get; private set; }

        public bool? AccountDisabled { get; private set; }

        public bool? AccountLockedOut { get; private set; }

        public string ProfilePath { get; protected set; }

        public string LogonScript { get; protected set; }

        public string HomeDirectory { get; protected set; }

        public string HomeDrive { get; protected set; }

        protected UserDirectoryEntry(DirectoryEntry entry)
        {
            Path = entry?.Path;
        }

        /// <summary>
        /// Sets the account options from the user flags; null leaves them null.
        /// </summary>
        protected void SetUserFlags(object value)
        {
            if (value == null)
            {
                return;
            }

            var flags = Convert.ToInt32(value);
            AccountDisabled = (flags & AccountDisableFlag) != 0;
            AccountLockedOut = (flags & LockoutFlag) != 0;
            UserCannotChangePassword = (flags & PasswordCantChangeFlag) != 0;
            PasswordNeverExpires = (flags & DontExpirePasswordFlag) != 0;
        }

        protected static object GetValue(DirectoryEntry entry, string name)
        {
            return entry.Properties.Contains(name) ? entry.Properties[name].Value : null;
        }
    }

    /// <summary>
    /// User read through the WinNT provider (local accounts).
    /// </summary>
    public class WinNTUser : UserDirectoryEntry
    {
        public WinNTUser(DirectoryEntry entry) : base(entry)
        {
            if (entry == null)
            {
                return;
            }

            SetUserFlags(GetValue(entry, "UserFlags"));
            // PasswordExpired is 1 when the password must be changed at the next logon.
            var passwordExpired = GetValue(entry, "PasswordExpired");
            UserMustChangePassword = passwordExpired == null ? (bool?)null : Convert.ToInt32(passwordExpired) == 1;
            ProfilePath = GetValue(entry, "Profile")?.ToString();
            LogonScript = GetValue(entry, "LoginScript")?.ToString();
            HomeDirectory = GetValue(entry, "HomeDirectory")?.ToString();
            HomeDrive = GetValue(entry, "HomeDirDrive")?.ToString();
        }
    }

    /// <summary>
    /// User read through the LDAP provider (domain accounts on a domain controller).
    /// </summary>
    public class LDAPUser : UserDirectoryEntry
    {
        public LDAPUser(DirectoryEntry entry) : base(entry)
        {
            if (entry == null)
            {
                return;
            }

            SetUserFlags(GetValue(entry, "userAccountControl"));
            // pwdLastSet is an IADsLargeInteger; 0 means the password must be changed at the next
            // logon.
            var pwdLastSet = GetValue(entry, "pwdLastSet");
            if (pwdLastSet != null)
            {
                var type = pwdLastSet.GetType();
                var high = Convert.ToInt64(type.InvokeMember("HighPart", BindingFlags.GetProperty, null, pwdLastSet, null));
                var low = Convert.ToInt64(type.InvokeMember("LowPart", BindingFlags.GetProperty, null, pwdLastSet, null));
                UserMustChangePassword = high == 0 && low == 0;
            }
            ProfilePath = GetValue(entry, "profilePath")?.ToString();
            LogonScript = GetValue(entry, "scriptPath")?.ToString();
            HomeDirectory = GetValue(entry, "homeDirectory")?.ToString();
            HomeDrive = GetValue(entry, "homeDrive")?.ToString();
        }
    }
}
