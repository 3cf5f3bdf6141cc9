/*
 * Reads a directory's security descriptor and returns its full SDDL text paired with one
 * RegDataDictionary per access rule. A null, empty or nonexistent path returns a null SDDL with an
 * empty list.
 */
namespace TorvaTra.RALTALIX.Security
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Security.AccessControl;
	using CustomExtensions;

	public static class FileSystemSecurityUtil
	{
		public static Tuple<string, List<RegDataDictionary>> GetDirectoryAccessRulesData(string path)
		{
			var retSec = new List<RegDataDictionary>();
			if (string.IsNullOrEmpty(path)) return new Tuple<string, List<RegDataDictionary>>(null, retSec);

			var dirInfo = new DirectoryInfo(path);
			if (!dirInfo.Exists) return new Tuple<string, List<RegDataDictionary>>(null, retSec);

			var dirSecurity = dirInfo.GetAccessControl();
			var sddl = dirSecurity.GetSecurityDescriptorSddlForm(AccessControlSections.All);
			// Both explicit and inherited rules are read, and identities come back as NTAccount
			// names rather than SIDs.
			var accessRules = dirSecurity.GetAccessRules(true, true, typeof(System.Security.Principal.NTAccount));

			foreach (FileSystemAccessRule rule in accessRules)
			{
				RegDataDictionary regData = RegDataDictionary.ConvertFrom(rule);
				var noPropagateInherit = false;
				var pflags = rule.PropagationFlags;
				// NoPropagateInherit is reported in its own entry and cleared from the flags shown
				// under Applied. For example, ContainerInherit with NoPropagateInherit gives
				// "[ContainerInherit][None]" and true.
				if ((pflags & PropagationFlags.NoPropagateInherit) == PropagationFlags.NoPropagateInherit)
				{
					noPropagateInherit = true;
					pflags &= ~PropagationFlags.NoPropagateInherit;
				}
				regData.Add("Applied", "[" + rule.InheritanceFlags.ToString() + "][" + pflags.ToString() + "]");
				regData.Add("NoPropagateInherit", noPropagateInherit);

				retSec.Add(regData);
			}

			return new Tuple<string, List<RegDataDictionary>>(sddl, retSec);
		}
	}
}
