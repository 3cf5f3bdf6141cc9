/*
 * Describes a replication site record. Plain properties are copied from the source members they
 * name. The replication schedule is built by SetReplicationSchedule, which expands the RawSchedule
 * value into seven PSADScheduleDay entries of 24 hours each. GetData runs the command through
 * GetPSData, which checks for a domain controller.
 */
using System.Collections.Generic;

namespace TorvaTra.RALTALIX.ActiveDirectory
{
    [ADDirectXml(Body = "Site")]
    public class PSADReplicationSite : ADDirectXml
    {
        [DirectXmlProperty(1, SourceName = nameof(FromPSObjectExtensions.Name))]
        public string Name { get; set; }

        [DirectXmlProperty(2, SourceName = nameof(FromPSObjectExtensions.Location))]
        public string Location { get; set; }

        [DirectXmlProperty(3, SourceName = nameof(FromPSObjectExtensions.Description))]
        public string Description { get; set; }

        [DirectXmlProperty(4, SourceName = nameof(FromPSObjectExtensions.InterSiteTopologyGenerator))]
        public string InterSiteTopologyGenerator { get; set; }

        /// <summary>
        /// Default = "False" is given for this property only.
        /// </summary>
        [DirectXmlProperty(5, SourceName = nameof(FromPSObjectExtensions.UniversalGroupCachingEnabled)
            , Default = "False")]
        public object UniversalGroupCachingEnabled { get; set; }

        [DirectXmlProperty(6, SourceName = nameof(FromPSObjectExtensions.UniversalGroupCachingRefreshSite))]
        public string UniversalGroupCachingRefreshSite { get; set; }

        /// <summary>
        /// Backing field for ReplicationSchedule. It is assigned only in SetReplicationSchedule,
        /// because the property has no setter.
        /// </summary>
        private PSADScheduleDay[] _replicationSchedule;
        /// <summary>
        /// The source is the ReplicationSchedule member's RawSchedule child, and SetMethod routes
        /// it to SetReplicationSchedule instead of a setter.
        /// </summary>
        [DirectXmlProperty(7, SourceName = nameof(ReplicationSchedule), ChildSourceName = "RawSchedule"
            , WithParentElementName = true
            , SetMethod = nameof(SetReplicationSchedule))]
        public IReadOnlyList<PSADScheduleDay> ReplicationSchedule { get { return _replicationSchedule; } }

        public PSADReplicationSite(object? source) : base(source) {}

        public void SetReplicationSchedule(object source)
        {
            // If source is not a bool[,,], every hour gets the defaults: first interval true, the
            // other three false.
            _replicationSchedule = PSADScheduleDay.GetPSADScheduleDayList(source, true, false, false, false);
        }

        public static IReadOnlyList<PSADReplicationSite> GetData(string cmd)
        {
            return ADDirectXml.GetPSData<PSADReplicationSite>(cmd);
        }
    }
}
