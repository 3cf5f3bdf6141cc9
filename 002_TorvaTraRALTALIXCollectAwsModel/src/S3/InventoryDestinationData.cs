/*
 * Converts an SDK inventory destination by passing its S3 bucket destination to
 * InventoryS3BucketDestinationData. A null source or a null bucket destination leaves
 * S3BucketDestination null.
 */
using Amazon.S3.Model;

namespace TorvaTra.RALTALIX.CollectAwsModel.S3
{
    public class InventoryDestinationData
    {
        public InventoryS3BucketDestinationData S3BucketDestination { get; set; }
        public InventoryDestinationData() { }

        public InventoryDestinationData(InventoryDestination origin)
        {
            if (origin == null)
            {
                return;
            }

            if (origin.S3BucketDestination!=null)
            {
                S3BucketDestination = new InventoryS3BucketDestinationData(origin.S3BucketDestination);
            }
        }

    }

}
