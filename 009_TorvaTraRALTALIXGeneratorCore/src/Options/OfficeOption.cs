/*
 * Holds the Office option configuration passed to the constructor, together with a
 * case-insensitive option dictionary and a report config. ReportInfo stays null and OptionData
 * stays empty unless derived code fills them.
 */
using TorvaTra.RALTALIX.FRDesignConfig;
using System;
using System.Collections.Generic;

namespace TorvaTra.RALTALIX.Generator.Core.Options
{
    public class OfficeOption
    {
        protected OfficeReportConfig reportInfo;
        protected OfficeOptionConfig optionConfig;

        public Dictionary<string, string> OptionData { get => optionData; }
        public OfficeReportConfig ReportInfo { get => reportInfo; }

        protected Dictionary<string, string> optionData = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public OfficeOption(OfficeOptionConfig config)
        {
            this.optionConfig = config;
        }
    }
}
