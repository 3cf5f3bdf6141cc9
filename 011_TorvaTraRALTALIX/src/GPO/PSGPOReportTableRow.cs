using System;
using System.Collections.Generic;
using System.Linq;

namespace TorvaTra.RALTALIX.GPO
{
    /// <summary>
    /// A powershell group policy report's table's row class.
    /// </summary>
    [GPODirectXml(Body = "Row")]
    public class PSGPOReportTableRow : GPOReportDirectXml
    {
        #region "Fields"

        private List<PSGPOReportTableCell> _columns = new List<PSGPOReportTableCell>();

        #endregion

        #region "Properties"

        /// <summary>
        /// Row index.
        /// </summary>
        [DirectXmlProperty(1)]
        public int Index { get; set; }

        /// <summary>
        /// Is table header.
        /// </summary>
        [DirectXmlProperty(2)]
        public bool IsHeader { get; set; }

        /// <summary>
        /// Table cells.
        /// </summary>
        [DirectXmlProperty(3, WithParentPrefix = true, WithoutPropertyNameElement = true)]
        public IReadOnlyList<PSGPOReportTableCell> Cells
        {
            get
            {
                return _columns.OrderBy(o => o.Index).ToList().AsReadOnly();
            }
        }

        #endregion

        #region "New"

        /// <summary>
        /// Initializes a new instance of the <see cref="PSGPOReportTableRow"/> class.
        /// </summary>
        /// <param name="content">Parentg content.</param>
        /// <param name="element">The each informations in the element for initialize.</param>
        public PSGPOReportTableRow(PSGPOReportContent content, HtmlElement element)
            : base(element)
        {
            if (element == null)
            {
                return;
            }

            // Rows sorts by this html element Index.
            Index = element.Index;

            // td cells take priority: a row with any td is read as data and its th cells are
            // ignored. Only a row without td can be a header.
            var tds = element.GetChildElements("td");
            if (tds != null && tds.Any())
            {
                _columns.AddRange(tds.Select(o => new PSGPOReportTableCell(content, o)).ToList());
                return;
            }

            // A row with neither td nor th keeps no cells, and IsHeader stays false.
            var ths = element.GetChildElements("th");
            if (ths != null && ths.Any())
            {
                IsHeader = true;
                _columns.AddRange(ths.Select(o => new PSGPOReportTableCell(content, o)).ToList());
                return;
            }
        }

        #endregion
    }
}
