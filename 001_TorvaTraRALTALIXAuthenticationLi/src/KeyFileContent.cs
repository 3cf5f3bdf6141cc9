/*
 * Decrypted key file data holding user details, expiration, edition, export types and versioned
 * decryption keys, with helpers that parse the expiration and choose a key by version.
 */
using TorvaTra.RALTALIX.AuthenticationLib.Exceptions;
using TorvaTra.RALTALIX.AuthenticationLib.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace TorvaTra.RALTALIX.AuthenticationLib
{
	[DataContract]
	public class KeyFileContent
	{
		/// <summary>
		/// Date part of DateTime.MaxValue, assigned in the static constructor.
		/// </summary>
		public static readonly DateTime IndefinitePeriodDate;

		[DataMember(Name = "UserName")]
		public string UserName { get; set; }

		[DataMember(Name = "MailAddress")]
		public string MailAddress { get; set; }

		[DataMember(Name = "Company")]
		public string Company { get; set; }

		[DataMember(Name = "Expiration")]
		public string Expiration { get; set; }

		[DataMember(Name = "Edition")]
		public string Edition { get; set; }

		[DataMember(Name = "DecryptionKey")]
		public string DecryptionKey { get; set; }

		[DataMember(Name = "DecryptionKeys")]
		public IList<DecryptionKey> DecryptionKeys { get; set; }

		[DataMember(Name = "ExportTypes")]
		public IList<ExportType> ExportTypes { get; set; }

		[DataMember(Name = "AboutOurProducts")]
		public AboutOurProducts AboutOurProducts { get; set; }

		public DateTime GetExpirationDateTime()
		{
			// Parsed with the current culture; only the date is kept, so a value whose time is
			// 15:00 returns that same day at midnight.
			if (string.IsNullOrEmpty(Expiration) || !DateTime.TryParse(Expiration, out DateTime result))
			{
				throw new KeyFileException(Resources.Msg_Err_InvalidExpiration);
			}
			return result.Date;
		}

		public string GetDecryptionKey(string version)
		{
			if (string.IsNullOrEmpty(version))
			{
				// With no version requested, the first entry that has no version wins.
				return DecryptionKeys?.FirstOrDefault((DecryptionKey o) => string.IsNullOrEmpty(o.Version))?.Value;
			}
			System.Version version2 = new System.Version(version);
			// Picks the highest versioned entry not above the request: entries 1.0, 2.0 and 3.0
			// with request 2.5 return the 2.0 value, while request 0.9 matches none and yields
			// null. Malformed version strings throw.
			return DecryptionKeys?.Where((DecryptionKey o) => !string.IsNullOrEmpty(o.Version)).Select((DecryptionKey o) => new KeyValuePair<System.Version, string>(new System.Version(o.Version), o.Value)).OrderByDescending((KeyValuePair<System.Version, string> o) => o.Key)?.FirstOrDefault((KeyValuePair<System.Version, string> o) => version2.CompareTo(o.Key) >= 0).Value;
		}

		public KeyFileContent()
		{
		}

		static KeyFileContent()
		{
			IndefinitePeriodDate = DateTime.MaxValue.Date;
		}
	}
}
