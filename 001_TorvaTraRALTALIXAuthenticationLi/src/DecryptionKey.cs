/*
 * JSON entry pairing a decryption key value with an optional version string.
 */
using System.Runtime.Serialization;

namespace TorvaTra.RALTALIX.AuthenticationLib
{
	[DataContract]
	public class DecryptionKey
	{
		[DataMember(Name = "Version")]
		public string Version { get; set; }

		[DataMember(Name = "Value")]
		public string Value { get; set; }

		public DecryptionKey()
		{
		}
	}
}
