// Stand-in for the FastReport report engine (its MHT web archive export): written from the calls
// in parts 006 and 007, not the engine's code.
using System;
using System.IO;
using System.Net;
using System.Text;

namespace FastReport.Export.Mht
{
    public class MHTExport : ExportBase
    {
        // Layout setting of the engine's page layout; the stand-in's plain tables keep it only.
        public bool Wysiwyg { get; set; }

        /// <summary>
        /// Writes a MIME web archive holding one HTML part with a heading and a table per page.
        /// </summary>
        internal override void Export(Report report, Stream stream)
        {
            var html = new StringBuilder("<html><head><meta charset=\"utf-8\"></head><body>");
            foreach (var page in report.PreparedPages)
            {
                html.Append("<h2>").Append(WebUtility.HtmlEncode(page.Title ?? string.Empty)).Append("</h2><table border=\"1\">");
                foreach (var row in page.Rows)
                {
                    html.Append("<tr>");
                    foreach (var cell in row)
                    {
                        html.Append("<td>").Append(WebUtility.HtmlEncode(cell)).Append("</td>");
                    }
                    html.Append("</tr>");
                }
                html.Append("</table>");
            }
            html.Append("</body></html>");

            const string boundary = "----=_NextPart_000";
            string body = Convert.ToBase64String(Encoding.UTF8.GetBytes(html.ToString()), Base64FormattingOptions.InsertLineBreaks);
            string mht = "MIME-Version: 1.0\r\n"
                + "Content-Type: multipart/related; boundary=\"" + boundary + "\"; type=\"text/html\"\r\n\r\n"
                + "--" + boundary + "\r\n"
                + "Content-Type: text/html; charset=\"utf-8\"\r\n"
                + "Content-Transfer-Encoding: base64\r\n"
                + "Content-Location: file:///report.htm\r\n\r\n"
                + body + "\r\n"
                + "--" + boundary + "--\r\n";
            byte[] bytes = Encoding.ASCII.GetBytes(mht);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
