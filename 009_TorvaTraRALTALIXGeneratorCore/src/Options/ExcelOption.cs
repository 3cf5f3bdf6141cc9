using System;
using System.IO;
using System.Linq;
using TorvaTra.RALTALIX.FRDesignConfig;
using TorvaTra.RALTALIX.FRExcelReport;
using TorvaTra.RALTALIX.Generator.Core.Exceptions;
using TorvaTra.RALTALIX.Generator.Core.Properties;

namespace TorvaTra.RALTALIX.Generator.Core.Options
{
    /// <summary>
    /// Reads an option workbook: every name defined on the option sheet becomes a report
    /// parameter valued by the cell it points at, and the workbook's document properties become
    /// the report info.
    /// </summary>
    public class ExcelOption : OfficeOption
    {
        /// <summary>
        /// Page-break positions: row numbers separated by commas, such as "20,40".
        /// </summary>
        public const string PagebreaksName = "Pagebreaks";

        /// <summary>
        /// Wysiwyg export: "true" or "false".
        /// </summary>
        public const string WysiwygName = "Wysiwyg";

        public ExcelOption(ExcelOptionConfig config) : base(config)
        {
            ExcelReportBook book;
            try
            {
                // Opened from a copy in memory: the book opens editable only, and the option file
                // itself is left untouched and may stay open elsewhere. The copy must be able to
                // grow, as closing the book may rewrite the package larger than the file.
                var copy = new MemoryStream();
                copy.Write(File.ReadAllBytes(config.Path));
                book = new ExcelReportBook(copy, true);
            }
            catch (Exception ex)
            {
                throw new OfficeOptionException(Resources.MsgErrorReadExcelFileFailed + " (" + config.Path + ")\r\n" + ex.Message, ex);
            }

            using (book)
            {
                ExcelReportSheet sheet;
                try
                {
                    sheet = book.GetExcelReportSheet(config.SheetName);
                }
                catch (Exception ex)
                {
                    throw new OfficeOptionException(Resources.MsgErrorReadExcelSheetFailed + " (" + config.SheetName + ")", ex);
                }
                if (sheet == null)
                {
                    throw new OfficeOptionException(Resources.MsgErrorReadExcelSheetFailed + " (" + config.SheetName + ")");
                }

                foreach (var name in sheet.GetDefinedNamesData().Keys)
                {
                    string value = null;
                    book.TryGetValueByDefinedName(name, ref value);
                    optionData[name] = value;
                }

                reportInfo = book.GetInfo<OfficeReportConfig>();
            }

            if (optionData.TryGetValue(WysiwygName, out var wysiwyg) && !bool.TryParse(wysiwyg, out _))
            {
                throw new OfficeOptionException(Resources.MsgErrorInvalidWysiwyg + " (" + WysiwygName + ": " + wysiwyg + ")");
            }

            if (optionData.TryGetValue(PagebreaksName, out var pagebreaks)
                && !(pagebreaks ?? string.Empty).Split(',').All(o => int.TryParse(o.Trim(), out var row) && row > 0))
            {
                throw new OfficeOptionException(Resources.MsgErrorInvalidPagebreaks + " (" + PagebreaksName + ": " + pagebreaks + ")");
            }
        }
    }
}
