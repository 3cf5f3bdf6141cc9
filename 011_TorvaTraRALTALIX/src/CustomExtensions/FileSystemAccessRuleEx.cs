using System;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;

namespace TorvaTra.RALTALIX.CustomExtensions
{
    /// <summary>
    /// <see cref="FileSystemAccessRule"/> extensions.
    /// </summary>
    public static class FileSystemAccessRuleEx
    {
        #region "New"

        /// <summary>
        /// Calculate to get inherited folder from <see cref="FileSystemAccessRule"/>.
        /// </summary>
        /// <param name="rule"><see cref="FileSystemAccessRule"/>.</param>
        /// <param name="path">Target folder path.</param>
        /// <returns>Folder path inherited from. If not inherited from anywhere or path is empty then return null.</returns>
        public static string GetInheritedFrom(this FileSystemAccessRule rule, string path)
        {
            if (rule == null || string.IsNullOrEmpty(path))
            {
                return null;
            }
            // A rule that is not inherited comes from this folder itself. The path is returned
            // with exactly one trailing backslash.
            if (rule.IsInherited == false)
            {
                return path.TrimEnd('\\') + "\\";
            }

            // parent folder.
            var parent = Directory.GetParent(path).FullName;
            var parentSecurity = new DirectoryInfo(parent).GetAccessControl();
            var parentRules = parentSecurity.GetAccessRules(true, true, typeof(NTAccount));
            var target =
                parentRules.OfType<FileSystemAccessRule>().FirstOrDefault(
                    o =>
                        o.AccessControlType == rule.AccessControlType &&
                        o.FileSystemRights == rule.FileSystemRights &&
                        o.IdentityReference == rule.IdentityReference);

            if (target == null)
            {
                return null;
            }

            return target.GetInheritedFrom(parent);
        }

        #endregion
    }
}
