/*
 * Converts an SDK grant. The grantee is kept as the SDK object and the permission is turned into
 * S3PermissionData. A null permission leaves Permission null.
 */
using Amazon.S3.Model;

namespace TorvaTra.RALTALIX.CollectAwsModel.S3
{
    public class S3GrantData
    {
        public S3Grantee Grantee { get; set; }
        public S3PermissionData Permission { get; set; }
        public S3GrantData() { }

        public S3GrantData(S3Grant origin)
        {
            if (origin == null)
            {
                return;
            }

            Grantee = origin.Grantee;
            if (origin.Permission != null)
            {
                Permission = new S3PermissionData(origin.Permission);
            }
        }

    }

}
