using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using StringEx = TorvaTra.RALTALIX.CustomExtensions.StringEx;
using TorvaTra.RALTALIX.GPO;
using TorvaTra.RALTALIX.Properties;


namespace TorvaTra.RALTALIX.GPO
{
    /// <summary>
    /// A powershell group policy direct xml class.
    /// </summary>
    [GPODirectXml(Body = "GPO")]
    public class PSGPOReportGPO : DirectXmlBase
    {
        #region "Fields"

        private List<PSGPOReportContent> _contents = new List<PSGPOReportContent>();

        #endregion

        #region "Properties"

        /// <summary>
        /// GPO name.
        /// </summary>
        [DirectXmlProperty(1)]
        public string GpoName { get; set; }

        /// <summary>
        /// DT_STAMP.
        /// 2021/10/11(月) 6:21:31.
        /// </summary>
        [DirectXmlProperty(2)]
        public string DtStamp { get; set; }

        /// <summary>
        /// Report contents.
        /// </summary>
        [DirectXmlProperty(3, NotInheritPropertyName = true)]
        public IReadOnlyList<PSGPOReportContent> Contents
        {
            get
            {
                // Drops only elements that are both a table and of class title, which is the
                // header read by SetTitlePart. Any other table or titled element stays. The list
                // is built fresh on each read and ordered by Index.
                return _contents.Where(o => (!StringEx.CompareEquals(o.Name, "table")) || (!StringEx.CompareEquals(o.Class, "title")))
                    .OrderBy(o => o.Index).ToList().AsReadOnly();
            }
        }

        #endregion

        #region "New function"

        /// <summary>
        /// Initializes a new instance of the <see cref="PSGPOReportGPO"/> class.
        /// </summary>
        /// <param name="html">Html text for initialize.</param>
        public PSGPOReportGPO(string html)
        {
            if (string.IsNullOrEmpty(html))
            {
                return;
            }

            var element = new GPOReportHtmlElement(html, 0);
            if (element == null)
            {
                return;
            }

            // Title and contents are read only from the direct body child. If there is none, both
            // setters return and the report keeps its defaults.
            var body = element.GetShallowChildSingleElement("body");
            
            SetTitlePart(body);
            SetContents(body);
        }

        private void SetTitlePart(HtmlElement bodyElement)
        {
            if (bodyElement == null)
            {
                return;
            }

            // GpoName and DtStamp stay null when the title table or the matching cell is absent.
            var titleTable = bodyElement.GetShallowChildSingleElement("table", "title");
            if (titleTable == null)
            {
                return;
            }

            var gpoNameElement = titleTable.GetSingleChildElement(@"tr/td", o => StringEx.CompareEquals(o.Class, "gponame"));
            if (gpoNameElement != null)
            {
                GpoName = gpoNameElement.Text;
            }

            var dtStampElement = titleTable.GetSingleChildElement(@"tr/td", o => StringEx.CompareEquals(o.Id, "dtstamp"));
            if (dtStampElement != null)
            {
                DtStamp = dtStampElement.Text;
            }
        }

        private void SetContents(HtmlElement element)
        {
            if (element == null)
            {
                return;
            }

            var content = PSGPOReportContent.CreateRootContent(element);
            if (content == null)
            {
                return;
            }

            // The top level is walked in ContentId order. Descendants are appended by
            // GetRecursiveChildContents in the order they were added.
            int index = 0;
            foreach (var child in content.ChildContents)
            {
                child.Index = index;
                _contents.Add(child);
                child.GetRecursiveChildContents(ref _contents, ref index);
            }
        }

        /// <summary>
        /// Get the data from the specified command using the powershell command runner.
        /// </summary>
        /// <param name="cmd">Command.</param>
        /// <returns>Collection of <see cref="PSGPOReportGPO"/>.</returns>
        public static IReadOnlyList<PSGPOReportGPO> GetData(string cmd)
        {
            return GetData(cmd, null);
        }

        /// <summary>
        /// Get the data from the specified command using the powershell command runner.
        /// </summary>
        /// <param name="cmd">Command.</param>
        /// <param name="path">The exported file path used instead of get data from console.</param>
        /// <returns>Collection of <see cref="PSGPOReportGPO"/>.</returns>
        public static IReadOnlyList<PSGPOReportGPO> GetData(string cmd, string path)
        {
            // Throws before running the command when the GroupPolicy module is absent, instead of
            // returning null.
            if (!PSCommandUtil.ExistsModule("GroupPolicy"))
            {
                throw new InstallModuleNotFoundException(Resources.Msg_Info_NotInstalledGroupPolicyModule);
            }

            // A null result gives null, not an empty list, so callers must test for null.
            var data = PSCommandUtil.GetCmdResultData(cmd, path);
            if (data == null)
            {
                return null;
            }

            // Each item's parts are concatenated with no separator into one html text per report
            // before parsing.
            return ToDirectXmlList(data, o => new PSGPOReportGPO(string.Join(string.Empty, o)));
        }

        #endregion
    }
}
