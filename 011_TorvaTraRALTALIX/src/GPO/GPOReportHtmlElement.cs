using System;
using StringEx = TorvaTra.RALTALIX.CustomExtensions.StringEx;

namespace TorvaTra.RALTALIX.GPO
{
    /// <summary>
    /// A group policy report html element class.
    /// </summary>
    public class GPOReportHtmlElement : HtmlElement
    {
        #region "New"

        /// <summary>
        /// Gets a value whether the instance has non-div child elements.
        /// </summary>
        public bool HasContent
        {
            get
            {
                // Only direct children count. An element whose only children are divs yields false
                // even when those divs hold tables or text. Names are compared ignoring case.
                var childElements = this.GetShallowChildElements();
                foreach (var element in childElements)
                {
                    if (!StringEx.CompareEquals(element.Name, "div"))
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// A delegate for create the child instance.
        /// </summary>
        protected override Func<string, int, HtmlElement> CreateFunc { get; } = (html, index) => { return new GPOReportHtmlElement(html, index); };

        /// <summary>
        /// A delegate for create empty instance.
        /// </summary>
        protected override Func<HtmlElement> CreateEmptyFunc { get; } = () => { return new GPOReportHtmlElement(); };
        
        /// <summary>
        /// Initializes a new instance of the <see cref="GPOReportHtmlElement"/> class.
        /// </summary>
        public GPOReportHtmlElement()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GPOReportHtmlElement"/> class.
        /// </summary>
        /// <param name="html">The html string.</param>
        /// <param name="index">see <see cref="HtmlElement.Index"/>.</param>
        public GPOReportHtmlElement(string html, int index)
            : base(html, index)
        {
        }

        #endregion
    }
}
