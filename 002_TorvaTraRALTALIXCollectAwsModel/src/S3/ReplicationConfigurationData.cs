/*
 * Converts an SDK replication configuration. The role string is copied, and each rule is converted
 * in order by ReplicationRuleData, which converts the destination, selection criteria and other
 * parts in turn. A null rule list stays null.
 */
using System.Collections.Generic;
using System.Linq;
using Amazon.S3.Model;

namespace TorvaTra.RALTALIX.CollectAwsModel.S3
{
    public class ReplicationConfigurationData
    {
        public string Role { get; set; }
        public List<ReplicationRuleData> Rules { get; set; }
        public ReplicationConfigurationData() { }

        public ReplicationConfigurationData(ReplicationConfiguration origin)
        {
            if (origin == null)
            {
                return;
            }

            Role = origin.Role;
            if (origin.Rules != null)
            {
                Rules = origin.Rules.Select(o => new ReplicationRuleData(o)).ToList();
            }
        }

    }

}
