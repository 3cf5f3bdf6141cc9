/*
 * Turns an SDK lifecycle predicate tree into one class by testing the source's runtime type. An
 * n-ary operator yields recursively converted Operands, and the size predicates fill their
 * nullable sizes. A prefix predicate fills Prefix, and a tag predicate keeps its SDK Tag.
 */
using System.Collections.Generic;
using System.Linq;
using Amazon.S3.Model;

namespace TorvaTra.RALTALIX.CollectAwsModel.S3
{
    public class LifecycleFilterPredicateData
    {
        public List<LifecycleFilterPredicateData> Operands { get; set; }
        public long? ObjectSizeGreaterThan { get; set; }
        public long? ObjectSizeLessThan { get; set; }
        public string Prefix { get; set; }
        public Tag Tag { get; set; }

        public LifecycleFilterPredicateData() { }

        public LifecycleFilterPredicateData(LifecycleFilterPredicate origin)
        {
            if (origin==null)
            {
                return;
            }

            // The type tests are separate if statements rather than else-ifs. A source of none of
            // these types leaves every property null.
            if (origin is LifecycleNAryOperator nAryOperator)
            {
                var operands = nAryOperator.Operands;
                if (operands!=null)
                {
                    // For example, an operator with a prefix operand and a size-greater-than
                    // operand gives two Operands: one with only Prefix set, and one with only
                    // ObjectSizeGreaterThan set.
                    this.Operands = operands.Select(o => new LifecycleFilterPredicateData(o)).ToList();
                }
            }

            if (origin is LifecycleObjectSizeGreaterThanPredicate greaterThanPredicate)
            {
                this.ObjectSizeGreaterThan = greaterThanPredicate.ObjectSizeGreaterThan;
            }

            if (origin is LifecycleObjectSizeLessThanPredicate lessThanPredicate)
            {
                this.ObjectSizeLessThan = lessThanPredicate.ObjectSizeLessThan;
            }

            if (origin is LifecyclePrefixPredicate prefixPredicate)
            {
                this.Prefix = prefixPredicate.Prefix;
            }

            if (origin is LifecycleTagPredicate predicate)
            {
                this.Tag = predicate.Tag;
            }
        }
    }

}
