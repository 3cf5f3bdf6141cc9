/*
 * Tests the generator's option reading, output file naming and command-line parsing.
 * WriteOptionBook builds an xlsx whose sheet "Option" holds three values in column B, each
 * reachable through a defined name. It then repacks the zip and clears two flag bits in every
 * entry header before ExcelOption reads the file. The ExcelOption tests check the values read, the
 * document title, and the exceptions raised for a missing file, a wrong sheet name or values that
 * do not parse. The last two tests call the static output-name helper and GeneratorParameter with
 * argument arrays, and use no files.
 */
using System;
using System.IO;
using System.IO.Compression;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using TorvaTra.RALTALIX.FRDesignCore;
using TorvaTra.RALTALIX.Generator.Core;
using TorvaTra.RALTALIX.Generator.Core.Exceptions;
using TorvaTra.RALTALIX.Generator.Core.Options;
using Xunit;

namespace TorvaTra.RALTALIX.Tests.Generator
{
    public class OptionAndParameterTests
    {
        /// <summary>
        /// An option workbook: sheet "Option" with values in column B, each under a defined name.
        /// </summary>
        private static string WriteOptionBook(string dir, string wysiwyg, string pagebreaks)
        {
            // A fresh GUID name for each call lets one test write several books into the same
            // directory without clashes.
            var path = Path.Combine(dir, Guid.NewGuid().ToString("N") + ".xlsx");
            var values = new[] { ("UserName", "Alice"), ("Wysiwyg", wysiwyg), ("Pagebreaks", pagebreaks) };
            using (var doc = SpreadsheetDocument.Create(path, SpreadsheetDocumentType.Workbook))
            {
                var wb = doc.AddWorkbookPart();
                wb.Workbook = new Workbook();
                var ws = wb.AddNewPart<WorksheetPart>();
                var data = new SheetData();
                var names = new DefinedNames();
                for (var i = 0; i < values.Length; i++)
                {
                    // Rows are 1-based, so value i lands in B(i+1): UserName in B1, Wysiwyg in B2
                    // and Pagebreaks in B3. Each defined name points at that same cell as an
                    // absolute reference.
                    var row = (uint)(i + 1);
                    data.Append(new Row(new Cell() { CellReference = "B" + row, DataType = CellValues.String, CellValue = new CellValue(values[i].Item2) }) { RowIndex = row });
                    names.Append(new DefinedName("Option!$B$" + row) { Name = values[i].Item1 });
                }
                ws.Worksheet = new Worksheet(data);
                // The workbook schema puts sheets before definedNames, so the two are appended in
                // that order.
                wb.Workbook.Append(new Sheets(new Sheet() { Id = wb.GetIdOfPart(ws), SheetId = 1, Name = "Option" }), names);
                // The first test reads this title back as ReportInfo.Title.
                doc.PackageProperties.Title = "Option title";
            }
            // Written again at the smallest size, with bits 1 and 2 of each entry's flags (the
            // deflate option) left clear as other writers leave them: closing the book then
            // rewrites the entries it read at the normal compression, larger than the file.
            var copy = new MemoryStream();
            // The whole file is read into memory first, so the source archive holds no handle on
            // the path that is overwritten below.
            using (var source = new ZipArchive(new MemoryStream(File.ReadAllBytes(path))))
            using (var target = new ZipArchive(copy, ZipArchiveMode.Create, true))
            {
                foreach (var entry in source.Entries)
                {
                    using (var from = entry.Open())
                    using (var to = target.CreateEntry(entry.FullName, CompressionLevel.SmallestSize).Open())
                    {
                        from.CopyTo(to);
                    }
                }
            }
            // The flags stand 6 bytes into a local header (PK\3\4), 8 into a central one (PK\1\2).
            var bytes = copy.ToArray();
            // The loop stops while i + 8 is still inside the array, so reading the 4-byte
            // signature and writing at offset 6 or 8 never run past the end.
            for (var i = 0; i + 8 < bytes.Length; i++)
            {
                var signature = BitConverter.ToUInt32(bytes, i);
                if (signature == 0x04034b50 || signature == 0x02014b50)
                {
                    // Masking with 0xF9 clears only bits 1 and 2 of the low flag byte. For
                    // example, 0x06 becomes 0x00 and 0x0E becomes 0x08.
                    bytes[i + (signature == 0x04034b50 ? 6 : 8)] &= 0xF9;
                }
            }
            File.WriteAllBytes(path, bytes);
            return path;
        }

        [Fact]
        public void ExcelOption_ReadsParametersAndDocumentInfo()
        {
            var dir = DecompressTests.NewDir();
            // Starts from the configured ExcelOptionConfig so that its other settings apply, and
            // replaces only the path.
            var config = GeneratorConfig.ReadConfig().ExcelOptionConfig;
            config.Path = WriteOptionBook(dir, "true", "20, 40");

            var option = new ExcelOption(config);

            // The lowercase key still finds "UserName", so lookups in OptionData ignore case.
            Assert.Equal("Alice", option.OptionData["username"]);
            Assert.Equal("20, 40", option.OptionData["Pagebreaks"]);
            Assert.Equal("Option title", option.ReportInfo.Title);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ExcelOption_RefusesMissingFileOrSheetAndInvalidValues()
        {
            var dir = DecompressTests.NewDir();
            ExcelOptionConfig Config(string path, string sheet) => new ExcelOptionConfig() { Path = path, SheetName = sheet };

            // Each case changes one thing: no file, a sheet name the book lacks, a Wysiwyg value
            // that is not a boolean, and a Pagebreaks list that holds a non-number.
            Assert.Throws<OfficeOptionException>(() => new ExcelOption(Config(Path.Combine(dir, "none.xlsx"), "Option")));
            Assert.Throws<OfficeOptionException>(() => new ExcelOption(Config(WriteOptionBook(dir, "true", "20"), "Other")));
            Assert.Throws<OfficeOptionException>(() => new ExcelOption(Config(WriteOptionBook(dir, "maybe", "20"), "Option")));
            Assert.Throws<OfficeOptionException>(() => new ExcelOption(Config(WriteOptionBook(dir, "true", "20,x"), "Option")));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void GetDefaultOutputFileName_PutsDesignNameBeforeArchiveName()
        {
            var zip = Path.Combine("data", "run1.zip");

            // The design name and an underscore go in front of the archive's base name. The export
            // type replaces the zip extension, and the folder is kept.
            Assert.Equal(Path.Combine("data", "Sales_run1.xlsx"), GeneratorCtl.GetDefaultOutputFileName(zip, "xlsx", "Sales"));
            // With no type and no design name, only the archive's extension is dropped.
            Assert.Equal(Path.Combine("data", "run1"), GeneratorCtl.GetDefaultOutputFileName(zip, null, null));
        }

        [Fact]
        public void GeneratorParameter_ParsesTheDesktopOptions()
        {
            var design = Path.Combine("Designs", "Server.W1.json");

            // Arguments come in flag/value pairs: -d for the design file, -t for the export type,
            // -o for the output file.
            var param = new GeneratorParameter(new[] { "-d", design, "-t", "xlsx", "-o", "out.xlsx" });

            Assert.Equal(design, param.DesignFile);
            Assert.Equal("out.xlsx", param.OutFile);
            // The export type stays as text until this call parses it. The call returns whether
            // the text matched a type and sets ExportType.
            Assert.True(param.ValidateSetExportTypeFromStrExportType());
            Assert.Equal(FRExportType.XLSX, param.ExportType);
            Assert.Equal("windows", param.GetDesignTarget());
            Assert.Equal(Path.Combine("Designs", "Server.W1"), param.DesignFileWithoutExtension);

            // An unknown type such as "abc" makes validation return false without throwing. An
            // unknown flag such as -x makes the constructor itself throw ArgumentException.
            Assert.False(new GeneratorParameter(new[] { "-t", "abc" }).ValidateSetExportTypeFromStrExportType());
            Assert.Throws<ArgumentException>(() => new GeneratorParameter(new[] { "-x" }));
        }
    }
}
