/*
 * Tests the vim25 model classes by building them from RetrievePropertiesEx response XML that holds
 * one propSet. Retrieved wraps a property name, an xsi type and inner XML, and Nics and Order
 * produce pnic and nicTeaming fragments for the network case. The tests check host option rows
 * joined to their definitions, datastore info chosen by xsi:type, and that only the properties
 * present are read. The last test checks the unused physical NICs computed for each switch and
 * port group.
 */
using System.Linq;
using System.Xml.Linq;
using TorvaTra.RALTALIX.CollectVMwareModel;
using Xunit;

namespace TorvaTra.RALTALIX.Tests.Models
{
    public class VMwareModelTests
    {
        /// <summary>
        /// Retrieved properties as vim25 returns them: one propSet (name, val) per property.
        /// </summary>
        private static XDocument Retrieved(string name, string valType, string valContent)
        {
            // The value's type is carried by xsi:type on val, which is what the datastore test
            // varies.
            return XDocument.Parse(
                "<RetrievePropertiesExResponse xmlns='urn:vim25' xmlns:xsd='http://www.w3.org/2001/XMLSchema' xmlns:xsi='http://www.w3.org/2001/XMLSchema-instance'>" +
                $"<returnval><objects><obj type='X'>x-1</obj><propSet><name>{name}</name><val xsi:type='{valType}'>{valContent}</val></propSet></objects></returnval>" +
                "</RetrievePropertiesExResponse>");
        }

        private static string Nics(params string[] devices)
        {
            // Each pnic gets the key "key-" plus its device name. Switches list their pnics by
            // that key, while teaming orders list device names.
            return string.Concat(devices.Select(o => $"<pnic><key>key-{o}</key><device>{o}</device></pnic>"));
        }

        private static string Order(string active, string standby)
        {
            return $"<nicTeaming><nicOrder>{active}{standby}</nicOrder></nicTeaming>";
        }

        [Fact]
        public void HostSystem_OptionsAreJoinedWithTheirDefinitions()
        {
            var host = new HostSystem(Retrieved("config", "HostConfigInfo",
                "<option><key>Net.Heap</key><value xsi:type='xsd:int'>32</value></option>" +
                "<option><key>Log.Level</key><value xsi:type='xsd:string'>info</value></option>" +
                "<option><key>Plain</key><value>text</value></option>" +
                "<optionDef><label>Heap</label><summary>Heap size</summary><key>NET.HEAP</key></optionDef>"));

            var rows = host.Options.Select(o => (o.Key, o.Value, o.Label, o.Summary)).ToList();

            // The definition keyed NET.HEAP matches the option Net.Heap, so the join ignores case.
            // Options with no definition keep a null label and summary.
            Assert.Equal(("Net.Heap", "32", "Heap", "Heap size"), rows[0]);
            Assert.Equal(("Log.Level", "info", null, null), rows[1]);
            // A value with no xsi:type is still read as text.
            Assert.Equal(("Plain", "text", null, null), rows[2]);
            Assert.Null(host.Hardware);
            // A config with no option elements gives null Options, not an empty list.
            Assert.Null(new HostSystem(Retrieved("config", "HostConfigInfo", "")).Options);
        }

        [Theory]
        [InlineData("VmfsDatastoreInfo")]
        [InlineData("NasDatastoreInfo")]
        [InlineData("LocalDatastoreInfo")]
        [InlineData("PMemDatastoreInfo")]
        [InlineData("VsanDatastoreInfo")]
        [InlineData("VvolDatastoreInfo")]
        public void Datastore_InfoFillsOnlyTheMemberOfItsXsiType(string xsiType)
        {
            var datastore = new Datastore(Retrieved("info", xsiType, "<name>ds1</name>"));

            var infos = new DatastoreInfo[] { datastore.VmfsInfo, datastore.NasInfo, datastore.LocalInfo, datastore.PMemInfo, datastore.VsanInfo, datastore.VvolInfo };
            Assert.Equal(xsiType, datastore.BaseInfo.GetType().Name);
            // Exactly one of the six typed members is non-null, and it is the same object as
            // BaseInfo.
            Assert.Same(datastore.BaseInfo, infos.Single(o => o != null));
        }

        [Fact]
        public void Datastore_ReadsOnlyTheMarkedPropertiesPresent()
        {
            var datastore = new Datastore(Retrieved("host", "ArrayOfDatastoreHostMount", "<DatastoreHostMount/><DatastoreHostMount/>"));

            // Only the "host" property was sent, so the other datastore properties stay null.
            Assert.Equal(2, datastore.Hosts.DatastoreHostMount.Length);
            Assert.Null(datastore.BaseInfo);
            Assert.Null(datastore.VmfsInfo);
            Assert.Null(datastore.Summary);
        }

        [Fact]
        public void Network_UnusedNicsPerSwitchAndPortGroup()
        {
            var host = new HostSystem(Retrieved("config", "HostConfigInfo", "<network>" +
                "<vswitch><key>vs0</key><portgroup>pg-a</portgroup><portgroup>pg-b</portgroup><portgroup>pg-missing</portgroup>" +
                "<pnic>key-vmnic0</pnic><pnic>KEY-VMNIC1</pnic><pnic>key-vmnic2</pnic>" +
                $"<spec><policy>{Order("<activeNic>VMNIC0</activeNic>", "<standbyNic>vmnic1</standbyNic>")}</policy></spec></vswitch>" +
                "<vswitch><key>vs1</key><pnic>key-vmnic3</pnic></vswitch>" +
                "<vswitch><key>vs-empty</key></vswitch>" +
                $"<portgroup><key>pg-a</key><computedPolicy>{Order("<activeNic>vmnic0</activeNic><activeNic>vmnic1</activeNic>", "<standbyNic>vmnic2</standbyNic>")}</computedPolicy></portgroup>" +
                "<portgroup><key>pg-b</key><computedPolicy><nicTeaming/></computedPolicy></portgroup>" +
                Nics("vmnic0", "vmnic1", "vmnic2", "vmnic3") + "</network>"));

            var unused = host.Config.network.VSwitchUnusedPnics.Select(o => (o.Key, o.Pnics == null ? null : string.Join(",", o.Pnics.Select(p => p.StringValue)))).ToList();

            // Trace: vs0 holds vmnic0, vmnic1 and vmnic2, and its keys match regardless of case
            // (KEY-VMNIC1). Its own order uses vmnic0 and vmnic1, with VMNIC0 also matched
            // regardless of case, which leaves vmnic2. pg-a uses all three NICs, so its row has
            // null Pnics. pg-b, pg-missing and vs-empty give no row at all. vs1's only NIC,
            // vmnic3, appears in no order.
            Assert.Equal(new (string, string)[] { ("vs0", "vmnic2"), ("pg-a", null), ("vs1", "vmnic3") }, unused);
            // A HostNetworkInfo with nothing set gives null, not an empty list.
            Assert.Null(new HostNetworkInfo().VSwitchUnusedPnics);
        }
    }
}
