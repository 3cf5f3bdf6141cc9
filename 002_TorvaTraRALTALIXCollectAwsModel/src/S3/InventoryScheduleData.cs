/*
 * Flattens an SDK inventory schedule to its frequency string. A null schedule or a null frequency
 * leaves Frequency null.
 */
using Amazon.S3.Model;

namespace TorvaTra.RALTALIX.CollectAwsModel.S3
{
    public class InventoryScheduleData
    {
        public string Frequency { get; set; }
        public InventoryScheduleData() { }

        public InventoryScheduleData(InventorySchedule origin)
        {
            if (origin == null)
            {
                return;
            }

            Frequency = origin.Frequency?.Value;
        }

    }

}
