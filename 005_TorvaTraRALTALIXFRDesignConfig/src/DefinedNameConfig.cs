using System.Runtime.Serialization;

namespace TorvaTra.RALTALIX.FRDesignConfig
{
    /// <summary>
    /// A defined name to add to an Excel report.
    /// </summary>
    [DataContract]
    public class DefinedNameConfig
    {
        [DataMember(Name = "Name")]
        public string Name { get; set; }

        /// <summary>
        /// Sheet the name is local to; empty for a workbook-wide name.
        /// </summary>
        [DataMember(Name = "SheetName")]
        public string SheetName { get; set; }

        /// <summary>
        /// What the name refers to, such as "Summary!$A$1".
        /// </summary>
        [DataMember(Name = "Text")]
        public string Text { get; set; }
    }
}
