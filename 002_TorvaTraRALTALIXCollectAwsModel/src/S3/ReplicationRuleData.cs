/*
 * Converts one SDK replication rule. Delete marker replication, the destination, existing object
 * replication and the source selection criteria each pass through their own Data type. The status
 * constant becomes its string, and the id and the nullable priority are copied.
 */
using Amazon.S3.Model;

namespace TorvaTra.RALTALIX.CollectAwsModel.S3
{
    public class ReplicationRuleData
    {
        public DeleteMarkerReplicationData DeleteMarkerReplication { get; set; }
        public ReplicationDestinationData Destination { get; set; }
        public ExistingObjectReplicationData ExistingObjectReplication { get; set; }
        public ReplicationRuleFilter Filter { get; set; }
        public string Id { get; set; }
        public int? Priority { get; set; }
        public SourceSelectionCriteriaData SourceSelectionCriteria { get; set; }
        public string Status { get; set; }
        public ReplicationRuleData() { }

        public ReplicationRuleData(ReplicationRule origin)
        {
            if (origin == null)
            {
                return;
            }

            // Nested parts are converted only when present, so an absent part stays null rather
            // than becoming an empty Data object.
            if (origin.DeleteMarkerReplication != null)
            {
                DeleteMarkerReplication = new DeleteMarkerReplicationData (origin.DeleteMarkerReplication);
            }
            if (origin.Destination != null)
            {
                Destination = new ReplicationDestinationData (origin.Destination);
            }

            if (origin.ExistingObjectReplication != null)
            {
                ExistingObjectReplication = new ExistingObjectReplicationData(origin.ExistingObjectReplication);
            }
            
            // The filter is kept as the SDK ReplicationRuleFilter itself; it is not converted the
            // way lifecycle filters are.
            Filter = origin.Filter;
            Id = origin.Id;
            Priority = origin.Priority;

            if (origin.SourceSelectionCriteria != null)
            {
                SourceSelectionCriteria = new SourceSelectionCriteriaData(origin.SourceSelectionCriteria);
            }
            
            Status = origin.Status?.Value;
        }
    }

}
