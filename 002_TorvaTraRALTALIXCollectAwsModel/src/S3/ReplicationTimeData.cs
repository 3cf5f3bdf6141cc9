/*
 * Keeps an SDK replication time setting as its status string plus the SDK time value object. A
 * null source leaves both null.
 */
using Amazon.S3.Model;

namespace TorvaTra.RALTALIX.CollectAwsModel.S3
{
    public class ReplicationTimeData
    {
        public string Status { get; set; }
        public ReplicationTimeValue Time { get; set; }
        public ReplicationTimeData() { }

        public ReplicationTimeData(ReplicationTime origin)
        {
            if (origin == null)
            {
                return;
            }

            Status = origin.Status?.Value;
            Time = origin.Time;
        }
    }

}
