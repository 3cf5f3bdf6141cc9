// Stand-in for the FastReport report engine (its PDF export): written from the calls in parts
// 006 and 007, not the engine's code. Writes plain PDF 1.4 text pages in Helvetica.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace FastReport.Export.Pdf
{
    public class PDFExport : ExportBase
    {
        private const int LinesPerPage = 62;

        internal override void Export(Report report, Stream stream)
        {
            // Each prepared page starts a new PDF page and runs on to further ones when long.
            var pdfPages = new List<string[]>();
            foreach (var page in report.PreparedPages)
            {
                var lines = Lines(page).ToList();
                for (int i = 0; i == 0 || i < lines.Count; i += LinesPerPage)
                {
                    pdfPages.Add(lines.Skip(i).Take(LinesPerPage).ToArray());
                }
            }

            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            void obj(string content)
            {
                offsets.Add(pdf.Length);
                pdf.Append(offsets.Count).Append(" 0 obj\n").Append(content).Append("\nendobj\n");
            }
            obj("<< /Type /Catalog /Pages 2 0 R >>");
            obj("<< /Type /Pages /Kids [" + string.Join(" ", pdfPages.Select((_, i) => (4 + 2 * i) + " 0 R"))
                + "] /Count " + pdfPages.Count + " >>");
            obj("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>");
            foreach (var lines in pdfPages)
            {
                var text = new StringBuilder("BT /F1 10 Tf 12 TL 40 800 Td\n");
                foreach (var line in lines)
                {
                    text.Append('(').Append(Escape(line)).Append(") Tj T*\n");
                }
                text.Append("ET");
                obj("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents "
                    + (offsets.Count + 2) + " 0 R >>");
                obj("<< /Length " + text.Length + " >>\nstream\n" + text + "\nendstream");
            }
            int xref = pdf.Length;
            pdf.Append("xref\n0 ").Append(offsets.Count + 1).Append("\n0000000000 65535 f \n");
            foreach (int o in offsets)
            {
                pdf.Append(o.ToString("D10")).Append(" 00000 n \n");
            }
            pdf.Append("trailer\n<< /Size ").Append(offsets.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n")
                .Append(xref).Append("\n%%EOF\n");
            byte[] bytes = Encoding.ASCII.GetBytes(pdf.ToString());
            stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// A PDF string body: backslash and parentheses escaped, Latin-1 letters as octal codes,
        /// tabs as spaces and any other character as '?'.
        /// </summary>
        private static string Escape(string text)
        {
            var sb = new StringBuilder();
            foreach (char ch in text)
            {
                if (ch == '\\' || ch == '(' || ch == ')') sb.Append('\\').Append(ch);
                else if (ch == '\t') sb.Append("    ");
                else if (ch >= 32 && ch < 127) sb.Append(ch);
                else if (ch >= 160 && ch <= 255) sb.Append('\\').Append(System.Convert.ToString(ch, 8));
                else sb.Append('?');
            }
            return sb.ToString();
        }
    }
}
