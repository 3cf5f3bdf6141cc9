/*
 * JSON shape of one entry in Designs/Designs.json, naming a design file with its display data,
 * order and flags.
 */
using System.Runtime.Serialization;

namespace TorvaTra.RALTALIX.AuthenticationLib
{
	[DataContract]
	public class AvailableDesign
	{
		[DataMember(Name = "DisplayName")]
		public string DisplayName { get; set; }

		[DataMember(Name = "FileName")]
		public string FileName { get; set; }

		[DataMember(Name = "Order")]
		public int Order { get; set; }

		[DataMember(Name = "Visible")]
		public bool Visible { get; set; }

		/// <summary>
		/// Not read from or written to JSON, so it is null after loading until code sets it.
		/// </summary>
		[IgnoreDataMember]
		public bool? IsCompare { get; set; }

		[DataMember(Name = "DefaultSelect")]
		public bool DefaultSelect { get; set; }

		[DataMember(Name = "ShortName")]
		public string ShortName { get; set; }

		public AvailableDesign()
		{
		}
	}
}
