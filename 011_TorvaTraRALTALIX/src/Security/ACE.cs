/*
 * Holds one access control entry parsed from the semicolon-separated text of an SDDL entry. Each
 * field is exposed as a read-only string, along with an account name that SidCommon translates
 * from the SID field.
 */
namespace TorvaTra.RALTALIX.Security
{
	using System;

	public class ACE
	{
		private string _aceType;

		private string _aceFlags;

		private string _rights;

		private string _objGUID;

		private string _inheritObj;

		private string _accountSID;

		private string _account;

		public string AceType
		{
			get { return _aceType; }
		}

		public string AceFlgs
		{
			get { return _aceFlags; }
		}

		public string Rights
		{
			get { return _rights; }
		}

		public string ObjGUID
		{
			get { return _objGUID; }
		}

		public string InheritObj
		{
			get { return _inheritObj; }
		}

		public string AccountSID
		{
			get { return _accountSID; }
		}

		public string Account
		{
			get { return _account; }
		}

		public ACE(string ace)
		{
			if (string.IsNullOrEmpty(ace)) return;

			var splAce = ace.Split(';');
			// Null or empty text, or text with fewer than six fields, leaves every property null,
			// and fields after the sixth are ignored.
			if (splAce.Length > 5)
			{
				_aceType = splAce[0];
				_aceFlags = splAce[1];
				_rights = splAce[2];
				_objGUID = splAce[3];
				_inheritObj = splAce[4];
				_accountSID = splAce[5];
				_account = SidCommon.GetTranslate(_accountSID);
			}
		}
	}
}
