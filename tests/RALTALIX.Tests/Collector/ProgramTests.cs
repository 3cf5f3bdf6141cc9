/*
 * Runs the collector's Program.Main in-process with command-line arguments, capturing its console
 * output through Run. Definition files are assembled from Sequence fragments in a per-test
 * temporary folder, and the resulting zip is opened to check its entries. The tests cover help
 * output, rejected arguments, a full run with skipped, failing and timed-out steps, stopping of
 * hung steps, and rejection of an unknown out_type. All tests share one non-parallel collection
 * because Console.Out and Program's statics are process-wide.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Xml.Linq;
using Xunit;

namespace TorvaTra.RALTALIX.Tests.Collector
{
    /// <summary>
    /// Program.Main writes to the console and keeps its runspace and archive in statics, so these
    /// tests run alone.
    /// </summary>
    [CollectionDefinition(Name, DisableParallelization = true)]
    public class CollectorConsoleCollection
    {
        /// <summary>
        /// The same string ties the CollectionDefinition to each Collection attribute, so both must
        /// use this constant.
        /// </summary>
        public const string Name = "Collector console";
    }

    /// <summary>
    /// The collector from its command line (the default definition in DefaultDefinitionTests).
    /// </summary>
    [Collection(CollectorConsoleCollection.Name)]
    public class ProgramTests : IDisposable
    {
        /// <summary>
        /// Holds the definition file, the archive and the log for one test.
        /// </summary>
        private readonly string _dir = Directory.CreateTempSubdirectory("raltalix-").FullName;

        public void Dispose() => Directory.Delete(_dir, true);

        /// <summary>
        /// Swaps Console.Out for a StringWriter while Main runs and returns the exit code with
        /// everything printed. The finally block restores the original writer even if Main throws,
        /// so later tests write to the real console.
        /// </summary>
        private static (int Code, string Text) Run(params string[] args)
        {
            var original = Console.Out;
            var writer = new StringWriter();
            Console.SetOut(writer);
            try
            {
                return (Program.Main(args), writer.ToString());
            }
            finally
            {
                Console.SetOut(original);
            }
        }

        /// <summary>
        /// Builds one sequence element. The args are numbered from 1 in the order given, so
        /// ("class", …), ("method", …), ("param", …) become indexes 1, 2 and 3.
        /// </summary>
        private static string Sequence(int index, string group, string outType, string output, string className, params (string Type, string Value)[] args)
            => $"<sequence group=\"{group}\" index=\"{index}\" out_type=\"{outType}\"><output>{output}</output>"
             + $"<exec className=\"{className}\"><args>"
             + string.Concat(args.Select((a, i) => $"<arg index=\"{i + 1}\" commandtype=\"{a.Type}\">{a.Value}</arg>"))
             + "</args></exec></sequence>";

        private string WriteDefinition(params string[] sequences)
        {
            var path = Path.Combine(_dir, "def.xml");
            // The default namespace on the root is inherited by every sequence element inside it.
            File.WriteAllText(path, "<sequences xmlns=\"http://www.torvatra.co.jp/raltalix\">" + string.Concat(sequences) + "</sequences>");
            return path;
        }

        /// <summary>
        /// The PowerShell step class most sequences below use.
        /// </summary>
        private const string PowerShell = "TorvaTra.RALTALIX.Config.PowerShellCommandConfigEx";

        [Fact]
        public void Help_PrintsOptions()
        {
            // -h ends with exit code 0 after printing usage.
            var (code, text) = Run("-h");

            Assert.Equal(0, code);
            Assert.Contains("Usage :", text);
            foreach (var option in new[] { "-out", "-def", "-log", "-timeout" })
            {
                Assert.Contains(option, text);
            }
            // A plain argument before the first option is ignored.
            Assert.Equal(text, Run("stray", "-h").Text);
        }

        [Theory]
        [InlineData("-timeout", "abc", "The timeout is not an integer: abc")]
        [InlineData("-def", "missing.xml", "The file was not found: missing.xml")]
        public void BadArgument_Returns1WithMessage(string option, string value, string message)
        {
            // -out is passed so the test can confirm that a rejected argument leaves no archive
            // behind.
            var zip = Path.Combine(_dir, "o.zip");

            var (code, text) = Run(option, value, "-out", zip);

            Assert.Equal(1, code);
            Assert.Contains(message, text);
            Assert.False(File.Exists(zip));
        }

        [Fact]
        public void Definition_RunsEverySequenceIntoTheArchive()
        {
            // Sequence 1 loads this script and then calls the function it defines.
            var script = Path.Combine(_dir, "greeting.ps1");
            File.WriteAllText(script, "function Get-Greeting { 'hello' }");
            // Written out of index order: the sequences run by index.
            var def = WriteDefinition(
                Sequence(3, "Method", "xml", "Configuration/Method/FileName", "TorvaTra.RALTALIX.Config.MethodConfig",
                    ("class", "System.IO.Path"), ("method", "GetFileName"), ("param", "/x/y/report.txt")),
                Sequence(1, "Shell", "xml", "Configuration/Shell/Greeting", PowerShell,
                    ("script", script), ("check", "$true"), ("command", "Get-Greeting")),
                Sequence(2, "Shell", "xml", "Configuration/Shell/Skipped", PowerShell,
                    ("check", "'false'"), ("command", "'never'")),
                Sequence(4, "Files", "file", "files/note.txt", PowerShell, ("command", "'file text'")),
                Sequence(5, "Files", "xml", "Configuration/Missing", "TorvaTra.RALTALIX.Config.NoSuchConfig"),
                Sequence(6, "Files", "xml", "Configuration/Late", PowerShell, ("command", "Start-Sleep -Seconds 5; 'late'")));
            var zip = Path.Combine(_dir, "o.zip");
            var log = Path.Combine(_dir, "run.log");

            // Sequence 6 sleeps 5 seconds, longer than the 3-second timeout given here.
            var (code, text) = Run("-def", def, "-out", zip, "-timeout", "3", "-log", log);

            // The exit code stays 0 even though steps fail, are skipped or time out.
            Assert.Equal(0, code);
            Assert.Contains("[Shell] End", text);
            // A class that cannot be created is logged with its sequence index.
            Assert.Contains("[5] Error: Failed to create the class: TorvaTra.RALTALIX.Config.NoSuchConfig", File.ReadAllText(log));
            using var archive = ZipFile.OpenRead(zip);
            string Entry(string name)
            {
                using var reader = new StreamReader(archive.GetEntry(name).Open());
                return reader.ReadToEnd();
            }

            // Output paths start with Configuration, which maps to the data root, so
            // Configuration/Shell/Greeting is read as Shell/Greeting.
            var data = XDocument.Parse(Entry("raltalix_data.xml")).Root;
            Assert.Equal("hello", data.Element("Shell").Element("Greeting").Value);
            // Sequence 2's check evaluates to 'false', so its command never runs and no element is
            // written.
            Assert.Null(data.Element("Shell").Element("Skipped"));
            Assert.Equal("report.txt", data.Element("Method").Element("FileName").Value);
            Assert.Equal("file text", Entry("files/note.txt"));

            using var result = JsonDocument.Parse(Entry("raltalix_result.json"));
            var details = result.RootElement.GetProperty("results").EnumerateArray().ToList();
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, details.Select(o => o.GetProperty("index").GetInt32()));
            // Trace: 1 ran (0), 2 was skipped (2), 3 and 4 ran (0), 5 could not create its class
            // (1) and 6 timed out (1).
            Assert.Equal(new[] { 0, 2, 0, 0, 1, 1 }, details.Select(o => o.GetProperty("status").GetInt32()));
            Assert.Contains("did not finish within 3 seconds", details[5].GetProperty("message").GetString());
            // Only the three status-0 steps count as succeeded. The failed count of 3 covers steps
            // 5 and 6 and also the skipped step 2.
            Assert.Equal(3, result.RootElement.GetProperty("succeed").GetInt32());
            Assert.Equal(3, result.RootElement.GetProperty("failed").GetInt32());

            using var version = JsonDocument.Parse(Entry("version.json"));
            // Both version.json and the result file carry the assembly file version.
            var fileVersion = typeof(Program).Assembly.GetCustomAttribute<AssemblyFileVersionAttribute>().Version;
            Assert.Equal(fileVersion, version.RootElement.GetProperty("version").GetString());
            Assert.Equal(fileVersion, result.RootElement.GetProperty("version").GetString());
        }

        /// <summary>
        /// Public and static so that a MethodConfig step can find it by assembly-qualified name.
        /// Its 10-second sleep outlasts the 1-second timeout used below.
        /// </summary>
        public static class SlowMethod
        {
            public static void Wait() => System.Threading.Thread.Sleep(TimeSpan.FromSeconds(10));
        }

        [Fact]
        public void TimedOutSteps_AreStoppedAndReportedAsTimeouts()
        {
            // A 60-second PowerShell sleep, a 10-second method call and a quick command, in that
            // order.
            var def = WriteDefinition(
                Sequence(1, "Slow", "xml", "Configuration/Slow/Shell", PowerShell, ("command", "Start-Sleep -Seconds 60; 'late'")),
                Sequence(2, "Slow", "xml", "Configuration/Slow/Method", "TorvaTra.RALTALIX.Config.MethodConfig",
                    ("class", typeof(SlowMethod).AssemblyQualifiedName), ("method", nameof(SlowMethod.Wait))),
                Sequence(3, "Slow", "xml", "Configuration/Slow/After", PowerShell, ("command", "'after'")));
            var zip = Path.Combine(_dir, "o.zip");
            // Measures the whole run, so the 30-second bound below shows the 60-second sleep was
            // not waited out.
            var watch = System.Diagnostics.Stopwatch.StartNew();

            var (code, _) = Run("-def", def, "-out", zip, "-timeout", "1");

            // The hung pipeline is stopped at the timeout instead of being waited for.
            Assert.True(watch.Elapsed < TimeSpan.FromSeconds(30), watch.Elapsed.ToString());
            Assert.Equal(0, code);
            using var archive = ZipFile.OpenRead(zip);
            using var reader = new StreamReader(archive.GetEntry("raltalix_result.json").Open());
            using var result = JsonDocument.Parse(reader.ReadToEnd());
            var details = result.RootElement.GetProperty("results").EnumerateArray().ToList();
            // The third step still runs and succeeds after both earlier steps time out.
            Assert.Equal(new[] { 1, 1, 0 }, details.Select(o => o.GetProperty("status").GetInt32()));
            Assert.Contains("did not finish within 1 seconds", details[0].GetProperty("message").GetString());
            // Method steps report the timeout in a different wording, naming the method.
            Assert.Contains("did not finish within the timeout (1): Wait", details[1].GetProperty("message").GetString());
        }

        [Fact]
        public void UnknownOutType_Returns1AndSavesNoArchive()
        {
            // csv is neither of the out_type values used elsewhere, xml and file.
            var def = WriteDefinition(Sequence(1, "Shell", "csv", "Configuration/Value", PowerShell, ("command", "'x'")));
            var zip = Path.Combine(_dir, "o.zip");

            var (code, text) = Run("-def", def, "-out", zip);

            Assert.Equal(1, code);
            // The definition is rejected before any step runs, so no archive is created.
            Assert.Contains("The definition file is invalid.", text);
            Assert.False(File.Exists(zip));
        }
    }
}
