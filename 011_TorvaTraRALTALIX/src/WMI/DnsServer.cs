/*
 * Reads DNS server configuration over WMI through two routes. One sends WQL SELECT strings for
 * MicrosoftDNS classes through GetRootMicrosoftDnsData. The other passes PS_DnsServer class paths
 * with a DnsServerInParameters object to GetRootMSWindowsDnsData. Each WMI object becomes a
 * RegDataDictionary, and converter lambdas add derived keys: flag names for LogLevel and
 * MappingFlag, master server lists annotated with FQDNs, and nested record data. Lookups that
 * expect one object return the first result or an empty dictionary. The zone record reader filters
 * by record type and, for each NS record, runs A and AAAA queries to attach the name server's
 * addresses.
 */
using TorvaTra.RALTALIX.CustomExtensions;
using TorvaTra.RALTALIX.Network;
using System;
using System.Management;
using System.Net;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Linq;
using TorvaTra.RALTALIX.ExternalCustomExtensions;

namespace TorvaTra.RALTALIX.WMI
{
    #region DNS

    /// <summary>
    /// DNSサーバ 入力パラメーター
    /// </summary>
    public class DnsServerInParameters : InParameters
    {
        #region Public Members
        public string ZoneName { get; set; }
        public string Name { get; set; }
        public string RRType { get; set; }
        #endregion
    }

    /// <summary>
    /// DNSサーバの相関情報
    /// </summary>
    public static class DnsServer
    {
        #region Public Constants
        /// <summary>
        /// The ExtendProperty constants are keys this class adds to the dictionaries it returns,
        /// and the PropertyName constants below name properties read from the WMI objects.
        /// </summary>
        public const string ExtendPropertyResourceRecord = "ResourceRecord";
        public const string ExtendPropertySortDomain = "SortDomain";
        public const string ExtendPropertyLogLevelDetails = "LogLevelDetails";
        public const string ExtendPropertyReplicate = "Replicate";
        /// <summary>
        /// The root hint address key and the name server address key share the text IPAddress; they
        /// are written into different dictionaries, so they do not collide.
        /// </summary>
        public const string ExtendPropertyRootHintDomain = "DomainName";
        public const string ExtendPropertyRootHintIPAddress = "IPAddress";
        public const string ExtendPropertyNameServerIPAddress = "IPAddress";
        public const string PropertyNameRecordData = "RecordData";
        public const string PropertyNameRecordType = "RecordType";
        public const string PropertyNameMasterServers = "MasterServers";
        public const string PropertyNameLocalMasters = "LocalMasters";
        #endregion

        #region Private Members
        /// <summary>
        /// These PS_DnsServer class names are passed as paths to GetRootMSWindowsDnsData together
        /// with a DnsServerInParameters, whereas the MicrosoftDNS classes are read through WQL
        /// SELECT strings.
        /// </summary>
        private const string PathZone = "PS_DnsServerZone";
        private const string PathDnsSecZoneSetting = "PS_DnsServerDnsSecZoneSetting";
        private const string PathSigningKey = "PS_DnsServerSigningKey";
        private const string PathZoneAging = "PS_DnsServerZoneAging";
        private const string PathResourceRecord = "PS_DnsServerResourceRecord";
        #endregion

        #region Enum
        /// <summary>
        /// ログ レベル
        /// </summary>
        [Flags]
        public enum LogLevels : long
        {
            None = 0,
            Query = 0x1,
            Notify = 0x10,
            Update = 0x20,
            /// <summary>
            /// Composite values overlap single bits: NonqueryTransactions (0xFE) includes Notify
            /// (0x10) and Update (0x20), and AllPackets (0xFFFF) includes every bit from Query
            /// through TCP, so a LogLevel of 0xFFFF sets all of those flags at once.
            /// </summary>
            NonqueryTransactions = 0xFE,
            Questions = 0x100,
            Answers = 0x200,
            Send = 0x1000,
            Receive = 0x2000,
            UDP = 0x4000,
            TCP = 0x8000,
            AllPackets = 0xFFFF,
            NTDirectoryServiceWriteTransaction = 0x10000,
            NTDirectoryServiceUpdateTransaction = 0x20000,
            FullPackets = 0x1000000,
            UnmatchedResponse = 0x2000000,
            /// <summary>
            /// 0x80000000 is above int.MaxValue, which is why the enum is based on long; with that
            /// base the value stays positive.
            /// </summary>
            WriteThrough = 0x80000000
        }
        #endregion

        #region Server
        /// <summary>
        /// Dnsサーバー情報取得
        /// </summary>
        /// <returns>dataRegData</returns>
        public static RegDataDictionary GetServer()
        {
            // Converter applied to each MicrosoftDns_Server object: it copies the properties and
            // adds LogLevelDetails, the LogLevel number rendered through LogLevels by
            // ConvertFromEnum.
            Func<ManagementObject, RegDataDictionary> func = (mo) =>
            {
                if (mo == null)
                {
                    return null;
                }
                RegDataDictionary regData = mo.ToRegData();

                string level = regData.GetValue("LogLevel");

                regData.Add(ExtendPropertyLogLevelDetails
                    , RegDataDictionary.ConvertFromEnum<LogLevels>(level));

                return regData;
            };

            string query = $@"SELECT * FROM MicrosoftDns_Server";
            // Only the first server object is used because the loop returns on its first pass; an
            // empty query result gives an empty dictionary rather than null.
            foreach (RegDataDictionary dataRegData in WMIUtil.GetRootMicrosoftDnsData(query, func))
            {
                return dataRegData;
            }
            return new RegDataDictionary();
        }
        #endregion

        #region RootHints
        /// <summary>
        /// RootHints情報取得
        /// </summary>
        /// <returns>RegDataDictionary Collection</returns>
        public static List<RegDataDictionary> GetRootHints()
        {
            // WQL condition; the doubled quotes in the verbatim string put literal double quotes
            // around ..RootHints in the query.
            string where = @"ContainerName=""..RootHints"" AND TTL=0";

            List<RegDataDictionary> list = GetMicrosoftDnsResourceRecord(where);

            List<RegDataDictionary> results = new List<RegDataDictionary>();
            foreach (RegDataDictionary data in list)
            {
                // Only records owned by ..RootHints itself supply a server name here; records
                // owned by that server name supply its addresses and are found by the inner lookup
                // below.
                string domain = data.GetValue("OwnerName");
                if (string.IsNullOrEmpty(domain))
                {
                    continue;
                }
                if (string.Compare(domain.Trim(), "..RootHints", StringComparison.OrdinalIgnoreCase) != 0)
                {
                    continue;
                }

                string name = data.GetValue("RecordData");
                if (string.IsNullOrEmpty(name))
                {
                    continue;
                }

                RegDataDictionary regData = new RegDataDictionary();
                regData.Add(ExtendPropertyRootHintDomain, name);

                IEnumerable<string> ipAddresses = list.Where(data2 => data2.ContainsKey("OwnerName")
                    && data2.GetValue("OwnerName") == name).Select(data2 => data2.GetValue("RecordData"));
                regData.Add(ExtendPropertyRootHintIPAddress, ipAddresses);

                results.Add(regData);
            }
            if (results.Count > 0)
            {
                // Entries are sorted by server name with the default string comparer.
                results = results.OrderBy(o => o.GetValue(ExtendPropertyRootHintDomain)).ToList();
            }

            return results;
        }
        #endregion

        #region ResourceRecord

        /// <summary>
        /// Microsoft DNS リソース レコード クラスは、ユーザーと、リソース レコード オブジェクトに照会を送信して、リソース レコードの結果を返す Dns サーバーとの間のアプリケーション プログラミング インターフェイスを表します。
        /// </summary>
        /// <param name="where">検索条件</param>
        /// <returns>RegDataDictionary Collection</returns>
        public static List<RegDataDictionary> GetMicrosoftDnsResourceRecord(string where)
        {
            // The where text is appended verbatim after WHERE, so the caller must supply valid,
            // already escaped WQL; a null or empty condition returns every resource record.
            string query = $@"SELECT * FROM MicrosoftDns_ResourceRecord";
            if (!string.IsNullOrEmpty(where))
            {
                query += $@" WHERE {where}";
            }

            Func<ManagementObject, RegDataDictionary> func = (mo) =>
            {
                RegDataDictionary regData = mo.ToRegData();

                // MappingFlag is optional; when present it is also exposed under Replicate,
                // rendered through MappingFlags, and records without it keep only their WMI
                // properties.
                string replicate = regData.GetValue("MappingFlag");

                if (!string.IsNullOrEmpty(replicate))
                {
                    regData.Add(ExtendPropertyReplicate, RegDataDictionary.ConvertFromEnum<MappingFlags>(replicate));
                }

                return regData;
            };

            return WMIUtil.GetRootMicrosoftDnsData(query, func);
        }

        #endregion

        #region Zone

        /// <summary>
        /// PS_DnsServerZoneを取得
        /// </summary>
        /// <returns>RegDataDictionary Collection</returns>
        public static List<RegDataDictionary> GetZone()
        {
            return GetZone(null);
        }

        /// <summary>
        /// PS_DnsServerZoneを取得
        /// </summary>
        /// <param name="computerName">指定のコンピュータを対象とするには、WMI クラスの名前空間と、必要に応じて修飾子およびパス区切り文字を含めます。</param>
        /// <returns>RegDataDictionary Collection</returns>
        public static List<RegDataDictionary> GetZone(string computerName)
        {
            // Converter for the raw WMI result; a null source yields an empty list. The dic below
            // lives for one call, so each master address is resolved to an FQDN once even when
            // several zones list it.
            Func<object, List<RegDataDictionary>> func = (source) =>
            {
                List<RegDataDictionary> results = new List<RegDataDictionary>();

                if (source == null)
                {
                    return results;
                }

                // KEY=IPアドレス、VALUE=FQDN
                Dictionary<string, string> dic = new Dictionary<string, string>();

                List<ManagementBaseObject> managementBaseObject = WMIUtil.ConvertObjectToManagementBaseObject(source).ToList();
                foreach (ManagementBaseObject mo in managementBaseObject)
                {
                    // ToRegDataForResourceRecord nests an embedded RecordData object as a
                    // dictionary and copies the other properties as they are.
                    RegDataDictionary regData = ToRegDataForResourceRecord(mo);

                    if (regData.ContainsKey(PropertyNameMasterServers))
                    {
                        object masterData = regData.GetObjectValue(PropertyNameMasterServers);

                        // Names must be resolved before formatting, because the conversion only
                        // reads dic; an address not added first is written without an FQDN.
                        AddIPAddressWithFqdnDictionary(dic, masterData);

                        regData.UpdateValue(PropertyNameMasterServers, ConvertIPAddressWithFqdnString(dic, masterData));
                    }
                    if (regData.ContainsKey(PropertyNameLocalMasters))
                    {
                        object localMasters = regData.GetObjectValue(PropertyNameLocalMasters);

                        AddIPAddressWithFqdnDictionary(dic, localMasters);

                        regData.UpdateValue(PropertyNameLocalMasters, ConvertIPAddressWithFqdnString(dic, localMasters));
                    }

                    results.Add(regData);
                }

                return results;
            };

            DnsServerInParameters inParameters = new DnsServerInParameters
            {
                ComputerName = computerName,
            };

            List<RegDataDictionary> list = WMIUtil.GetRootMSWindowsDnsData(PathZone, inParameters, func);

            // Only zones whose IsAutoCreated equals False (case-insensitive) are kept. Sorting
            // booleans descending puts true first: non-forwarder zones come before forwarders,
            // forward lookup zones come before reverse ones, and ZoneName orders the rest. For
            // example, a primary example.com, a reverse 2.0.192.in-addr.arpa and a forwarder zone
            // come out in that order.
            return list.Where(o => string.Compare(o.GetValue("IsAutoCreated"), "False", StringComparison.OrdinalIgnoreCase) == 0)
                .OrderByDescending(o => string.Compare(o.GetValue("ZoneType"), "Forwarder", StringComparison.OrdinalIgnoreCase) != 0)
                .ThenByDescending(o => string.Compare(o.GetValue("IsReverseLookupZone"), "False", StringComparison.OrdinalIgnoreCase) == 0)
                .ThenBy(o => o.GetValue("ZoneName")).ToList();
        }

        #endregion

        #region DnsSec

        /// <summary>
        /// DnsSecZoneSettingを取得（署名ゾーンか否かの判定付き）
        /// </summary>
        /// <param name="zoneName">ゾーン名</param>
        /// <param name="strIsSigned">IsSigned属性</param>
        /// <returns>RegDataDictionary</returns>
        public static RegDataDictionary GetDnsSecZoneSettingWithIsSignedCondition(string zoneName, string strIsSigned)
        {
            bool isSigned;
            // bool.TryParse accepts True or False in any case; null, empty or other text such as 1
            // fails to parse and, like False, yields an empty dictionary without querying WMI.
            if (bool.TryParse(strIsSigned, out isSigned))
            {
                if (isSigned)
                {
                    return GetDnsSecZoneSetting(zoneName);
                }
            }

            return new RegDataDictionary();
        }

        /// <summary>
        /// DnsSecZoneSettingを取得
        /// </summary>
        /// <param name="zoneName">ゾーン名</param>
        /// <returns>RegDataDictionary</returns>
        public static RegDataDictionary GetDnsSecZoneSetting(string zoneName)
        {
            return GetDnsSecZoneSetting(null, zoneName);
        }

        /// <summary>
        /// DnsSecZoneSettingを取得
        /// </summary>
        /// <param name="computerName">指定のコンピュータを対象とするには、WMI クラスの名前空間と、必要に応じて修飾子およびパス区切り文字を含めます。</param>
        /// <param name="zoneName">ゾーン名</param>
        /// <returns>RegDataDictionary</returns>
        public static RegDataDictionary GetDnsSecZoneSetting(string computerName, string zoneName)
        {
            DnsServerInParameters inParameters = new DnsServerInParameters
            {
                ComputerName = computerName,
                ZoneName = zoneName
            };

            return GetSingleData(PathDnsSecZoneSetting, inParameters);
        }

        #endregion

        #region SigningKey

        /// <summary>
        /// SigningKeyを取得（署名ゾーンか否かの判定付き）
        /// </summary>
        /// <param name="zoneName">ゾーン名</param>
        /// <param name="strIsSigned">IsSigned属性</param>
        /// <returns>RegDataDictionary Collection</returns>
        public static List<RegDataDictionary> GetSigningKeyWithIsSignedCondition(string zoneName, string strIsSigned)
        {
            bool isSigned;
            // Same gate as the DNSSEC setting lookup: only text that parses as true queries the
            // signing keys, and anything else returns an empty list.
            if (bool.TryParse(strIsSigned, out isSigned))
            {
                if (isSigned)
                {
                    return GetSigningKey(zoneName);
                }
            }

            return new List<RegDataDictionary>();
        }

        /// <summary>
        /// SigningKeyを取得
        /// </summary>
        /// <param name="zoneName">ゾーン名</param>
        /// <returns>RegDataDictionary Collection</returns>
        public static List<RegDataDictionary> GetSigningKey(string zoneName)
        {
            return GetSigningKey(null, zoneName);
        }

        /// <summary>
        /// SigningKeyを取得
        /// </summary>
        /// <param name="computerName">指定のコンピュータを対象とするには、WMI クラスの名前空間と、必要に応じて修飾子およびパス区切り文字を含めます。</param>
        /// <param name="zoneName">ゾーン名</param>
        /// <returns>RegDataDictionary Collection</returns>
        public static List<RegDataDictionary> GetSigningKey(string computerName, string zoneName)
        {
            DnsServerInParameters inParameters = new DnsServerInParameters
            {
                ComputerName = computerName,
                ZoneName = zoneName
            };

            return WMIUtil.GetRootMSWindowsDnsData(PathSigningKey, inParameters);
        }

        #endregion

        #region ZoneAging

        /// <summary>
        /// ZoneAgingを取得
        /// </summary>
        /// <param name="zoneName">ゾーン名</param>
        /// <returns>RegDataDictionary</returns>
        public static RegDataDictionary GetZoneAging(string zoneName)
        {
            return GetZoneAging(null, zoneName);
        }

        /// <summary>
        /// ZoneAgingを取得
        /// </summary>
        /// <param name="computerName">指定のコンピュータを対象とするには、WMI クラスの名前空間と、必要に応じて修飾子およびパス区切り文字を含めます。</param>
        /// <param name="zoneName">ゾーン名</param>
        /// <returns>RegDataDictionary</returns>
        public static RegDataDictionary GetZoneAging(string computerName, string zoneName)
        {
            // Here the zone name goes into Name, not into ZoneName as in the DNSSEC and signing
            // key lookups.
            DnsServerInParameters inParameters = new DnsServerInParameters
            {
                ComputerName = computerName,
                Name = zoneName
            };

            return GetSingleData(PathZoneAging, inParameters);
        }

        #endregion

        #region ResourceRecord

        /// <summary>
        /// リソースレコードを取得
        /// </summary>
        /// <param name="zoneName">ゾーン名</param>
        /// <returns>DnsServerResourceRecordCollection</returns>
        public static DnsServerResourceRecordCollection GetZoneResourceRecord(string zoneName)
        {
            return GetZoneResourceRecord(null, zoneName);
        }

        /// <summary>
        /// リソースレコードを取得
        /// </summary>
        /// <param name="computerName">指定のコンピュータを対象とするには、WMI クラスの名前空間と、必要に応じて修飾子およびパス区切り文字を含めます。</param>
        /// <param name="zoneName">ゾーン名</param>
        /// <returns>DnsServerResourceRecordCollection</returns>
        public static DnsServerResourceRecordCollection GetZoneResourceRecord(string computerName, string zoneName)
        {
            DnsServerInParameters inParameters = new DnsServerInParameters
            {
                ComputerName = computerName,
                ZoneName = zoneName
            };

            // Restricts the result to SOA, NS, SRV and CNAME records, the names of
            // TargetResourceRecordType; records of other types, such as A, are dropped.
            string[] targets = Enum.GetNames(typeof(TargetResourceRecordType));
            return GetZoneResourceRecord(inParameters, targets);
        }

        /// <summary>
        /// リソースレコードを取得
        /// </summary>
        /// <param name="inParameters">入力パラメーター</param>
        /// <returns>DnsServerResourceRecordCollection</returns>
        public static DnsServerResourceRecordCollection GetZoneResourceRecord(DnsServerInParameters inParameters)
        {
            // Null targets keep every record type; the NS address lookup below calls this overload
            // with RRType set to A or AAAA.
            return GetZoneResourceRecord(inParameters, null);
        }

        /// <summary>
        /// リソースレコードを取得
        /// </summary>
        /// <param name="inParameters">入力パラメーター</param>
        /// <param name="targets">取得対象</param>
        /// <returns>DnsServerResourceRecordCollection</returns>
        public static DnsServerResourceRecordCollection GetZoneResourceRecord(DnsServerInParameters inParameters, string[] targets)
        {
            DnsServerResourceRecordCollection dnsServerResourceRecordCollection = new DnsServerResourceRecordCollection();
            // A null parameter object gives an empty collection without any WMI query.
            if (inParameters == null)
            {
                return dnsServerResourceRecordCollection;
            }


            Func<object, List<RegDataDictionary>> func = (source) =>
            {
                List<RegDataDictionary> results = new List<RegDataDictionary>();

                if (source == null)
                {
                    return results;
                }

                List<ManagementBaseObject> managementBaseObject = WMIUtil.ConvertObjectToManagementBaseObject(source).ToList();
                foreach (ManagementBaseObject mo in managementBaseObject)
                {
                    // Records without a RecordType cannot be matched against targets and are
                    // skipped even when targets is null.
                    object recordType = mo[PropertyNameRecordType];
                    if (recordType == null)
                    {
                        continue;
                    }
                    // targetsがnullの場合は全取得
                    if (targets == null || targets.Any(o => string.Compare(o, recordType.ToString(), StringComparison.OrdinalIgnoreCase) == 0))
                    {
                        results.Add(ToRegDataForResourceRecord(mo));
                    }
                }

                return results;
            };

            dnsServerResourceRecordCollection.AddRange(WMIUtil.GetRootMSWindowsDnsData(PathResourceRecord, inParameters, func));

            // ZoneName becomes a regex literal below, so it must not be null here, because
            // Regex.Escape throws on null.
            string escapeZoneName = Regex.Escape(inParameters.ZoneName);

            foreach (RegDataDictionary dic in dnsServerResourceRecordCollection)
            {
                // The record's RecordData, already nested by ToRegDataForResourceRecord, is read
                // as a dictionary before the type check; NameServer is read from it and the
                // address list is added to it.
                RegDataDictionary regData = dic.GetObjectValue(PropertyNameRecordData).ToRegData();

                if (string.Compare(TargetResourceRecordType.NS.ToString(), dic.GetValue(PropertyNameRecordType), StringComparison.OrdinalIgnoreCase) != 0)
                {
                    continue;
                }

                string nameServer = regData.GetValue("NameServer");
                string host = nameServer;

                // The lazy group captures the name server up to the zone suffix and allows
                // trailing dots. Example: zone example.com and NameServer ns1.example.com. give
                // host ns1, while ns1.example.net. does not match and is used whole.
                Regex regex = new Regex(@"^(.+?)(?=\." + escapeZoneName + @"\.*$)");
                Match match = regex.Match(nameServer);
                if (match.Success)
                {
                    host = match.Groups[1].Value;
                }

                // Each NS record costs two more WMI queries, A and then AAAA, for the host within
                // the same zone and on the same computer.
                DnsServerResourceRecordCollection aCol = GetZoneResourceRecord(new DnsServerInParameters
                {
                    ComputerName = inParameters.ComputerName,
                    ZoneName = inParameters.ZoneName,
                    Name = host,
                    RRType = "A"
                });
                DnsServerResourceRecordCollection aaaaCol = GetZoneResourceRecord(new DnsServerInParameters
                {
                    ComputerName = inParameters.ComputerName,
                    ZoneName = inParameters.ZoneName,
                    Name = host,
                    RRType = "AAAA"
                });

                List<string> ips = aCol.Select(o => o.GetObjectSingleRegDataDic(PropertyNameRecordData).GetValue("IPv4Address")).ToList();
                ips.AddRange(aaaaCol.Select(o => o.GetObjectSingleRegDataDic(PropertyNameRecordData).GetValue("IPv6Address")).ToList());

                // 個々にRegDataDictionaryを設定すると、RecordDataの数分用意することになるので、List ToStringで代用
                regData.Add(ExtendPropertyNameServerIPAddress, string.Join(", ", ips));
            }

            return dnsServerResourceRecordCollection;
        }

        #endregion

        #region WINS

        /// <summary>
        /// Microsoft DNS 結果変換タイプ（WINS）クラスは、サーバー上に構成されたWINSを使用して、Microsoft DNSレコードに不合理な名前を解決するのに役立つ名前解決の方法を表します。
        /// </summary>
        /// <param name="domainName">ドメイン名</param>
        /// <returns>RegDataDictionary</returns>
        public static RegDataDictionary GetMicrosoftDnsResourceRecordWinsType(string domainName)
        {
            return GetMicrosoftDnsResourceRecordWinsRelated(domainName, "MicrosoftDNS_WINSType");
        }

        /// <summary>
        /// Microsoft DNS 逆引き参照ルックアップ結果変換タイプ クラスは、サーバー上に構成された WINS を使用して PTR DNS レコードを解決するのに役立つ、WINS 解決リソース レコードを表します。
        /// </summary>
        /// <param name="domainName">ドメイン名</param>
        /// <returns>RegDataDictionary</returns>
        public static RegDataDictionary GetMicrosoftDnsResourceRecordWinsRType(string domainName)
        {
            return GetMicrosoftDnsResourceRecordWinsRelated(domainName, "MicrosoftDNS_WINSRType");
        }

        /// <summary>
        /// Shared reader for the two WINS classes: className goes into the FROM clause as given,
        /// and only the first matching object is returned, or an empty dictionary when none match.
        /// </summary>
        public static RegDataDictionary GetMicrosoftDnsResourceRecordWinsRelated(string domainName, string className)
        {
            // class MicrosoftDNS_WINSRType
            // class MicrosoftDNS_WINSType
            string query = $@"SELECT * FROM {className}";
            if (!string.IsNullOrEmpty(domainName))
            {
                // Backslashes are doubled before quotes are escaped, so the backslash added for a
                // quote is not doubled again: a'b\c becomes a\'b\\c inside the single-quoted WQL
                // literal.
                string escapedDomainName = domainName.Replace(@"\", @"\\").Replace("'", @"\'");
                query += $@" WHERE DomainName = '{escapedDomainName}'";
            }

            Func<ManagementObject, RegDataDictionary> func = (mo) =>
            {
                RegDataDictionary regData = mo.ToRegData();

                string replicate = regData.GetValue("MappingFlag");

                if (!string.IsNullOrEmpty(replicate))
                {
                    regData.Add(ExtendPropertyReplicate, RegDataDictionary.ConvertFromEnum<MappingFlags>(replicate));
                }

                return regData;
            };

            List<RegDataDictionary> results = WMIUtil.GetRootMicrosoftDnsData(query, func);

            if (results == null || results.Count == 0)
            {
                return new RegDataDictionary();
            }

            return results.FirstOrDefault();
        }
        #endregion

        #region Private Method

        /// <summary>
        /// IPアドレスとFQDNの文字列に変換
        /// </summary>
        /// <param name="dic">IPアドレスに対する、FQDN情報</param>
        /// <param name="ipAddresses">IPアドレス</param>
        /// <returns>IPアドレスとFQDNの文字列</returns>
        private static string ConvertIPAddressWithFqdnString(this Dictionary<string, string> dic, object ipAddresses)
        {
            // Null gives null, and a single non-enumerable value gives its ToString, so a scalar
            // entry passes through without an FQDN.
            if (ipAddresses == null)
            {
                return null;
            }

            if (!ipAddresses.IsArrayOrIEnumerable())
            {
                return ipAddresses.ToString();
            }

            List<string> output = new List<string>();
            // Elements must be strings; an address with no entry in dic, or with an empty FQDN, is
            // written bare, and the others are written as ip(fqdn).
            foreach (string ip in (IEnumerable<string>)ipAddresses)
            {
                string fqdn;
                if (!dic.TryGetValue(ip, out fqdn))
                {
                    fqdn = null;
                }

                if (!string.IsNullOrEmpty(fqdn))
                {
                    fqdn = $@"({fqdn})";
                }

                output.Add($@"{ip}{fqdn}");
            }

            return string.Join(", ", output);
        }

        /// <summary>
        /// ディクショナリーにIPアドレスを追加
        /// 文字が返る場合もあるので、入力ポジションが文字の場合でも例外としない
        /// </summary>
        /// <param name="dic">IPアドレスに対する、FQDN情報</param>
        /// <param name="ipAddresses">IPアドレス</param>
        private static void AddIPAddressWithFqdnDictionary(this Dictionary<string, string> dic, object ipAddresses)
        {
            if (ipAddresses == null)
            {
                return;
            }
            // A scalar value is ignored rather than treated as an error, which matches the
            // ToString fallback of the formatter.
            if (!ipAddresses.IsArrayOrIEnumerable())
            {
                return;
            }

            foreach (string ip in (IEnumerable<string>)ipAddresses)
            {
                // Each address is resolved once per dictionary; whatever GetFqdn returns is
                // stored, so the address is not looked up again during the same call.
                if (!dic.ContainsKey(ip))
                {
                    string fqdn = NetworkCommon.GetFqdn(ip);
                    dic.Add(ip, fqdn);
                }
            }
        }

        /// <summary>
        /// データ数が1つしかない情報をRegDataDictionaryで取得
        /// </summary>
        /// <param name="path">パス</param>
        /// <param name="inParameters">InParameters</param>
        /// <returns>RegDataDictionary</returns>
        private static RegDataDictionary GetSingleData(string path, InParameters inParameters)
        {
            // Takes the first object only; further results are ignored, and no result gives an
            // empty dictionary.
            foreach (RegDataDictionary regData in WMIUtil.GetRootMSWindowsDnsData(path, inParameters))
            {
                return regData;
            }
            return new RegDataDictionary();
        }

        #endregion

        #region ToRegDataForResourceRecord
        private static RegDataDictionary ToRegDataForResourceRecord(this ManagementBaseObject mo)
        {
            // Passes ResourceRecordFuncToRegData as the per-property mapper.
            return mo.ToRegData(ResourceRecordFuncToRegData);
        }

        /// <summary>
        /// Iterator that yields one name/value pair per property; a null property yields nothing.
        /// </summary>
        private static IEnumerable<KeyValuePair<string, object>> ResourceRecordFuncToRegData(PropertyData property)
        {
            if (property == null)
            {
                yield break;
            }
            string name = property.Name;
            object value = property.Value;
            if (string.Compare(PropertyNameRecordData, name, StringComparison.OrdinalIgnoreCase) == 0)
            {
                // Only a value whose runtime type is exactly ManagementBaseObject is nested; a
                // value of a derived type such as ManagementObject is kept as the raw object.
                if (property.Value.GetType() == typeof(ManagementBaseObject))
                {
                    value = (property.Value as ManagementBaseObject).ToRegData();
                }
            }

            yield return new KeyValuePair<string, object>(name, value);
        }
        #endregion

        #region Enum
        /// <summary>
        /// マッピング フラグ
        /// </summary>
        [Flags]
        public enum MappingFlags : long
        {
            None = 0,
            /// <summary>
            /// Replication uses the high bit, which needs the long base, and NoReplication is a
            /// separate bit; MappingFlag values are rendered against these flags by
            /// ConvertFromEnum.
            /// </summary>
            Replication = 0x80000000,
            NoReplication = 0x00010000
        }
        /// <summary>
        /// 変換対象リソースレコードタイプ
        /// </summary>
        public enum TargetResourceRecordType
        {
            /// <summary>
            /// Member names double as record type strings: Enum.GetNames builds the default targets
            /// and NS.ToString identifies NS records, so renaming or adding a member changes which
            /// records are fetched and resolved.
            /// </summary>
            SOA,
            NS,
            SRV,
            CNAME
        }
        /// <summary>
        /// 解決対象リソースレコートタイプ（ホスト）
        /// </summary>
        public enum ResourceRecordTypeHost
        {
            A,
            AAAA
        }
        #endregion
    }
    #endregion
}
