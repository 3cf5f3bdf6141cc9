/*
 * Converts SDK ownership controls by turning each rule into an OwnershipControlsRuleData, keeping
 * their order. A null source or a null rule list leaves Rules null.
 */
using System.Collections.Generic;
using System.Linq;
using Amazon.S3.Model;

namespace TorvaTra.RALTALIX.CollectAwsModel.S3
{
    public class OwnershipControlsData
    {
        public List<OwnershipControlsRuleData> Rules { get; set; }
        public OwnershipControlsData() { }

        public OwnershipControlsData(OwnershipControls origin)
        {
            if (origin == null)
            {
                return;
            }

            if (origin.Rules != null)
            {
                Rules = origin.Rules.Select(o=>new OwnershipControlsRuleData(o)).ToList();
            }
        }

    }

}
