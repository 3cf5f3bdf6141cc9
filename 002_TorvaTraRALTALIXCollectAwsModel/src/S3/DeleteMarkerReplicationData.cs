/*
 * Keeps only the string value of an SDK delete marker replication status. A null source or a null
 * status leaves Status null.
 */
using Amazon.S3.Model;

namespace TorvaTra.RALTALIX.CollectAwsModel.S3
{
    public class DeleteMarkerReplicationData
    {
        public string Status { get; set; }
        public DeleteMarkerReplicationData() { }

        public DeleteMarkerReplicationData(DeleteMarkerReplication origin)
        {
            if (origin == null)
            {
                return;
            }

            Status = origin.Status?.Value;
        }

    }

}
