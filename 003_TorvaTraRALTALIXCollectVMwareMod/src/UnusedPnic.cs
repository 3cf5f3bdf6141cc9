using System.Collections.Generic;

namespace TorvaTra.RALTALIX.CollectVMwareModel
{
    /// <summary>
    /// The physical NICs of a virtual switch that a switch or port group uses neither as active nor as standby.
    /// </summary>
    public class UnusedPnic
    {
        /// <summary>
        /// Key of the virtual switch or port group.
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// Device names of the unused NICs.
        /// </summary>
        public List<ColumnValue> Pnics { get; set; }
    }
}
