/*
 * JSON shape of one link, with a message, a URI and an optional index.
 */
using System.Runtime.Serialization;

namespace TorvaTra.RALTALIX.AuthenticationLib
{
	[DataContract]
	public class HyperLink
	{
		[DataMember(Name = "Index")]
		public int? Index { get; set; }

		[DataMember(Name = "Message")]
		public string Message { get; set; }

		[DataMember(Name = "Uri")]
		public string Uri { get; set; }

		public HyperLink()
		{
		}
	}
}
