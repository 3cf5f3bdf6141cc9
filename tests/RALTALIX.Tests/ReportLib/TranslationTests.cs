/*
 * Tests Translation, which loads three JSON tables: labels keyed by element path, value groups,
 * and maps tying a path to a value group (Type 1) or a named conversion method (Type 2). Each test
 * writes the tables into its own temporary folder and builds a Translation from the three paths.
 * The export test also writes the tables back out and reads them again, both directly and as
 * default-named files.
 */
using System;
using System.IO;
using TorvaTra.RALTALIX.TranslationDataModel;
using TorvaTra.RALTALIXReportLib;
using Xunit;

namespace TorvaTra.RALTALIX.Tests.ReportLib
{
    /// <summary>
    /// The default table files are named relative to the current directory, which is
    /// process-wide, so the tests that change it run alone.
    /// </summary>
    [CollectionDefinition(Name, DisableParallelization = true)]
    public class CurrentDirectoryCollection
    {
        /// <summary>
        /// Shared with the attribute on TranslationTests, so every test touching the current
        /// directory joins one non-parallel collection.
        /// </summary>
        public const string Name = "Current directory";
    }

    [Collection(CurrentDirectoryCollection.Name)]
    public class TranslationTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance per test, so each test gets its own folder, removed again
        /// in Dispose.
        /// </summary>
        private readonly string _dir = Directory.CreateTempSubdirectory("raltalix-translation-").FullName;

        private const string Labels = @"[
  { ""XPath"": ""Root/Item/Name"", ""DisplayLable"": ""Item {0} name"" },
  { ""XPath"": ""Root/Item/State"", ""DisplayLable"": ""State"" }
]";

        /// <summary>
        /// Group onoff holds the edge cases: a null Source, and Id 4 flagged IsDefault 1 as the
        /// fallback. yesno has no default.
        /// </summary>
        private const string Values = @"[
  { ""Id"": 1, ""Group"": ""onoff"", ""Source"": ""1"", ""DisplayValue"": ""On"", ""IsDefault"": 0 },
  { ""Id"": 2, ""Group"": ""onoff"", ""Source"": ""0"", ""DisplayValue"": ""Off"", ""IsDefault"": 0 },
  { ""Id"": 3, ""Group"": ""onoff"", ""Source"": null, ""DisplayValue"": ""Unset"", ""IsDefault"": 0 },
  { ""Id"": 4, ""Group"": ""onoff"", ""Source"": ""?"", ""DisplayValue"": ""Other"", ""IsDefault"": 1 },
  { ""Id"": 5, ""Group"": ""yesno"", ""Source"": ""Y"", ""DisplayValue"": ""Yes"", ""IsDefault"": 0 }
]";

        /// <summary>
        /// The Flag map puts quoted and plain constant arguments after the method name, and Missing
        /// names a class that does not exist.
        /// </summary>
        private const string Maps = @"[
  { ""XPath"": ""Root/Item/State"", ""Type"": 1, ""TranslationGroup"": ""onoff"" },
  { ""XPath"": ""Root/Item/Answer"", ""Type"": 1, ""TranslationGroup"": ""yesno"" },
  { ""XPath"": ""Root/Item/Startup"", ""Type"": 2, ""ClassName"": ""TorvaTra.RALTALIXReportLib.Convert.WindowsServiceSettings"", ""MethodName"": ""ConvertStartupType"" },
  { ""XPath"": ""Root/Item/Flag"", ""Type"": 2, ""ClassName"": ""TorvaTra.RALTALIXReportLib.Convert.DisplayControl"", ""MethodName"": ""ConvertToEnabled \""on air\"" off"" },
  { ""XPath"": ""Root/Item/Missing"", ""Type"": 2, ""ClassName"": ""No.Such.Class"", ""MethodName"": ""Convert"" }
]";

        private string Write(string name, string json)
        {
            string path = Path.Combine(_dir, name);
            File.WriteAllText(path, json);
            return path;
        }

        private Translation Load() => new Translation(
            Write(Translation.LabelTranslationsFileName, Labels),
            Write(Translation.ValueTranslationsFileName, Values),
            Write(Translation.ValueTranslationMapsFileName, Maps));

        public void Dispose() => Directory.Delete(_dir, true);

        [Fact]
        public void LabelsAndValuesAreTranslatedFromTheThreeTables()
        {
            using Translation translation = Load();

            // Labels: index-free, case-insensitive match; {0} takes the element index; unmapped
            // paths show their last segment.
            Assert.Equal("Item 2 name", translation.GetDisplayLabel("Root/Item(2)/Name"));
            Assert.Equal("State", translation.GetDisplayLabel("root/item(1)/state"));
            Assert.Equal("Other(3)", translation.GetDisplayLabel("Root/Other(3)"));
            // With the second argument 2, the result is the raw Item(1) segment rather than the
            // State label.
            Assert.Equal("Item(1)", translation.GetDisplayLabel("Root/Item(1)/State", 2));

            // Type 1: value groups, null source, default entry; a group without default passes
            // the source through.
            Assert.Equal("On", translation.GetDisplayValue("Root/Item(1)/State", "1"));
            Assert.Equal("Unset", translation.GetDisplayValue("Root/Item(1)/State", null));
            // 7 matches no Source in onoff, so the IsDefault entry answers.
            Assert.Equal("Other", translation.GetDisplayValue("Root/Item(1)/State", "7"));
            Assert.Equal("Yes", translation.GetDisplayValue("Root/Item/Answer", "y"));
            Assert.Equal("n", translation.GetDisplayValue("Root/Item/Answer", "n"));

            // Type 2: a conversion method named in the map, with constant arguments after its name.
            Assert.Equal("自動 (遅延開始)", translation.GetDisplayValue("Root/Item(4)/Startup", "21"));
            // The map's "on air" and off arrive as extra arguments, and the stored value chooses
            // between them.
            Assert.Equal("on air", translation.GetDisplayValue("Root/Item/Flag", "1"));
            Assert.Equal("off", translation.GetDisplayValue("Root/Item/Flag", "false"));
            // An unknown class in a Type 2 map falls back to the source value instead of throwing.
            Assert.Equal("x", translation.GetDisplayValue("Root/Item/Missing", "x"));
            Assert.Equal("x", translation.GetDisplayValue("Root/Unmapped", "x"));
        }

        [Fact]
        public void ExportedTablesImportAgain()
        {
            // Written without names, to the default file names in the current directory.
            string current = Environment.CurrentDirectory;
            // Pointing the current directory inside _dir keeps the default-named exports there,
            // where Dispose removes them.
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(_dir, "out")).FullName;
            try
            {
                using (Translation translation = Load())
                {
                    translation.OutputTranslationData();
                }

                using (var reread = new JsonDataFileOperator<ValueTranslationEntity>())
                {
                    reread.Import(Translation.ValueTranslationsFileName);
                    Assert.Equal(5, reread.Data.Count);
                    // Index 2 is the Id 3 row, so a null Source survives the round trip; index 3
                    // is the default row.
                    Assert.Null(reread.Data[2].Source);
                    Assert.Equal(1, reread.Data[3].IsDefault);
                }
                // Null paths fall back to the default file names, which resolve against the
                // directory just written.
                using (Translation translation = new Translation(null, null, null))
                {
                    Assert.Equal("Item 2 name", translation.GetDisplayLabel("Root/Item(2)/Name"));
                    Assert.Equal("on air", translation.GetDisplayValue("Root/Item/Flag", "1"));
                }
            }
            finally
            {
                // Restored before Dispose deletes _dir, because on Windows a folder in use as the
                // current directory cannot be removed.
                Environment.CurrentDirectory = current;
            }

            var empty = new JsonDataFileOperator<LabelTranslationEntity>();
            // An operator with no data still rejects a null file name, and importing a missing
            // file raises FileNotFoundException.
            Assert.Throws<ArgumentNullException>(() => empty.Export(null));
            Assert.Throws<FileNotFoundException>(() => empty.Import(Path.Combine(_dir, "none.json")));
        }
    }
}
