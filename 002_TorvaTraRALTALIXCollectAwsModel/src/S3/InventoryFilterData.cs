/*
 * Converts an SDK inventory filter by wrapping its predicate in InventoryFilterPredicateData. The
 * predicate property stays null when the filter or its predicate is null.
 */
using Amazon.S3.Model;

namespace TorvaTra.RALTALIX.CollectAwsModel.S3
{
    public class InventoryFilterData
    {
        public InventoryFilterPredicateData InventoryFilterPredicate { get; set; }
        public InventoryFilterData() { }

        public InventoryFilterData(InventoryFilter origin)
        {
            if (origin == null)
            {
                return;
            }

            if (origin.InventoryFilterPredicate!=null)
            {
                InventoryFilterPredicate = new InventoryFilterPredicateData(origin.InventoryFilterPredicate);
            }
            
        }

    }

}
