/*
 * Plain property bags that hold input values for DHCP server WMI lookups, and each one inherits
 * ComputerName from InParameters. The v4 option-value type adds ReservedIP and All to the v4
 * parameters. The v6 option-value type adds the same two members to the v6 parameters.
 */
using TorvaTra.RALTALIX.CustomExtensions;
using System.Management;
using System.Net;
using TorvaTra.RALTALIX.ExternalCustomExtensions;

namespace TorvaTra.RALTALIX.WMI
{
    /// <summary>
    /// Dhcpサーバ 入力パラメーター
    /// 
    /// http://go.microsoft.com/fwlink/p/?linkid=84263
    /// </summary>
    public class DhcpServerInParameters : InParameters
    {
        #region Public Members
        public string ScopeId { get; set; }
        public string IPAddress { get; set; }
        public string PolicyName { get; set; }
        public string SuperscopeName { get; set; }
        public string Name { get; set; }
        #endregion
    }

    /// <summary>
    /// Dhcpサーバv4オプション値 入力パラメーター
    /// 
    /// http://go.microsoft.com/fwlink/p/?linkid=84263
    /// </summary>
    public class DhcpServerv4OptionValueInParameters : DhcpServerInParameters
    {
        #region Public Members
        public string ReservedIP { get; set; }
        public bool All { get; set; }
        #endregion
    }

    /// <summary>
    /// Dhcpサーバv6 入力パラメーター
    /// 
    /// http://go.microsoft.com/fwlink/p/?linkid=84263
    /// </summary>
    public class DhcpServerv6InParameters : InParameters
    {
        #region Public Members
        /// <summary>
        /// DhcpServerv6InParameters derives from InParameters directly, so it has no ScopeId,
        /// PolicyName, SuperscopeName or Name, and this IPAddress is a separate property from the
        /// v4 one.
        /// </summary>
        public string IPAddress { get; set; }
        public string Prefix { get; set; }
        #endregion
    }

    /// <summary>
    /// Dhcpサーバv6オプション 入力パラメーター
    /// 
    /// http://go.microsoft.com/fwlink/p/?linkid=84263
    /// </summary>
    public class DhcpServerv6OptionValueInParameters : DhcpServerv6InParameters
    {
        #region Public Members
        public string ReservedIP { get; set; }
        public bool All { get; set; }
        #endregion
    }
}
