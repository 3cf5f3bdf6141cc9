/*
 * Tests the design configuration library. SplitLinesBuilder turns multi-line text into child rows
 * linked by id to a parent table. DesignConfig.ReadConfig parses a design JSON and merges default
 * settings with per-export-type ones, and throws its own exception on malformed JSON. ConfigEx
 * strips a design file's extension.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using TorvaTra.RALTALIX.FRDesignConfig;
using TorvaTra.RALTALIX.FRDesignConfig.Exceptions;
using TorvaTra.RALTALIX.FRDesignConfig.Extensions;
using Xunit;

namespace TorvaTra.RALTALIX.Tests.Office
{
    public class DesignConfigTests
    {
        /// <summary>
        /// The xlsx section overrides some of the default report and OpenXml settings. Its custom
        /// property differs from the default one only in the case of its name.
        /// </summary>
        private const string DesignJson = @"{
  ""IsCompare"": true,
  ""DefaultReportSettings"": { ""Wysiwyg"": true, ""Pagebreak"": true },
  ""ReportSettingsForXlsx"": { ""Pagebreak"": false, ""SeamlessTable"": true },
  ""DefaultOpenXmlSettings"": { ""Title"": ""Server report"", ""Creator"": ""design"",
    ""CustomProperties"": [ { ""Name"": ""Project"", ""ValuePropertyName"": ""VTLPWSTR"", ""Value"": ""default"" } ] },
  ""OpenXmlSettingsForXlsx"": { ""Creator"": ""xlsx"", ""ShowGridLines"": false,
    ""ConvertSheetNames"": { ""Sheet1"": ""Summary"" },
    ""CustomProperties"": [ { ""Name"": ""project"", ""ValuePropertyName"": ""VTLPWSTR"", ""Value"": ""xlsx"" } ] }
}";

        [Fact]
        public void SplitLinesBuilder_SplitsValuesIntoLinkedChildRows()
        {
            using (var ds = new DataSet())
            using (var builder = new SplitLinesBuilder(ds))
            {
                var parent = ds.Tables.Add("Report");
                var key = builder.CreateLinkParentKeyColumn("TextId");
                parent.Columns.Add(key);
                // The constraint ties the builder's lines table to the parent's key column, so
                // every line needs an existing parent row.
                builder.AddForeignKeyConstraint(key);
                // Before any lines are set, the next free id is 0.
                Assert.Equal(0, builder.GetNextId());

                parent.Rows.Add(0);
                // Both CRLF and LF end a line, so "a\r\nb\nc" gives three rows with indexes 0, 1
                // and 2.
                builder.SetSplitLines(0, "a\r\nb\nc");
                parent.Rows.Add(4);
                // Null text still gives one row, with index 0 and an empty value.
                builder.SetSplitLines(4, null);

                var lines = ds.Tables[SplitLinesBuilder.TableName].Rows.Cast<DataRow>()
                    .Select(o => o[SplitLinesBuilder.IdColumnName] + ":" + o[SplitLinesBuilder.IndexColumnName] + ":" + o[SplitLinesBuilder.ValueColumnName]);
                Assert.Equal(new[] { "0:0:a", "0:1:b", "0:2:c", "4:0:" }, lines);
                // The next id is one past the highest id used (4), not the number of rows.
                Assert.Equal(5, builder.GetNextId());
                // The constraint is named from the parent table, the key column and "Lines",
                // followed by "_FK".
                Assert.NotNull(ds.Tables[SplitLinesBuilder.TableName].Constraints["Report_TextId_Lines_FK"]);
                // A line whose id has no parent row breaks the foreign key.
                Assert.Throws<InvalidConstraintException>(() => builder.SetSplitLines(9, "x"));
            }
        }

        [Fact]
        public void ReadConfig_MergesDefaultAndPerTypeSettings()
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".json");
            try
            {
                // Written with a BOM, as editors often save the design .json.
                File.WriteAllText(path, DesignJson, new UTF8Encoding(true));
                // The file was written with a BOM just above, so this read shows that the BOM does
                // not break parsing.
                var config = DesignConfig.ReadConfig(path);

                Assert.True(config.IsCompare);
                // Cloning leaves DefaultReportSettings untouched, and Overwrite applies only the
                // per-type values that are set. Wysiwyg stays true, Pagebreak becomes false, and
                // SeamlessTable comes in as true.
                var settings = (ReportSettingsConfig)config.DefaultReportSettings.Clone();
                settings.Overwrite(config.ReportSettingsForXlsx);
                Assert.Equal((true, false, true), (settings.Wysiwyg, settings.Pagebreak, settings.SeamlessTable));
                // PrintOptimized appears in neither section, so it stays null.
                Assert.Null(settings.PrintOptimized);
                Assert.True(config.DefaultReportSettings.Pagebreak);
                // Overwrite with null must not throw.
                settings.Overwrite(null);

                var xlsx = config.GetOpenXmlSettingsForXlsx();
                // Title comes from the defaults, while Creator and ShowGridLines come from the
                // xlsx section.
                Assert.Equal(("Server report", "xlsx", false), (xlsx.Title, xlsx.Creator, xlsx.ShowGridLines));
                Assert.Equal("Summary", xlsx.ConvertSheetNames["Sheet1"]);
                // A per-type custom property replaces the default one of the same name.
                Assert.Equal("project=xlsx", xlsx.CustomProperties.Select(o => o.Name + "=" + o.Value).Single());

                var docx = config.GetOpenXmlSettingsForDocx();
                // The JSON has no docx section, so the docx settings are the defaults alone.
                Assert.Equal(("design", null), (docx.Creator, docx.PrintSizeWidth));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void ReadConfig_BadJson_ThrowsDesignConfigException()
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".json");
            try
            {
                File.WriteAllText(path, "{ \"IsCompare\": ");
                var ex = Assert.Throws<DesignConfigException>(() => DesignConfig.ReadConfig(path));
                // The exception message names the file that failed to parse.
                Assert.Contains(path, ex.Message);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Theory]
        [InlineData("Designs/Server.W1.json", "Designs/Server.W1")]
        [InlineData("Server.W1", "Server.W1")]
        public void RemoveDesignFileExtension_StripsOnlyDesignExtensions(string path, string expected)
        {
            // Only the design extension is removed. "Server.W1" keeps its ".W1".
            Assert.Equal(expected, ConfigEx.RemoveDesignFileExtension(path));
        }
    }
}
