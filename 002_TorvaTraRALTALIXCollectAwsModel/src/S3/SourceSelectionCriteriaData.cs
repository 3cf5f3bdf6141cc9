/*
 * Converts SDK source selection criteria by passing the replica modifications and the SSE-KMS
 * encrypted objects to their own Data types, each of which keeps only a status string.
 */
using Amazon.S3.Model;

namespace TorvaTra.RALTALIX.CollectAwsModel.S3
{
    public class SourceSelectionCriteriaData
    {
        public ReplicaModificationsData ReplicaModifications { get; set; }
        public SseKmsEncryptedObjectsData SseKmsEncryptedObjects { get; set; }
        public SourceSelectionCriteriaData() { }

        public SourceSelectionCriteriaData(SourceSelectionCriteria origin)
        {
            if (origin == null)
            {
                return;
            }

            // Each part is converted only when present, so a missing part stays null.
            if (origin.ReplicaModifications != null)
            {
                this.ReplicaModifications = new ReplicaModificationsData(origin.ReplicaModifications);
            }
            
            if (origin.SseKmsEncryptedObjects != null)
            {
                SseKmsEncryptedObjects = new SseKmsEncryptedObjectsData(origin.SseKmsEncryptedObjects);
            }
        }
    }

}
