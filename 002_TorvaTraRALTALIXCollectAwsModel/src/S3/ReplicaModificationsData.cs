/*
 * Keeps only the status string of an SDK replica modifications setting. A null source or a null
 * status leaves Status null.
 */
using Amazon.S3.Model;

namespace TorvaTra.RALTALIX.CollectAwsModel.S3
{
    public class ReplicaModificationsData
    {
        public string Status { get; set; }
        public ReplicaModificationsData() { }

        public ReplicaModificationsData(ReplicaModifications origin)
        {
            if (origin == null)
            {
                return;
            }

            Status = origin.Status?.Value;
        }
    }

}
