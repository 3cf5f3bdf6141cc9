/*
 * Outer JSON of the key file: a base64 IV and the base64 AES-encrypted content.
 */
using System.Runtime.Serialization;

namespace TorvaTra.RALTALIX.AuthenticationLib
{
	[DataContract]
	public class KeyFile
	{
		[DataMember(Name = "InitializeVector")]
		public string InitializeVector { get; set; }

		[DataMember(Name = "CipherContent")]
		public string CipherContent { get; set; }

		public KeyFile()
		{
		}
	}
}
