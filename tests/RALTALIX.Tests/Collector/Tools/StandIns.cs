using System;
using System.IO;
using System.Runtime.CompilerServices;
using Xunit;

namespace TorvaTra.RALTALIX.Tests.Collector.Tools
{
    /// <summary>
    /// The stand-ins read their saved output from files named by environment variables, which are
    /// process-wide, so the tests that use them run one at a time.
    /// </summary>
    [CollectionDefinition(Name, DisableParallelization = true)]
    public class StandInCollection
    {
        public const string Name = "Windows tool stand-ins";
    }

    internal static class StandIns
    {
        /// <summary>
        /// Puts stubs/bin in front of PATH and stubs/Modules in front of PSModulePath, as the
        /// README's start command does.
        /// </summary>
        static StandIns()
        {
            var stubs = Path.Combine(RepoRoot(), "stubs");
            Environment.SetEnvironmentVariable("PATH", Path.Combine(stubs, "bin") + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            Environment.SetEnvironmentVariable("PSModulePath", Path.Combine(stubs, "Modules") + Path.PathSeparator + Environment.GetEnvironmentVariable("PSModulePath"));
        }

        private static readonly string SavedDir = Directory.CreateTempSubdirectory("raltalix-standins-").FullName;

        private static string RepoRoot([CallerFilePath] string source = null)
            => Path.GetFullPath(Path.Combine(Path.GetDirectoryName(source), "..", "..", "..", ".."));

        /// <summary>
        /// Saves the text as the output a stand-in hands back and points its variable at it.
        /// </summary>
        internal static string Save(string variable, string text, System.Text.Encoding encoding = null)
        {
            var path = Path.Combine(SavedDir, variable);
            File.WriteAllText(path, text, encoding ?? new System.Text.UTF8Encoding(false));
            Environment.SetEnvironmentVariable(variable, path);
            return path;
        }
    }
}
