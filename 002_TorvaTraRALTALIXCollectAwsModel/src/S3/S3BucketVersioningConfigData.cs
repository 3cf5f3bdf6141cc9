/*
 * Flattens an SDK versioning configuration to a status string and a plain MFA delete flag.
 */
using Amazon.S3.Model;

namespace TorvaTra.RALTALIX.CollectAwsModel.S3
{
    public class S3BucketVersioningConfigData
    {
        public bool EnableMfaDelete { get; set; }
        public string Status { get; set; }
        public S3BucketVersioningConfigData() { }

        public S3BucketVersioningConfigData(S3BucketVersioningConfig origin)
        {
            if (origin == null)
            {
                return;
            }

            // A null MFA delete setting reads as false, so an unset setting and a disabled one
            // look the same.
            EnableMfaDelete = origin.EnableMfaDelete ?? false;
            Status = origin.Status?.Value;
        }
    }

}
