/*
 * Wraps the predicate of an SDK intelligent tiering filter in an
 * IntelligentTieringFilterPredicateData, which itself converts any nested operands. With a null
 * filter or a null predicate, the property stays null.
 */
using Amazon.S3.Model;

namespace TorvaTra.RALTALIX.CollectAwsModel.S3
{
    public class IntelligentTieringFilterData
    {
        public IntelligentTieringFilterPredicateData IntelligentTieringFilterPredicate { get; set; }
        public IntelligentTieringFilterData() { }

        public IntelligentTieringFilterData(IntelligentTieringFilter origin)
        {
            if (origin == null)
            {
                return;
            }

            if (origin.IntelligentTieringFilterPredicate != null)
            {
                IntelligentTieringFilterPredicate = new IntelligentTieringFilterPredicateData(origin.IntelligentTieringFilterPredicate);
            }
        }
    }

}
