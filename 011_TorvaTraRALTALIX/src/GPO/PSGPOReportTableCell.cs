using System;
using System.Linq;
using StringEx = TorvaTra.RALTALIX.CustomExtensions.StringEx;

namespace TorvaTra.RALTALIX.GPO
{
    /// <summary>
    /// A powershell group policy report's table's cell class.
    /// </summary>
    [GPODirectXml(Body = "TableCell")]
    public class PSGPOReportTableCell : GPOReportDirectXml
    {
        #region "Enum"

        /// <summary>
        /// Text Font.
        /// </summary>
        public enum TextFont
        {
            /// <summary>
            /// Undefined.
            /// </summary>
            None,

            /// <summary>
            /// Bold.
            /// </summary>
            Bold
        }

        #endregion

        #region "Properties"

        /// <summary>
        /// Cell index.
        /// </summary>
        [DirectXmlProperty(1)]
        public int Index { get; set; }

        /// <summary>
        /// Column span.
        /// </summary>
        [DirectXmlProperty(2)]
        public string ColSpan { get; set; }

        /// <summary>
        /// Row span.
        /// </summary>
        [DirectXmlProperty(3)]
        public string RowSpan { get; set; }

        /// <summary>
        /// Cell's text value.
        /// </summary>
        [DirectXmlProperty(4)]
        public string Value { get; set; }

        /// <summary>
        /// Type of <see cref="TextFont"/>.
        /// </summary>
        [DirectXmlProperty(5)]
        public string Font { get; set; }

        /// <summary>
        /// Sub table id. It nullable value.
        /// </summary>
        [DirectXmlProperty(6)]
        public int? SubTableId { get; set; }

        #endregion

        #region "New"

        /// <summary>
        /// Initializes a new instance of the <see cref="PSGPOReportTableCell"/> class.
        /// </summary>
        /// <param name="content">Parent content.</param>
        /// <param name="element">The each informations in the element for initialize.</param>
        public PSGPOReportTableCell(PSGPOReportContent content, HtmlElement element)
            : base(element)
        {
            if (element == null)
            {
                return;
            }

            // Index, ColSpan and RowSpan are copied from the html element as they stand. The spans
            // stay strings.
            Index = element.Index;
            ColSpan = element.ColSpan;
            RowSpan = element.RowSpan;

            // 中テーブル
            var table = element.GetShallowChildSingleElement("table");
            // A cell holding a table stores the sub table's id instead of a text Value. The sub
            // table is registered on the same content as the outer table, not nested in it.
            if (table != null)
            {
                var subTable = PSGPOReportTable.CreateGPOReportTable(content, table); // sub table.
                SubTableId = subTable.TableId;
            }
            else
            {
                Value = element.Text;
            }

            // 太字.
            Font = TextFont.None.ToString();
            
            // Font is Bold only when every direct child is a b element. A cell with no children or
            // with mixed children stays None.
            var shallowChildElements = element.GetShallowChildElements();
            if (shallowChildElements == null || !shallowChildElements.Any())
            {
                return;
            }

            if (shallowChildElements.Count(o => string.Compare(o.Name, "b", StringComparison.OrdinalIgnoreCase) != 0) == 0)
            {
                Font = TextFont.Bold.ToString();
            }
        }

        #endregion
    }
}
