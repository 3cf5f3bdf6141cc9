// Stand-in for the FastReport report engine (its RTF export): written from the calls in parts
// 006 and 007, not the engine's code.
using System.IO;
using System.Text;

namespace FastReport.Export.RichText
{
    public class RTFExport : ExportBase
    {
        // Layout setting of the engine's page layout; the stand-in's plain text keeps it only.
        public bool Wysiwyg { get; set; }

        /// <summary>
        /// Starts each prepared page on a new printed page.
        /// </summary>
        public bool PageBreaks { get; set; }

        internal override void Export(Report report, Stream stream)
        {
            var rtf = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}\f0\fs20 ");
            var pages = report.PreparedPages;
            for (int i = 0; i < pages.Count; i++)
            {
                if (i > 0)
                {
                    rtf.Append(PageBreaks ? @"\page " : @"\par ");
                }
                foreach (var line in Lines(pages[i]))
                {
                    rtf.Append(Escape(line)).Append(@"\par ");
                }
            }
            rtf.Append('}');
            byte[] bytes = Encoding.ASCII.GetBytes(rtf.ToString());
            stream.Write(bytes, 0, bytes.Length);
        }

        private static string Escape(string text)
        {
            var sb = new StringBuilder();
            foreach (char ch in text)
            {
                if (ch == '\\' || ch == '{' || ch == '}') sb.Append('\\').Append(ch);
                else if (ch == '\t') sb.Append(@"\tab ");
                else if (ch == '\n') sb.Append(@"\line ");
                else if (ch == '\r') continue;
                else if (ch > 127) sb.Append(@"\u").Append((int)(short)ch).Append('?');
                else sb.Append(ch);
            }
            return sb.ToString();
        }
    }
}
