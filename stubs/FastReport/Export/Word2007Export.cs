// Stand-in for the FastReport report engine (its DOCX export): written from the calls in parts
// 006 and 007, not the engine's code. Writes each prepared page as a heading and a table through
// DocumentFormat.OpenXml.
using System;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using WordTable = DocumentFormat.OpenXml.Wordprocessing.Table;

namespace FastReport.Export.OoXML
{
    public class Word2007Export : ExportBase
    {
        /// <summary>
        /// How a table row's height rule is written: at least the row height, or exactly it.
        /// </summary>
        public enum RowHeightType
        {
            AtLeast,
            Exact
        }

        // Layout settings of the engine's page layout; the stand-in's plain tables keep them only.
        public bool Wysiwyg { get; set; }
        public bool PrintOptimized { get; set; }

        public RowHeightType RowHeight { get; set; }

        internal override void Export(Report report, Stream stream)
        {
            using (var doc = WordprocessingDocument.Create(stream, WordprocessingDocumentType.Document))
            {
                // Writes the core properties part that Office documents carry.
                doc.PackageProperties.Created = DateTime.Now;
                var mainPart = doc.AddMainDocumentPart();
                var body = new Body();
                var rule = RowHeight == RowHeightType.Exact ? HeightRuleValues.Exact : HeightRuleValues.AtLeast;
                foreach (var page in report.PreparedPages)
                {
                    body.Append(Paragraph(page.Title));
                    int columns = page.Rows.Count == 0 ? 0 : page.Rows.Max(r => r.Length);
                    if (columns == 0)
                    {
                        continue;
                    }
                    var table = new WordTable(new TableProperties(new TableBorders(
                        new TopBorder { Val = BorderValues.Single }, new LeftBorder { Val = BorderValues.Single },
                        new BottomBorder { Val = BorderValues.Single }, new RightBorder { Val = BorderValues.Single },
                        new InsideHorizontalBorder { Val = BorderValues.Single }, new InsideVerticalBorder { Val = BorderValues.Single })));
                    table.Append(new TableGrid(Enumerable.Range(0, columns).Select(_ => new GridColumn { Width = "1800" })));
                    foreach (var cells in page.Rows)
                    {
                        var row = new TableRow(new TableRowProperties(new TableRowHeight { Val = 284, HeightType = rule }));
                        for (int c = 0; c < columns; c++)
                        {
                            row.Append(new TableCell(Paragraph(c < cells.Length ? cells[c] : string.Empty)));
                        }
                        table.Append(row);
                    }
                    body.Append(table);
                    body.Append(Paragraph(string.Empty));
                }
                // A4 portrait, in twentieths of a point.
                body.Append(new SectionProperties(new PageSize { Width = 11906, Height = 16838 }));
                mainPart.Document = new Document(body);
                mainPart.Document.Save();
            }
        }

        private static Paragraph Paragraph(string text)
        {
            return new Paragraph(new Run(new Text(text ?? string.Empty) { Space = SpaceProcessingModeValues.Preserve }));
        }
    }
}
