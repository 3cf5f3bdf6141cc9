/*
 * Turns an SDK intelligent tiering predicate tree into one class by testing the runtime type of
 * the source. An n-ary operator fills Operands by converting each operand recursively, a prefix
 * predicate fills Prefix, and a tag predicate keeps its SDK Tag.
 */
using System.Collections.Generic;
using System.Linq;
using Amazon.S3.Model;

namespace TorvaTra.RALTALIX.CollectAwsModel.S3
{
    public class IntelligentTieringFilterPredicateData
    {

        public string Prefix { get; set; }
        public Tag Tag { get; set; }
        public List<IntelligentTieringFilterPredicateData> Operands { get; set; }
        public IntelligentTieringFilterPredicateData() { }

        public IntelligentTieringFilterPredicateData(IntelligentTieringFilterPredicate origin)
        {
            if (origin == null)
            {
                return;
            }

            // Each type test is a separate if statement, and a source that matches none of them
            // leaves every property null. An operator whose operand list is null keeps Operands
            // null.
            if (origin is IntelligentTieringNAryOperator nAryOperator)
            {
                var operands = nAryOperator.Operands;
                if (operands != null)
                {
                    this.Operands = operands.Select(o => new IntelligentTieringFilterPredicateData(o)).ToList();
                }
            }

            if (origin is IntelligentTieringPrefixPredicate prefixPredicate)
            {
                this.Prefix = prefixPredicate.Prefix;
            }

            if (origin is IntelligentTieringTagPredicate tagPredicate)
            {
                this.Tag = tagPredicate.Tag;
            }
        }
    }

}
