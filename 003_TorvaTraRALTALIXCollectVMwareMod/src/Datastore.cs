/*
 * Datastore inventory object whose tagged properties are named for the InventoryObject base. After
 * the base constructor has run with the document, the constructor reads BaseInfo and copies it
 * into whichever typed info fields its runtime type matches.
 */
using System.Xml.Linq;

namespace TorvaTra.RALTALIX.CollectVMwareModel
{
    public class Datastore : InventoryObject
    {
        [InventoryProperty("summary")]
        public DatastoreSummary Summary { get; set; }

        [InventoryProperty("capability")]
        public DatastoreCapability Capability { get; set; }

        [InventoryProperty("info")]
        public DatastoreInfo BaseInfo { get; set; }

        [InventoryProperty("host")]
        public ArrayOfDatastoreHostMount Hosts { get; set; }

        /// <summary>
        /// These typed views have no InventoryProperty tag. Only the document constructor sets them
        /// from BaseInfo, so they stay null after the parameterless constructor.
        /// </summary>
        public VmfsDatastoreInfo VmfsInfo { get; set; }
        public NasDatastoreInfo NasInfo { get; set; }
        public LocalDatastoreInfo LocalInfo { get; set; }
        public PMemDatastoreInfo PMemInfo { get; set; }
        public VsanDatastoreInfo VsanInfo { get; set; }

        public VvolDatastoreInfo VvolInfo { get; set; }

        [InventoryProperty("iormConfiguration")]
        public StorageIORMInfo IormConfiguration { get; set; }

        public Datastore() { }

        public Datastore(XDocument document) : base(document)
        {
            var info = this.BaseInfo;

            if (info == null)
                return;

            // The checks are not chained with else, so every type the info matches gets its field
            // set. An info that matches none of them leaves all six null.
            if (info is VmfsDatastoreInfo)
                this.VmfsInfo = (VmfsDatastoreInfo)info;

            if (info is NasDatastoreInfo)
                this.NasInfo = (NasDatastoreInfo)info;

            if (info is LocalDatastoreInfo)
                this.LocalInfo = (LocalDatastoreInfo)info;

            if (info is PMemDatastoreInfo)
                this.PMemInfo = (PMemDatastoreInfo)info;

            if (info is VsanDatastoreInfo)
                this.VsanInfo = (VsanDatastoreInfo)info;

            if (info is VvolDatastoreInfo)
                this.VvolInfo = (VvolDatastoreInfo)info;
        }
    }
}
