// Stand-in for the FastReport report engine (its export base): written from the calls in parts
// 006 and 007, not the engine's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace FastReport.Export
{
    /// <summary>
    /// Writes a report's prepared pages to a stream in one file format.
    /// </summary>
    public abstract class ExportBase : IDisposable
    {
        /// <summary>
        /// Whether a progress window is shown; the stand-in shows none either way.
        /// </summary>
        public bool ShowProgress { get; set; } = true;

        internal abstract void Export(Report report, Stream stream);

        /// <summary>
        /// A page as plain lines: its title, then each row with its cells joined by tabs.
        /// </summary>
        internal static IEnumerable<string> Lines(PreparedPage page)
        {
            return new[] { page.Title ?? string.Empty }.Concat(page.Rows.Select(r => string.Join("\t", r)));
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}
