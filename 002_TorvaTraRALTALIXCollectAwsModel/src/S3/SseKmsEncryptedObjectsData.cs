/*
 * Reduces an SDK SSE-KMS encrypted objects setting to its status string. A null source or a null
 * status leaves the property null.
 */
using Amazon.S3.Model;

namespace TorvaTra.RALTALIX.CollectAwsModel.S3
{
    public class SseKmsEncryptedObjectsData
    {
        public string SseKmsEncryptedObjectsStatus { get; set; }
        public SseKmsEncryptedObjectsData() { }

        public SseKmsEncryptedObjectsData(SseKmsEncryptedObjects origin)
        {
            if (origin == null)
            {
                return;
            }

            SseKmsEncryptedObjectsStatus = origin.SseKmsEncryptedObjectsStatus?.Value;
        }
    }

}
