/*
 * Reads cell values from one worksheet of an ExcelReportBook and turns the stored text into
 * display strings. The constructor asks the book for the worksheet part by name and throws if
 * there is none, so every later call works on that part. A lookup by address finds the cell, then
 * routes it by data type. Untyped cells are numeric and go through style-based formatting as
 * dates, durations or numbers, using the book's styles part and numbering formats. Typed cells
 * resolve shared strings and booleans. The book also supplies the shared string table and the
 * defined names.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace TorvaTra.RALTALIX.FRExcelReport
{
    public class ExcelReportSheet
    {

        private WorksheetPart _wsPart;
        private ExcelReportBook _book;

        public string Name { get; private set; }

        /// <summary>
        /// Throws OfficeReportException when the book is null or has no worksheet with this name;
        /// in the second case the sheet name is added to the message.
        /// </summary>
        public ExcelReportSheet(ExcelReportBook book,string sheetName)
        {
            this.Name = sheetName;
            if (book is null)
            {
                throw new OfficeReportException(Properties.Resources.Msg_Err_UnexpectedErrorOccurred);
            }
            this._book = book;

            // Finds sheet according to the name entered and uses its corresponding documentPart
            var wsPart = this._book.GetWorksheetPart(sheetName);

            if(wsPart is null)
            {
                throw new OfficeReportException(Properties.Resources.Msg_Err_TargetExcelSheetNotFound + " (" + sheetName + ")"); 
            }

            this._wsPart = wsPart;

        }

        /// <summary>
        /// shows or hides gridlines of the sheet
        /// </summary>
        public void ShowGridLines(bool visible)
        {
            if (this._wsPart is null)
            {
                return;
            }
            // When the sheet has no SheetViews element, the empty sequence makes this a no-op;
            // otherwise every view of the sheet gets the same setting.
            foreach (OpenXmlElement sheetView in this._wsPart.Worksheet.SheetViews ?? Enumerable.Empty<OpenXmlElement>())
            {
                ((SheetView)sheetView).ShowGridLines = visible;
            }
        }

        /// <summary>
        /// Delegates to the book, passing this sheet's name.
        /// </summary>
        public Dictionary<string, string> GetDefinedNamesData()
        {
            return this._book.GetDefinedNamesData(this.Name);
        }

        /// <summary>
        /// Given address, gets the value of a cell in a worksheet
        /// </summary>
        /// <param name="address">Address of the cell</param>
        public string GetCellValue(string address)
        {
            // Null format code and type let the cell's own style choose how a number is shown.
            return this.GetCellValue(address,null,null);            
        }

        /// <summary>
        /// Given address, gets the value of a cell in a worksheet
        /// </summary>
        /// <param name="address">Address of the cell</param>
        public string GetCellValue(string address, string formatCode, string formatType)
        {
            if (this._wsPart is null || string.IsNullOrEmpty(address))
            {
                return null;
            }

            // Scans every cell of the sheet on each call, so cost grows with sheet size. Matching
            // ignores case, so "b3" finds "B3"; an address with no stored cell yields null.
            IEnumerable<Cell> cells = this._wsPart.Worksheet.Descendants<Cell>();
            if (cells is null)
            {
                return null;
            }
            IEnumerable<Cell> cellFilter = cells.Where(o => string.Compare(o.CellReference, address, StringComparison.OrdinalIgnoreCase) == 0);

            Cell cell = cellFilter?.FirstOrDefault();

            return this.GetCellValue(cell,formatCode,formatType);

        }
        public string GetCellValue(Cell cell,string formatCode,string formatType)
        {

            // Get cell value, with exception of date and timespan
            if(cell is null)
            {
                return null; 
            }

            // A cell without a data type holds a number, including dates and times stored as
            // serials, so it goes through style formatting. Typed cells skip it, and the format
            // arguments are ignored for them.
            if(cell.DataType?.Value == null)
            {
                return this.GetNumberingFormatValue(cell, formatCode, formatType);
            }
            else
            {
                return this.GetCellValue(cell);
            }

        }
        public string GetCellValue(Cell cell)
        {

            if (cell is null)
            {
                return null;
            }

            string value = cell.CellValue?.Text;

            EnumValue<CellValues> dataType = cell.DataType;
            // Empty text or a missing data type returns the stored text as is, with no lookup.
            if (string.IsNullOrEmpty(value) || dataType == null)
            {
                return value;
            }

            switch (dataType?.Value)
            {
                case CellValues.SharedString:
                    // For shared strings, look up the value in the SharedStringTable.
                    var stringTable = this._book.ExcelReportStringTable;

                    // If the shared string table is missing, something is wrong.
                    // Just return the index that is in the cell.
                    if (stringTable is null)
                    {
                        break;
                    }

                    // The cell text is a zero-based index into the shared string items; "3"
                    // selects the fourth item. It is parsed with the current culture.
                    OpenXmlElement element = stringTable.SharedStringTable.ElementAt(int.Parse(value, CultureInfo.CurrentCulture));
                    if (element.HasChildren && element.ChildElements.Count == 1)
                    {
                        // get the value
                        value = element?.FirstChild?.InnerText;
                    }
                    else
                    {
                        // get value from concatinated runs of rich text
                        StringBuilder sb = new StringBuilder();
                        // A rich text item keeps its text in several runs; the "t" and "r"
                        // children are joined in order, and any other child is skipped.
                        foreach (OpenXmlElement childElement in element.ChildElements)
                        {
                            switch (childElement.LocalName)
                            {
                                case "t": sb.Append(childElement.InnerText); break;
                                case "r": sb.Append(childElement.InnerText); break;
                            }
                        }
                        value = sb.ToString();
                    }

                    break;
                // Only "0" reads as FALSE; "1" or any other text reads as TRUE.
                case CellValues.Boolean:
                    switch (value)
                    {
                        case "0":
                            value = "FALSE";
                            break;
                        default:
                            value = "TRUE";
                            break;
                    }
                    break;
                // Other data types return the stored text unchanged.
                default:
                    value = cell.CellValue?.Text;
                    break;

            }


            return value;
        }



        /// <summary>
        /// Formats a numeric cell. The caller's formatCode and formatType take priority. Otherwise
        /// the format id of the cell's style and any matching custom numbering format decide the
        /// result.
        /// </summary>
        private string GetNumberingFormatValue(Cell cell, string formatCode, string formatType)
        {
            if(cell is null)
            {
                return null;
            }
            string cellValueString = cell.CellValue?.Text;

            var stylePart = this._book.ExcelReportStylesPart;
            var numberFormats = this._book.ExcelReportNumberingFormats;

            if (stylePart is null)
            {
                return cellValueString;
            }

            // Text that does not parse as an invariant-culture number is returned unformatted.
            if(double.TryParse(cellValueString, NumberStyles.Float, CultureInfo.InvariantCulture, out double doubleValue) == false)
            {
                return cellValueString;
            }

            // Get the Style Index of the cell
            var cellStyleIndex = cell.StyleIndex?.Value ?? 0U;

            // Get the CellFormat based on the StyleIndex of the cell
            Stylesheet styleSheet = stylePart.Stylesheet;
            // A cell without a style index uses entry 0, the default cell format; the index is a
            // position in CellFormats.
            var cellFormat = (CellFormat)styleSheet.CellFormats.ElementAt((int)cellStyleIndex);

            // Using the numberFormat id and get more info
            var numberFormatId = cellFormat.NumberFormatId.Value;

            // Only when the caller gave no format code is a custom numbering format with the same
            // id used. Built-in ids have no such entry, so formatCode stays null for them.
            if (numberFormats is not null && numberFormats.Any() && string.IsNullOrEmpty(formatCode))
            {
                var cellNumberFormat = numberFormats.Where(o => ((NumberingFormat)o).NumberFormatId.Value == cellFormat.NumberFormatId.Value).FirstOrDefault();

                if (cellNumberFormat != null)
                {
                    formatCode = ((NumberingFormat)cellNumberFormat).FormatCode;
                }
            }

            // Without a format type, the style's format id decides. Ids 14 to 22 format as dates,
            // 45 to 47 as durations, and any other id falls through to a plain number that ignores
            // formatCode.
            if (string.IsNullOrEmpty(formatType))
            {
                // Date and Time format
                if (numberFormatId >= 14 && numberFormatId <= 22)
                {
                    return GetDateFormat(doubleValue, formatCode);
                }

                if (numberFormatId >= 45 && numberFormatId <= 47)
                {
                    return GetTimeSpanFormat(doubleValue, formatCode);
                }
            }else
            {
                // Format type names match without regard to case; an unrecognised name falls back
                // to a plain number.
                if (string.Compare(formatType, "DateTime", StringComparison.OrdinalIgnoreCase)==0)
                {
                    return GetDateFormat(doubleValue, formatCode);
                }
                if (string.Compare(formatType, "TimeSpan", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return GetTimeSpanFormat(doubleValue, formatCode);
                }
                if (string.Compare(formatType, "Double", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return GetDoubleFormat(doubleValue, formatCode);
                }
            }
            // The fallback drops formatCode and uses the current culture, so 1234.5 prints as
            // "1234,5" under a comma-decimal culture.
            return GetDoubleFormat(doubleValue, null);

        }

        /// <summary>
        /// The value is an OLE Automation serial: 1.5 is 31 December 1899 at 12:00. Without a code,
        /// the long date pattern of the current culture is used.
        /// </summary>
        private static string GetDateFormat(double value, string formatCode)
        {
            if (string.IsNullOrEmpty(formatCode))
            {
                return DateTime.FromOADate(value).ToLongDateString();
            }
            else
            {
                return DateTime.FromOADate(value).ToString(formatCode, CultureInfo.CurrentCulture);
            }

        }

        /// <summary>
        /// The value is in days, so 0.5 gives "12:00:00" with no code; a code must be a TimeSpan
        /// custom format string.
        /// </summary>
        private static string GetTimeSpanFormat(double value, string formatCode)
        {
            if (string.IsNullOrEmpty(formatCode))
            {
                return TimeSpan.FromDays(value).ToString();
            }
            else
            {
                return TimeSpan.FromDays(value).ToString(formatCode, CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// Without a code the general "G" format of the current culture is used.
        /// </summary>
        private static string GetDoubleFormat(double value,string formatCode)
        {
            if(string.IsNullOrEmpty(formatCode))
            {
                return value.ToString(CultureInfo.CurrentCulture);
            }else
            {
                return value.ToString(formatCode, CultureInfo.CurrentCulture);
            }            
        }



    }
}
