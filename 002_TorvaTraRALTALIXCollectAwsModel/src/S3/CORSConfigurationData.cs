/*
 * Converts an SDK CORS configuration by turning each rule into a CORSRuleData, keeping their
 * order. A null source or a null rule list leaves Rules null rather than empty.
 */
using System.Collections.Generic;
using System.Linq;
using Amazon.S3.Model;

namespace TorvaTra.RALTALIX.CollectAwsModel.S3
{
    public class CORSConfigurationData
    {
        public List<CORSRuleData> Rules { get; set; }

        public CORSConfigurationData() { }

        public CORSConfigurationData(CORSConfiguration origin)
        {
            if (origin == null)
            {
                return;
            }


            if (origin.Rules != null)
            {
                this.Rules = origin.Rules.Select(o => new CORSRuleData(o)).ToList();
            }
        }

    }

}
