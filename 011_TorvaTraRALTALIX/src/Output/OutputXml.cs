/*
 * Builds one in-memory XML document under a Configuration root, addressed by slash-separated
 * paths. Each write first finds or creates the element chain for its path. A string is then stored
 * as parsed child elements or as text; other data goes to DirectXmlBase as one or many results.
 * Lookups always take the first matching element, so a second text value at the same path is added
 * as a new sibling element rather than replacing the first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using TorvaTra.RALTALIX.Config;
namespace TorvaTra.RALTALIX.Outputs
{
    /// <summary>
    /// Output data contains API information
    /// </summary>
    public class OutputXml
    {
        /// <summary>
        /// Construct function to initialize XmlDocument OutputXmlDoc
        /// </summary>
        public OutputXml()
        {
            _outputXmlDoc = new XmlDocument();
            _outputXmlDoc.LoadXml(DEFAULTXML);
        }

        /// <summary>
        /// The XmlDocument that holds the collected data.
        /// </summary>
        internal XmlDocument OutputXmlDoc
        {
            get { return _outputXmlDoc; }
        }
        private XmlDocument _outputXmlDoc;

        private const string DEFAULTXML = @"<?xml version=""1.0"" encoding=""utf-8""?><Configuration></Configuration>";

        public void SetNodeDirectXml(string xpath, object data)
        {
            // The element is created even when data is null, so a path with no result still
            // appears as an empty element.
            XmlNode node = CreateXmlNode(_outputXmlDoc, xpath);
            if (data == null)
            {
                return;
            }

            if (data is DirectXmlBase) // single result
            {
                DirectXmlBase.SetSingleNode(node, data as DirectXmlBase);
            }
            else if (typeof(IEnumerable<DirectXmlBase>).IsAssignableFrom(data.GetType())) //multiple results
            {
                DirectXmlBase.SetMultipleNodes(node, data as IEnumerable<DirectXmlBase>);
            }
        }

        public void SetNodeValue(string xpath, object data)
        {
            // A null object is not a string, so it goes to SetNodeDirectXml and only creates the
            // empty element.
            if (data is string)
            {
                SetNodeValue(xpath, data.ToString());
            }
            else
            {
                SetNodeDirectXml(xpath, data);
            }
        }

        public void SetNodeValue(string xpath, string value)
        {
            var node = CreateXmlNode(_outputXmlDoc, xpath);

            if (string.IsNullOrEmpty(value))
            {
                return;
            }

            // Only text is tried as markup whose first non-whitespace character opens a tag with
            // no line break inside it; any other text is stored as plain text.
            if (Regex.IsMatch(value, @"^[\ \t\r\n]*<[^<>\r\n]*?>"))
            {
                try
                {
                    var xElement = XElement.Parse(value);
                    var xDoc = new XmlDocument();
                    xDoc.LoadXml(xElement.ToString());
                    // The parsed root element itself is dropped and only its children are copied:
                    // "<a><b>1</b></a>" adds <b>1</b> under the target element.
                    foreach (XmlNode item in xDoc.FirstChild.ChildNodes)
                    {
                        var newNode = _outputXmlDoc.ImportNode(item, true);
                        node.AppendChild(newNode);
                    }
                    return;
                }
                catch
                {
                    // Text that looked like markup but failed to parse is escaped with
                    // SecurityElement.Escape before being stored as a text node.
                    value = SecurityElement.Escape(value);
                }
            }

            var newElem = _outputXmlDoc.CreateTextNode(value);
            // A shallow clone copies the element's name and attributes but none of its children,
            // so repeated values at one path become repeated sibling elements.
            if (node.HasChildNodes)
            {
                var appendNode = node.CloneNode(false);
                appendNode.AppendChild(newElem);
                node.ParentNode.AppendChild(appendNode);
            }
            else
            {
                node.AppendChild(newElem);
            }
        }

        #region Private Helper Function
        private XmlNode CreateXmlNode(XmlNode parent, string xpath)
        {
            if (string.IsNullOrEmpty(xpath))
            {
                return parent;
            }

            // Paths are resolved from the node passed in. Starting from the document itself, the
            // first segment must name the root, because adding a second top-level element to an
            // XmlDocument throws. Example: "Configuration/OS/Name" walks into Configuration and,
            // if OS is missing, creates OS and then Name beneath it.
            var nodePath = xpath.Trim('/').Split('/');
            string firstNode = nodePath.First();

            XmlNodeList nodeList = parent.ChildNodes;
            if (nodeList.Count > 0)
            {
                // Only the first child with a matching name is followed; the loop returns during
                // its first pass.
                foreach (XmlNode node in nodeList.Cast<XmlNode>().Where(o => o.Name == firstNode))
                {
                    var subPath = xpath == firstNode ? string.Empty : xpath.Substring(firstNode.Length + 1);
                    subPath = subPath.Trim('/');
                    return CreateXmlNode(node, subPath);
                }
            }

            XmlNode lastNode = parent;

            for (int i = 0; i < nodePath.Length; i += 1)
            {
                lastNode = lastNode.AppendChild(_outputXmlDoc.CreateElement(nodePath[i], _outputXmlDoc.DocumentElement.NamespaceURI));
            }

            return lastNode;
        }
        #endregion
    }
}
