/*
 * Copies an SDK lifecycle rule. The filter is converted into LifecycleFilterData and the status
 * constant is flattened to its string. The id, expirations, transitions and abort-upload setting
 * are kept as the SDK objects themselves. A null source leaves every property null.
 */
using System.Collections.Generic;
using Amazon.S3.Model;

namespace TorvaTra.RALTALIX.CollectAwsModel.S3
{
    public class LifecycleRuleData
    {
        public LifecycleRuleAbortIncompleteMultipartUpload AbortIncompleteMultipartUpload { get; set; }
        public LifecycleRuleExpiration Expiration { get; set; }
        public LifecycleFilterData Filter { get; set; }
        public string Id { get; set; }
        public LifecycleRuleNoncurrentVersionExpiration NoncurrentVersionExpiration { get; set; }
        public List<LifecycleRuleNoncurrentVersionTransition> NoncurrentVersionTransitions { get; set; }
        public string Status { get; set; }
        public List<LifecycleTransition> Transitions { get; set; }
        public LifecycleRuleData() { }

        public LifecycleRuleData(LifecycleRule origin)
        {
            if (origin == null)
            {
                return;
            }

            AbortIncompleteMultipartUpload = origin.AbortIncompleteMultipartUpload;
            Expiration = origin.Expiration;
            if (origin.Filter!=null)
            {
                Filter = new LifecycleFilterData(origin.Filter);
            }
            
            Id = origin.Id;
            NoncurrentVersionExpiration = origin.NoncurrentVersionExpiration;
            // These list assignments share the source's List instances, so adding to or removing
            // from either list shows in the other.
            NoncurrentVersionTransitions = origin.NoncurrentVersionTransitions;
            Status = origin.Status?.Value;
            Transitions = origin.Transitions;
        }

    }

}
