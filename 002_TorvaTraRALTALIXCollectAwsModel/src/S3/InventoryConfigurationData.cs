/*
 * Converts an SDK inventory configuration into plain data. The destination, filter and schedule
 * each go through their own Data constructor. The included object versions constant becomes its
 * string, and each optional field constant becomes a Line holding its value. The id and the
 * enabled flag are copied as they are. A null source returns an empty instance.
 */
using System.Collections.Generic;
using System.Linq;
using Amazon.S3.Model;

namespace TorvaTra.RALTALIX.CollectAwsModel.S3
{
    public class InventoryConfigurationData
    {
        public InventoryDestinationData Destination { get; set; }
        public string IncludedObjectVersions { get; set; }
        public InventoryFilterData InventoryFilter { get; set; }
        public string InventoryId { get; set; }
        public List<Line> InventoryOptionalFields { get; set; }
        public bool? IsEnabled { get; set; }
        public InventoryScheduleData Schedule { get; set; }
        public InventoryConfigurationData() { }

        public InventoryConfigurationData(InventoryConfiguration origin)
        {
            if (origin == null)
            {
                return;
            }
            // Nested objects are converted only when present, so a missing destination, filter or
            // schedule stays null.
            if (origin.Destination!=null)
            {
                Destination = new InventoryDestinationData(origin.Destination);
            }
            
            IncludedObjectVersions = origin.IncludedObjectVersions?.Value;
            if (origin.InventoryFilter!=null)
            {
                InventoryFilter = new InventoryFilterData(origin.InventoryFilter);
            }
            
            InventoryId = origin.InventoryId;
            if (origin.InventoryOptionalFields != null)
            {
                // Each constant contributes its Value string, so two optional fields yield two
                // Lines in the same order.
                InventoryOptionalFields = origin.InventoryOptionalFields.Select(o => new Line(o.Value)).ToList();
            }
            
            IsEnabled = origin.IsEnabled;
            if (origin.Schedule!=null)
            {
                Schedule = new InventoryScheduleData(origin.Schedule);
            }
            
        }

    }

}
