/*
 * Reduces an SDK ownership controls rule to its object ownership string. A null rule or a null
 * setting leaves ObjectOwnership null.
 */
using Amazon.S3.Model;

namespace TorvaTra.RALTALIX.CollectAwsModel.S3
{
    public class OwnershipControlsRuleData
    {
        public string ObjectOwnership { get; set; }
        public OwnershipControlsRuleData() { }

        public OwnershipControlsRuleData(OwnershipControlsRule origin)
        {
            if (origin == null)
            {
                return;
            }

            ObjectOwnership = origin.ObjectOwnership?.Value;
        }

    }

}
