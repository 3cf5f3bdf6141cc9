/*
 * Builds a table object from an HTML table element and registers it on its parent content.
 * CreateGPOReportTable numbers the table from the content's current TableCount, adds it to the
 * content, and only then fills its rows. Rows come either straight from tr children or from thead
 * and tbody. Each row receives the same content, so nested tables created while building cells are
 * registered on that content too.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using StringEx = TorvaTra.RALTALIX.CustomExtensions.StringEx;

namespace TorvaTra.RALTALIX.GPO
{
    /// <summary>
    /// A powershell group policy report's table class.
    /// </summary>
    [GPODirectXml(Body = "Table")]
    public class PSGPOReportTable : GPOReportDirectXml
    {
        #region "Fields"

        /// <summary>
        /// Rows are appended in the order they are visited; the Rows property reorders them.
        /// </summary>
        private List<PSGPOReportTableRow> _rows = new List<PSGPOReportTableRow>();

        #endregion

        #region "Properties"

        /// <summary>
        /// Table id.
        /// </summary>
        [DirectXmlProperty(1)]
        public int TableId { get; set; }

        /// <summary>
        /// Table class.
        /// </summary>
        [DirectXmlProperty(2)]
        public string TableClass { get; set; }

        /// <summary>
        /// Table rows.
        /// </summary>
        [DirectXmlProperty(3, WithParentPrefix = true, WithoutPropertyNameElement = true)]
        public IReadOnlyList<PSGPOReportTableRow> Rows
        {
            get
            {
                // Each call sorts by the row's element Index and returns a new read-only copy.
                return _rows.OrderBy(o => o.Index).ToList().AsReadOnly();
            }
        }

        #endregion

        #region "New function"

        private PSGPOReportTable(HtmlElement element)
            : base(element)
        {
        }

        /// <summary>
        /// Create <see cref="PSGPOReportTable"/> from html table element.
        /// </summary>
        /// <param name="content"><see cref="PSGPOReportContent"/> instance parent it content.</param>
        /// <param name="element">Html table element.</param>
        /// <returns><see cref="PSGPOReportTable"/>.</returns>
        public static PSGPOReportTable CreateGPOReportTable(PSGPOReportContent content, HtmlElement element)
        {
            var table = new PSGPOReportTable(element);
            if (content != null)
            {
                // The count taken before AddTable gives a zero-based id. Because registration
                // happens before SetTable, a sub table met while building this table's cells gets
                // the next id: the outer table is 0 and its sub table is 1. With a null content,
                // TableId stays 0 and the table is not registered.
                table.TableId = content.TableCount;
                content.AddTable(table);
            }
            table.SetTable(content, element);
            return table;
        }

        private void SetTable(PSGPOReportContent content, HtmlElement element)
        {
            if (element == null)
            {
                return;
            }

            if (!StringEx.CompareEquals(element.Name, "table"))
            {
                return;
            }

            TableClass = element.Class;

            // When HasChildElement reports a tr child, rows are read from the table element itself
            // and thead and tbody are not visited.
            if (element.HasChildElement("tr"))
            {
                // no body table.
                SetTableBody(content, element);
                return;
            }

            // shallow child elements.
            var shallowChildElements = element.GetShallowChildElements();
            foreach (var childElement in shallowChildElements)
            {
                // Only thead and tbody add rows; caption and any other child are skipped.
                switch (childElement.Name.ToLower(CultureInfo.CurrentCulture))
                {
                    case "thead":
                        // A thead contributes at most the single tr that
                        // GetShallowChildSingleElement returns.
                        var theadRow = childElement.GetShallowChildSingleElement("tr");
                        if (theadRow == null)
                        {
                            break; // thead/tr is none.
                        }

                        _rows.Add(new PSGPOReportTableRow(content, theadRow));
                        break;

                    case "tbody":
                        SetTableBody(content, childElement);
                        break;

                    case "caption":
                        break;

                    default:
                        break;
                }
            }
        }

        private void SetTableBody(PSGPOReportContent content, HtmlElement body)
        {
            // Every tr that GetChildElements returns becomes a row built with the same parent
            // content.
            var shallowChildElements = body.GetChildElements("tr");
            foreach (var childElement in shallowChildElements)
            {
                var row = new PSGPOReportTableRow(content, childElement);
                _rows.Add(row);
            }
        }

        #endregion
    }
}
