/*
 * Describes one domain record. Each property is filled from the result-object member named by its
 * SourceName, at the position given by the first attribute argument, from 1 to 13. GetData
 * requires a domain controller and wraps each command result in a PSADDomain through
 * ADDirectXml.GetPSData. The three collection properties are turned into string lists by
 * ToStringList.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;

namespace TorvaTra.RALTALIX.ActiveDirectory
{
    [ADDirectXml(Body = "Domain")]
    public class PSADDomain : ADDirectXml
    {
        /// <summary>
        /// Forest carries Asc = 1 and Name carries Asc = 2. No other property here sets Asc.
        /// </summary>
        [DirectXmlProperty(1, SourceName = nameof(FromPSObjectExtensions.Name), Asc = 2)]
        public string Name { get; set; }

        [DirectXmlProperty(2, SourceName = nameof(FromPSObjectExtensions.NetBIOSName))]
        public string NetBIOSName { get; set; }

        [DirectXmlProperty(3, SourceName = nameof(FromPSObjectExtensions.Forest), Asc = 1)]
        public string Forest { get; set; }

        /// <summary>
        /// Only Name, NetBIOSName and Forest are declared as string. The Object-typed properties
        /// keep whatever type the source member value has.
        /// </summary>
        [DirectXmlProperty(4, SourceName = nameof(FromPSObjectExtensions.DistinguishedName))] // FromPSObjectExtensions.DistinguishedName
        public Object DistinguishedName { get; set; }

        [DirectXmlProperty(5, SourceName = nameof(FromPSObjectExtensions.DomainMode))] // FromPSObjectExtensions.DomainMode
        public Object DomainMode { get; set; }

        [DirectXmlProperty(6, SourceName = nameof(FromPSObjectExtensions.DNSRoot))]
        public Object DNSRoot { get; set; }

        /// <summary>
        /// PDCEmulator and RIDMaster name their source member with a literal string rather than
        /// nameof.
        /// </summary>
        [DirectXmlProperty(7, SourceName = "PDCEmulator")]
        public Object PDCEmulator { get; set; }

        [DirectXmlProperty(8, SourceName = "RIDMaster")]
        public Object RIDMaster { get; set; }

        [DirectXmlProperty(9, SourceName = nameof(FromPSObjectExtensions.InfrastructureMaster))] // FromPSObjectExtensions.InfrastructureMaster
        public Object InfrastructureMaster { get; set; }

        [DirectXmlProperty(10, SourceName = nameof(FromPSObjectExtensions.ParentDomain))] // FromPSObjectExtensions.ParentDomain
        public Object ParentDomain { get; set; }

        /// <summary>
        /// Each collection is converted by ToStringList and is marked WithParentElementName.
        /// </summary>
        [DirectXmlProperty(11, SourceName = nameof(FromPSObjectExtensions.ReplicaDirectoryServers),
            WithParentElementName = true, ConvertMethod = nameof(ToStringList))]
        public IReadOnlyList<string> ReplicaDirectoryServers { get; set; }

        [DirectXmlProperty(12, SourceName = nameof(FromPSObjectExtensions.ReadOnlyReplicaDirectoryServers),
            WithParentElementName = true, ConvertMethod = nameof(ToStringList))]
        public IReadOnlyList<string> ReadOnlyReplicaDirectoryServers { get; set; }

        [DirectXmlProperty(13, SourceName = nameof(FromPSObjectExtensions.ChildDomains),
            WithParentElementName = true, ConvertMethod = nameof(ToStringList))]
        public IReadOnlyList<string> ChildDomains { get; set; }
        
        /// <summary>
        /// The base constructor passes psObject to SetProperties, which fills the attributed
        /// properties.
        /// </summary>
        public PSADDomain(Object? psObject) : base(psObject) { }

        /// <summary>
        /// Throws when the machine is not a domain controller. Otherwise it returns one PSADDomain
        /// for each result object of cmd.
        /// </summary>
        public static IReadOnlyList<PSADDomain> GetData(string cmd)
        {
            return ADDirectXml.GetPSData<PSADDomain>(cmd);
        }
    }
}
