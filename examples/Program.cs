using System;
using System.Collections.Generic;
using System.Linq;

namespace TorvaTra.RALTALIX.Examples
{
    /// <summary>
    /// Runs the library examples: all of them without an argument, or the ones named
    /// (for example <c>dotnet run --project examples -- aws</c>).
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Example name -> example; a new example adds one line here.
        /// </summary>
        private static readonly Dictionary<string, Action> Examples = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase)
        {
            ["aws"] = AwsExample.Run,
            ["vmware"] = VMwareExample.Run,
            ["reportlib"] = ReportLibExample.Run,
            ["designers"] = FastReportDesignersExample.Run,
        };

        private static int Main(string[] args)
        {
            var names = args.Length == 0 ? Examples.Keys.ToList() : args.ToList();

            var unknown = names.Where(o => !Examples.ContainsKey(o)).ToList();
            if (unknown.Any())
            {
                Console.Error.WriteLine("Unknown example: " + string.Join(", ", unknown));
                Console.Error.WriteLine("Examples: " + string.Join(", ", Examples.Keys));
                return 1;
            }

            foreach (var name in names)
            {
                Console.WriteLine("=== " + name);
                Examples[name]();
                Console.WriteLine();
            }
            return 0;
        }
    }
}
