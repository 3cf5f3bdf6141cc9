using System.Collections.Generic;
using Amazon.S3.Model;

namespace TorvaTra.RALTALIX.CollectAwsModel.S3
{
    /// <summary>
    /// Holds only its own data; no constructor maps a library predicate.
    /// </summary>
    public class IntelligentTieringFilterPredicateData
    {

        public string Prefix { get; set; }
        public Tag Tag { get; set; }
        /// <summary>
        /// Nested predicates of the same shape.
        /// </summary>
        public List<IntelligentTieringFilterPredicateData> Operands { get; set; }
        public IntelligentTieringFilterPredicateData() { }
    }

}
