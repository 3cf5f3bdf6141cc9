using System.Runtime.Serialization;

namespace TorvaTra.RALTALIX.FRDesignConfig
{
    /// <summary>
    /// A custom document property of an Office report.
    /// </summary>
    [DataContract]
    public class CustomDocumentPropertyConfig
    {
        [DataMember(Name = "Name")]
        public string Name { get; set; }

        /// <summary>
        /// Format id (GUID in braces) of the property set.
        /// </summary>
        [DataMember(Name = "FormatId")]
        public string FormatId { get; set; }

        /// <summary>
        /// Name of the defined name the value is linked to (Excel only).
        /// </summary>
        [DataMember(Name = "LinkTarget")]
        public string LinkTarget { get; set; }

        /// <summary>
        /// Value kind as the property name of the Open XML custom property, such as
        /// "VTLPWSTR" or "VTInt32".
        /// </summary>
        [DataMember(Name = "ValuePropertyName")]
        public string ValuePropertyName { get; set; }

        [DataMember(Name = "Value")]
        public string Value { get; set; }
    }
}
