/*
 * Keeps an SDK inventory encryption's SSE-KMS and SSE-S3 objects, and records in Type the name of
 * the one that is set.
 */
using System;
using Amazon.S3.Model;

namespace TorvaTra.RALTALIX.CollectAwsModel.S3
{
    public class InventoryEncryptionData
    {
        public string Type { get; set; }
        public SSEKMS SSEKMS { get; set; }
        public SSES3 SSES3 { get; set; }
        public InventoryEncryptionData() { }

        public InventoryEncryptionData(InventoryEncryption origin)
        {
            if (origin == null)
            {
                return;
            }

            SSEKMS = origin.SSEKMS;
            SSES3 = origin.SSES3;

            // SSES3 is checked first, so it wins when both are set. When neither is set, Type
            // still falls back to "SSES3".
            if (SSES3 != null)
            {
                Type = nameof(SSES3);
            }
            else if (SSEKMS != null)
            {
                Type = nameof(SSEKMS);
            }
            if (string.IsNullOrEmpty(Type))
            {
                Type = nameof(SSES3);
            }

        }

    }

}
