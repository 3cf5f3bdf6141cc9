/*
 * Reads named members of PowerShell objects returned by the ActiveDirectory module's commands.
 * Each extension method passes its own name, through nameof, to one private helper, which reads
 * the PSObject property of that name and returns its raw value as object. Nothing is converted or
 * cached, so callers get whatever the property holds. A null object or an absent property yields
 * null. Because the lookup key is the method name itself, renaming a method changes which property
 * it reads.
 */
using System.Management.Automation;

namespace TorvaTra.RALTALIX.ActiveDirectory
{
    /// <summary>
    /// Members of the objects that the ActiveDirectory module's Get-AD* commands return, read by
    /// name from the PSObject. The PSAD* records name their sources after these members.
    /// </summary>
    public static class FromPSObjectExtensions
    {
        /// <summary>
        /// Every method below has this shape: nameof(X) becomes the string "X" at compile time, so
        /// the method's own name is the exact property name requested, and the value comes back as
        /// object for the caller to cast or convert.
        /// </summary>
        public static object ApplicationPartitions(this PSObject source) => source.GetMemberValue(nameof(ApplicationPartitions));
        public static object ChildDomains(this PSObject source) => source.GetMemberValue(nameof(ChildDomains));
        public static object CrossForestReferences(this PSObject source) => source.GetMemberValue(nameof(CrossForestReferences));
        public static object DefaultPartition(this PSObject source) => source.GetMemberValue(nameof(DefaultPartition));
        public static object Description(this PSObject source) => source.GetMemberValue(nameof(Description));
        public static object Direction(this PSObject source) => source.GetMemberValue(nameof(Direction));
        /// <summary>
        /// The string looked up is "DisallowTransivity", spelled exactly as the method is named;
        /// the object must carry a property with that spelling, or null comes back.
        /// </summary>
        public static object DisallowTransivity(this PSObject source) => source.GetMemberValue(nameof(DisallowTransivity));
        public static object DistinguishedName(this PSObject source) => source.GetMemberValue(nameof(DistinguishedName));
        public static object DNSRoot(this PSObject source) => source.GetMemberValue(nameof(DNSRoot));
        public static object Domain(this PSObject source) => source.GetMemberValue(nameof(Domain));
        public static object DomainMode(this PSObject source) => source.GetMemberValue(nameof(DomainMode));
        public static object DomainNamingMaster(this PSObject source) => source.GetMemberValue(nameof(DomainNamingMaster));
        /// <summary>
        /// Domains, Sites and the other plural names return the property value as it is, without
        /// flattening it; any enumeration is left to the caller.
        /// </summary>
        public static object Domains(this PSObject source) => source.GetMemberValue(nameof(Domains));
        /// <summary>
        /// Enabled, like IsReadOnly and IsGlobalCatalog, comes back as object, not bool, so a
        /// caller must check for null before casting or converting it.
        /// </summary>
        public static object Enabled(this PSObject source) => source.GetMemberValue(nameof(Enabled));
        public static object Forest(this PSObject source) => source.GetMemberValue(nameof(Forest));
        public static object ForestMode(this PSObject source) => source.GetMemberValue(nameof(ForestMode));
        public static object ForestTransitive(this PSObject source) => source.GetMemberValue(nameof(ForestTransitive));
        public static object GlobalCatalogs(this PSObject source) => source.GetMemberValue(nameof(GlobalCatalogs));
        public static object InfrastructureMaster(this PSObject source) => source.GetMemberValue(nameof(InfrastructureMaster));
        public static object InterSiteTopologyGenerator(this PSObject source) => source.GetMemberValue(nameof(InterSiteTopologyGenerator));
        public static object IntraForest(this PSObject source) => source.GetMemberValue(nameof(IntraForest));
        public static object IPv4Address(this PSObject source) => source.GetMemberValue(nameof(IPv4Address));
        public static object IPv6Address(this PSObject source) => source.GetMemberValue(nameof(IPv6Address));
        public static object IsGlobalCatalog(this PSObject source) => source.GetMemberValue(nameof(IsGlobalCatalog));
        public static object IsReadOnly(this PSObject source) => source.GetMemberValue(nameof(IsReadOnly));
        public static object LdapPort(this PSObject source) => source.GetMemberValue(nameof(LdapPort));
        public static object Location(this PSObject source) => source.GetMemberValue(nameof(Location));
        public static object Name(this PSObject source) => source.GetMemberValue(nameof(Name));
        public static object NetBIOSName(this PSObject source) => source.GetMemberValue(nameof(NetBIOSName));
        public static object OperatingSystem(this PSObject source) => source.GetMemberValue(nameof(OperatingSystem));
        public static object OperatingSystemHotfix(this PSObject source) => source.GetMemberValue(nameof(OperatingSystemHotfix));
        public static object OperatingSystemServicePack(this PSObject source) => source.GetMemberValue(nameof(OperatingSystemServicePack));
        public static object OperatingSystemVersion(this PSObject source) => source.GetMemberValue(nameof(OperatingSystemVersion));
        public static object OperationMasterRoles(this PSObject source) => source.GetMemberValue(nameof(OperationMasterRoles));
        public static object ParentDomain(this PSObject source) => source.GetMemberValue(nameof(ParentDomain));
        public static object Partitions(this PSObject source) => source.GetMemberValue(nameof(Partitions));
        public static object ReadOnlyReplicaDirectoryServers(this PSObject source) => source.GetMemberValue(nameof(ReadOnlyReplicaDirectoryServers));
        public static object ReplicaDirectoryServers(this PSObject source) => source.GetMemberValue(nameof(ReplicaDirectoryServers));
        public static object RootDomain(this PSObject source) => source.GetMemberValue(nameof(RootDomain));
        public static object SchemaMaster(this PSObject source) => source.GetMemberValue(nameof(SchemaMaster));
        public static object SelectiveAuthentication(this PSObject source) => source.GetMemberValue(nameof(SelectiveAuthentication));
        public static object Site(this PSObject source) => source.GetMemberValue(nameof(Site));
        public static object Sites(this PSObject source) => source.GetMemberValue(nameof(Sites));
        /// <summary>
        /// Here nameof(Source) names this method, not the lowercase parameter source, because C#
        /// names are case-sensitive; the lookup string is therefore "Source".
        /// </summary>
        public static object Source(this PSObject source) => source.GetMemberValue(nameof(Source));
        public static object SslPort(this PSObject source) => source.GetMemberValue(nameof(SslPort));
        public static object TrustType(this PSObject source) => source.GetMemberValue(nameof(TrustType));
        public static object UniversalGroupCachingEnabled(this PSObject source) => source.GetMemberValue(nameof(UniversalGroupCachingEnabled));
        public static object UniversalGroupCachingRefreshSite(this PSObject source) => source.GetMemberValue(nameof(UniversalGroupCachingRefreshSite));

        /// <summary>
        /// Value of the named member, or null when the object or the member is missing.
        /// </summary>
        private static object GetMemberValue(this PSObject source, string name)
        {
            // A null source stops at the first ?. and returns null without touching Properties. If
            // the object has no property of that name, the indexer gives null and the second ?.
            // returns null. Otherwise the property's Value is returned unconverted. A property
            // that exists but holds null therefore looks the same as a missing one.
            return source?.Properties[name]?.Value;
        }
    }
}
