/*
 * Describes one domain controller record with 18 numbered properties. Each is filled from the
 * result-object member named in its attribute when the base constructor calls SetProperties.
 * GetData goes through ADDirectXml.GetPSData, so it throws on machines that are not domain
 * controllers. Operation master roles and partitions are converted into string lists by
 * ToStringList.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Management.Automation;

namespace TorvaTra.RALTALIX.ActiveDirectory
{
    [ADDirectXml(Body = "DomainController")]
    public class PSADDomainController : ADDirectXml
    {
         /// <summary>
         /// Asc values here: Forest 1, Domain 2, Name 3. No other property sets Asc.
         /// </summary>
         [DirectXmlProperty(1, SourceName = nameof(FromPSObjectExtensions.Name), Asc = 3)]
        public string Name { get; set; }

        [DirectXmlProperty(2, SourceName = nameof(FromPSObjectExtensions.Enabled))]
        public object Enabled { get; set; }

        [DirectXmlProperty(3, SourceName = nameof(FromPSObjectExtensions.Forest), Asc = 1)]
        public string Forest { get; set; }

        [DirectXmlProperty(4, SourceName = nameof(FromPSObjectExtensions.Domain), Asc = 2)]
        public string Domain { get; set; }

        /// <summary>
        /// Site is the only property declared as a nullable string.
        /// </summary>
        [DirectXmlProperty(5, SourceName = nameof(FromPSObjectExtensions.Site))]
        public string? Site { get; set; }

        [DirectXmlProperty(6, SourceName = nameof(FromPSObjectExtensions.IsGlobalCatalog))]
        public object IsGlobalCatalog { get; set; }

        /// <summary>
        /// The property name and its SourceName are spelled differently. The source member is found
        /// through SourceName, not through the property name.
        /// </summary>
        [DirectXmlProperty(7, SourceName = nameof(FromPSObjectExtensions.IsReadOnly))]
        public object IsReadOnlly { get; set; }

        [DirectXmlProperty(8, SourceName = nameof(FromPSObjectExtensions.DefaultPartition))]
        public string DefaultPartition { get; set; }

        [DirectXmlProperty(9, SourceName = nameof(FromPSObjectExtensions.OperatingSystem))]
        public string OperatingSystem { get; set; }

        [DirectXmlProperty(10, SourceName = nameof(FromPSObjectExtensions.OperatingSystemVersion))]
        public string OperatingSystemVersion { get; set; }

        [DirectXmlProperty(11, SourceName = nameof(FromPSObjectExtensions.OperatingSystemServicePack))]
        public string OperatingSystemServicePack { get; set; }

        [DirectXmlProperty(12, SourceName = nameof(FromPSObjectExtensions.OperatingSystemHotfix))]
        public string OperatingSystemHotfix { get; set; }

        [DirectXmlProperty(13, SourceName = nameof(FromPSObjectExtensions.IPv4Address))]
        public string IPv4Address { get; set; }

        [DirectXmlProperty(14, SourceName = nameof(FromPSObjectExtensions.IPv6Address))]
        public string IPv6Address { get; set; }

        /// <summary>
        /// The port numbers are typed object, so the source value's type is kept.
        /// </summary>
        [DirectXmlProperty(15, SourceName = nameof(FromPSObjectExtensions.LdapPort))]
        public object LdapPort { get; set; }

        [DirectXmlProperty(16, SourceName = nameof(FromPSObjectExtensions.SslPort))]
        public object SslPort { get; set; }

        /// <summary>
        /// Both collections are converted by ToStringList and marked WithParentElementName.
        /// </summary>
        [DirectXmlProperty(17, SourceName = nameof(FromPSObjectExtensions.OperationMasterRoles)
            , WithParentElementName = true, ConvertMethod = nameof(ToStringList))]
        public IReadOnlyList<string> OperationMasterRoles { get; set; }

        [DirectXmlProperty(18, SourceName = nameof(FromPSObjectExtensions.Partitions)
            , WithParentElementName = true, ConvertMethod = nameof(ToStringList))]
        public IReadOnlyList<string> Partitions { get; set; }

        /// <summary>
        /// The source object goes to the base constructor, which fills the properties.
        /// </summary>
        public PSADDomainController(object? source) : base(source) { }

        /// <summary>
        /// Returns one PSADDomainController for each result object of cmd, after the
        /// domain-controller check in GetPSData.
        /// </summary>
        public static IReadOnlyList<PSADDomainController> GetData(string cmd)
        {
            return ADDirectXml.GetPSData<PSADDomainController>(cmd);
        }
    }
}
