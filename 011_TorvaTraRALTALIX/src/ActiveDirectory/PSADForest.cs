/*
 * Describes one forest record. Scalar values are filled from the named members of the command
 * result. Sites, domains, global catalogs, application partitions and cross-forest references are
 * turned into string lists by ToStringList. GetData uses the shared GetPSData path, which requires
 * a domain controller.
 */
using System.Collections.Generic;
using System.Management.Automation;

namespace TorvaTra.RALTALIX.ActiveDirectory
{
    [ADDirectXml(Body = "Forest")]
    public class PSADForest : ADDirectXml
    {
        /// <summary>
        /// Name is the only property here with Asc set (1). It is typed object, like the other
        /// scalar properties.
        /// </summary>
        [DirectXmlProperty(1, SourceName = nameof(FromPSObjectExtensions.Name), Asc = 1)]
        public object Name { get; set; }

        [DirectXmlProperty(2, SourceName = nameof(FromPSObjectExtensions.ForestMode))]
        public object ForestMode { get; set; }

        [DirectXmlProperty(3, SourceName = nameof(FromPSObjectExtensions.RootDomain))]
        public object RootDomain { get; set; }

        [DirectXmlProperty(4, SourceName = nameof(FromPSObjectExtensions.SchemaMaster))]
        public object SchemaMaster { get; set; }

        [DirectXmlProperty(5, SourceName = nameof(FromPSObjectExtensions.DomainNamingMaster))]
        public object DomainNamingMaster { get; set; }

        /// <summary>
        /// Five collection properties (numbers 6 to 10) use the same ToStringList conversion with
        /// WithParentElementName.
        /// </summary>
        [DirectXmlProperty(6, SourceName = nameof(FromPSObjectExtensions.Sites)
            , WithParentElementName = true, ConvertMethod = nameof(ToStringList))]
        public IReadOnlyList<string> Sites { get; set; }

        [DirectXmlProperty(7, SourceName = nameof(FromPSObjectExtensions.Domains),
            WithParentElementName = true, ConvertMethod = nameof(ToStringList))]
        public IReadOnlyList<string> Domains { get; set; }

        [DirectXmlProperty(8, SourceName = nameof(FromPSObjectExtensions.GlobalCatalogs),
            WithParentElementName = true, ConvertMethod = nameof(ToStringList))]
        public IReadOnlyList<string> GlobalCatalogs { get; set; }

        [DirectXmlProperty(9, SourceName = nameof(FromPSObjectExtensions.ApplicationPartitions),
            WithParentElementName = true, ConvertMethod = nameof(ToStringList))]
        public IReadOnlyList<string> ApplicationPartitions { get; set; }

        [DirectXmlProperty(10, SourceName = nameof(FromPSObjectExtensions.CrossForestReferences),
            WithParentElementName = true, ConvertMethod = nameof(ToStringList))]
        public IReadOnlyList<string> CrossForestReferences { get; set; }

        /// <summary>
        /// Properties are filled by the base constructor's SetProperties call.
        /// </summary>
        public PSADForest(object? source) : base(source) { }

        /// <summary>
        /// Throws when not on a domain controller. Otherwise it returns one PSADForest for each
        /// result object.
        /// </summary>
        public static IReadOnlyList<PSADForest> GetData(string cmd)
        {
            return ADDirectXml.GetPSData<PSADForest>(cmd);
        }
    }
}
