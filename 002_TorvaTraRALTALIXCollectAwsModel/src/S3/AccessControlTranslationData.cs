/*
 * Copies an SDK access control translation and keeps only its owner as a plain string. A null
 * source or a null owner leaves Owner null.
 */
using Amazon.S3.Model;

namespace TorvaTra.RALTALIX.CollectAwsModel.S3
{
    public class AccessControlTranslationData
    {
        public string Owner { get; set; }
        public AccessControlTranslationData() { }

        public AccessControlTranslationData(AccessControlTranslation origin)
        {
            if (origin == null)
            {
                return;
            }

            Owner = origin.Owner?.Value;
        }

    }

}
