using System;
using System.Collections.Generic;
using System.Linq;
using StringEx = TorvaTra.RALTALIX.CustomExtensions.StringEx;
using System.Globalization;

namespace TorvaTra.RALTALIX.GPO
{
    /// <summary>
    /// A powershell group policy report's content class.
    /// </summary>
    /// <remarks>
    /// A group policy result section contains a heading attached to the table, applicable items, and the table.
    /// </remarks>
    [GPODirectXml(Body = "Content")]
    public class PSGPOReportContent : GPOReportDirectXml
    {
        #region "Enum"

        /// <summary>
        /// Content's type.
        /// </summary>
        public enum GPOReportContentType
        {
            /// <summary>
            /// Undefined.
            /// </summary>
            None,

            /// <summary>
            /// Section.
            /// </summary>
            Section,

            /// <summary>
            /// TextLine without bold.
            /// </summary>
            TextLine,

            /// <summary>
            /// TextLine with bold.
            /// </summary>
            TextLineBold,

            /// <summary>
            /// Table.
            /// </summary>
            Table
        }

        #endregion

        #region "Fields"

        /// <summary>
        /// Content Id comparer.
        /// </summary>
        public static readonly GPOReportContentIdComparer ContentIdComparer = new GPOReportContentIdComparer();

        /// <summary>
        /// The func determining whether or not the element is a target element.
        /// </summary>
        private static Func<HtmlElement, bool> TargetElementFunc = (o)
            => (!StringEx.CompareEquals(o.Class, "filler")) && (!o.IsNoneDisplay); // div/class=filler or display:none out of scope.

        /// <summary>
        /// Stays None unless a constructor sets it. This is the case for the root and for any
        /// element other than table, text or b.
        /// </summary>
        private GPOReportContentType _contentType;
        private List<PSGPOReportContent> _childContents = new List<PSGPOReportContent>();
        private List<PSGPOReportTable> _tables = new List<PSGPOReportTable>();

        #endregion

        #region "Properties"

        /// <summary>
        /// Content index at all contents.
        /// </summary>
        [DirectXmlProperty(1)]
        public int Index { get; set; }

        /// <summary>
        /// Parnent content's id.
        /// </summary>
        [DirectXmlProperty(2)]
        public string ParentContentId { get; set; }

        /// <summary>
        /// Content's id. parent id + '_' + content index of the same parent.
        /// </summary>
        [DirectXmlProperty(3)]
        public string ContentId { get; set; }

        /// <summary>
        /// See <see cref="GPOReportContentType"/>.
        /// </summary>
        [DirectXmlProperty(4)]
        public string ContentType
        {
            get
            {
                return _contentType.ToString();
            }
        }

        /// <summary>
        /// Element class. see HtmlElement's class.
        /// </summary>
        [DirectXmlProperty(5)]
        public string ContentClass
        {
            get
            {
                return Class;
            }
        }

        /// <summary>
        /// Text value.
        /// </summary>
        [DirectXmlProperty(6)]
        public string Value { get; set; }

        /// <summary>
        /// Tables.
        /// </summary>
        [DirectXmlProperty(7, WithParentPrefix = true, WithoutPropertyNameElement = true)]
        public IReadOnlyList<PSGPOReportTable> Tables
        {
            get
            {
                // Ordered by TableId, which CreateGPOReportTable takes from TableCount before
                // adding. Ids therefore run 0, 1, 2 in creation order, sub tables included.
                return _tables.OrderBy(o => o.TableId).ToList().AsReadOnly();
            }
        }

        /// <summary>
        /// Table count.
        /// </summary>
        [DirectXmlProperty(0, IgnoreXml = true)]
        public int TableCount
        {
            get
            {
                return _tables.Count;
            }
        }

        /// <summary>
        /// Child contents.
        /// </summary>
        [DirectXmlProperty(0, IgnoreXml = true)]
        public IReadOnlyList<PSGPOReportContent> ChildContents
        {
            get
            {
                // Ordered with ContentIdComparer so that "0_10" follows "0_9". A new list is built
                // on each read.
                return _childContents.OrderBy(o => o.ContentId, ContentIdComparer).ToList().AsReadOnly();
            }
        }

        #endregion

        #region "New"

        /// <summary>
        /// Initializes a new instance of the <see cref="PSGPOReportContent"/> class.
        /// </summary>
        /// <param name="element">The each informations in the element for initialize.</param>
        protected PSGPOReportContent(HtmlElement element)
            : base(element)
        {
            // The root always gets ContentId "0" and a null ParentContentId, so its children
            // become "0_0", "0_1" and so on.
            SetContentId(0, null, out string contentId);

            if (element == null)
            {
                return;
            }

            // Numbering of direct children starts at 0. It is passed by ref so that nested
            // non-section divs keep counting under this same parent.
            int subId = 0;

            SetChildContents(ref subId, contentId, element);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PSGPOReportContent"/> class.
        /// </summary>
        /// <param name="subId">New Content index at the same parent contents.</param>
        /// <param name="parentContentId">Added content id to parent content id.</param>
        /// <param name="title">Section's title.</param>
        /// <param name="element">The each informations in the element for initialize.</param>
        protected PSGPOReportContent(int subId, string parentContentId, string title, HtmlElement element)
            : base(element)
        {

            // A section id is the parent id plus '_' plus subId. For example, parent "0_2" with
            // subId 3 gives "0_2_3".
            SetContentId(subId, parentContentId, out string contentId);
            Value = title;
            _contentType = GPOReportContentType.Section;

            if (element == null)
            {
                return;
            }

            int childSubId = 0;

            // Children of a section restart numbering at 0 under the section's own id.
            SetChildContents(ref childSubId, contentId, element);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PSGPOReportContent"/> class.
        /// </summary>
        /// <param name="subId">New Content index at the same parent contents.</param>
        /// <param name="parentContentId">Added content id to parent content id.</param>
        /// <param name="element">The each informations in the element for initialize.</param>
        protected PSGPOReportContent(int subId, string parentContentId, HtmlElement element)
            : base(element)
        {

            SetContentId(subId, parentContentId, out string contentId);

            if (element == null)
            {
                return ;
            }

            // Tag names are matched in lower case. A null name or any other tag gives a content of
            // type None with no Value.
            switch (element.Name?.ToLower(System.Globalization.CultureInfo.CurrentCulture))
            {
                case "table":
                    // This content must be passed as parent so that the table and its sub tables
                    // register through AddTable and take ids from TableCount.
                    PSGPOReportTable.CreateGPOReportTable(this, element);
                    _contentType = GPOReportContentType.Table;
                    break;

                case "text":
                    Value = element.Value;
                    _contentType = GPOReportContentType.TextLine;
                    break;

                case "b":
                    Value = element.Text;
                    _contentType = GPOReportContentType.TextLineBold;
                    break;

                default:
                    break;
            }
        }

        internal void AddTable(PSGPOReportTable table)
        {
            _tables.Add(table);
        }

        /// <summary>
        /// Appends descendants in pre-order and raises index by one before each one. A null list is
        /// replaced, which is why it is passed by ref.
        /// </summary>
        internal void GetRecursiveChildContents(ref List<PSGPOReportContent> list, ref int index)
        {
            if (list == null)
            {
                list = new List<PSGPOReportContent>();
            }

            foreach (var content in _childContents)
            {
                index = index + 1;
                content.Index = index;
                list.Add(content);
                content.GetRecursiveChildContents(ref list, ref index);
            }
        }

        private void SetContentId(int subId, string parentContentId, out string contentId)
        {
            ParentContentId = parentContentId;
            // A null or empty parent id makes subId the whole id, e.g. "0". Otherwise parent "0_1"
            // with subId 2 gives "0_1_2".
            contentId = (string.IsNullOrEmpty(parentContentId)) ? $"{subId}" : $"{parentContentId}_{subId}";
            ContentId = contentId;
        }

        private void SetChildContents(ref int subId, string id, HtmlElement element)
        {
            // Filler divs and elements hidden with display:none are dropped before numbering, so
            // they take no subId.
            var childElements = element.GetShallowChildElements(TargetElementFunc);
            SetChildContents(ref subId, id, childElements);
        }

        private void SetChildContents(ref int subId, string id, IReadOnlyList<HtmlElement> elements)
        {
            if (elements == null || !elements.Any())
            {
                return;
            }

            // The do-while needs at least one element, which the empty check above ensures.
            int elementIndex = 0;
            do
            {
                if (StringEx.CompareEquals(elements[elementIndex].Name, "div"))
                {
                    // A div holding a direct span of class sectionTitle starts a section. Its body
                    // is expected in the next sibling, of class container.
                    if (TryGetSectionTitle(elements[elementIndex], out string title))
                    {
                        // get section title.
                        elementIndex = elementIndex + 1;

                        // When the title is the last element, the section is added with no body.
                        if (elementIndex >= elements.Count)
                        {
                            SetChildSectionContent(ref subId, id, title, null);
                            return;
                        }

                        if (StringEx.CompareEquals(elements[elementIndex].Class, "container"))
                        {
                            SetChildSectionContent(ref subId, id, title, elements[elementIndex]);
                        }
                        else
                        {
                            // The next sibling is not a container, so the section gets no body.
                            // Continue skips the increment below, so that sibling is handled in
                            // the next pass.
                            SetChildSectionContent(ref subId, id, title, null);
                            continue; // Next target element is a section title if not contain element.
                        }
                    }
                    else
                    {
                        // A div that is not a section title is flattened: its children are added
                        // to this content under the same id with the running subId.
                        SetChildContents(ref subId, id, elements[elementIndex]);
                    }
                }
                else // table, text, b
                {
                    // Every non-div element becomes one content, including tags the constructor
                    // does not recognise.
                    SetSingleChildContent(ref subId, id, elements[elementIndex]);
                }

                // next element.
                elementIndex = elementIndex + 1;
            }
            while (elementIndex < elements.Count);
        }

        private void SetChildSectionContent(ref int subId, string id, string title, HtmlElement element)
        {
            var content = CreateSectionContent(subId, id, title, element);
            _childContents.Add(content);
            // subId rises only when a child is added, so ids under one parent run 0, 1, 2 with no
            // gaps.
            subId = subId + 1;
        }

        private void SetSingleChildContent(ref int subId, string id, HtmlElement element)
        {
            var content = CreateContent(subId, id, element);
            _childContents.Add(content);
            subId = subId + 1;
        }

        private bool TryGetSectionTitle(HtmlElement div, out string title)
        {
            title = null;
            if (div == null)
            {
                return false;
            }

            // Only a direct span child counts; a title nested deeper is not found.
            var span = div.GetShallowChildSingleElement("span", "sectionTitle");
            if (span == null)
            {
                return false;
            }

            title = span.Text;
            return true;
        }

        public static PSGPOReportContent CreateRootContent(HtmlElement element)
        {
            return new PSGPOReportContent(element);
        }

        public static PSGPOReportContent CreateSectionContent(int subId, string parentContentId, string title, HtmlElement element)
        {
            return new PSGPOReportContent(subId, parentContentId, title, element);
        }

        public static PSGPOReportContent CreateContent(int subId, string parentContentId, HtmlElement element)
        {
            return new PSGPOReportContent(subId, parentContentId, element);
        }

        #endregion
    }
}
