/*
 * Runs ipconfig.exe with /all and parses the text into a dictionary of host-wide settings and one
 * dictionary per network adapter. SetData, which the constructor calls, cuts the output into
 * blocks that each start at an unindented line, reads the first block as host-wide settings and
 * each later block as an adapter. Properties in a block are found with a pattern built around that
 * block's own indentation, and GetMatchPropertyKey maps English or Japanese labels to one enum, so
 * either language gives the same keys. Within an adapter, each IPv4 and IPv6 address becomes its
 * own small dictionary, to which a subnet mask and lease times can be attached; other properties
 * go straight into the adapter dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using CustomExtensions = TorvaTra.RALTALIX.CustomExtensions;
using Utility = TorvaTra.RALTALIX.Util;

namespace TorvaTra.RALTALIX.Network
{
    /// <summary>ipconfig</summary>
    public class IpConfig
    {
        /// <summary>実行Timeout</summary>
        private const int DefaultTimeout = 60 * 1000;

        /// <summary>実行パス</summary>
        private const string IpConfigPath = @"ipconfig.exe";

        /// <summary>次の行以外のインデントされた文字が含まれる</summary>
        private const string PatternNetworkAdapter
            = @"(?<=^|[\r\n])([^\ \t\r\n]+?.*?\n[\s\S]+?)(?=$|[\r\n][^\ \t\r\n]+?.*?\n)";

        /// <summary>Adapter Name</summary>
        private const string PatternNetworkAdapterName
            = @"(?<=^|[\r\n])([^\ \t\r\n]+?.*?\n[\s\S]+?)(?=[\r\n])";

        /// <summary>Network Adapter Properties</summary>
        private const string PatternNetworkAdapterProperty
            = @"(?<=[\r\n][\ \t]+?)([\ \t].+?\n[\s\S]+?)(?=$|[\r\n][^\ \t\r\n]+?.*?\n)";

        /// <summary>Key-Value</summary>
        private const string PatternMatchProperty
            = @"(?<=(?:^|[\r\n]){0})([^\ \t\.\:][^\.\:]*?)[\ \.]*?:[\ \t]*?([\s\S]*?)(?=$|(?:[\r\n]{0}[^\ \t\.\:][^\.\:]*?[\ \.]*?:))";

        /// <summary>Adapter Name</summary>
        private const string PatternMatchAdapterName = @"^[\ \n\t]*?(.+?):[\r\n]";

        /// <summary>インデント</summary>
        private const string PatternMatchIndent
            = @"(?<=^[\ \n\t]*?.+?[\r\n])[\r\n\ \t]*?[\r\n]([\ \t]+?)(?=[^\ \t\.\:])";

        /// <summary>ipconfigのプロパティ</summary>
        private enum IpConfigProperties
        {
            /// <summary>None</summary>
            None,
            /// <summary>HostName</summary>
            HostName,
            /// <summary>PrimaryDnsSuffix</summary>
            PrimaryDnsSuffix,
            /// <summary>NodeType</summary>
            NodeType,
            /// <summary>IPRoutingEnabled</summary>
            IPRoutingEnabled,
            /// <summary>WINSProxyEnabled</summary>
            WINSProxyEnabled,
            /// <summary>DNSSuffixSearchList</summary>
            DNSSuffixSearchList,
            /// <summary>AdapterName</summary>
            AdapterName,
            /// <summary>MediaState</summary>
            MediaState,
            /// <summary>ConnectionSpecificDNSSuffix</summary>
            ConnectionSpecificDNSSuffix,
            /// <summary>Description</summary>
            Description,
            /// <summary>PhysicalAddress</summary>
            PhysicalAddress,
            /// <summary>DHCPEnabled</summary>
            DHCPEnabled,
            /// <summary>AutoconfigurationEnabled</summary>
            AutoconfigurationEnabled,
            /// <summary>IPv6Address</summary>
            IPv6Address,
            /// <summary>IPv6AddressValue</summary>
            IPv6AddressValue,
            /// <summary>LeaseObtained</summary>
            LeaseObtained,
            /// <summary>LeaseExpires</summary>
            LeaseExpires,
            /// <summary>TemporaryIPv6Address</summary>
            TemporaryIPv6Address,
            /// <summary>LinkLocalIPv6Address</summary>
            LinkLocalIPv6Address,
            /// <summary>IPv4Address</summary>
            IPv4Address,
            /// <summary>IPv4AddressValue</summary>
            IPv4AddressValue,
            /// <summary>SubnetMask</summary>
            SubnetMask,
            /// <summary>DefaultGateway</summary>
            DefaultGateway,
            /// <summary>DHCPServer</summary>
            DHCPServer,
            /// <summary>DHCPv6IAID</summary>
            DHCPv6IAID,
            /// <summary>DHCPv6ClientDUID</summary>
            DHCPv6ClientDUID,
            /// <summary>DNSServers</summary>
            DNSServers,
            /// <summary>NetBIOSOverTcpip</summary>
            NetBIOSOverTcpip,
            /// <summary>ConnectionSpecificDNSSuffixSearchList</summary>
            ConnectionSpecificDNSSuffixSearchList,
        }

        /// <summary>IP Address Property</summary>
        private static IpConfig.IpConfigProperties[] IpAddressProperties
            = new IpConfig.IpConfigProperties[]
            {
                IpConfig.IpConfigProperties.SubnetMask,
                IpConfig.IpConfigProperties.LeaseObtained,
                IpConfig.IpConfigProperties.LeaseExpires,
            };

        /// <summary>ip configuration</summary>
        private CustomExtensions.RegDataDictionary _ipConfiguration;
        /// <summary>ip configuration</summary>
        public CustomExtensions.RegDataDictionary IpConfiguration => _ipConfiguration;

        /// <summary>Network Adapters</summary>
        private List<CustomExtensions.RegDataDictionary> _networkAdapters;

        /// <summary>NetworkAdapters</summary>
        public List<CustomExtensions.RegDataDictionary> NetworkAdapters
            => _networkAdapters;

        /// <summary>コンストラクタ</summary>
        public IpConfig()
        {
            // Parsing happens at construction; calling SetData later reruns ipconfig and rebuilds
            // both collections.
            SetData();
        }

        /// <summary>ipconfig 情報を取得する</summary>
        public void SetData()
        {
            // 保持用のデータ
            // The collections are recreated on every call, so calling SetData again replaces
            // the earlier results rather than appending to them.
            _ipConfiguration = new CustomExtensions.RegDataDictionary();
            _networkAdapters
                = new List<CustomExtensions.RegDataDictionary>();

            // コマンドの結果を取得する
            string text = IpConfig.GetTextForAll();
            // A null or empty command result leaves both new collections empty.
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            // パターンマッチング
            MatchCollection matches = Regex.Matches(
                input: text,
                pattern: IpConfig.PatternNetworkAdapter,
                options: RegexOptions.IgnoreCase);
            // Each match is one block: an unindented line plus every following line up to the next
            // unindented line that ends with a line break; blank lines stay inside a block because
            // the lookahead needs a non-whitespace character after the line break.
            if (matches == null || matches.Count == 0)
            {
                return;
            }

            // 1件目は共通項目
            for (int i = 0; matches.Count > i; i++)
            {
                string target = matches[i].Groups[1].Value.Trim();
                if (i == 0)
                {
                    string indent = string.Empty;
                    // The indent is the leading spaces or tabs of the first line after the header,
                    // skipping blank lines, that starts with a label character rather than a
                    // space, tab, dot or colon; with properties indented by three spaces it is
                    // three spaces.
                    Match matchIndent = Regex.Match(
                        input: target,
                        pattern: IpConfig.PatternMatchIndent,
                        options: RegexOptions.IgnoreCase);
                    // Without a match the indent stays empty and the property pattern only accepts
                    // labels at the very start of a line.
                    if (matchIndent.Success)
                    {
                        indent = matchIndent.Groups[1].Value;
                    }
                    // Every property found, known or not, is stored under its enum name, so
                    // unknown labels are stored under "None".
                    foreach (var ic in GetPropertyData(target, indent))
                    {
                        // 共通項目に追加
                        _ipConfiguration.Add(ic.Item1.ToString(), ic.Item2);
                    }
                }
                else
                {
                    // 2件目以降（アダプタごとに設定）
                    CustomExtensions.RegDataDictionary adapter
                        = new CustomExtensions.RegDataDictionary();
                    string adapterName = null;
                    // Takes the header text before the colon that ends the first line, so a header
                    // such as "Ethernet adapter Ethernet0:" yields "Ethernet adapter Ethernet0",
                    // prefix included.
                    Match matchAdapterName = Regex.Match(
                        input: target,
                        pattern: IpConfig.PatternMatchAdapterName,
                        options: RegexOptions.IgnoreCase);
                    if (matchAdapterName.Success)
                    {
                        adapterName = matchAdapterName.Groups[1].Value;
                    }

                    // Each adapter block gets its own indent, so blocks indented differently still
                    // parse.
                    string indent = string.Empty;
                    Match matchIndent = Regex.Match(
                        input: target,
                        pattern: IpConfig.PatternMatchIndent,
                        options: RegexOptions.IgnoreCase);
                    if (matchIndent.Success)
                    {
                        indent = matchIndent.Groups[1].Value;
                    }

                    // Stored first, and stored even when null because the header had no trailing
                    // colon.
                    adapter.Add(IpConfig.IpConfigProperties.AdapterName.ToString(), adapterName);

                    // 複数IP対応
                    List<CustomExtensions.RegDataDictionary> ipv6s
                        = new List<CustomExtensions.RegDataDictionary>();
                    List<CustomExtensions.RegDataDictionary> ipv4s
                        = new List<CustomExtensions.RegDataDictionary>();
                    // Materialised into a list so FindIndex and indexed access read the same
                    // parsed properties.
                    var pointDatas
                        = this.GetPropertyData(target, indent).ToList();
                    // Positions of the first IPv6 and first IPv4 address lines in this block, or
                    // -1 when absent; below they decide which address a mask or lease line belongs
                    // to.
                    int pointIPv6 = pointDatas.FindIndex(o
                        => o.Item1 == IpConfig.IpConfigProperties.IPv6Address);
                    int pointIPv4 = pointDatas.FindIndex(o
                        => o.Item1 == IpConfig.IpConfigProperties.IPv4Address);
                    // Properties are walked in output order; ipv6s and ipv4s grow as address lines
                    // are met, which the Last calls below rely on.
                    for (int j = 0; pointDatas.Count > j; j++)
                    {
                        IpConfig.IpConfigProperties property = pointDatas[j].Item1;
                        string targetData = pointDatas[j].Item2;
                        string key = property.ToString();
                        // Temporary and link-local IPv6 addresses map to other enum values, so
                        // they don't land here and end up in the adapter dictionary instead.
                        if (property == IpConfigProperties.IPv6Address)
                        {
                            CustomExtensions.RegDataDictionary addr
                                = new CustomExtensions.RegDataDictionary();
                            // アドレスだけのItem2が取れる
                            addr.Add(IpConfig.IpConfigProperties.IPv6AddressValue.ToString(),
                                targetData);
                            ipv6s.Add(addr);
                        }
                        else if (property == IpConfigProperties.IPv4Address)
                        {
                            CustomExtensions.RegDataDictionary addr
                                = new CustomExtensions.RegDataDictionary();
                            // アドレスだけのItem2が取れる
                            addr.Add(IpConfig.IpConfigProperties.IPv4AddressValue.ToString(),
                                targetData);
                            ipv4s.Add(addr);
                        }
                        else
                        {
                            // Only the subnet mask and the two lease times are attached to an
                            // address; all other properties fall through to the adapter
                            // dictionary.
                            if (IpAddressProperties.Any(o => o == property))
                            {
                                // アドレス情報のデータか
                                if (pointIPv6 > 0)
                                {
                                    // The line goes to the latest IPv6 address when it follows the
                                    // first IPv6 line and IPv6 came before IPv4, or when it sits
                                    // between a first IPv6 line and a later first IPv4 line.
                                    // Example: IPv6 first at 2 and IPv4 first at 5: a lease line
                                    // at 4 goes to IPv6, while a subnet mask at 6 goes on to the
                                    // IPv4 branch.
                                    if ((j > pointIPv6 && pointIPv6 > pointIPv4)
                                        || (pointIPv4 > j && j > pointIPv6))
                                    {
                                        // Last is the newest address added so far in this loop,
                                        // not the last one in the block.
                                        var lastAddress = ipv6s.Last();
                                        if (lastAddress.ContainsKey(key))
                                        {
                                            // A second value for the same key on one address is
                                            // dropped.
                                            continue;
                                        }
                                        lastAddress.Add(key, targetData);
                                        continue;
                                    }
                                }
                                // Otherwise the line goes to the newest IPv4 address whenever the
                                // block has an IPv4 line past index 0. Example: [Description,
                                // IPv4Address, SubnetMask, IPv4Address, SubnetMask] with no IPv6
                                // gives each mask to the address just before it.
                                if (pointIPv4 > 0)
                                {
                                    // As with IPv6, Last is the newest IPv4 address met so far.
                                    var lastAddress = ipv4s.Last();
                                    if (lastAddress.ContainsKey(key))
                                    {
                                        continue;
                                    }
                                    lastAddress.Add(key, targetData);
                                    continue;
                                }
                            }

                            // adapter情報に追加
                            if (adapter.ContainsKey(key))
                            {
                                // 同一プロパティがあれば　改行コードで結合
                                adapter.AppendLine(key, targetData);
                            }
                            else
                            {
                                // First occurrence of a key; later ones are joined on by
                                // AppendLine above, which also gathers all unknown labels under
                                // "None".
                                adapter.Add(key, targetData);
                            }
                        }
                    }
                    // Added after the loop so each address already carries its attached mask and
                    // lease values; a block without addresses still gets two empty lists.
                    adapter.Add(IpConfig.IpConfigProperties.IPv6Address.ToString(), ipv6s);
                    adapter.Add(IpConfig.IpConfigProperties.IPv4Address.ToString(), ipv4s);

                    // Adapterを追加
                    _networkAdapters.Add(adapter);
                }
            }
        }

        /// <summary>全てのipconfig情報を取得</summary>
        public static string GetTextForAll()
        {
            // Runs ipconfig /all with the default timeout.
            return IpConfig.GetText("/all");
        }

        /// <summary>全てのipconfig情報を取得</summary>
        public static string GetText(string parameter)
        {
            // A null timeout string makes the next overload use DefaultTimeout.
            return IpConfig.GetText(parameter, null);
        }

        /// <summary>全てのipconfig情報を取得</summary>
        public static string GetText(string parameter, string strTimeout)
        {
            int timeout;
            // A null, empty or non-integer timeout falls back to DefaultTimeout, 60 * 1000 =
            // 60000; "5000" gives 5000, and any parsed integer, negative included, is passed on
            // unchanged.
            if (string.IsNullOrEmpty(strTimeout)
                || !int.TryParse(strTimeout, out timeout))
            {
                timeout = IpConfig.DefaultTimeout;
            }
            // ipconfig /all
            return Utility.ProcessUtil.Execute(IpConfig.IpConfigPath,
                parameter, timeout);
        }

        /// <summary>プロパティデータを取得</summary>
        private IEnumerable<Tuple<IpConfig.IpConfigProperties, string>> GetPropertyData(
            string input, string indent)
        {
            if (string.IsNullOrEmpty(input))
            {
                yield break;
            }

            // 用途ごとによってインデントが違うので、確実にマッチさせるため
            string pattern
                = string.Format(IpConfig.PatternMatchProperty,
                    Regex.Escape(indent));
            // パターンマッチング
            MatchCollection matches = Regex.Matches(
                input: input,
                pattern: pattern,
                options: RegexOptions.IgnoreCase);
            // The indent goes into {0} twice: a label is matched only right after a line start
            // plus exactly that indent, then dot leaders and a colon, and its value runs up to the
            // next line with the same indent and a label followed by a colon. Deeper-indented
            // continuation lines, and colons inside values, stay in the current value.
            // Regex.Escape makes the spaces and tabs literal, and any literal brace added to
            // PatternMatchProperty would need doubling for string.Format.
            if (matches != null)
            {
                if (matches.Count == 0)
                {
                    yield break;
                }
                // インデントしていない物は無視
                foreach (Match match in matches)
                {
                    string matchProperty = match.Groups[1].Value?.Trim();
                    string matchPropertyValue = match.Groups[2].Value?.Trim();

                    // Labels missing from GetMatchPropertyKey's list come back as None.
                    IpConfig.IpConfigProperties key
                        = this.GetMatchPropertyKey(matchProperty);
                    // 値から改行コードと空白を除去したものを返す
                    string[] lines = matchPropertyValue.Split(
                        new char[] { '\n' });
                    // Splits on \n, trims each line, which also removes \r and continuation
                    // indentation, and rejoins with \r\n, so a value "x\n      y" becomes
                    // "x\r\ny".
                    matchPropertyValue = string.Join("\r\n",
                        lines.ToList().Select(o => o.Trim()));

                    yield return new Tuple<IpConfig.IpConfigProperties,
                        string>(key, matchPropertyValue);
                }
            }
        }

        /// <summary>プロパティキー取得</summary>
        private IpConfig.IpConfigProperties GetMatchPropertyKey(string display)
        {
            if (string.IsNullOrEmpty(display))
            {
                return IpConfig.IpConfigProperties.None;
            }

            // Labels are lower-cased with the current culture before comparison, so each case is
            // written in lower case; the Japanese characters are unchanged by this.
            switch (display.ToLower(System.Globalization.CultureInfo.CurrentCulture))
            {
                // english
                case "host name":
                // japanese
                case "ホスト名":
                    return IpConfigProperties.HostName;

                // english
                case "primary dns suffix":
                // japanese
                case "プライマリ dns サフィックス":
                    return IpConfigProperties.PrimaryDnsSuffix;

                // english
                case "node type":
                // japanese
                case "ノード タイプ":
                    return IpConfigProperties.NodeType;

                // english
                case "ip routing enabled":
                // japanese
                case "ip ルーティング有効":
                    return IpConfigProperties.IPRoutingEnabled;

                // english
                case "wins proxy enabled":
                // japanese
                case "wins プロキシ有効":
                    return IpConfigProperties.WINSProxyEnabled;

                // english
                case "dns suffix search list":
                // japanese
                case "dns サフィックス検索一覧":
                    return IpConfigProperties.DNSSuffixSearchList;

                // english
                case "media state":
                // japanese
                case "メディアの状態":
                    return IpConfigProperties.MediaState;

                // english
                case "connection-specific dns suffix":
                // japanese
                case "接続固有の dns サフィックス":
                    return IpConfigProperties.ConnectionSpecificDNSSuffix;

                // english
                case "description":
                // japanese
                case "説明":
                    return IpConfigProperties.Description;

                // english
                case "physical address":
                // japanese
                case "物理アドレス":
                    return IpConfigProperties.PhysicalAddress;

                // english
                case "dhcp enabled":
                // japanese
                case "dhcp 有効":
                    return IpConfigProperties.DHCPEnabled;

                // english
                case "autoconfiguration enabled":
                // japanese
                case "自動構成有効":
                    return IpConfigProperties.AutoconfigurationEnabled;

                // english
                case "ipv6 address":
                // japanese
                case "ipv6 アドレス":
                    return IpConfigProperties.IPv6Address;

                // english
                case "lease obtained":
                // japanese
                case "リース取得":
                    return IpConfigProperties.LeaseObtained;

                // english
                case "lease expires":
                // japanese
                case "リースの有効期限":
                    return IpConfigProperties.LeaseExpires;

                // english
                case "temporary ipv6 address":
                // japanese
                case "一時 ipv6 アドレス":
                    return IpConfigProperties.TemporaryIPv6Address;

                // english
                case "link-local ipv6 address":
                // japanese
                case "リンクローカル ipv6 アドレス":
                    return IpConfigProperties.LinkLocalIPv6Address;

                // english
                case "ipv4 address":
                // japanese
                case "ipv4 アドレス":
                    return IpConfigProperties.IPv4Address;

                // english
                case "subnet mask":
                // japanese
                case "サブネット マスク":
                    return IpConfigProperties.SubnetMask;

                // english
                case "default gateway":
                // japanese
                case "デフォルト ゲートウェイ":
                    return IpConfigProperties.DefaultGateway;

                // english
                case "dhcp server":
                // japanese
                case "dhcp サーバー":
                    return IpConfigProperties.DHCPServer;

                // english
                case "dhcpv6 iaid":
                    return IpConfigProperties.DHCPv6IAID;

                // english
                case "dhcpv6 client duid":
                // japanese
                case "dhcpv6 クライアント duid":
                    return IpConfigProperties.DHCPv6ClientDUID;

                // english
                case "dns servers":
                // japanese
                case "dns サーバー":
                    return IpConfigProperties.DNSServers;

                // english
                case "netbios over tcpip":
                // Both spellings of the NetBIOS label map to the same property.
                case "netbios over tcp/ip":
                    return IpConfigProperties.NetBIOSOverTcpip;

                // english
                case "connection-specific dns suffix search list":
                // japanese
                case "接続固有の dns サフィックス検索の一覧":
                    return IpConfigProperties.ConnectionSpecificDNSSuffixSearchList;

                default:
                    // Any label not listed here, even one differing only in spacing or
                    // punctuation, maps to None.
                    return IpConfigProperties.None;
            }
        }
    }
}
