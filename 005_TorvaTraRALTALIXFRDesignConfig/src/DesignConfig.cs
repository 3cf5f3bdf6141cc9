using System;
using System.IO;
using System.Runtime.Serialization;
using TorvaTra.RALTALIX.FRDesignConfig.Exceptions;
using TorvaTra.RALTALIX.FRDesignConfig.Extensions;

namespace TorvaTra.RALTALIX.FRDesignConfig
{
    /// <summary>
    /// The design .json beside a design .frx ("X.W1.json" for "X.W1.frx").
    /// </summary>
    [DataContract]
    public class DesignConfig
    {
        /// <summary>
        /// The design reads compare.xml, made from the archive and a base archive.
        /// </summary>
        [DataMember(Name = "IsCompare")]
        public bool IsCompare { get; set; }

        /// <summary>
        /// Export settings for every type.
        /// </summary>
        [DataMember(Name = "DefaultReportSettings")]
        public ReportSettingsConfig DefaultReportSettings { get; set; }

        /// <summary>
        /// Export settings for XLSX that overwrite the default ones.
        /// </summary>
        [DataMember(Name = "ReportSettingsForXlsx")]
        public ReportSettingsConfig ReportSettingsForXlsx { get; set; }

        /// <summary>
        /// Export settings for DOCX that overwrite the default ones.
        /// </summary>
        [DataMember(Name = "ReportSettingsForDocx")]
        public ReportSettingsConfig ReportSettingsForDocx { get; set; }

        /// <summary>
        /// Document properties for every Office type.
        /// </summary>
        [DataMember(Name = "DefaultOpenXmlSettings")]
        public OfficeReportConfig DefaultOpenXmlSettings { get; set; }

        [DataMember(Name = "OpenXmlSettingsForXlsx")]
        public ExcelReportConfig OpenXmlSettingsForXlsx { get; set; }

        [DataMember(Name = "OpenXmlSettingsForDocx")]
        public WordReportConfig OpenXmlSettingsForDocx { get; set; }

        /// <summary>
        /// The default document properties overwritten by the XLSX ones, as a new object.
        /// </summary>
        public ExcelReportConfig GetOpenXmlSettingsForXlsx()
        {
            var config = new ExcelReportConfig();
            config.Overwrite(DefaultOpenXmlSettings);
            config.Overwrite(OpenXmlSettingsForXlsx);
            return config;
        }

        /// <summary>
        /// The default document properties overwritten by the DOCX ones, as a new object.
        /// </summary>
        public WordReportConfig GetOpenXmlSettingsForDocx()
        {
            var config = new WordReportConfig();
            config.Overwrite(DefaultOpenXmlSettings);
            config.Overwrite(OpenXmlSettingsForDocx);
            return config;
        }

        /// <summary>
        /// Reads a design .json (DataContract JSON). Any read or parse failure comes out as
        /// DesignConfigException with the path appended.
        /// </summary>
        /// <param name="path">Path of the design .json</param>
        public static DesignConfig ReadConfig(string path)
        {
            try
            {
                return File.ReadAllBytes(path).ToConfig<DesignConfig>();
            }
            catch (Exception ex)
            {
                throw new DesignConfigException(ex.Message + " (" + path + ")", ex);
            }
        }
    }
}
