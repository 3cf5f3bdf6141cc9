/*
 * Converts an SDK access control list. Each grant becomes an S3GrantData in order, while the owner
 * is kept as the SDK Owner object. A null grant list leaves Grants null.
 */
using System.Collections.Generic;
using System.Linq;
using Amazon.S3.Model;

namespace TorvaTra.RALTALIX.CollectAwsModel.S3
{
    public class S3AccessControlListData
    {
        public List<S3GrantData> Grants { get; set; }
        public Owner Owner { get; set; }
        public S3AccessControlListData() { }

        public S3AccessControlListData(S3AccessControlList origin)
        {
            if (origin == null)
            {
                return;
            }


            if (origin.Grants != null)
            {
                Grants = origin.Grants.Select(o => new S3GrantData(o)).ToList();
            }

            Owner = origin.Owner;
        }

    }

}
