using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TorvaTra.RALTALIX.FRDesignConfig
{
    /// <summary>
    /// Document settings of an XLSX report.
    /// </summary>
    [DataContract]
    public class ExcelReportConfig : OfficeReportConfig
    {
        /// <summary>
        /// Sheet renames: current name to new name.
        /// </summary>
        [DataMember(Name = "ConvertSheetNames")]
        public Dictionary<string, string> ConvertSheetNames { get; set; }

        [DataMember(Name = "DefinedNames")]
        public List<DefinedNameConfig> DefinedNames { get; set; }

        /// <summary>
        /// Shows or hides the gridlines of every sheet; null leaves them as exported.
        /// </summary>
        [DataMember(Name = "ShowGridLines")]
        public bool? ShowGridLines { get; set; }

        public override void Overwrite(OfficeReportConfig config)
        {
            base.Overwrite(config);
            if (config is ExcelReportConfig excel)
            {
                ConvertSheetNames = excel.ConvertSheetNames ?? ConvertSheetNames;
                DefinedNames = excel.DefinedNames ?? DefinedNames;
                ShowGridLines = excel.ShowGridLines ?? ShowGridLines;
            }
        }
    }
}
