using TorvaTra.RALTALIX.CustomExtensions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Management;
using System.Net;
using System.Runtime.CompilerServices;

namespace TorvaTra.RALTALIX.WMI
{
    /// <summary>
    /// DHCP Server
    /// https://learn.microsoft.com/en-us/windows-server/networking/technologies/dhcp/dhcp-server-cmdlets#DHCPServerv4
    /// https://learn.microsoft.com/en-us/windows/win32/dhcp/windows-dhcp-server-wmiv2-provider-version-2
    /// </summary>
    public static class DhcpServer
    {
        /// <summary> [Database]. /// <para></para>
        /// - [Get-DhcpServerDatabase]. /// <para></para>
        /// </summary>
        public const string PathDhcpServerDatabase = "PS_DhcpServerDatabase";

        /// <summary> [AuditLog]. /// <para></para>
        /// - [Get-DhcpServerAuditLog]. /// <para></para>
        /// </summary>
        public const string PathDhcpServerAuditLog = "PS_DhcpServerAuditLog";

        /// <summary> [v4DnsSetting]. /// <para></para>
        /// - [Get-DhcpServerv4DnsSetting]. /// <para></para>
        /// </summary>
        public const string PathDhcpServerv4DnsSetting = "PS_DhcpServerv4DnsSetting";

        /// <summary> [v4FilterList]. /// <para></para>
        /// - [Get-DhcpServerv4FilterList]. /// <para></para>
        /// </summary>
        public const string PathDhcpServerv4FilterList = "PS_DhcpServerv4FilterList";

        /// <summary> [v4Failover]. /// <para></para>
        /// - [Get-DhcpServerv4Failover]. /// <para></para>
        /// </summary>
        public const string PathDhcpServerv4Failover = "PS_DhcpServerv4Failover";

        /// <summary> [Setting]. /// <para></para>
        /// - [Get-DhcpServerSetting]. /// <para></para>
        /// </summary>
        public const string PathDhcpServerSetting = "PS_DhcpServerSetting";

        /// <summary> [v4Binding]. /// <para></para>
        /// - [Get-DhcpServerv4Binding]. /// <para></para>
        /// </summary>
        public const string PathDhcpServerv4Binding = "PS_DhcpServerv4Binding";

        /// <summary> [DnsCredential]. /// <para></para>
        /// - [Get-DhcpServerDnsCredential]. /// <para></para>
        /// </summary>
        public const string PathDhcpServervDnsCredential = "PS_DhcpServerDnsCredential";

        /// <summary> [v4Superscope]. /// <para></para>
        /// - [Get-DhcpServerv4Superscope]. /// <para></para>
        /// </summary>
        public const string PathDhcpServerv4Superscope = "PS_DhcpServerv4Superscope";

        /// <summary> [v4Scope]. /// <para></para>
        /// - [Get-DhcpServerv4Scope]. /// <para></para>
        /// </summary>
        public const string PathDhcpServerv4Scope = "PS_DhcpServerv4Scope";

        /// <summary> [v4ExclusionRange]. /// <para></para>
        /// - [Get-DhcpServerv4ExclusionRange]. /// <para></para>
        /// </summary>
        public const string PathDhcpServerv4ExclusionRange = "PS_DhcpServerv4ExclusionRange";

        /// <summary> [v4Reservation]. /// <para></para>
        /// - [Get-DhcpServerv4Reservation]. /// <para></para>
        /// </summary>
        public const string PathDhcpServerv4Reservation = "PS_DhcpServerv4Reservation";

        /// <summary> [v4OptionValue]. /// <para></para>
        /// - [Get-DhcpServerv4OptionValue]. /// <para></para>
        /// </summary>
        public const string PathDhcpServerv4OptionValue = "PS_DhcpServerv4OptionValue";

        /// <summary> [v4Policy]. /// <para></para>
        /// - [Get-DhcpServerv4Policy]. /// <para></para>
        /// </summary>
        public const string PathDhcpServerv4Policy = "PS_DhcpServerv4Policy";

        /// <summary> [v4PolicyIPRange]. /// <para></para>
        /// - [Get-DhcpServerv4PolicyIPRange]. /// <para></para>
        /// </summary>
        public const string PathDhcpServerv4PolicyIPRange = "PS_DhcpServerv4PolicyIPRange";

        /// <summary> [v4MulticastScope]. /// <para></para>
        /// - [Get-DhcpServerv4MulticastScope]. /// <para></para>
        /// </summary>
        public const string PathDhcpServerv4MulticastScope = "PS_DhcpServerv4MulticastScope";

        /// <summary> [v4MulticastExclusionRange]. /// <para></para>
        /// - [Get-DhcpServerv4MulticastExclusionRange]. /// <para></para>
        /// </summary>
        public const string PathDhcpServerv4MulticastExclusionRange = "PS_DhcpServerv4MulticastExclusionRange";

        /// <summary> [v4Filter]. /// <para></para>
        /// - [Get-DhcpServerv4Filter]. /// <para></para>
        /// </summary>
        public const string PathDhcpServerv4Filter = "PS_DhcpServerv4Filter";

        /// <summary> [v6DnsSetting]. /// <para></para>
        /// - [Get-DhcpServerv6DnsSetting]. /// <para></para>
        /// </summary>
        public const string PathDhcpServerv6DnsSetting = "PS_DhcpServerv6DnsSetting";

        /// <summary> [v6Binding]. /// <para></para>
        /// - [Get-DhcpServerv6Binding]. /// <para></para>
        /// </summary>
        public const string PathDhcpServerv6Binding = "PS_DhcpServerv6Binding";

        /// <summary> [v6Scope]. /// <para></para>
        /// - [Get-DhcpServerv6Scope]. /// <para></para>
        /// </summary>
        public const string PathDhcpServerv6Scope = "PS_DhcpServerv6Scope";

        /// <summary> [v6ExclusionRange]. /// <para></para>
        /// - [Get-DhcpServerv6ExclusionRange]. /// <para></para>
        /// </summary>
        public const string PathDhcpServerv6ExclusionRange = "PS_DhcpServerv6ExclusionRange";

        /// <summary> [v6Reservation]. /// <para></para>
        /// - [Get-DhcpServerv6Reservation]. /// <para></para>
        /// </summary>
        public const string PathDhcpServerv6Reservation = "PS_DhcpServerv6Reservation";

        /// <summary> [v6OptionValue]. /// <para></para>
        /// - [Get-DhcpServerv6OptionValue]. /// <para></para>
        /// </summary>
        public const string PathDhcpServerv6OptionValue = "PS_DhcpServerv6OptionValue";

        /// <summary>
        /// This is the key added to each option-value row for its display form, written by
        /// AddOptionValueCustom.
        /// </summary>
        public const string ExtendPropertyNameOptionValueDisplay = "DisplayValue";

        /// <summary>
        /// This is the key added to each policy row for its parsed list of conditions.
        /// </summary>
        public const string ExtendPropertyNameConditionData = "ConditionData";

        /// <summary> 策略条件操作符
        /// </summary>
        public static readonly string[] ConditionOperators = new string[] { "ISL", "INSL", "EQ", "NE" };

        #region Common

        /// <summary> 获取 [Database]. /// <para></para>
        /// - [Path]: [PS_DhcpServerDatabase]. /// <para></para>
        /// - [Get-DhcpServerDatabase]. /// <para></para>
        /// </summary>
        /// <returns></returns>
        public static RegDataDictionary GetDatabase()
        {
            // A null computer name is passed on to WMIUtil, and it is handed on unchanged in the
            // same way by every parameterless overload.
            return GetDatabase(null);
        }

        /// <summary> 获取 [Database]. /// <para></para>
        /// - [Path]: [PS_DhcpServerDatabase]. /// <para></para>
        /// - [Get-DhcpServerDatabase]. /// <para></para>
        /// </summary>
        /// <param name="computerName"></param>
        /// <returns></returns>
        public static RegDataDictionary GetDatabase(string computerName)
        {
            return GetSingleData(PathDhcpServerDatabase, new DhcpServerInParameters() { ComputerName = computerName });
        }

        /// <summary> 获取 [AuditLog]. /// <para></para>
        /// - [Path]: [PS_DhcpServerAuditLog]. /// <para></para>
        /// - [Get-DhcpServerAuditLog]. /// <para></para>
        /// </summary>
        /// <returns></returns>
        public static RegDataDictionary GetAuditLog()
        {
            return GetAuditLog(null);
        }

        /// <summary> 获取 [AuditLog]. /// <para></para>
        /// - [Path]: [PS_DhcpServerAuditLog]. /// <para></para>
        /// - [Get-DhcpServerAuditLog]. /// <para></para>
        /// </summary>
        /// <param name="computerName"></param>
        /// <returns></returns>
        public static RegDataDictionary GetAuditLog(string computerName)
        {
            return GetSingleData(PathDhcpServerAuditLog, new DhcpServerInParameters() { ComputerName = computerName });
        }

        /// <summary> 获取 [v4DnsSetting]. /// <para></para>
        /// - [Path]: [PS_DhcpServerv4DnsSetting]. /// <para></para>
        /// - [Get-DhcpServerv4DnsSetting]. /// <para></para>
        /// </summary>
        /// <returns></returns>
        public static RegDataDictionary Getv4DnsSettingDefault()
        {
            // Passing all nulls asks for the server-wide DNS setting, not one scoped to a scope,
            // address or policy.
            return Getv4DnsSetting(null, null, null, null);
        }

        /// <summary> 获取 [v4DnsSetting]. /// <para></para>
        /// - [Path]: [PS_DhcpServerv4DnsSetting]. /// <para></para>
        /// - [Get-DhcpServerv4DnsSetting]. /// <para></para>
        /// </summary>
        /// <param name="scopeId"></param>
        /// <returns></returns>
        public static RegDataDictionary Getv4DnsSetting(string scopeId)
        {
            return Getv4DnsSetting(null, scopeId, null, null);
        }

        /// <summary> 获取 [v4DnsSetting]. /// <para></para>
        /// - [Path]: [PS_DhcpServerv4DnsSetting]. /// <para></para>
        /// - [Get-DhcpServerv4DnsSetting]. /// <para></para>
        /// </summary>
        /// <param name="scopeId"></param>
        /// <param name="ipAddress"></param>
        /// <returns></returns>
        public static RegDataDictionary Getv4DnsSettingByIpAddress(string scopeId, string ipAddress)
        {
            return Getv4DnsSetting(ipAddress, scopeId, null, null);
        }

        /// <summary> 获取 [v4DnsSetting]. /// <para></para>
        /// - [Path]: [PS_DhcpServerv4DnsSetting]. /// <para></para>
        /// - [Get-DhcpServerv4DnsSetting]. /// <para></para>
        /// </summary>
        /// <param name="scopeId"></param>
        /// <param name="policyName"></param>
        /// <returns></returns>
        public static RegDataDictionary Getv4DnsSettingByPolicyName(string scopeId, string policyName)
        {
            return Getv4DnsSetting(null, scopeId, null, policyName);
        }

        /// <summary> 获取 [v4DnsSetting]. /// <para></para>
        /// - [Path]: [PS_DhcpServerv4DnsSetting]. /// <para></para>
        /// - [Get-DhcpServerv4DnsSetting]. /// <para></para>
        /// </summary>
        /// <param name="ipAddress"></param>
        /// <param name="scopeId"></param>
        /// <param name="computerName"></param>
        /// <param name="policyName"></param>
        /// <returns></returns>
        public static RegDataDictionary Getv4DnsSetting(string ipAddress, string scopeId, string computerName, string policyName)
        {
            return GetSingleData(PathDhcpServerv4DnsSetting, new DhcpServerInParameters() { IPAddress = ipAddress, ComputerName = computerName, ScopeId = scopeId, PolicyName = policyName });
        }

        /// <summary> 获取 [v4FilterList]. /// <para></para>
        /// - [Path]: [PS_DhcpServerv4FilterList]. /// <para></para>
        /// - [Get-DhcpServerv4FilterList]. /// <para></para>
        /// </summary>
        /// <returns></returns>
        public static RegDataDictionary Getv4FilterList()
        {
            return Getv4FilterList(null);
        }

        /// <summary> 获取 [v4FilterList]. /// <para></para>
        /// - [Path]: [PS_DhcpServerv4FilterList]. /// <para></para>
        /// - [Get-DhcpServerv4FilterList]. /// <para></para>
        /// </summary>
        /// <param name="computerName"></param>
        /// <returns></returns>
        public static RegDataDictionary Getv4FilterList(string computerName)
        {
            return GetSingleData(PathDhcpServerv4FilterList, new DhcpServerInParameters() { ComputerName = computerName });
        }

        /// <summary> 获取 [v4Failover]. /// <para></para>
        /// - [Path]: [PS_DhcpServerv4Failover]. /// <para></para>
        /// - [Get-DhcpServerv4Failover]. /// <para></para>
        /// </summary>
        /// <returns></returns>
        public static List<RegDataDictionary> Getv4Failover()
        {
            return Getv4FailoverGetByName(null, null);
        }

        /// <summary> 获取 [v4Failover]. /// <para></para>
        /// - [Path]: [PS_DhcpServerv4Failover]. /// <para></para>
        /// - [Get-DhcpServerv4Failover]. /// <para></para>
        /// </summary>
        /// <param name="computerName"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static List<RegDataDictionary> Getv4FailoverGetByName(string computerName, string name)
        {
            // This goes through the named method GetByName instead of enumerating instances. A
            // null name is passed on to the provider unchanged.
            return WMIUtil.GetRootMSWindowsDhcpData(PathDhcpServerv4Failover, "GetByName", new DhcpServerInParameters() { ComputerName = computerName, Name = name });
        }

        /// <summary> 获取 [Setting]. /// <para></para>
        /// - [Path]: [PS_DhcpServerSetting]. /// <para></para>
        /// - [Get-DhcpServerSetting]. /// <para></para>
        /// </summary>
        /// <returns></returns>
        public static RegDataDictionary GetSetting()
        {
            return GetSetting(null);
        }

        /// <summary> 获取 [Setting]. /// <para></para>
        /// - [Path]: [PS_DhcpServerSetting]. /// <para></para>
        /// - [Get-DhcpServerSetting]. /// <para></para>
        /// </summary>
        /// <returns></returns>
        public static RegDataDictionary GetSetting(string computerName)
        {
            return GetSingleData(PathDhcpServerSetting, new DhcpServerInParameters() { ComputerName = computerName });
        }

        /// <summary> 获取 [v4Binding]. /// <para></para>
        /// - [Path]: [PS_DhcpServerv4Binding]. /// <para></para>
        /// - [Get-DhcpServerv4Binding]. /// <para></para>
        /// </summary>
        /// <returns></returns>
        public static List<RegDataDictionary> Getv4Binding()
        {
            return Getv4Binding(null);
        }

        /// <summary> 获取 [v4Binding]. /// <para></para>
        /// - [Path]: [PS_DhcpServerv4Binding]. /// <para></para>
        /// - [Get-DhcpServerv4Binding]. /// <para></para>
        /// </summary>
        /// <param name="computerName"></param>
        /// <returns></returns>
        public static List<RegDataDictionary> Getv4Binding(string computerName)
        {
            return WMIUtil.GetRootMSWindowsDhcpData(PathDhcpServerv4Binding, new DhcpServerInParameters() { ComputerName = computerName });
        }

        /// <summary> 获取 [DnsCredential]. /// <para></para>
        /// - [Path]: [PS_DhcpServerDnsCredential]. /// <para></para>
        /// - [Get-DhcpServerDnsCredential]. /// <para></para>
        /// </summary>
        /// <returns></returns>
        public static RegDataDictionary GetDnsCredential()
        {
            return GetDnsCredential(null);
        }

        /// <summary> 获取 [DnsCredential]. /// <para></para>
        /// - [Path]: [PS_DhcpServerDnsCredential]. /// <para></para>
        /// - [Get-DhcpServerDnsCredential]. /// <para></para>
        /// </summary>
        /// <param name="computerName"></param>
        /// <returns></returns>
        public static RegDataDictionary GetDnsCredential(string computerName)
        {
            return GetSingleData(PathDhcpServervDnsCredential, new DhcpServerInParameters() { ComputerName = computerName });
        }

        /// <summary> 获取 [v4Superscope]. /// <para></para>
        /// - [Path]: [PS_DhcpServerv4Superscope]. /// <para></para>
        /// - [Get-DhcpServerv4Superscope]. /// <para></para>
        /// </summary>
        /// <returns></returns>
        public static List<RegDataDictionary> Getv4Superscope()
        {
            return Getv4Superscope(null, null);
        }

        /// <summary> 获取 [v4Superscope]. /// <para></para>
        /// - [Path]: [PS_DhcpServerv4Superscope]. /// <para></para>
        /// - [Get-DhcpServerv4Superscope]. /// <para></para>
        /// </summary>
        /// <param name="computerName"></param>
        /// <param name="superscopeName"></param>
        /// <returns></returns>
        public static List<RegDataDictionary> Getv4Superscope(string computerName, string superscopeName)
        {
            return WMIUtil.GetRootMSWindowsDhcpData(PathDhcpServerv4Superscope, new DhcpServerInParameters() { SuperscopeName = superscopeName, ComputerName = computerName });
        }

        /// <summary> 获取 [v4Scope]. /// <para></para>
        /// - [Path]: [PS_DhcpServerv4Scope]. /// <para></para>
        /// - [Get-DhcpServerv4Scope]. /// <para></para>
        /// </summary>
        /// <returns></returns>
        public static List<RegDataDictionary> Getv4Scope()
        {
            return Getv4Scope(null, null);
        }

        /// <summary> 获取 [v4Scope]. /// <para></para>
        /// - [Path]: [PS_DhcpServerv4Scope]. /// <para></para>
        /// - [Get-DhcpServerv4Scope]. /// <para></para>
        /// </summary>
        /// <returns></returns>
        public static List<RegDataDictionary> Getv4Scope(string computerName, string scopeId)
        {
            return WMIUtil.GetRootMSWindowsDhcpData(PathDhcpServerv4Scope, new DhcpServerInParameters() { ComputerName = computerName, ScopeId = scopeId });
        }

        /// <summary> 获取 [v4ExclusionRange]. /// <para></para>
        /// - [Path]: [PS_DhcpServerv4ExclusionRange]. /// <para></para>
        /// - [Get-DhcpServerv4ExclusionRange]. /// <para></para>
        /// </summary>
        /// <param name="scopeId"></param>
        /// <returns></returns>
        public static List<RegDataDictionary> Getv4ExclusionRange(string scopeId)
        {
            return Getv4ExclusionRange(null, scopeId);
        }

        /// <summary> 获取 [v4ExclusionRange]. /// <para></para>
        /// - [Path]: [PS_DhcpServerv4ExclusionRange]. /// <para></para>
        /// - [Get-DhcpServerv4ExclusionRange]. /// <para></para>
        /// </summary>
        /// <param name="scopeId"></param>
        /// <returns></returns>
        public static List<RegDataDictionary> Getv4ExclusionRange(string computerName, string scopeId)
        {
            return WMIUtil.GetRootMSWindowsDhcpData(PathDhcpServerv4ExclusionRange, new DhcpServerInParameters() { ComputerName = computerName, ScopeId = scopeId });
        }

        /// <summary> 获取 [v4Reservation]. /// <para></para>
        /// - [Path]: [PS_DhcpServerv4Reservation]. /// <para></para>
        /// - [Get-DhcpServerv4Reservation]. /// <para></para>
        /// </summary>
        /// <param name="scopeId"></param>
        /// <returns></returns>
        public static List<RegDataDictionary> Getv4Reservation(string scopeId)
        {
            return Getv4Reservation(null, scopeId);
        }

        /// <summary> 获取 [v4Reservation]. /// <para></para>
        /// - [Path]: [PS_DhcpServerv4Reservation]. /// <para></para>
        /// - [Get-DhcpServerv4Reservation]. /// <para></para>
        /// </summary>
        /// <param name="scopeId"></param>
        /// <returns></returns>
        public static List<RegDataDictionary> Getv4Reservation(string computerName, string scopeId)
        {
            // Reservations are fetched with the GetByScopeId method, so a scope id is expected.
            // The overload without scopeId does not exist for this reason.
            return WMIUtil.GetRootMSWindowsDhcpData(PathDhcpServerv4Reservation, "GetByScopeId", new DhcpServerInParameters() { ComputerName = computerName, ScopeId = scopeId });
        }

        /// <summary> 获取 [v4OptionValue]. /// <para></para>
        /// - [Path]: [PS_DhcpServerv4OptionValue]. /// <para></para>
        /// - [Get-DhcpServerv4OptionValue]. /// <para></para>
        /// </summary>
        /// <param name="all"></param>
        /// <returns></returns>
        public static List<RegDataDictionary> Getv4OptionValue(bool all)
        {
            return Getv4OptionValue(null, null, null, null, all);
        }

        /// <summary> 获取 [v4OptionValue]. /// <para></para>
        /// - [Path]: [PS_DhcpServerv4OptionValue]. /// <para></para>
        /// - [Get-DhcpServerv4OptionValue]. /// <para></para>
        /// </summary>
        /// <param name="scopeId"></param>
        /// <param name="all"></param>
        /// <returns></returns>
        public static List<RegDataDictionary> Getv4OptionValue(string scopeId, bool all)
        {
            return Getv4OptionValue(null, scopeId, null, null, all);
        }

        /// <summary> 获取 [v4OptionValue]. /// <para></para>
        /// - [Path]: [PS_DhcpServerv4OptionValue]. /// <para></para>
        /// - [Get-DhcpServerv4OptionValue]. /// <para></para>
        /// </summary>
        /// <param name="reservedIp"></param>
        /// <returns></returns>
        public static List<RegDataDictionary> Getv4OptionValueByReservedIp(string reservedIp)
        {
            // A reservation query always requests all option values, whatever the caller would
            // pass.
            return Getv4OptionValue(null, null, reservedIp, null, true);
        }

        /// <summary> 获取 [v4OptionValue]. /// <para></para>
        /// - [Path]: [PS_DhcpServerv4OptionValue]. /// <para></para>
        /// - [Get-DhcpServerv4OptionValue]. /// <para></para>
        /// </summary>
        /// <param name="scopeId"></param>
        /// <param name="policyName"></param>
        /// <returns></returns>
        public static List<RegDataDictionary> Getv4OptionValueByPolicyName(string scopeId, string policyName)
        {
            return Getv4OptionValue(null, scopeId, null, policyName, true);
        }

        /// <summary> 获取 [v4OptionValue]. /// <para></para>
        /// - [Path]: [PS_DhcpServerv4OptionValue]. /// <para></para>
        /// - [Get-DhcpServerv4OptionValue]. /// <para></para>
        /// </summary>
        /// <param name="computerName"></param>
        /// <param name="scopeId"></param>
        /// <param name="reservedIp"></param>
        /// <param name="policyName"></param>
        /// <param name="all"></param>
        /// <returns></returns>
        public static List<RegDataDictionary> Getv4OptionValue(string computerName, string scopeId, string reservedIp, string policyName, bool all)
        {
            var list = WMIUtil.GetRootMSWindowsDhcpData(PathDhcpServerv4OptionValue, new DhcpServerv4OptionValueInParameters() { ComputerName = computerName, ScopeId = scopeId, ReservedIP = reservedIp, PolicyName = policyName, All = all },
                    source => AddOptionValueCustom(source, "000"));
            // 排序优先级: PolicyName > UserClass > VendorClass > OptionId
            return list
                .OrderByDescending(o => !string.IsNullOrEmpty(o.GetValue("PolicyName")))
                .ThenBy(o => o.GetValue("PolicyName"))
                .ThenByDescending(o => !string.IsNullOrEmpty(o.GetValue("UserClass")))
                .ThenBy(o => o.GetValue("UserClass"))
                .ThenByDescending(o => !string.IsNullOrEmpty(o.GetValue("VendorClass")))
                .ThenBy(o => o.GetValue("VendorClass"))
                .ThenBy(o => o.GetValue("OptionId")).ToList();
        }

        /// <summary> 获取 [v4Policy]. /// <para></para>
        /// - [Path]: [PS_DhcpServerv4Policy]. /// <para></para>
        /// - [Get-DhcpServerv4Policy]. /// <para></para>
        /// </summary>
        /// <returns></returns>
        public static List<RegDataDictionary> Getv4Policy()
        {
            return Getv4Policy(null, null, null);
        }

        /// <summary> 获取 [v4Policy]. /// <para></para>
        /// - [Path]: [PS_DhcpServerv4Policy]. /// <para></para>
        /// - [Get-DhcpServerv4Policy]. /// <para></para>
        /// </summary>
        /// <param name="scopeId"></param>
        /// <returns></returns>
        public static List<RegDataDictionary> Getv4Policy(string scopeId)
        {
            return Getv4Policy(null, scopeId, null);
        }

        /// <summary> 获取 [v4Policy]. /// <para></para>
        /// - [Path]: [PS_DhcpServerv4Policy]. /// <para></para>
        /// - [Get-DhcpServerv4Policy]. /// <para></para>
        /// </summary>
        /// <param name="computerName"></param>
        /// <param name="scopeId"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static List<RegDataDictionary> Getv4Policy(string computerName, string scopeId, string name)
        {
            // This takes the place of the default row conversion so that each policy row also
            // carries ConditionData, a list of operator/value rows built from its condition
            // properties. A null source gives an empty list.
            Func<object, List<RegDataDictionary>> customAdd = source =>
            {
                //添加条件值自定义属性
                List<RegDataDictionary> results = new List<RegDataDictionary>();
                if (source is null)
                {
                    return results;
                }
                foreach (System.Management.ManagementBaseObject mbo in WMIUtil.ConvertObjectToManagementBaseObject(source))
                {
                    var md = mbo.ToRegData();
                    // The lazy iterator is materialized here so the stored list does not re-read
                    // the WMI object each time it is enumerated.
                    md.Add(ExtendPropertyNameConditionData, new List<RegDataDictionary>(CreatePolicyConditionData(mbo)));
                    results.Add(md);
                }
                return results;
            };

            var list = WMIUtil.GetRootMSWindowsDhcpData(PathDhcpServerv4Policy, new DhcpServerInParameters() { ComputerName = computerName, ScopeId = scopeId, Name = name }, customAdd);
            // ProcessingOrder is compared through GetValue, which returns a string, so the order
            // is lexical. For example, "10" sorts before "2".
            return list.OrderBy(o => o.GetValue("ProcessingOrder")).ToList();
        }

        /// <summary> 获取 [v4PolicyIPRange]. /// <para></para>
        /// - [Path]: [PS_DhcpServerv4PolicyIPRange]. /// <para></para>
        /// - [Get-DhcpServerv4PolicyIPRange]. /// <para></para>
        /// </summary>
        /// <param name="scopeId"></param>
        /// <returns></returns>
        public static List<RegDataDictionary> Getv4PolicyIPRange(string scopeId)
        {
            return Getv4PolicyIPRange(null, scopeId, null);
        }

        /// <summary> 获取 [v4PolicyIPRange]. /// <para></para>
        /// - [Path]: [PS_DhcpServerv4PolicyIPRange]. /// <para></para>
        /// - [Get-DhcpServerv4PolicyIPRange]. /// <para></para>
        /// </summary>
        /// <param name="computerName"></param>
        /// <param name="scopeId"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static List<RegDataDictionary> Getv4PolicyIPRange(string computerName, string scopeId, string name)
        {
            var list = WMIUtil.GetRootMSWindowsDhcpData(PathDhcpServerv4PolicyIPRange, new DhcpServerInParameters() { ComputerName = computerName, ScopeId = scopeId, Name = name });
            return list.OrderBy(o => o.GetValue("Name")).ThenBy(o => o.GetValue("StartRange")).ToList();
        }

        /// <summary> 获取 [v4MulticastScope]. /// <para></para>
        /// - [Path]: [PS_DhcpServerv4MulticastScope]. /// <para></para>
        /// - [Get-DhcpServerv4MulticastScope]. /// <para></para>
        /// </summary>
        /// <returns></returns>
        public static List<RegDataDictionary> Getv4MulticastScope()
        {
            return Getv4MulticastScope(null, null);
        }

        /// <summary> 获取 [v4MulticastScope]. /// <para></para>
        /// - [Path]: [PS_DhcpServerv4MulticastScope]. /// <para></para>
        /// - [Get-DhcpServerv4MulticastScope]. /// <para></para>
        /// </summary>
        /// <param name="computerName"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static List<RegDataDictionary> Getv4MulticastScope(string computerName, string name)
        {
            return WMIUtil.GetRootMSWindowsDhcpData(PathDhcpServerv4MulticastScope, new DhcpServerInParameters() { ComputerName = computerName, Name = name });
        }

        /// <summary> 获取 [v4MulticastExclusionRange]. /// <para></para>
        /// - [Path]: [PS_DhcpServerv4MulticastExclusionRange]. /// <para></para>
        /// - [Get-DhcpServerv4MulticastExclusionRange]. /// <para></para>
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static List<RegDataDictionary> Getv4MulticastExclusionRange(string name)
        {
            return Getv4MulticastExclusionRange(null, name);
        }

        /// <summary> 获取 [v4MulticastExclusionRange]. /// <para></para>
        /// - [Path]: [PS_DhcpServerv4MulticastExclusionRange]. /// <para></para>
        /// - [Get-DhcpServerv4MulticastExclusionRange]. /// <para></para>
        /// </summary>
        /// <param name="computerName"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static List<RegDataDictionary> Getv4MulticastExclusionRange(string computerName, string name)
        {
            var list = WMIUtil.GetRootMSWindowsDhcpData(PathDhcpServerv4MulticastExclusionRange, new DhcpServerInParameters() { ComputerName = computerName, Name = name });
            return list.OrderBy(o => o.GetValue("StartRange")).ToList();
        }

        /// <summary> 获取 [v4Filter]. /// <para></para>
        /// - [Path]: [PS_DhcpServerv4Filter]. /// <para></para>
        /// - [Get-DhcpServerv4Filter]. /// <para></para>
        /// </summary>
        /// <returns></returns>
        public static List<RegDataDictionary> Getv4Filter()
        {
            return Getv4Filter(null);
        }

        /// <summary> 获取 [v4Filter]. /// <para></para>
        /// - [Path]: [PS_DhcpServerv4Filter]. /// <para></para>
        /// - [Get-DhcpServerv4Filter]. /// <para></para>
        /// </summary>
        /// <param name="computerName"></param>
        /// <returns></returns>
        public static List<RegDataDictionary> Getv4Filter(string computerName)
        {
            var list = WMIUtil.GetRootMSWindowsDhcpData(PathDhcpServerv4Filter, new DhcpServerInParameters() { ComputerName = computerName });
            // Grouping by List keeps the allow entries and the deny entries together before they
            // are ordered by MAC address.
            return list.OrderBy(o => o.GetValue("List")).ThenBy(o => o.GetValue("MacAddress")).ToList();
        }

        /// <summary> 获取 [v6DnsSetting]. /// <para></para>
        /// - [Path]: [PS_DhcpServerv6DnsSetting]. /// <para></para>
        /// - [Get-DhcpServerv6DnsSetting]. /// <para></para>
        /// </summary>
        /// <returns></returns>
        public static RegDataDictionary Getv6DnsSetting()
        {
            return Getv6DnsSetting(null, null, null);
        }

        /// <summary> 获取 [v6DnsSetting]. /// <para></para>
        /// - [Path]: [PS_DhcpServerv6DnsSetting]. /// <para></para>
        /// - [Get-DhcpServerv6DnsSetting]. /// <para></para>
        /// </summary>
        /// <param name="prefix"></param>
        /// <returns></returns>
        public static RegDataDictionary Getv6DnsSettingByPrefix(string prefix)
        {
            return Getv6DnsSetting(null, prefix, null);
        }

        /// <summary> 获取 [v6DnsSetting]. /// <para></para>
        /// - [Path]: [PS_DhcpServerv6DnsSetting]. /// <para></para>
        /// - [Get-DhcpServerv6DnsSetting]. /// <para></para>
        /// </summary>
        /// <param name="ipAddress"></param>
        /// <returns></returns>
        public static RegDataDictionary Getv6DnsSettingByIpAddress(string ipAddress)
        {
            return Getv6DnsSetting(null, null, ipAddress);
        }

        /// <summary> 获取 [v6DnsSetting]. /// <para></para>
        /// - [Path]: [PS_DhcpServerv6DnsSetting]. /// <para></para>
        /// - [Get-DhcpServerv6DnsSetting]. /// <para></para>
        /// </summary>
        /// <param name="computerName"></param>
        /// <param name="prefix"></param>
        /// <param name="ipAddress"></param>
        /// <returns></returns>
        public static RegDataDictionary Getv6DnsSetting(string computerName, string prefix, string ipAddress)
        {
            return GetSingleData(PathDhcpServerv6DnsSetting, new DhcpServerv6InParameters() { ComputerName = computerName, Prefix = prefix, IPAddress = ipAddress });
        }

        /// <summary> 获取 [v6Binding]. /// <para></para>
        /// - [Path]: [PS_DhcpServerv6Binding]. /// <para></para>
        /// - [Get-DhcpServerv6Binding]. /// <para></para>
        /// </summary>
        /// <returns></returns>
        public static List<RegDataDictionary> Getv6Binding()
        {
            return Getv6Binding(null);
        }

        /// <summary> 获取 [v6Binding]. /// <para></para>
        /// - [Path]: [PS_DhcpServerv6Binding]. /// <para></para>
        /// - [Get-DhcpServerv6Binding]. /// <para></para>
        /// </summary>
        /// <param name="computerName"></param>
        /// <returns></returns>
        public static List<RegDataDictionary> Getv6Binding(string computerName)
        {
            return WMIUtil.GetRootMSWindowsDhcpData(PathDhcpServerv6Binding, new DhcpServerv6InParameters() { ComputerName = computerName });
        }

        /// <summary> 获取 [v6Scope]. /// <para></para>
        /// - [Path]: [PS_DhcpServerv6Scope]. /// <para></para>
        /// - [Get-DhcpServerv6Scope]. /// <para></para>
        /// </summary>
        /// <returns></returns>
        public static List<RegDataDictionary> Getv6Scope()
        {
            return Getv6Scope(null, null);
        }

        /// <summary> 获取 [v6Scope]. /// <para></para>
        /// - [Path]: [PS_DhcpServerv6Scope]. /// <para></para>
        /// - [Get-DhcpServerv6Scope]. /// <para></para>
        /// </summary>
        /// <returns></returns>
        public static List<RegDataDictionary> Getv6Scope(string computerName, string prefix)
        {
            return WMIUtil.GetRootMSWindowsDhcpData(PathDhcpServerv6Scope, new DhcpServerv6InParameters() { ComputerName = computerName, Prefix = prefix });
        }

        /// <summary> 获取 [v6ExclusionRange]. /// <para></para>
        /// - [Path]: [PS_DhcpServerv6ExclusionRange]. /// <para></para>
        /// - [Get-DhcpServerv6ExclusionRange]. /// <para></para>
        /// </summary>
        /// <param name="prefix"></param>
        /// <returns></returns>
        public static List<RegDataDictionary> Getv6ExclusionRange(string prefix)
        {
            return Getv6ExclusionRange(null, prefix);
        }

        /// <summary> 获取 [v6ExclusionRange]. /// <para></para>
        /// - [Path]: [PS_DhcpServerv6ExclusionRange]. /// <para></para>
        /// - [Get-DhcpServerv6ExclusionRange]. /// <para></para>
        /// </summary>
        /// <param name="computerName"></param>
        /// <param name="prefix"></param>
        /// <returns></returns>
        public static List<RegDataDictionary> Getv6ExclusionRange(string computerName, string prefix)
        {
            var list = WMIUtil.GetRootMSWindowsDhcpData(PathDhcpServerv6ExclusionRange, new DhcpServerv6InParameters() { ComputerName = computerName, Prefix = prefix });
            return list.OrderBy(o => o.GetValue("StartRange")).ToList();
        }

        /// <summary> 获取 [v6Reservation]. /// <para></para>
        /// - [Path]: [PS_DhcpServerv6Reservation]. /// <para></para>
        /// - [Get-DhcpServerv6Reservation]. /// <para></para>
        /// </summary>
        /// <returns></returns>
        public static List<RegDataDictionary> Getv6ReservationByPrefix(string prefix)
        {
            return Getv6ReservationByPrefix(null, prefix);
        }

        /// <summary> 获取 [v6Reservation]. /// <para></para>
        /// - [Path]: [PS_DhcpServerv6Reservation]. /// <para></para>
        /// - [Get-DhcpServerv6Reservation]. /// <para></para>
        /// </summary>
        /// <returns></returns>
        public static List<RegDataDictionary> Getv6ReservationByPrefix(string computerName, string prefix)
        {
            // Reservations are fetched with the GetByPrefix method, so a prefix is expected.
            return WMIUtil.GetRootMSWindowsDhcpData(PathDhcpServerv6Reservation, "GetByPrefix", new DhcpServerv6InParameters() { ComputerName = computerName, Prefix = prefix });
        }

        /// <summary> 获取 [v6OptionValue]. /// <para></para>
        /// - [Path]: [PS_DhcpServerv6OptionValue]. /// <para></para>
        /// - [Get-DhcpServerv6OptionValue]. /// <para></para>
        /// </summary>
        /// <param name="all"></param>
        /// <returns></returns>
        public static List<RegDataDictionary> Getv6OptionValue(bool all)
        {
            return Getv6OptionValue(null, null, null, all);
        }

        /// <summary> 获取 [v6OptionValue]. /// <para></para>
        /// - [Path]: [PS_DhcpServerv6OptionValue]. /// <para></para>
        /// - [Get-DhcpServerv6OptionValue]. /// <para></para>
        /// </summary>
        /// <param name="reservedIp"></param>
        /// <param name="all"></param>
        /// <returns></returns>
        public static List<RegDataDictionary> Getv6OptionValueByReservedIp(string reservedIp, bool all)
        {
            return Getv6OptionValue(null, null, reservedIp, all);
        }

        /// <summary> 获取 [v6OptionValue]. /// <para></para>
        /// - [Path]: [PS_DhcpServerv6OptionValue]. /// <para></para>
        /// - [Get-DhcpServerv6OptionValue]. /// <para></para>
        /// </summary>
        /// <param name="prefix"></param>
        /// <param name="all"></param>
        /// <returns></returns>
        public static List<RegDataDictionary> Getv6OptionValueByPrefix(string prefix, bool all)
        {
            return Getv6OptionValue(null, prefix, null, all);
        }

        /// <summary> 获取 [v6OptionValue]. /// <para></para>
        /// - [Path]: [PS_DhcpServerv6OptionValue]. /// <para></para>
        /// - [Get-DhcpServerv6OptionValue]. /// <para></para>
        /// </summary>
        /// <param name="computerName"></param>
        /// <param name="prefix"></param>
        /// <param name="reservedIp"></param>
        /// <param name="all"></param>
        /// <returns></returns>
        public static List<RegDataDictionary> Getv6OptionValue(string computerName, string prefix, string reservedIp, bool all)
        {
            var list = WMIUtil.GetRootMSWindowsDhcpData(PathDhcpServerv6OptionValue, new DhcpServerv6OptionValueInParameters() { ComputerName = computerName, Prefix = prefix, ReservedIP = reservedIp, All = all },
                  source => AddOptionValueCustom(source, "00000"));
            // 依据 x 优先级排序：优先级: Option.VendorClass > Option.UserClass > Option.OptionId
            return list
                .OrderByDescending(o => !string.IsNullOrEmpty(o.GetValue("VendorClass")))
                .ThenBy(o => o.GetValue("VendorClass"))
                .ThenByDescending(o => !string.IsNullOrEmpty(o.GetValue("UserClass")))
                .ThenBy(o => o.GetValue("UserClass"))
                .ThenBy(o => o.GetValue("OptionId")).ToList();
        }

        #endregion

        #region Private

        /// <summary>
        /// Each option row gains DisplayValue, and its OptionId is rewritten as zero-padded text,
        /// so that sorting by OptionId as a string follows numeric order. With "000", option 6
        /// becomes "006" and sorts before "015"; IPv6 uses "00000".
        /// </summary>
        internal static List<RegDataDictionary> AddOptionValueCustom(object source, string optionIdFormat)
        {
            List<RegDataDictionary> results = new List<RegDataDictionary>();
            if (source is null)
            {
                return results;
            }
            foreach (System.Management.ManagementBaseObject mbo in WMIUtil.ConvertObjectToManagementBaseObject(source))
            {
                var md = mbo.ToRegData();
                md.Add(ExtendPropertyNameOptionValueDisplay, ConvertOptionValueToDisplay(mbo));
                //矫正OptionId格式
                string strOptionId = md.GetValue("OptionId");
                // An OptionId that is empty or not an integer is replaced with null, because
                // optionId stays null when TryParse fails. The original text is not kept in that
                // case.
                string optionId = null;
                try
                {
                    int id = 0;
                    if (!string.IsNullOrEmpty(strOptionId) && int.TryParse(strOptionId, out id))
                    {
                        // A negative id keeps its sign with the format, so -5 gives "-005".
                        // int.TryParse does not throw, so the catch only covers the ToString call.
                        optionId = id.ToString(optionIdFormat);
                    }
                }
                catch
                {
                    optionId = strOptionId;
                }
                // UpdateValue is called even when optionId is null, so a row whose OptionId cannot
                // be parsed ends up with a null OptionId.
                md.UpdateValue("OptionId", optionId);
                results.Add(md);
            }
            return results;
        }

        /// <summary>
        /// Only the first instance returned is used, and any later ones are ignored. When nothing
        /// is returned, an empty dictionary comes back instead of null, so callers must check for
        /// missing keys rather than for null.
        /// </summary>
        private static RegDataDictionary GetSingleData(string path, InParameters inParameters)
        {
            foreach (var item in WMIUtil.GetRootMSWindowsDhcpData(path, inParameters))
            {
                return item;
            }
            return new RegDataDictionary();
        }

        /// <summary>
        /// This returns the raw Value unchanged unless the Type is a known numeric or binary kind.
        /// Type is compared in lower case, so provider casing does not matter.
        /// </summary>
        private static object ConvertOptionValueToDisplay(System.Management.ManagementBaseObject mbo)
        {
            if (mbo == null)
            {
                return null;
            }
            object value = mbo["Value"];
            object type = mbo["Type"];
            object result = value;
            if (value is null || type is null)
            {
                return result;
            }

            switch (type.ToString().ToLower(CultureInfo.CurrentCulture))
            {
                case "dword":
                case "word":
                case "dworddword":
                    // Numeric values may come back as an array or as a single value. Arrays keep
                    // their shape as an object[] of hex strings.
                    if (value.IsArrayOrIEnumerable())
                    {
                        result = ((IEnumerable)value).Cast<object>().Select(o => ValueToHex(o)).ToArray();
                    }
                    else
                    {
                        result = ValueToHex(value);
                    }
                    break;
                // Binary data is shown as space-separated hex bytes with the "0x" prefix removed.
                // For example, ["0x01","0x0A"] becomes "01 0A". A non-array value is passed
                // through unchanged.
                case "binarydata":
                case "encapsulateddata":
                    if (value.IsArrayOrIEnumerable())
                    {
                        string[] strs = ((IEnumerable)value).Cast<object>().Select(o =>
                        {
                            if (o is null)
                            {
                                return null;
                            }
                            string hexValue = o.ToString();
                            // The Length > 2 check keeps a bare "0x" as it is instead of producing
                            // an empty string.
                            if (hexValue.StartsWith("0x", StringComparison.OrdinalIgnoreCase) && hexValue.Length > 2)
                            {
                                return hexValue.Substring(2);
                            }
                            return hexValue;
                        }).ToArray();
                        // A null element from the projection joins as an empty string, so two
                        // separators end up next to each other.
                        result = string.Join(" ", strs);
                    }
                    break;
                default:
                    break;
            }
            return result;
        }

        /// <summary> 16进制
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        internal static object ValueToHex(object source)
        {
            // Only values whose text parses as an unsigned 64-bit integer are converted. Negative
            // or non-numeric input is returned as it was. For example, 3600 becomes "0xe10".
            // source must not be null, because ToString is called on it directly.
            ulong result = 0;
            if (ulong.TryParse(source.ToString(), out result))
            {
                return "0x" + result.ToString("x");
            }
            return source;
        }

        /// <summary>创建 DHCP 策略条件自定义数据
        /// </summary>
        /// <param name="mbo"></param>
        /// <returns></returns>
        private static IEnumerable<RegDataDictionary> CreatePolicyConditionData(System.Management.ManagementBaseObject mbo)
        {
            // Each PolicyCondition member name is read as a property of the WMI object, so the
            // enum member names must match the provider's property names exactly. Properties that
            // are null are skipped, and a policy with no conditions yields nothing.
            foreach (var item in Enum.GetValues(typeof(PolicyCondition)))
            {
                string name = item.ToString();
                object value = mbo[name];
                if (value is null)
                {
                    continue;
                }
                // A scalar value cannot hold operator/value pairs, so it becomes one entry with a
                // null operator.
                if (!value.IsArrayOrIEnumerable())
                {
                    yield return CreateConditionData(name, null, value);
                    continue;
                }
                // Only arrays that also expose IEnumerable<object> are split. Other enumerables,
                // such as a string[] seen through that interface or a primitive array, fall back
                // to a single entry that holds the raw value and no operator.
                var values = value as System.Collections.Generic.IEnumerable<object>;
                if (values == null)
                {
                    yield return CreateConditionData(name, null, value);
                    continue;
                }
                //先查找条件操作符所在位置
                int[] indexes = values.Select((v, i) => new { v = v, i = i }).Where(o => ConditionOperators.Any(ope => string.Compare(ope, o.v.ToString(), StringComparison.OrdinalIgnoreCase) == 0)).Select(o => o.i).ToArray();
                // An array with no operator in it is kept whole as one entry with a null operator,
                // so no data is lost.
                if (!indexes.Any())
                {
                    yield return CreateConditionData(name, null, value);
                    continue;
                }
                // Turns a flat WMI array into one entry per operator. Each operator found in the
                // array owns every element up to the next operator, or up to the end of the array
                // for the last one. For example, ["EQ","a","b","NE","c"] yields EQ with "a, b" and
                // NE with "c".
                for (int i = 0; i < indexes.Length; i++)
                {
                    string conditionOperator = values.ElementAt(indexes[i]).ToString();//条件操作符
                    string conditionValue = null;//条件值
                    int conditionValueCount = 0;
                    if (indexes.Length > i + 1)
                    {
                        // Counts the operator plus its values, so the values alone number one
                        // less. With operators at 0 and 3, the first condition spans 3 elements:
                        // the operator and two values.
                        conditionValueCount = indexes[i + 1] - indexes[i];
                    }
                    else
                    {
                        // The last operator runs to the end of the array. With 5 elements and the
                        // operator at 3, the count is 2, which is the operator and one value.
                        conditionValueCount = values.Count() - indexes[i];
                    }
                    // An operator followed at once by another operator, or sitting at the end of
                    // the array, gets a null value rather than an empty string.
                    if (conditionValueCount > 1)
                    {
                        // The values are joined with ", " so the display shows one string per
                        // condition. GetRange starts just after the operator, so the operator
                        // itself is never part of the value.
                        conditionValue = string.Join(", ", values.ToList().GetRange(indexes[i] + 1, conditionValueCount - 1));
                    }
                    yield return CreateConditionData(name, conditionOperator, conditionValue);
                }
            }
        }

        /// <summary>
        /// This builds one condition row with fixed keys Name, Operator and Value. The Operator key
        /// is always present, even when its value is null.
        /// </summary>
        private static RegDataDictionary CreateConditionData(string name, string conditionOperator, object value)
        {
            RegDataDictionary o = new RegDataDictionary();
            o.Add("Name", name);
            o.Add("Operator", conditionOperator);
            o.Add("Value", value);
            return o;
        }

        #endregion

        /// <summary>
        /// The member names are used as WMI property names in CreatePolicyConditionData, and the
        /// declaration order sets the order of the condition entries. Renaming a member breaks the
        /// lookup.
        /// </summary>
        public enum PolicyCondition
        {
            VendorClass = 0,
            UserClass = 1,
            MacAddress = 2,
            ClientId = 3,
            Fqdn = 4,
            RelayAgent = 5,
            CircuitId = 6,
            RemoteId = 7,
            SubscriberId = 8,
        }
    }
}
