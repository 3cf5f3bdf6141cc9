/*
 * Converts one SDK intelligent tiering configuration. The id is copied, the status constant is
 * flattened to its string, and each tiering becomes a TieringData. The filter becomes an
 * IntelligentTieringFilterData, which in turn converts its predicate tree. A null source gives an
 * empty instance.
 */
using System.Collections.Generic;
using System.Linq;
using Amazon.S3.Model;

namespace TorvaTra.RALTALIX.CollectAwsModel.S3
{
    public class IntelligentTieringConfigurationData
    {
        public IntelligentTieringFilterData IntelligentTieringFilter { get; set; }
        public string IntelligentTieringId { get; set; }
        public string Status { get; set; }
        public List<TieringData> Tierings { get; set; }
        public IntelligentTieringConfigurationData() { }

        public IntelligentTieringConfigurationData(IntelligentTieringConfiguration origin)
        {
            if (origin == null)
            {
                return;
            }
            IntelligentTieringId = origin.IntelligentTieringId;
            Status = origin.Status?.Value;
            // A null tierings list stays null instead of becoming an empty list.
            if (origin.Tierings != null)
            {
                Tierings = origin.Tierings.Select(o => new TieringData(o)).ToList();
            }

            if (origin.IntelligentTieringFilter != null)
            {
                IntelligentTieringFilter = new IntelligentTieringFilterData(origin.IntelligentTieringFilter);
            }
        }

    }

}
