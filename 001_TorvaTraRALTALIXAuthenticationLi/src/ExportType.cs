/*
 * JSON shape of one export option with its ID, display name, order, file extension and default
 * flag.
 */
using System.Runtime.Serialization;

namespace TorvaTra.RALTALIX.AuthenticationLib
{
	public class ExportType
	{
		[DataMember(Name = "ID")]
		public string ID { get; set; }

		[DataMember(Name = "DisplayName")]
		public string DisplayName { get; set; }

		[DataMember(Name = "Order")]
		public int Order { get; set; }

		[DataMember(Name = "Extension")]
		public string Extension { get; set; }

		[DataMember(Name = "Default")]
		public bool Default { get; set; }

		public ExportType()
		{
		}
	}
}
