/*
 * Reduces an SDK existing object replication setting to its status string. Status stays null when
 * the source or its status is null.
 */
using Amazon.S3.Model;

namespace TorvaTra.RALTALIX.CollectAwsModel.S3
{
    public class ExistingObjectReplicationData
    {
        public string Status { get; set; }
        public ExistingObjectReplicationData() { }

        public ExistingObjectReplicationData(ExistingObjectReplication origin)
        {
            if (origin == null)
            {
                return;
            }

            Status = origin.Status?.Value;
        }

    }

}
