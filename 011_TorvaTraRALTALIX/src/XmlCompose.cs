/*
 * Builds XML element text by string concatenation. Only values are escaped, never tag names, and
 * the WithoutEscape variant inserts the value raw so that it can carry markup.
 */
using System.Security;
namespace TorvaTra.RALTALIX
{
    public static class XmlCompose
    {
        public static string GetStrXmlElem(string parent, string tag, string value)
        {
            // Example: parent "p", tag "a" and value "x<y" give "<p><a>x&lt;y</a></p>".
            string output = SecurityElement.Escape(value);
            output = "<" + tag + ">" + output + "</" + tag + ">";
            output = "<" + parent + ">" + output + "</" + parent + ">";
            return output;
        }

        public static string GetStrXmlElem(string tag, string value)
        {
            value = SecurityElement.Escape(value);
            return "<" + tag + ">" + value + "</" + tag + ">";
        }

        public static string GetStrXmlElemWithoutEscape(string tag, string value)
        {
            return "<" + tag + ">" + value + "</" + tag + ">";
        }
    }
}
