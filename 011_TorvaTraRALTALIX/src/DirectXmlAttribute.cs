/*
 * Repeatable, non-inherited class attribute that carries naming pieces and a root-node flag for
 * the DirectXml mapping; GetDisplayName joins the pieces.
 */
using System;

namespace TorvaTra.RALTALIX
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public class DirectXmlAttribute : Attribute
    {

        public DirectXmlAttribute() { }
        /// <summary>
        /// 前缀
        /// </summary>
        public virtual string Prefix { get; set; }
        /// <summary>
        /// 后缀
        /// </summary>
        public virtual string Suffix { get; set; }
        /// <summary>
        /// 文本
        /// </summary>
        public virtual string Body { get; set; }

        /// <summary>
        /// 是否去除文档的根节点
        /// </summary>
        public virtual bool WithoutRootNode { get; set; }
        /// <summary>
        /// Body is trimmed but Prefix and Suffix are not, and a blank Body yields null. Example:
        /// Prefix "Doc", Body " Item ", Suffix "V" gives "Doc_Item_V"; with no Suffix the result is
        /// "Doc_Item".
        /// </summary>
        public virtual string GetDisplayName()
        {
            var body = Body?.Trim();
            if (string.IsNullOrEmpty(body)) return null;
            var pre = string.IsNullOrEmpty(Prefix) ? string.Empty : Prefix + "_";
            var suf = string.IsNullOrEmpty(Suffix) ? string.Empty : "_" + Suffix;
            return pre + body + suf;
        }
    }
}
