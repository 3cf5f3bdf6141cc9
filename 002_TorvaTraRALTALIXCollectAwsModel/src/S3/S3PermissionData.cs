/*
 * Copies an SDK permission constant's header name and value into two strings. A null source leaves
 * both null.
 */
using Amazon.S3;

namespace TorvaTra.RALTALIX.CollectAwsModel.S3
{
    public class S3PermissionData
    {
        public string HeaderName { get; set; }
        public string Value { get; set; }
        public S3PermissionData() { }

        public S3PermissionData(S3Permission origin)
        {
            if (origin == null)
            {
                return;
            }

            HeaderName = origin.HeaderName;
            Value = origin.Value;
        }

    }

}
