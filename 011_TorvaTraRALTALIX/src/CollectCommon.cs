/*
 * Stateless conversion helpers for collected values: dash-separated hex to bytes, boolean-like
 * text to "True"/"False", date text to the current culture's format, a WMI class to an empty
 * PowerShell object, list merging without repeats, and a signed integer to dotted IPv4 text. For
 * null or empty input the text helpers return an empty array, the input itself, or null instead of
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Management;
using System.Management.Automation;
using System.Net;
using System.Security;
using System.Security.Principal;
using System.Text;
namespace TorvaTra.RALTALIX
{
    public static class CollectCommon
    {
        /// <summary>
        /// Example: "0A-FF-3" gives {0x0A, 0xFF, 0x03}. A segment that is not hex throws
        /// FormatException, and one above FF throws OverflowException, so the whole call fails.
        /// </summary>
        internal static byte[] ConvertStringToBit(string value)
        {
            var bitArray = new byte[] { };
            if (string.IsNullOrEmpty(value))
            {
                return bitArray;
            }

            var strValueArray = value.Split('-');
            bitArray = new byte[strValueArray.Length];
            for (int i = 0; i < strValueArray.Length; ++i)
            {
                bitArray[i] = Convert.ToByte(strValueArray[i], 16);
            }

            return bitArray;
        }

        internal static string FormatBoolString(bool value)
        {
            var temp = value.ToString();
            return char.ToUpper(temp[0], CultureInfo.CurrentCulture) + 
                temp.Substring(1).ToLower(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Maps "0" to "False" and "1" to "True". bool.TryParse ignores case and surrounding
        /// spaces, so " TRUE " gives "True", while text such as "yes" comes back unchanged.
        /// </summary>
        public static string FormatBoolString(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            if (value == "0")
            {
                return FormatBoolString(false);
            }
            else if (value == "1")
            {
                return FormatBoolString(true);
            }

            bool temp;
            if (bool.TryParse(value, out temp))
            {
                value = FormatBoolString(temp);
            }

            return value;
        }

        /// <summary>
        /// Parsing and ToString both use the current culture, so a valid date comes out in that
        /// culture's default general format; unparseable text is returned as given.
        /// </summary>
        public static string ConvertLocalDate(string date)
        {
            var result = date;
            DateTime d;
            if (!string.IsNullOrEmpty(date) && DateTime.TryParse(date, out d))
            {
                result = d.ToString();
            }

            return result;
        }

        #region 属性集合为空时添加属性
        /// <summary>
        /// 创建指定ClassName的空PSObject属性集
        /// </summary>
        /// <param name="className"></param>
        /// <returns>指定ClassName的PSObject属性集</returns>
        public static PSObject GetEmptyObject(string className)
        {
            // Adds one null-valued note property for each property of the named WMI class, giving
            // an object with the class's shape but no data.
            PSObject obj = new PSObject();
            using (ManagementClass mgmClass = new ManagementClass(className))
            {
                foreach (PropertyData pd in mgmClass.Properties)
                {
                    obj.Members.Add(new PSNoteProperty(pd.Name, null));
                }
            }
            return obj;
        }
        #endregion

        #region CombineList function
        /// <summary>
        /// A function that appends the second list to the first list and removes duplicate elements.
        /// </summary>
        /// <param name="list1">The First List</param>
        /// <param name="list2">The Second List</param>
        /// <returns>The combined list</returns>
        public static List<string> CombineList(List<string> list1, List<string> list2)
        {
            return CombineList(list1, list2, null);
        }
        public static List<string> CombineList(List<string> list1, List<string> list2, string strDefault)
        {
            List<string> combinedList = new List<string>();

            // AddRange throws for a null list. Duplicates are removed with case-sensitive
            // comparison: {"a","b"} plus {"b","c"} gives {"a","b","c"}, and two empty lists with
            // strDefault "x" give {"x"}.
            combinedList.AddRange(list1);
            combinedList.AddRange(list2);

            if (combinedList == null || !combinedList.Any())
            {
                if (strDefault != null)
                {
                    return new List<string> { strDefault };
                }

                return new List<string>();
            }

            return combinedList.Distinct().ToList();
        }
        #endregion

        #region IP address for int format convert to IPv4 string format
        /// <summary>
        /// IP address for integer format convert to IPv4 string format
        /// <para>note that there's a reverse between hex and byte for the string argument.</para>
        /// </summary>
        /// <param name="strIp">The IP address for integer format</param>
        /// <returns>The converted string</returns>
        public static string ToIPv4FromInt(string strIp)
        {
            if (string.IsNullOrEmpty(strIp))
            {
                return null;
            }

            int ip;
            if (!int.TryParse(strIp, out ip))
            {
                return null;
            }

            return ToIPv4FromInt(ip);
        }

        public static string ToIPv4FromInt(int ip)
        {
            // Zero is treated as no address and yields null, as does unparseable or out-of-range
            // text passed to the string overload.
            if (ip == 0)
            {
                return null;
            }

            ip = IPAddress.NetworkToHostOrder(ip);
            byte[] bytes = BitConverter.GetBytes(ip);
            IPAddress address = new IPAddress(bytes);
            return address.ToString();
        }

        #endregion
    }
}
