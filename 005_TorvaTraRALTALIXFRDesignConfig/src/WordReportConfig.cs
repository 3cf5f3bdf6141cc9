using System.Runtime.Serialization;

namespace TorvaTra.RALTALIX.FRDesignConfig
{
    /// <summary>
    /// Document settings of a DOCX report.
    /// </summary>
    [DataContract]
    public class WordReportConfig : OfficeReportConfig
    {
        /// <summary>
        /// Page width in twentieths of a point; null keeps the exported width.
        /// </summary>
        [DataMember(Name = "PrintSizeWidth")]
        public uint? PrintSizeWidth { get; set; }

        /// <summary>
        /// Page height in twentieths of a point; null keeps the exported height.
        /// </summary>
        [DataMember(Name = "PrintSizeHeight")]
        public uint? PrintSizeHeight { get; set; }

        [DataMember(Name = "HideSpellingErrors")]
        public bool? HideSpellingErrors { get; set; }

        public override void Overwrite(OfficeReportConfig config)
        {
            base.Overwrite(config);
            if (config is WordReportConfig word)
            {
                PrintSizeWidth = word.PrintSizeWidth ?? PrintSizeWidth;
                PrintSizeHeight = word.PrintSizeHeight ?? PrintSizeHeight;
                HideSpellingErrors = word.HideSpellingErrors ?? HideSpellingErrors;
            }
        }
    }
}
