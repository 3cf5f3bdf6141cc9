/*
 * Copies an SDK inventory bucket destination. The account id, bucket name and prefix are kept as
 * strings, the format constant is flattened to its string value, and the encryption is converted
 * through InventoryEncryptionData.
 */
using Amazon.S3.Model;

namespace TorvaTra.RALTALIX.CollectAwsModel.S3
{
    public class InventoryS3BucketDestinationData
    {
        public string AccountId { get; set; }
        public string BucketName { get; set; }
        public InventoryEncryptionData InventoryEncryption { get; set; }
        public string InventoryFormat { get; set; }
        public string Prefix { get; set; }
        public InventoryS3BucketDestinationData() { }

        public InventoryS3BucketDestinationData(InventoryS3BucketDestination origin)
        {
            if (origin == null)
            {
                return;
            }
            AccountId = origin.AccountId;
            BucketName = origin.BucketName;

            // A null encryption stays null here. The SSES3 default in InventoryEncryptionData
            // applies only to a non-null source that has neither setting.
            if (origin.InventoryEncryption!=null)
            {
                InventoryEncryption = new InventoryEncryptionData(origin.InventoryEncryption);
            }
            InventoryFormat = origin.InventoryFormat?.Value;
            Prefix = origin.Prefix;
        }

    }

}
