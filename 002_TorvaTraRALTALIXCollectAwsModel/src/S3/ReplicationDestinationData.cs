/*
 * Converts an SDK replication destination. The access control translation, metrics and replication
 * time go through their own Data constructors, and the storage class constant becomes its string.
 * The account id, bucket ARN and encryption configuration are copied as they are, the last one
 * remaining an SDK object.
 */
using Amazon.S3.Model;

namespace TorvaTra.RALTALIX.CollectAwsModel.S3
{
    public class ReplicationDestinationData
    {
        public AccessControlTranslationData AccessControlTranslation { get; set; }
        public string AccountId { get; set; }
        public string BucketArn { get; set; }
        public EncryptionConfiguration EncryptionConfiguration { get; set; }
        public MetricsData Metrics { get; set; }
        public ReplicationTimeData ReplicationTime { get; set; }
        public string StorageClass { get; set; }
        public ReplicationDestinationData() { }

        public ReplicationDestinationData(ReplicationDestination origin)
        {
            if (origin == null)
            {
                return;
            }

            // Each nested part is converted only when present, so an absent part stays null
            // instead of becoming an empty Data object.
            if (origin.AccessControlTranslation != null)
            {
                AccessControlTranslation = new AccessControlTranslationData(origin.AccessControlTranslation);
            }
            AccountId = origin.AccountId;
            BucketArn = origin.BucketArn;
            EncryptionConfiguration = origin.EncryptionConfiguration;

            if (origin.Metrics != null)
            {
                Metrics = new MetricsData(origin.Metrics);
            }
            
            if (origin.ReplicationTime != null)
            {
                ReplicationTime = new ReplicationTimeData (origin.ReplicationTime);
            }
            
            StorageClass = origin.StorageClass?.Value;
        }

    }

}
