/*
 * Data contract for a message and its list of hyperlinks, read from the decrypted key file JSON.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TorvaTra.RALTALIX.AuthenticationLib
{
	[DataContract]
	public class AboutOurProducts
	{
		[DataMember(Name = "Message")]
		public string Message { get; set; }

		[DataMember(Name = "HyperLinks")]
		public IList<HyperLink> HyperLinks { get; set; }

		public AboutOurProducts()
		{
		}
	}
}
