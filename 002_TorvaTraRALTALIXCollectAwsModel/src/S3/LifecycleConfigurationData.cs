/*
 * Converts an SDK lifecycle configuration by turning each rule into a LifecycleRuleData, keeping
 * their order. A null source or a null rule list leaves Rules null.
 */
using System.Collections.Generic;
using System.Linq;
using Amazon.S3.Model;

namespace TorvaTra.RALTALIX.CollectAwsModel.S3
{
    public class LifecycleConfigurationData
    {
        public List<LifecycleRuleData> Rules { get; set; }

        public LifecycleConfigurationData() { }

        public LifecycleConfigurationData(LifecycleConfiguration origin)
        {
            if (origin == null)
            {
                return;
            }
            if (origin.Rules != null)
            {
                Rules = origin.Rules.Select(o => new LifecycleRuleData(o)).ToList();
            }
        }

    }

}
