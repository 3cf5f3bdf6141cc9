// Stand-in for the FastReport report engine (its XLSX export): written from the calls in parts
// 006 and 007, not the engine's code. Writes one worksheet for each prepared page through
// DocumentFormat.OpenXml, laid out as Excel writes one: a sheet view per sheet, text as shared
// strings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace FastReport.Export.OoXML
{
    public class Excel2007Export : ExportBase
    {
        public enum PrintFitMode
        {
            NoScaling,
            FitAllColumsOnOnePage
        }

        // Layout settings of the engine's page layout; the stand-in's plain grid keeps them only.
        public bool Wysiwyg { get; set; }
        public bool PageBreaks { get; set; }
        public bool Seamless { get; set; }
        public bool PrintOptimized { get; set; }

        /// <summary>
        /// FitAllColumsOnOnePage makes each sheet print one page wide.
        /// </summary>
        public PrintFitMode PrintFit { get; set; }

        internal override void Export(Report report, Stream stream)
        {
            using (var doc = SpreadsheetDocument.Create(stream, SpreadsheetDocumentType.Workbook))
            {
                // Writes the core properties part that Office documents carry.
                doc.PackageProperties.Created = DateTime.Now;
                var workbookPart = doc.AddWorkbookPart();
                workbookPart.Workbook = new Workbook();
                var sheets = workbookPart.Workbook.AppendChild(new Sheets());
                var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                var stringTable = new SharedStringTable();
                var stringIndexes = new Dictionary<string, int>(StringComparer.Ordinal);
                uint sheetId = 1;
                foreach (var page in report.PreparedPages)
                {
                    var sheetData = new SheetData();
                    for (int r = 0; r < page.Rows.Count; r++)
                    {
                        var row = new Row { RowIndex = (uint)(r + 1) };
                        for (int c = 0; c < page.Rows[r].Length; c++)
                        {
                            string text = page.Rows[r][c] ?? string.Empty;
                            if (!stringIndexes.TryGetValue(text, out int index))
                            {
                                index = stringIndexes.Count;
                                stringIndexes.Add(text, index);
                                stringTable.Append(new SharedStringItem(new Text(text) { Space = SpaceProcessingModeValues.Preserve }));
                            }
                            // Every cell is written as shared-string text with no style index, and
                            // the workbook gets no styles part. FastReport's Excel export instead
                            // keeps the fonts, borders and fills of the report objects.
                            row.Append(new Cell
                            {
                                CellReference = ColumnLetters(c) + (r + 1),
                                DataType = CellValues.SharedString,
                                CellValue = new CellValue(index.ToString(System.Globalization.CultureInfo.InvariantCulture))
                            });
                        }
                        sheetData.Append(row);
                    }

                    var worksheet = new Worksheet();
                    bool fit = PrintFit == PrintFitMode.FitAllColumsOnOnePage;
                    if (fit)
                    {
                        worksheet.Append(new SheetProperties(new PageSetupProperties { FitToPage = true }));
                    }
                    worksheet.Append(new SheetViews(new SheetView { WorkbookViewId = 0U }));
                    worksheet.Append(sheetData);
                    if (fit)
                    {
                        worksheet.Append(new PageSetup { FitToWidth = 1, FitToHeight = 0 });
                    }
                    var worksheetPart = workbookPart.AddNewPart<WorksheetPart>();
                    worksheetPart.Worksheet = worksheet;
                    sheets.Append(new Sheet
                    {
                        Id = workbookPart.GetIdOfPart(worksheetPart),
                        SheetId = sheetId,
                        Name = SheetName(page.Title, sheetId, names)
                    });
                    sheetId++;
                }
                workbookPart.AddNewPart<SharedStringTablePart>().SharedStringTable = stringTable;
                workbookPart.Workbook.Save();
            }
        }

        private static string ColumnLetters(int index)
        {
            string s = string.Empty;
            for (int i = index + 1; i > 0; i = (i - 1) / 26)
            {
                s = (char)('A' + (i - 1) % 26) + s;
            }
            return s;
        }

        /// <summary>
        /// A name Excel accepts: no []:*?/\ characters, at most 31 long, unique in the workbook.
        /// </summary>
        private static string SheetName(string title, uint sheetId, HashSet<string> used)
        {
            string name = new string((title ?? string.Empty).Where(ch => "[]:*?/\\".IndexOf(ch) < 0).ToArray());
            if (name.Length == 0)
            {
                name = "Sheet" + sheetId;
            }
            if (name.Length > 31)
            {
                name = name.Substring(0, 31);
            }
            string baseName = name;
            for (int n = 2; !used.Add(name); n++)
            {
                string suffix = "(" + n + ")";
                name = baseName.Substring(0, Math.Min(baseName.Length, 31 - suffix.Length)) + suffix;
            }
            return name;
        }
    }
}
