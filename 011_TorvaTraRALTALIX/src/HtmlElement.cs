/*
 * Parses an HTML fragment with regular expressions into a tree of HtmlElement nodes and answers
 * lookups over that tree. The string constructor calls SetElement, which strips the first script
 * and style ranges and all comments, reads the leading tag's name and a few of its attributes,
 * cuts the closing tag from the end, then scans the body left to right. Runs of text become child
 * nodes named by TextContentName. Each child tag, together with its content when RangeMatchElement
 * finds a closing tag, is parsed recursively through CreateFunc, and text and element siblings
 * share one Index counter. Text and the Get/Has methods only read the resulting child lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Net;
using TorvaTra.RALTALIX.CustomExtensions;

namespace TorvaTra.RALTALIX {
    public class HtmlElement {
        public string Name { get; set; } = null;
        public string Value { get; set; } = null;

        /// <summary>
        /// A text node returns its decoded Value; any other element joins its children's Text with
        /// "\r\n", recursively, so "&lt;p&gt;a&lt;br&gt;b&lt;/p&gt;" gives "a\r\nb", and an element
        /// with no children gives an empty string.
        /// </summary>
        public string Text {
            get {
                var tagName = this.TextContentName;

                if (this.Name.CompareEquals(tagName)) {
                    // 元素是文字
                    return this.Value;
                }

                var childElems = this.GetShallowChildElements();

                return childElems != null ? string.Join("\r\n", childElems.Select(o => o.Text)) : null;
            }
        }

        public string Id { get; set; } = null;
        public string Class { get; set; } = null;
        public string Type { get; set; } = null;
        public string Style { get; set; } = null;
        public string ColSpan { get; set; } = null;
        public string RowSpan { get; set; } = null;

        /// <summary>
        /// Position among the parent's children; text nodes and element nodes are numbered by the
        /// same counter from 0, in source order.
        /// </summary>
        public int Index { get; set; } = 0;

        /// <summary>
        /// 不顯示。
        /// </summary>
        public bool IsNoneDisplay {
            get {
                if (string.IsNullOrEmpty(this.Style)) {
                    return false;
                }

                return RegexNoneDisplay.IsMatch(this.Style);
            }
        }

        //子標籤解析 策略
        protected virtual System.Func<string, int, HtmlElement> CreateFunc { get; } = new Func<string, int, HtmlElement>((html, index) => {
            return new HtmlElement(html, index);
        });

        /// <summary>
        /// CreateFunc builds element children from their markup and CreateEmptyFunc builds text
        /// children; overriding both lets a subclass fill its tree with its own type.
        /// </summary>
        protected virtual System.Func<HtmlElement> CreateEmptyFunc { get; } = new Func<HtmlElement>(() => {
            return new HtmlElement();
        });

        //文字標籤指定的名稱。
        public virtual string TextContentName { get; } = "text";

        /// <summary>
        /// RegexChildTag finds a tag anywhere in the remaining body, while RegexRootTag only
        /// matches a tag at the start after spaces. The name may not begin with '/', so a closing
        /// tag such as "&lt;/p&gt;" never matches either pattern.
        /// </summary>
        protected static readonly Regex RegexChildTag = new Regex(@"(?<tag><\ *(?<name>[^!/]?[^<>/\s]+)[^<>]*>)", RegexOptions.IgnoreCase);
        protected static readonly Regex RegexRootTag = new Regex(@"^\ *(?<tag><\ *(?<name>[^!/]?[^<>/\s]+)[^<>]*>)", RegexOptions.IgnoreCase);
        /// <summary>
        /// Only double-quoted values that are preceded by whitespace and followed by whitespace or
        /// '&gt;' are captured. Unquoted values, or an attribute right before "/&gt;", are skipped.
        /// </summary>
        protected static readonly Regex RegexAttribute = new Regex(@"(?<=\s)(?<name>[a-zA-Z0-9]+?)\ *=\ *""(?<value>[^<>""=]*)""(?=\s|>)", RegexOptions.IgnoreCase);
        /// <summary>
        /// Matches a tag ending in "/&gt;", spaces allowed before '&gt;', which marks it
        /// self-closing.
        /// </summary>
        protected static readonly Regex RegexEmptyTag = new Regex(@"/\ *>$", RegexOptions.IgnoreCase);
        protected static readonly Regex RegexComment = new Regex(@"<!--[\s\S]*?-->", RegexOptions.IgnoreCase);
        /// <summary>
        /// "display" must sit at the start or after a space or ';', and the value must end with
        /// ';', so "color:red;display: none;" matches while "display:none" without a trailing
        /// semicolon, or "xdisplay:none;", does not.
        /// </summary>
        protected static readonly Regex RegexNoneDisplay = new Regex(@"(?<=^|\ |;)display\ *:\ *none\ *;", RegexOptions.IgnoreCase);

        private List<HtmlElement> _childElements = new List<HtmlElement>();

        public HtmlElement() {
        }

        /// <summary>
        /// 以 html 語法直接建構 HtmlElement。
        /// </summary>
        /// <param name="html"></param>
        /// <param name="index"></param>
        public HtmlElement(string html, int index) {
            this.Index = index;
            this.SetElement(html);
        }

        /// <summary>
        /// 取得淺層的子元素（沒有下一層的子元素）。
        /// </summary>
        /// <param name="name">名稱</param>
        /// <param name="className">Class</param>
        /// <returns></returns>
        public HtmlElement GetShallowChildSingleElement(string name, string className = null) {
            if (string.IsNullOrEmpty(name)) {
                return null;
            }
            Func<HtmlElement, bool> func = o => o.Name.CompareEquals(name);
            if (!string.IsNullOrEmpty(className)) {
                func = o => o.Name.CompareEquals(name) && o.Class.CompareEquals(className);
            }
            return _childElements.FirstOrDefault(func);
        }

        /// <summary>
        /// 取得淺層的子元素（沒有下一層的子元素）。
        /// </summary>
        /// <returns></returns>
        public IReadOnlyList<HtmlElement> GetShallowChildElements() {
            return _childElements.AsReadOnly();
        }

        /// <summary>
        /// 取得淺層的子元素（沒有下一層的子元素）。
        /// </summary>
        /// <param name="func"></param>
        /// <returns></returns>
        public IReadOnlyList<HtmlElement> GetShallowChildElements(Func<HtmlElement, bool> func) {
            if (func == null) {
                return _childElements.AsReadOnly();
            }
            // The filtered list is sorted by Index; the unfiltered list keeps insertion order,
            // which SetElement already makes ascending.
            return _childElements.Where(func).OrderBy(o => o.Index).ToList().AsReadOnly();
        }

        /// <summary>
        /// 取得子元素（包含下一層的子元素）。
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public IReadOnlyList<HtmlElement> GetChildElements(string name) {
            var results = new List<HtmlElement>();

            if (string.IsNullOrEmpty(name)) {
                return results;
            }

            // The name is a slash path matched one level per segment: "tr/td" returns the td
            // children of each direct tr child, in tr order, not td elements at any depth. A
            // trailing slash ends in an empty result.
            var strs = name.Split('/');

            var elements = _childElements.Where(o => o.Name.CompareEquals(strs[0])).OrderBy(o => o.Index).ToList().AsReadOnly();
            if (elements == null || elements.Count == 0) {
                return results;
            }
            if (strs.Length == 1) {
                return elements;
            }

            foreach (var elem in elements) {
                results.AddRange(elem.GetChildElements(string.Join("/", strs.Skip(1))));
            }

            return results.AsReadOnly();
        }

        /// <summary>
        /// 取得子元素（包含下一層的子元素）。
        /// </summary>
        /// <param name="name"></param>
        /// <param name="func"></param>
        /// <returns></returns>
        public IReadOnlyList<HtmlElement> GetChildElements(string name, Func<HtmlElement, bool> func) {
            var results = this.GetChildElements(name);

            if (func == null) {
                return results;
            }

            return results.Where(func).ToList().AsReadOnly();
        }

        /// <summary>
        /// 取得子元素（包含下一層的子元素）。
        /// </summary>
        /// <param name="name"></param>
        /// <param name="func"></param>
        /// <returns></returns>
        public HtmlElement GetSingleChildElement(string name, Func<HtmlElement, bool> func) {
            var results = this.GetChildElements(name, func);

            return (results.Count > 0) ? results[0] : null;
        }

        /// <summary>
        /// 是否存在子元素。
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool HasChildElement(string name) {
            if (string.IsNullOrEmpty(name)) {
                return false;
            }

            foreach (var elem in _childElements) {
                if (name.CompareEquals(elem.Name)) {
                    return true;
                }
            }
            return false;
        }

        protected void SetElement(string html) {
            if (string.IsNullOrEmpty(html)) {
                return;
            }

            var nl = html.Trim();

            // With the default CreateFunc this also runs on every child's own markup, since each
            // child is parsed through SetElement again.
            this.RemoveNotTarget(ref nl);

            // Markup that does not start with a tag becomes a single text node holding the
            // HTML-decoded string; for example, "a &amp; b" becomes "a & b".
            var rmh = RegexRootTag.Match(nl);
            if (!rmh.Success) {
                this.Name = this.TextContentName;
                this.Value = WebUtility.HtmlDecode(nl);
                return;
            }

            var name = rmh.Groups["name"].Value;
            this.Name = name;
            var tag = rmh.Groups["tag"].Value;
            this.SetAttributeProperty(tag);

            if (RegexEmptyTag.IsMatch(tag)) {
                // 空標籤
                return;
            }

            nl = nl.Substring(tag.Length).Trim();

            // The tag name is escaped into the pattern, but this match is case-sensitive, unlike
            // RangeMatchElement. A closing tag whose case differs is
            // therefore kept in the body.
            var ce = Regex.Match(nl, @"(<\ */\ *" + Regex.Escape(name) + @"\ *>)$");

            // Without a closing tag at the very end, the whole remainder is parsed as body.
            if (ce.Success) {
                var gv = ce.Groups[1].Value;
                var len = nl.Length - gv.Length;
                nl = nl.Substring(0, len).Trim();
            }

            string textLine = null;
            var index = 0;

            // Flushes the accumulated text as one text child at the current index and advances the
            // counter; it must run before a following element is added, so that the text gets the
            // lower Index.
            Action SetTextElement = () => {
                //先設定前面的文字
                if (textLine != null) {
                    var elem = this.CreateEmptyFunc();
                    elem.Index = index;
                    elem.Value = WebUtility.HtmlDecode(textLine);
                    elem.Name = this.TextContentName;
                    _childElements.Add(elem);
                    textLine = null;
                    index++;
                }
            };

            // At the top of each pass nl is trimmed, so whitespace that lies only between tags
            // never becomes a text node.
            while (nl.Length > 0) {
                var crm = RegexChildTag.Match(nl);

                // No further tag: the rest, appended to any pending text, becomes the last text
                // child and parsing ends.
                if (!crm.Success) {
                    //找不到標籤
                    textLine += nl;

                    SetTextElement();

                    return;
                }
                // 有標籤
                var tagIndex = crm.Index;
                var matchTag = crm.Groups["tag"].Value;
                var matchName = crm.Groups["name"].Value;

                // 是否有文字
                if (tagIndex > 0) {
                    // Text before the tag joins the pending run; appending to a null textLine
                    // starts a new run.
                    textLine += nl.Substring(0, tagIndex);
                    nl = nl.Substring(tagIndex).Trim();
                }

                // 為斷行
                if (matchName.CompareEquals("br")) {
                    // A br produces no node of its own; it only closes the current text run, so
                    // the text on each side ends up in a separate text child.
                    SetTextElement();
                    nl = nl.Substring(matchTag.Length).Trim();
                    continue;
                }

                // 為空元素
                if (RegexEmptyTag.IsMatch(matchTag)) {
                    // A self-closing child is built from its tag alone and has no children.
                    SetTextElement();
                    nl = nl.Substring(matchTag.Length).Trim();
                    _childElements.Add(this.CreateFunc(matchTag, index));
                    index++;
                    continue;
                }

                // nl begins with this tag here, so the range found normally starts at 0, and
                // removing matchElem.Length characters from the front drops the whole element.
                if (RangeMatchElement(nl, matchName, out var start, out var length)) {
                    //有結束字尾元素
                    var matchElem = nl.Substring(start, length);
                    nl = nl.Substring(matchElem.Length).Trim();

                    SetTextElement();

                    _childElements.Add(this.CreateFunc(matchElem, index));
                    index++;
                    continue;
                }

                // 沒有結束標籤時視為空元素
                SetTextElement();
                // With no closing tag anywhere later, only the opening tag becomes a childless
                // element, and what follows stays in this element's body; for <img src="a">b, the
                // img node is followed by a text node "b".
                nl = nl.Substring(matchTag.Length).Trim();
                _childElements.Add(this.CreateFunc(matchTag, index));
                index++;
            }
        }

        /// <summary>
        /// 移除逸指定的文字。
        /// </summary>
        /// <param name="content"></param>
        protected virtual void RemoveNotTarget(ref string content) {
            //刪除 script
            DeleteScriptElement(ref content);
            //刪除 style
            DeleteStyleElement(ref content);
            //移除註解文字
            content = RegexComment.Replace(content, string.Empty);
        }

        /// <summary>
        /// 設定屬性。
        /// </summary>
        /// <param name="tag"></param>
        protected virtual void SetAttributeProperty(string tag) {
            // The pattern has only named groups, so group 1 is name and group 2 is value.
            var mtc = RegexAttribute.Matches(tag);

            foreach (Match mt in mtc) {
                var name = mt.Groups[1].Value;
                var value = mt.Groups[2].Value;

                // Names are compared lowercased, so ID="x" sets Id. A repeated attribute
                // overwrites the earlier value, other attributes are dropped, and values are kept
                // without HTML decoding.
                switch (name.ToLower()) {
                    case "id":
                        this.Id = value;
                        break;
                    case "class":
                        this.Class = value;
                        break;
                    case "style":
                        this.Style = value;
                        break;
                    case "type":
                        this.Type = value;
                        break;
                    case "colspan":
                        this.ColSpan = value;
                        break;
                    case "rowspan":
                        this.RowSpan = value;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// 匹配擁有起始與結束標籤的元素起始位置與字串長度。
        /// </summary>
        /// <param name="content"></param>
        /// <param name="tagName"></param>
        /// <param name="start"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        protected static bool RangeMatchElement(string content, string tagName, out int start, out int length) {

            start = 0;
            length = 0;

            if (string.IsNullOrEmpty(content) || string.IsNullOrEmpty(tagName)) {
                return false;
            }

            // The name must end at whitespace, '/' or '>', so "<b" does not match
            // "<br>" or "<body>".
            var stmc = Regex.Matches(content, @"(<\ *" + Regex.Escape(tagName) + @"(?=[\s/>])[^<>]*?>)", RegexOptions.IgnoreCase);

            if (stmc.Count == 0) {
                return false;
            }

            // The element starts at the first opening tag of that name, even when text precedes
            // it.
            start = stmc[0].Index;
            var val = stmc[0].Groups[1].Value;

            if (RegexEmptyTag.IsMatch(val)) {
                // 為空元素
                length = val.Length;
                return true;
            }

            var enmc = Regex.Matches(content, @"(<\ */\ *" + Regex.Escape(tagName) + @"\ *>)", RegexOptions.IgnoreCase);

            if (enmc.Count == 0) {
                return false;
            }

            var enmci = 0;
            var stmci = 0;
            var count = 0;

            // Opening and closing tags are walked in position order: an opening tag at or before
            // the current closing tag raises the count, and each closing tag then lowers it, until
            // the count hits 0 or the closing tags run out. For
            // "<div><div></div></div><div></div>" the openings are at 0, 5 and 22, and the
            // closings at 10, 16 and 27. The count rises to 2; 22 lies past 10, so the count drops
            // to 1 and moves on to 16, which also lies before 22, so it drops to 0 and the closing
            // tag at 16 ends the element.
            while (true) {
                if (enmc[enmci].Index >= stmc[stmci].Index) {
                    //如果 end 位置較大於 start 位置
                    count++;

                    if (stmci + 1 < stmc.Count) {
                        //計算合併次數
                        stmci++;
                        continue;
                    }
                }

                //減少合併次數
                count--;

                if (count == 0 || enmci + 1 >= enmc.Count) {
                    //斷開迴圈合併計數器，可在 enmci 看終止位置
                    break;
                }

                enmci++;
            }

            var groupVal = enmc[enmci].Groups[1].Value;
            var endToStart = enmc[enmci].Index;

            // A chosen closing tag that lies before the opening tag gives no range; for example,
            // "</div><div>" has its only closing tag at 0 and its opening tag at 6.
            if (start > endToStart) {
                start = 0;
                length = 0;
                return false;
            }

            // Length runs from the opening tag's start through the end of the chosen closing tag;
            // in the example above, 16 - 0 + 6 = 22 characters.
            length = (endToStart - start) + groupVal.Length;

            return true;
        }

        /// <summary>
        /// 移除指定名稱的元素範圍。
        /// </summary>
        /// <param name="name"></param>
        /// <param name="content"></param>
        protected static void DeleteElement(string name, ref string content) {
            if (string.IsNullOrEmpty(content) || string.IsNullOrEmpty(name)) {
                return;
            }

            // Only the first range found is removed on each call.
            if (HtmlElement.RangeMatchElement(content, name, out int start, out int length)) {
                content = content.Remove(start, length);
            }
        }

        /// <summary>
        /// 移除 script 範圍。
        /// </summary>
        /// <param name="content"></param>
        protected void DeleteScriptElement(ref string content) {
            HtmlElement.DeleteElement("script", ref content);
        }

        /// <summary>
        /// 移除 style 範圍。
        /// </summary>
        /// <param name="content"></param>
        protected void DeleteStyleElement(ref string content) {
            HtmlElement.DeleteElement("style", ref content);
        }
    }
}
