/*
 * Flattens one SDK tiering to its access tier string and nullable day count. A null source leaves
 * both null.
 */
using Amazon.S3.Model;

namespace TorvaTra.RALTALIX.CollectAwsModel.S3
{
    public class TieringData
    {
        public string AccessTier { get; set; }
        public int? Days { get; set; }

        public TieringData() { }

        public TieringData(Tiering origin)
        {
            if (origin == null)
            {
                return;
            }

            AccessTier = origin.AccessTier?.Value;

            Days = origin.Days;
        }
    }

}
