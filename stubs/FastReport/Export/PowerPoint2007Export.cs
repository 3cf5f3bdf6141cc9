// Stand-in for the FastReport report engine (its PPTX export): written from the calls in parts
// 006 and 007, not the engine's code. Writes one text slide for each prepared page, with the
// smallest master, layout and theme a presentation needs, through DocumentFormat.OpenXml.
using System.IO;
using System.Net;
using System.Text;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;

namespace FastReport.Export.OoXML
{
    public class PowerPoint2007Export : ExportBase
    {
        private const string Ns = "xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\" "
            + "xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\" "
            + "xmlns:p=\"http://schemas.openxmlformats.org/presentationml/2006/main\"";
        private const string EmptyTree = "<p:nvGrpSpPr><p:cNvPr id=\"1\" name=\"\"/><p:cNvGrpSpPr/><p:nvPr/></p:nvGrpSpPr><p:grpSpPr/>";

        internal override void Export(Report report, Stream stream)
        {
            using (var doc = PresentationDocument.Create(stream, PresentationDocumentType.Presentation))
            {
                var presentation = doc.AddPresentationPart();
                var master = presentation.AddNewPart<SlideMasterPart>("rIdM");
                var layout = master.AddNewPart<SlideLayoutPart>("rIdL");
                layout.AddPart(master);
                var theme = master.AddNewPart<ThemePart>("rIdT");
                presentation.AddPart(theme, "rIdT");
                Feed(theme, Theme);
                Feed(master, "<p:sldMaster " + Ns + "><p:cSld><p:spTree>" + EmptyTree + "</p:spTree></p:cSld>"
                    + "<p:clrMap bg1=\"lt1\" tx1=\"dk1\" bg2=\"lt2\" tx2=\"dk2\" accent1=\"accent1\" accent2=\"accent2\" accent3=\"accent3\" "
                    + "accent4=\"accent4\" accent5=\"accent5\" accent6=\"accent6\" hlink=\"hlink\" folHlink=\"folHlink\"/>"
                    + "<p:sldLayoutIdLst><p:sldLayoutId id=\"2147483649\" r:id=\"rIdL\"/></p:sldLayoutIdLst></p:sldMaster>");
                Feed(layout, "<p:sldLayout " + Ns + "><p:cSld><p:spTree>" + EmptyTree + "</p:spTree></p:cSld>"
                    + "<p:clrMapOvr><a:masterClrMapping/></p:clrMapOvr></p:sldLayout>");

                var slideIds = new StringBuilder();
                int n = 0;
                foreach (var page in report.PreparedPages)
                {
                    n++;
                    var slide = presentation.AddNewPart<SlidePart>("rIdS" + n);
                    slide.AddPart(layout);
                    var paragraphs = new StringBuilder();
                    foreach (var line in Lines(page))
                    {
                        paragraphs.Append("<a:p><a:r><a:rPr lang=\"en-US\" sz=\"1000\"/><a:t>")
                            .Append(WebUtility.HtmlEncode(line)).Append("</a:t></a:r></a:p>");
                    }
                    // Each page becomes a single text box at a fixed place, holding the page's
                    // lines as 10 pt paragraphs. FastReport's PowerPoint export instead places
                    // each report object at its own position and size.
                    Feed(slide, "<p:sld " + Ns + "><p:cSld><p:spTree>" + EmptyTree
                        + "<p:sp><p:nvSpPr><p:cNvPr id=\"2\" name=\"Text\"/><p:cNvSpPr txBox=\"1\"/><p:nvPr/></p:nvSpPr>"
                        + "<p:spPr><a:xfrm><a:off x=\"457200\" y=\"457200\"/><a:ext cx=\"8229600\" cy=\"5943600\"/></a:xfrm>"
                        + "<a:prstGeom prst=\"rect\"><a:avLst/></a:prstGeom></p:spPr>"
                        + "<p:txBody><a:bodyPr/><a:lstStyle/>" + paragraphs + "</p:txBody></p:sp>"
                        + "</p:spTree></p:cSld><p:clrMapOvr><a:masterClrMapping/></p:clrMapOvr></p:sld>");
                    slideIds.Append("<p:sldId id=\"").Append(255 + n).Append("\" r:id=\"rIdS").Append(n).Append("\"/>");
                }
                Feed(presentation, "<p:presentation " + Ns + ">"
                    + "<p:sldMasterIdLst><p:sldMasterId id=\"2147483648\" r:id=\"rIdM\"/></p:sldMasterIdLst>"
                    + "<p:sldIdLst>" + slideIds + "</p:sldIdLst>"
                    + "<p:sldSz cx=\"9144000\" cy=\"6858000\"/><p:notesSz cx=\"6858000\" cy=\"9144000\"/></p:presentation>");
            }
        }

        private static void Feed(OpenXmlPart part, string xml)
        {
            using (var ms = new MemoryStream(Encoding.UTF8.GetBytes(xml)))
            {
                part.FeedData(ms);
            }
        }

        private static string Colors(params (string name, string rgb)[] colors)
        {
            var sb = new StringBuilder();
            foreach (var (name, rgb) in colors)
            {
                sb.Append("<a:").Append(name).Append("><a:srgbClr val=\"").Append(rgb).Append("\"/></a:").Append(name).Append('>');
            }
            return sb.ToString();
        }

        private const string Fill = "<a:solidFill><a:schemeClr val=\"phClr\"/></a:solidFill>";
        private const string Line = "<a:ln w=\"9525\">" + Fill + "</a:ln>";
        private const string Font = "<a:latin typeface=\"Arial\"/><a:ea typeface=\"\"/><a:cs typeface=\"\"/>";

        private static readonly string Theme = "<a:theme xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\" name=\"Plain\"><a:themeElements>"
            + "<a:clrScheme name=\"Plain\">"
            + Colors(("dk1", "000000"), ("lt1", "FFFFFF"), ("dk2", "1F497D"), ("lt2", "EEECE1"), ("accent1", "4F81BD"), ("accent2", "C0504D"),
                ("accent3", "9BBB59"), ("accent4", "8064A2"), ("accent5", "4BACC6"), ("accent6", "F79646"), ("hlink", "0000FF"), ("folHlink", "800080"))
            + "</a:clrScheme><a:fontScheme name=\"Plain\"><a:majorFont>" + Font + "</a:majorFont><a:minorFont>" + Font + "</a:minorFont></a:fontScheme>"
            + "<a:fmtScheme name=\"Plain\"><a:fillStyleLst>" + Fill + Fill + Fill + "</a:fillStyleLst>"
            + "<a:lnStyleLst>" + Line + Line + Line + "</a:lnStyleLst>"
            + "<a:effectStyleLst><a:effectStyle><a:effectLst/></a:effectStyle><a:effectStyle><a:effectLst/></a:effectStyle><a:effectStyle><a:effectLst/></a:effectStyle></a:effectStyleLst>"
            + "<a:bgFillStyleLst>" + Fill + Fill + Fill + "</a:bgFillStyleLst></a:fmtScheme></a:themeElements></a:theme>";
    }
}
