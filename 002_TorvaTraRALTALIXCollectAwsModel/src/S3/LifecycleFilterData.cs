/*
 * Wraps an SDK lifecycle filter's predicate in LifecycleFilterPredicateData, which converts any
 * nested operands. The predicate stays null when the filter or its predicate is null.
 */
using Amazon.S3.Model;

namespace TorvaTra.RALTALIX.CollectAwsModel.S3
{
    public class LifecycleFilterData
    {
        public LifecycleFilterPredicateData LifecycleFilterPredicate { get; set; }
        public LifecycleFilterData() { }

        public LifecycleFilterData(LifecycleFilter origin)
        {
            if (origin == null)
            {
                return;
            }


            if (origin.LifecycleFilterPredicate!=null)
            {
                LifecycleFilterPredicate = new LifecycleFilterPredicateData(origin.LifecycleFilterPredicate);
            }
            
        }

    }

}
