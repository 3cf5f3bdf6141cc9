using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Management.Automation.Language;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Xml.Linq;
using TorvaTra.RALTALIX.CollectSequence;
using TorvaTra.RALTALIX.Config;
using TorvaTra.RALTALIX.Util;
using Xunit;

namespace TorvaTra.RALTALIX.Tests.Collector
{
    /// <summary>
    /// The embedded default definition: what it names resolves, and a run
    /// with no -def on this machine, with the stand-ins of stubs/ on PATH and PSModulePath (Tools.StandIns).
    /// </summary>
    [Collection(CollectorConsoleCollection.Name)]
    public class DefaultDefinitionTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own temp folder, and
        /// Dispose deletes it.
        /// </summary>
        private readonly string _dir = Directory.CreateTempSubdirectory("raltalix-").FullName;

        public void Dispose() => Directory.Delete(_dir, true);

        private static readonly Assembly Collector = typeof(Program).Assembly;

        [Fact]
        public void EmbeddedDefinition_EveryClassAndEntryPointResolves()
        {
            // An empty path reads the embedded default definition, the same one a run without -def
            // uses.
            var sequences = SequenceDatas.ReadConfig(string.Empty).GetSequenceData();
            // Indexes must be unique, because the result records are matched to sequences by index
            // in the second test.
            Assert.Equal(sequences.Length, sequences.Select(o => o.Index).Distinct().Count());
            // Instance calls in scripts can't be typed without running them, so they are checked
            // only by name against every public method of the collector.
            var methodNames = Collector.GetExportedTypes().SelectMany(o => o.GetMethods()).Select(o => o.Name).ToHashSet();

            foreach (var sequence in sequences)
            {
                var exec = sequence.ExecData;
                var config = Factory.CreateConfigBase(exec.ClassName, 1);
                Assert.NotNull(config);
                if (config is MethodConfig)
                {
                    // MethodConfig's Type.GetType finds a class of the collector or of the core library.
                    var className = exec.GetSingleParam(SequenceData.TypeClass);
                    var type = Collector.GetType(className) ?? Type.GetType(className);
                    // The overload is chosen by the runtime types of the given parameters, so a
                    // string parameter only matches a method taking a string.
                    var types = exec.GetParams(SequenceData.TypeParam).Select(o => o.GetType()).ToArray();
                    var method = type?.GetMethod(exec.GetSingleParam(SequenceData.TypeMethod), types);
                    // The method must exist and be static, because it is called without an
                    // instance.
                    Assert.True(method is { IsStatic: true }, $"[{sequence.Index}] {className}");
                    continue;
                }

                // Each check and command runs with the scripts in front of it.
                var script = string.Concat(exec.GetParams(SequenceData.TypeScript).Select(o => CommonUtil.ReadTextFile(o, Encoding.UTF8) + "\n"));
                // A script parameter whose file reads to blank text fails here; with no scripts
                // the text is empty.
                Assert.Equal(exec.GetParams(SequenceData.TypeScript).Length > 0, script.Trim().Length > 0);
                // Parse errors are ignored at this point because each command is parsed again
                // below together with the script, and there the errors are checked.
                var functions = Parser.ParseInput(script, out _, out _).FindAll(o => o is FunctionDefinitionAst, true)
                    .Select(o => ((FunctionDefinitionAst)o).Name).ToHashSet();
                foreach (var command in exec.GetParams(SequenceData.TypeCheck).Concat(exec.GetParams(SequenceData.TypeCommand)))
                {
                    // The "\n" added after each script keeps the appended command on its own line.
                    var ast = Parser.ParseInput(script + command, out _, out var errors);
                    Assert.Empty(errors);
                    foreach (var node in ast.FindAll(_ => true, true))
                    {
                        var where = $"[{sequence.Index}] {node.Extent.Text}";
                        switch (node)
                        {
                            // Only TorvaTra types are checked against the collector; other types
                            // are left to PowerShell.
                            case TypeExpressionAst { TypeName.FullName: var name } when name.StartsWith("TorvaTra."):
                                Assert.True(Collector.GetType(name) != null, where);
                                break;
                            // In [Type]::new, "new" is PowerShell's constructor shortcut, so any
                            // constructor satisfies it; FlattenHierarchy lets inherited public
                            // statics count.
                            case MemberExpressionAst { Static: true, Expression: TypeExpressionAst typeAst, Member: StringConstantExpressionAst member }
                                when typeAst.TypeName.FullName.StartsWith("TorvaTra."):
                                var type = Collector.GetType(typeAst.TypeName.FullName);
                                Assert.True(member.Value == "new"
                                    ? type?.GetConstructors().Length > 0
                                    : type?.GetMember(member.Value, BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).Length > 0, where);
                                break;
                            case InvokeMemberExpressionAst { Static: false, Member: StringConstantExpressionAst member }:
                                Assert.True(methodNames.Contains(member.Value), where);
                                break;
                            // A command whose name contains "-Raltalix" must be defined by one of
                            // the scripts run before it.
                            case CommandAst call when call.GetCommandName() is { } name && name.Contains("-Raltalix"):
                                Assert.True(functions.Contains(name), where);
                                break;
                        }
                    }
                }
            }
        }

        [Fact]
        public void NoDefinition_EveryJobLeavesARecord_DataWhereItRunsHere()
        {
            // These texts feed the jobs asserted at the end: GPOReport, GPResult (text and XML),
            // AccountPolicy and IpConfig.
            var saved = new Dictionary<string, string>
            {
                ["RALTALIX_STUB_GPOREPORT"] = "<html><body><table class=\"title\"><tr><td class=\"gponame\">Default Domain Policy</td></tr></table></body></html>",
                ["RALTALIX_STUB_GPRESULT_TEXT"] = "COMPUTER SETTINGS\r\n    Applied Group Policy Objects\r\n",
                ["RALTALIX_STUB_GPRESULT_XML"] = "<?xml version=\"1.0\" encoding=\"utf-8\"?><Rsop><ReadTime>2024-01-01T00:00:00</ReadTime></Rsop>",
                ["RALTALIX_STUB_SECEDIT_INF"] = "[System Access]\r\nMinimumPasswordLength = 8\r\n",
                ["RALTALIX_STUB_IPCONFIG"] = "Windows IP Configuration\r\n\r\n   Host Name . . . . . . . . . . . . : SRV01\r\n\r\n"
                    + "Ethernet adapter Ethernet0:\r\n\r\n   Description . . . . . . . . . . . : Example Adapter\r\n   Subnet Mask . . . . . . . . . . . : 255.255.255.0\r\n",
            };
            foreach (var (name, text) in saved)
            {
                Tools.StandIns.Save(name, text);
            }
            // Module lookups are kept for the process; this run must see the stand-in module.
            PSCommandUtil.InstalledModules.Clear();
            var zip = Path.Combine(_dir, "o.zip");
            var original = Console.Out;
            // Console output is silenced during the run and restored in finally, even if Main
            // throws.
            Console.SetOut(TextWriter.Null);
            int code;
            try
            {
                // There is no -def argument, so the run uses the embedded definition, the same one
                // the test above reads.
                code = Program.Main(new[] { "-out", zip, "-timeout", "120" });
            }
            finally
            {
                Console.SetOut(original);
            }

            Assert.Equal(0, code);
            using var archive = ZipFile.OpenRead(zip);
            using var result = JsonDocument.Parse(archive.GetEntry("raltalix_result.json").Open());
            var records = result.RootElement.GetProperty("results").EnumerateArray().ToList();
            var indexes = SequenceDatas.ReadConfig(string.Empty).GetSequenceData().Select(o => o.Index);
            // There is exactly one record per sequence, in the definition's order.
            Assert.Equal(indexes, records.Select(o => o.GetProperty("index").GetInt32()));
            // Here run the collector's own sequences and the jobs served by the stand-ins; the
            // others need Windows and end in an error or skip record with its reason.
            var runHere = new[] { "Collector", "GPOReport", "GPResult", "AccountPolicy", "IpConfig" };
            foreach (var record in records)
            {
                var title = record.GetProperty("title").GetString();
                var status = record.GetProperty("status").GetInt32();
                // Titles that run here must end with status 0; any other title needs a non-zero
                // status and a non-empty message.
                Assert.True(runHere.Contains(title) ? status == 0 : status != 0 && record.GetProperty("message").GetString().Length > 0, $"{title} {record}");
            }
            // This is the number of distinct Windows-only titles; adding or removing such a job in
            // the definition changes it.
            Assert.Equal(15, records.Select(o => o.GetProperty("title").GetString()).Distinct().Count(o => !runHere.Contains(o)));

            var data = XDocument.Load(archive.GetEntry("raltalix_data.xml").Open()).Root;
            Assert.NotEmpty(data.Element("Collector").Element("PowerShellVersion").Value);
            Assert.Equal("Default Domain Policy", data.Element("GPOReport").Element("GPOReport_GPO_Data").Element("GpoName").Value);
            Assert.StartsWith("COMPUTER SETTINGS", data.Element("GPResult").Element("Text").Value);
            Assert.Equal("2024-01-01T00:00:00", data.Element("GPResult").Element("Xml").Element("ReadTime").Value);
            Assert.Equal("8", data.Element("AccountPolicy").Element("MinimumPasswordLength").Value);
            Assert.Equal("SRV01", data.Element("IpConfig").Element("IpConfiguration").Element("HostName").Value);
            Assert.Equal("Example Adapter", data.Element("IpConfig").Element("NetworkAdapter").Element("Description").Value);
        }
    }
}
