/*
 * Keeps only the prefix of an SDK inventory filter predicate. A predicate of any other runtime
 * type, or a null one, leaves Prefix null.
 */
using Amazon.S3.Model;

namespace TorvaTra.RALTALIX.CollectAwsModel.S3
{
    public class InventoryFilterPredicateData
    {
        public string Prefix { get; set; }
        public InventoryFilterPredicateData() { }

        public InventoryFilterPredicateData(InventoryFilterPredicate origin)
        {
            if (origin == null)
            {
                return;
            }


            if (origin is InventoryPrefixPredicate predicate)
            {
                this.Prefix = predicate.Prefix;
            }

        }

    }

}
