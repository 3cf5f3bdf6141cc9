/*
 * Loads four comma-separated tables embedded in the assembly into lists of string tuples when an
 * instance is built, then answers display lookups against them. The lookups map a protocol number
 * to a name, a protocol and port to a type, and an ICMP type and code to labels. Each static
 * reader passes a resource name and a field-mapping function to ReadCsv, which splits and trims
 * every line. Lookups compare text case-insensitively, turn -1 into a fixed label for all, and
 * return null when the input is empty or nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace TorvaTra.RALTALIXReportLib.References
{
    /// <summary>
    /// Network Protocols class
    /// </summary>
    public class NetworkProtocols
    {
        #region === Private parameters ============================================

        /// <summary>
        /// AssignedInternetProtocols
        /// </summary>
        private List<(string, string, string)> AssignedInternetProtocols;
        /// <summary>
        /// ProtocolTypes
        /// </summary>
        private List<(string, string, string)> ProtocolTypes;
        /// <summary>
        /// IcmpTypes
        /// </summary>
        private List<(string, string)> IcmpTypes;
        /// <summary>
        /// IcmpCodes
        /// </summary>
        private List<(string, string, string)> IcmpCodes;

        #endregion

        #region === Public parameters =============================================


        #endregion

        #region === Constructor ===================================================

        /// <summary>
        /// Constructor
        /// </summary>
        public NetworkProtocols()
        {
            // Every new instance reads all four resources again; the lists are not shared between
            // instances.
            AssignedInternetProtocols = ReadAssignedInternetProtocolNumbers();
            ProtocolTypes = ReadProtocolTypes();
            IcmpTypes = ReadIcmpTypes();
            IcmpCodes = ReadIcmpCodes();
        }

        #endregion

        #region === Public methods ================================================

        /// <summary>
        /// ReadCsv - Assigned Internet Protocol Numbers
        /// </summary>
        /// <returns></returns>
        public static List<(string, string, string)> ReadAssignedInternetProtocolNumbers()
        {
            // Columns are kept as text; a row with fewer than three fields maps to the default
            // tuple, whose fields are all null.
            return ReadCsv("TorvaTra.RALTALIXReportLib.References.AssignedInternetProtocolNumbers.csv",
                o => o == null || o.Length < 3 ? default : (o[0], o[1], o[2]));
        }

        /// <summary>
        /// ReadCsv - Protocol Types
        /// </summary>
        /// <returns></returns>
        public static List<(string, string, string)> ReadProtocolTypes()
        {
            return ReadCsv("TorvaTra.RALTALIXReportLib.References.ProtocolTypes.csv",
                o => o == null || o.Length < 3 ? default : (o[0], o[1], o[2]));
        }

        /// <summary>
        /// ReadCsv - Icmp Types
        /// </summary>
        /// <returns></returns>
        public static List<(string, string)> ReadIcmpTypes()
        {
            // The ICMP type table uses only two columns: the type number and its label.
            return ReadCsv("TorvaTra.RALTALIXReportLib.References.IcmpTypeList.csv",
                o => o == null || o.Length < 2 ? default : (o[0], o[1]));
        }

        /// <summary>
        /// ReadCsv - Icmp Codes
        /// </summary>
        /// <returns></returns>
        public static List<(string, string, string)> ReadIcmpCodes()
        {
            return ReadCsv("TorvaTra.RALTALIXReportLib.References.IcmpCodeList.csv",
               o => o == null || o.Length < 3 ? default : (o[0], o[1], o[2]));
        }

        /// <summary>
        /// ReadCsv
        /// </summary>
        /// <returns></returns>
        private static List<T> ReadCsv<T>(string csvName, Func<string[], T> func)
        {
            // Returns null, not an empty list, both for an empty name and for a resource missing
            // from the assembly, so the instance lookups guard every list with ?.
            if (string.IsNullOrEmpty(csvName))
            {
                return null;
            }

            List<T> list;
            list = new List<T>();

            // Embedded File
            Stream stream;
            // The name must match the full manifest resource name, including the namespace path;
            // otherwise the stream is null.
            using (stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(csvName))
            {
                if (stream == null)
                {
                    return null;
                }

                StreamReader sr;
                // UTF-8 is used for decoding, so Japanese labels in the tables read correctly.
                using (sr = new StreamReader(stream, new UTF8Encoding(encoderShouldEmitUTF8Identifier:false)))
                {
                    while (!sr.EndOfStream)
                    {
                        string reading = sr.ReadLine();
                        // Blank lines are skipped before splitting, so they never reach the
                        // mapping function.
                        if (!string.IsNullOrEmpty(reading))
                        {
                            // Each field is trimmed of spaces first and then of surrounding
                            // quotes, so  "6"  becomes 6; commas inside quotes still split the
                            // field.
                            var element = func(reading.Split(',').Select(o => o?.Trim().Trim('"')).ToArray());
                            if (element!=null)
                            {
                                list.Add(element);
                            }
                        }
                    }
                }
            }
            
            return list;
        }

        /// <summary>
        /// GetDisplayProtocol
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public string GetDisplayProtocol(string number)
        {
            if (string.IsNullOrEmpty(number))
            {
                return null;
            }
            else
            {
                number = number.Trim();
            }

            // "-1" is checked before the table lookup, so it always yields the all label even if
            // the table has a -1 row.
            if (string.Compare(number, "-1", true) == 0)
            {
                return "すべて";
            }

            // The first row whose number column equals the trimmed input is used; later duplicates
            // are ignored.
            var row = AssignedInternetProtocols?.Where(o => string.Compare(o.Item1, number, true) == 0)?.FirstOrDefault();

            var name = row?.Item2;

            if (string.IsNullOrEmpty(name))
            {
                // With no match, or an empty name, the trimmed number comes back on its own; with
                // a row ("6","TCP",…) the result is "TCP (6)".
                return number;
            }
            else
            {
                return name + " (" + number + ")";
            }

        }

        /// <summary>
        /// GetProtocolType
        /// </summary>
        /// <param name="protocol"></param>
        /// <param name="port"></param>
        /// <returns></returns>
        public string GetProtocolType(string protocol, string port)
        {
            // Both protocol and port must be present; either one empty returns null without
            // searching.
            if (string.IsNullOrEmpty(protocol) || string.IsNullOrEmpty(port))
            {
                return null;
            }
            else
            {
                protocol = protocol.Trim();
                port = port.Trim();
            }
            // A row must match both the protocol column and the port column, and the third column
            // is returned as the type.
            var row = ProtocolTypes?.Where(o => string.Compare(o.Item1, protocol, true) == 0
                                              && string.Compare(o.Item2, port, true) == 0)?.FirstOrDefault();
            return row?.Item3;
        }

        /// <summary>
        /// GetDisplayIcmpType
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public string GetDisplayIcmpType(int type)
        {
            if(type == -1)
            {
                return "すべて";
            }

            // The int is turned into text and matched against the first column, so the table
            // values must be plain decimal numbers without padding.
            var row = IcmpTypes?.Where(o => string.Compare(o.Item1, type.ToString(), true) == 0)?.FirstOrDefault();
            return row?.Item2; 
        }

        /// <summary>
        /// GetDisplayIcmpCode
        /// </summary>
        /// <param name="type"></param>
        /// <param name="code"></param>
        /// <returns></returns>
        public string GetDisplayIcmpCode(int type, int code)
        {
            // Rows are filtered by type first; an unknown type returns null even when code is -1,
            // because that check comes after this one.
            var rows = IcmpCodes?.Where(o => string.Compare(o.Item1, type.ToString(), true) == 0);
            if (rows == null || rows.Any() != true)
            {
                return null;
            }

            if (code == -1)
            {
                return "すべて";
            }

            // Among the rows for this type, the first one whose code column matches supplies the
            // label; no match gives null.
            var row = rows?.Where(o => string.Compare(o.Item2, code.ToString(), true) == 0)?.FirstOrDefault();

            return row?.Item3;
        }

        #endregion
    }
}
