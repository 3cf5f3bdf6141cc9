using System.Runtime.Serialization;

namespace TorvaTra.RALTALIX.Generator.Core.Options
{
    /// <summary>
    /// The "ExcelOptionConfig" object of GeneratorConfig.json.
    /// </summary>
    [DataContract]
    public class ExcelOptionConfig : OfficeOptionConfig
    {
        /// <summary>
        /// The sheet of the option workbook whose defined names are the report parameters.
        /// </summary>
        [DataMember(Name = "SheetName")]
        public string SheetName { get; set; }
    }
}
