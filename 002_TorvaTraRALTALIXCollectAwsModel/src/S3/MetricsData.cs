/*
 * Keeps an SDK replication metrics setting. The event threshold stays an SDK ReplicationTimeValue
 * and the status constant becomes its string. A null source leaves both null.
 */
using Amazon.S3.Model;

namespace TorvaTra.RALTALIX.CollectAwsModel.S3
{
    public class MetricsData
    {
        public ReplicationTimeValue EventThreshold { get; set; }
        public string Status { get; set; }
        public MetricsData() { }

        public MetricsData(Metrics origin)
        {
            if (origin == null)
            {
                return;
            }

            if (origin.EventThreshold !=null)
            {
                EventThreshold = origin.EventThreshold;
            }
            
            Status = origin.Status?.Value;
        }
    }

}
