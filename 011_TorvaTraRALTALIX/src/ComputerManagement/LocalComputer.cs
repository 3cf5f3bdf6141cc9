/*
 * Reads the local machine's groups through the WinNT directory provider and builds two lookup
 * tables from them. GroupMembers maps each group's SID string to its members' display names, while
 * UserMemberOf inverts the relationship, mapping each member's SID string to the names of the
 * local groups containing it. Both properties open the computer root, walk its children and skip
 * anything whose schema class is not Group. They hand each remaining group to GetMembers, which
 * invokes the group's Members method and turns each member into either a name or a SID string.
 * Every property read queries the directory again; nothing is cached.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;

namespace TorvaTra.RALTALIX.ComputerManagement
{
    /// <summary>
    /// ローカルコンピューターのグループとユーザーの情報
    /// </summary>
    public static class LocalComputer
    {
        /// <summary>
        /// コンピューター管理が持つ、グループとメンバーの一覧
        /// </summary>
        public static Dictionary<String, String[]> GroupMembers
        {
            get
            {
                // Keys compare case-insensitively, so SID strings that differ only in letter case
                // land on the same entry.
                var results = new Dictionary<String, String[]>(StringComparer.OrdinalIgnoreCase);
                using (var localMachine = new DirectoryEntry(RootPath))
                {
                    foreach (DirectoryEntry entry in localMachine.Children)
                    {
                        // Each child entry is disposed after use, including the non-group entries
                        // skipped by continue.
                        using (entry)
                        {
                            if (!"Group".Equals(entry.SchemaClassName, StringComparison.OrdinalIgnoreCase))
                                continue;
                            // The key is the group's objectSid in string form, not the group name.
                            var sid = SidCommon.ToStringSidBytes((Byte[])entry.Properties["objectSid"]?.Value);
                            results.Add(sid, GetMembersName(entry));
                        }
                    }
                }
                return results;
            }
        }

        /// <summary>
        /// コンピューター管理が持つ、ユーザーと所属グループ情報
        /// </summary>
        public static Dictionary<String, String[]> UserMemberOf
        {
            get
            {
                // Keyed by member SID rather than name, so an account reached through several
                // groups collects all of them in one array.
                var results = new Dictionary<String, String[]>(StringComparer.OrdinalIgnoreCase);
                using (var localMachine = new DirectoryEntry(RootPath))
                {
                    foreach (DirectoryEntry entry in localMachine.Children)
                    {
                        using (entry)
                        {
                            if (!"Group".Equals(entry.SchemaClassName, StringComparison.OrdinalIgnoreCase))
                                continue;
                            var parentGroupName = entry.Name;
                            var childUsers = GetMembersSID(entry);
                            foreach (var childSid in childUsers)
                            {
                                if (results.ContainsKey(childSid))
                                {
                                    var parentGroupNames = results[childSid];
                                    // The array grows by one slot per extra group. Example: a SID
                                    // already mapped to {"Users"} and met again in
                                    // "Administrators" becomes {"Users","Administrators"}, in the
                                    // order the groups are enumerated.
                                    Array.Resize(ref parentGroupNames, results[childSid].Length + 1);
                                    parentGroupNames[parentGroupNames.Length - 1] = parentGroupName;
                                    results[childSid] = parentGroupNames;
                                }
                                else
                                    results.Add(childSid, new[] { parentGroupName });
                            }
                        }
                    }
                }
                return results;
            }
        }

        private static readonly String RootPath =
            $@"WinNT://{Environment.MachineName},computer";

        /// <summary>
        /// 端末内にあるグループに所属しているメンバー名を取得する。
        /// </summary>
        public static String[] GetMembersName(DirectoryEntry group)
        {
            if (group == null)
                return new String[0];
            return GetMembers(group, nameFormat: true);
        }

        /// <summary>
        /// 端末内にあるグループに所属しているメンバーのSIDを取得する。
        /// </summary>
        public static String[] GetMembersSID(DirectoryEntry group)
        {
            if (group == null)
                return new String[0];
            return GetMembers(group, nameFormat: false);
        }

        /// <summary>
        /// 端末内にあるグループに所属しているメンバー一覧を取得する。
        /// </summary>
        public static String[] GetMembers(DirectoryEntry group, Boolean nameFormat)
        {
            if (group == null)
                return new String[0];
            var results = new List<String>();
            // Members is an ADSI method on the group object; each enumerated item is a native
            // member object, wrapped in a DirectoryEntry so its path and properties can be read.
            foreach (Object member in (IEnumerable)group.Invoke("Members", new Object[0]))
            {
                using (var m = new DirectoryEntry(member))
                {
                    String text = null;
                    if (nameFormat)
                    {
                        text = GetMemberNameFormat(m);
                    }
                    else
                    {
                        text = SidCommon.ToStringSidBytes((Byte[])m.Properties["objectSid"]?.Value);
                    }
                    results.Add(text);
                }
            }
            return results.ToArray();
        }

        /// <summary>
        /// メンバーの名前を取得する。(NetBIOS名にする事。)
        /// </summary>
        private static String GetMemberNameFormat(DirectoryEntry member)
        {
            if (member == null)
                return null;
            // The parent path tells local accounts from foreign ones: a local member's parent ends
            // with /MachineName.
            var parentPath = member.Parent.Path;
            var prefix = parentPath + "/";
            if (!parentPath.EndsWith("/" + Environment.MachineName, StringComparison.OrdinalIgnoreCase))
            {
                // ex) Domain
                prefix = @"WinNT://";
            }

            var name = member.Path.Remove(0, prefix.Length).Trim();
            name = name.Replace('/', '\\');
            return name;
        }
    }
}
