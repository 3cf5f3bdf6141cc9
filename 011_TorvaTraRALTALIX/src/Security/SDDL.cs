/*
 * Splits an SDDL string with regular expressions into the owner and group prefixes, the ACL header
 * before the first parenthesis, and the text of every parenthesised entry. The constructor fills
 * these first and then builds ACE objects from the entry texts. RegDataDicACEs turns those ACE
 * objects into dictionaries ordered by account.
 */
namespace TorvaTra.RALTALIX.Security
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text.RegularExpressions;
	using CustomExtensions;

	public class SDDL
	{
		private List<string> _sids = null;
		private List<string> _listAce = null;

		private string _acl = null;

		private List<ACE> _aces;

		public List<string> ListAce
		{
			get { return _listAce; }
		}

		public List<string> SIDs
		{
			get { return _sids; }
		}

		public string ACL
		{
			get { return _acl; }
		}

		public List<ACE> ACEs
		{
			get { return _aces; }
		}

		public List<RegDataDictionary> RegDataDicACEs
		{
			get { return GetAceRegDataDictionary().OrderBy(o => o.GetValue("Account")).ToList(); }
		}

		public SDDL(string sddl)
		{
			SetBaseProperties(sddl);
			SetOthers();
		}

		public static SDDL CreateSDDL(string sddl)
		{
			return new SDDL(sddl);
		}

		protected void SetBaseProperties(string sddl)
		{
			// For "O:BAG:SYD:PAI(A;;FA;;;SY)", group 1 captures "O:BA" and "G:SY", and group 2,
			// the last letter-colon segment before "(", is "D:PAI".
			var regOwnerGroup = @"^(.:.*?)+(.:.*?)\(";
			List<string> sids = new List<string>();
			string acl = null;

			foreach (Match match in Regex.Matches(sddl, regOwnerGroup))
			{
				if (match.Groups.Count < 3) break;

				sids = match.Groups[1].Captures.Cast<Capture>().Select(x => x.Value.Trim()).ToList();
				acl = match.Groups[2].Value;
				break;
			}


			var regAce = @"(\(.+?\))+";
			_listAce = new List<string>();

			// Each match appends to the list, so every run of parenthesised entries is kept; the
			// surrounding parentheses are stripped.
			foreach (Match match in Regex.Matches(sddl, regAce))
			{
				if (match.Groups.Count < 2) continue;
				_listAce.AddRange(match.Groups[1].Captures.Cast<Capture>().Select(x => x.Value.Trim().TrimStart('(').TrimEnd(')')));
			}

			_sids = sids;
			_acl = acl;
		}

		private void SetOthers()
		{
			// ACE objects are built only when the instance is exactly SDDL. In a derived class,
			// ACEs stays null and RegDataDicACEs is empty.
			if (typeof(SDDL).FullName != GetType().FullName) return;

			SetAce();
		}

		private void SetAce()
		{
			List<ACE> aces = new List<ACE>();

			if (_listAce != null)
			{
				foreach (string ace in _listAce)
				{
					// An entry with fewer than six fields still adds an ACE, with all of its
					// properties null.
					aces.Add(new ACE(ace));
				}
			}

			_aces = aces;
		}

		private List<RegDataDictionary> GetAceRegDataDictionary()
		{
			List<RegDataDictionary> regDICs = new List<RegDataDictionary>();
			if (_aces == null) return regDICs;

			foreach (ACE ace in _aces)
			{
				regDICs.Add(RegDataDictionary.ConvertFrom(ace));
			}

			return regDICs;
		}
	}
}
