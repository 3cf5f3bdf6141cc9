using System;
using System.Runtime.Serialization;

namespace TorvaTra.RALTALIX.FRDesignConfig
{
    /// <summary>
    /// Export settings of a design (the "DefaultReportSettings" and "ReportSettingsFor*" objects
    /// of the design .json).
    /// </summary>
    [DataContract]
    public class ReportSettingsConfig : PageSettingsConfig, ICloneable
    {
        /// <summary>
        /// Exports what you see (MHT, XLSX, DOCX, RTF).
        /// </summary>
        [DataMember(Name = "Wysiwyg")]
        public bool? Wysiwyg { get; set; }

        /// <summary>
        /// Keeps the report's page breaks (XLSX, RTF).
        /// </summary>
        [DataMember(Name = "Pagebreak")]
        public bool? Pagebreak { get; set; }

        /// <summary>
        /// Exports tables as one seamless table (XLSX).
        /// </summary>
        [DataMember(Name = "SeamlessTable")]
        public bool? SeamlessTable { get; set; }

        /// <summary>
        /// Optimizes the output for printing (XLSX, DOCX).
        /// </summary>
        [DataMember(Name = "PrintOptimized")]
        public bool? PrintOptimized { get; set; }

        /// <summary>
        /// Name of the DOCX row height type, such as "Exact" or "AtLeast".
        /// </summary>
        [DataMember(Name = "RowHeightType")]
        public string RowHeightTypeStr { get; set; }

        /// <summary>
        /// A shallow copy, so overwriting the copy leaves these settings as they are.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
