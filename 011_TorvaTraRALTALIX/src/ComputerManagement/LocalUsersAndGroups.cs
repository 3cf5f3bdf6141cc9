/*
 * Builds lists of user and group settings for the current computer from WMI and links each user to
 * its matching directory entry. The constructor does all the work: SetUserEntries caches the
 * user-class directory children in _entries. SetUsers then queries Win32_UserAccount and matches
 * each account to a cached entry by SID. SetGroups queries Win32_Group. The cached DirectoryEntry
 * objects stay open until Dispose.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;
using System.Management;
using System.Security.Principal;
using TorvaTra.RALTALIX.ActiveDirectory;
using TorvaTra.RALTALIX.CustomExtensions;

namespace TorvaTra.RALTALIX.ComputerManagement
{
    public class LocalUsersAndGroups : IDisposable
    {
        public List<UserSetting> Users { get; }

        public List<GroupSetting> Groups { get; }

        public bool IsDC { get; protected set; }

        /// <summary>
        /// True only when the machine is a domain controller and the constructor received 1; it
        /// widens the user query to non-local accounts and switches directory lookups to LDAP.
        /// </summary>
        private bool _ldap;

        /// <summary>
        /// User-class directory entries, filled by SetUserEntries before any SID lookup and
        /// disposed only by Dispose(true).
        /// </summary>
        private List<DirectoryEntry> _entries;

        private bool disposed = false;

        public LocalUsersAndGroups()
            : this(0)
        {
        }

        /// <summary>
        /// Any ldap value other than 1, or 1 on a machine that is not a domain controller, keeps
        /// the WinNT provider and the local-only user query.
        /// </summary>
        public LocalUsersAndGroups(int ldap)
        {
            this.Users = new List<UserSetting>();
            this.Groups = new List<GroupSetting>();

            this.IsDC = CurrentMachine.IsDomainController;
            _ldap = false;

            if (this.IsDC && ldap == 1)
            {
                this._ldap = true;
            }

            this.SetUsers();
            this.SetGroups();
        }

        ~LocalUsersAndGroups()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            // The cached entries are released only on an explicit Dispose call; the finalizer path
            // leaves them alone, as the standard dispose pattern requires for managed objects.
            if (disposing)
            {
                foreach (var entry in _entries)
                {
                    if (entry != null)
                    {
                        entry.Dispose();
                    }
                }
            }

            disposed = true;
        }

        private void SetUsers()
        {
            // Must run before the loop below, because GetUserDirEntry searches _entries.
            this.SetUserEntries();

            var userGroups = LocalComputer.UserMemberOf;

            string wql = @"SELECT * FROM Win32_UserAccount{0}";
            string localAccount = @" WHERE LocalAccount = True";

            // With _ldap set, the query becomes "SELECT * FROM Win32_UserAccount", so domain
            // accounts are returned as well as local ones.
            if (_ldap)
            {
                localAccount = string.Empty;
            }

            using (ManagementObjectSearcher mos = new ManagementObjectSearcher(string.Format(wql, localAccount)))
            using (ManagementObjectCollection results = mos.Get())
            {

                // An empty result still adds one placeholder UserSetting built from null, so Users
                // is not left empty.
                if (results == null || results.Count == 0)
                {
                    this.Users.Add(new UserSetting(null));
                }

                foreach (ManagementObject o in results)
                {
                    using (o)
                    {
                        UserSetting user = new UserSetting(o);

                        var sid = o["SID"]?.ToString();
                        user.ADSI = GetUserDirEntry(sid);

                        // A user missing from the membership map gets SetGroups(null) rather than
                        // an empty list.
                        string[] groups = userGroups.GetValueOrDefault(user.SID);
                        user.SetGroups(groups != null ? groups.ToList() : null);

                        this.Users.Add(user);
                    }
                }
            }
        }

        private void SetGroups()
        {
            var members = LocalComputer.GroupMembers;

            string wql = @"SELECT * FROM Win32_Group{0}";
            // Groups stay limited to local accounts even when _ldap is set.
            string localAccount = @" WHERE LocalAccount = True";

            using (ManagementObjectSearcher mos = new ManagementObjectSearcher(string.Format(wql, localAccount)))
            using (ManagementObjectCollection results = mos.Get())
            {
                // Same placeholder rule as for users: an empty query leaves one GroupSetting built
                // from null.
                if (results == null || results.Count == 0)
                {
                    this.Groups.Add(new GroupSetting(null));
                }

                foreach (ManagementObject o in results)
                {
                    using (o)
                    {
                        GroupSetting group = new GroupSetting(o);

                        string[] users = members.GetValueOrDefault(group.SID);
                        group.SetUsers(users != null ? users.ToList() : null);

                        this.Groups.Add(group);
                    }
                }

            }

        }

        private void SetUserEntries()
        {
            string provider = @"WinNT";
            string path = @"{0}://{1},computer";

            if (this._ldap)
            {
                provider = @"LDAP";
                path = @"{0}://{1}";
            }

            // Only the root entry is disposed here; the filtered children kept in _entries outlive
            // this block.
            using (DirectoryEntry el = new DirectoryEntry(string.Format(path, provider, Environment.MachineName)))
            {
                DirectoryEntry de = el;

                if (this._ldap)
                {
                    de = el.Children.Find("CN=Users");
                }

                // The class-name check ignores case, so both "user" and "User" pass.
                var entries = de.Children.Cast<DirectoryEntry>()
                                .Where(child => "User".Equals(child.SchemaClassName,
                                                              StringComparison.OrdinalIgnoreCase));
                this._entries = entries.ToList();
            }
        }

        private UserDirectoryEntry GetUserDirEntry(string sid)
        {
            // Each cached entry's objectSid bytes are converted to string form and compared with
            // the WMI SID string.
            var results = this._entries
                              .Where(o => SidCommon.ToStringSidBytes((byte[])o.Properties["objectSid"]?.Value) == sid)?.ToList();

            // With no match an empty WinNTUser is returned, even in LDAP mode; with several
            // matches the first one is used.
            if (results == null || !results.Any())
            {
                return new WinNTUser(null);
            }

            if (this._ldap)
            {
                return new LDAPUser(results.First());
            }

            return new WinNTUser(results.First());
        }

    }

}
