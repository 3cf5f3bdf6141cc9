namespace TorvaTra.RALTALIX.CollectVMwareModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:vim25")]
    public class HostNetworkInfo : DynamicData
    {
        
        private HostVirtualSwitch[] vswitchField;
        
        private HostProxySwitch[] proxySwitchField;
        
        private HostPortGroup[] portgroupField;
        
        private PhysicalNic[] pnicField;
        
        private HostRdmaDevice[] rdmaDeviceField;
        
        private HostVirtualNic[] vnicField;
        
        private HostVirtualNic[] consoleVnicField;
        
        private HostDnsConfig dnsConfigField;
        
        private HostIpRouteConfig ipRouteConfigField;
        
        private HostIpRouteConfig consoleIpRouteConfigField;
        
        private HostIpRouteTableInfo routeTableInfoField;
        
        private HostDhcpService[] dhcpField;
        
        private HostNatService[] natField;
        
        private bool ipV6EnabledField;
        
        private bool ipV6EnabledFieldSpecified;
        
        private bool atBootIpV6EnabledField;
        
        private bool atBootIpV6EnabledFieldSpecified;
        
        private HostNetStackInstance[] netStackInstanceField;
        
        private HostOpaqueSwitch[] opaqueSwitchField;
        
        private HostOpaqueNetworkInfo[] opaqueNetworkField;
        
        private string nsxTransportNodeIdField;
        
        private bool nvdsToVdsMigrationRequiredField;
        
        private bool nvdsToVdsMigrationRequiredFieldSpecified;
        
        private string migrationStatusField;
        
        [System.Xml.Serialization.XmlElementAttribute("vswitch")]
        public HostVirtualSwitch[] vswitch {
            get {
                return this.vswitchField;
            }
            set {
                this.vswitchField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("proxySwitch")]
        public HostProxySwitch[] proxySwitch {
            get {
                return this.proxySwitchField;
            }
            set {
                this.proxySwitchField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("portgroup")]
        public HostPortGroup[] portgroup {
            get {
                return this.portgroupField;
            }
            set {
                this.portgroupField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("pnic")]
        public PhysicalNic[] pnic {
            get {
                return this.pnicField;
            }
            set {
                this.pnicField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("rdmaDevice")]
        public HostRdmaDevice[] rdmaDevice {
            get {
                return this.rdmaDeviceField;
            }
            set {
                this.rdmaDeviceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("vnic")]
        public HostVirtualNic[] vnic {
            get {
                return this.vnicField;
            }
            set {
                this.vnicField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("consoleVnic")]
        public HostVirtualNic[] consoleVnic {
            get {
                return this.consoleVnicField;
            }
            set {
                this.consoleVnicField = value;
            }
        }
        
        public HostDnsConfig dnsConfig {
            get {
                return this.dnsConfigField;
            }
            set {
                this.dnsConfigField = value;
            }
        }
        
        public HostIpRouteConfig ipRouteConfig {
            get {
                return this.ipRouteConfigField;
            }
            set {
                this.ipRouteConfigField = value;
            }
        }
        
        public HostIpRouteConfig consoleIpRouteConfig {
            get {
                return this.consoleIpRouteConfigField;
            }
            set {
                this.consoleIpRouteConfigField = value;
            }
        }
        
        public HostIpRouteTableInfo routeTableInfo {
            get {
                return this.routeTableInfoField;
            }
            set {
                this.routeTableInfoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("dhcp")]
        public HostDhcpService[] dhcp {
            get {
                return this.dhcpField;
            }
            set {
                this.dhcpField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("nat")]
        public HostNatService[] nat {
            get {
                return this.natField;
            }
            set {
                this.natField = value;
            }
        }
        
        public bool ipV6Enabled {
            get {
                return this.ipV6EnabledField;
            }
            set {
                this.ipV6EnabledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ipV6EnabledSpecified {
            get {
                return this.ipV6EnabledFieldSpecified;
            }
            set {
                this.ipV6EnabledFieldSpecified = value;
            }
        }
        
        public bool atBootIpV6Enabled {
            get {
                return this.atBootIpV6EnabledField;
            }
            set {
                this.atBootIpV6EnabledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool atBootIpV6EnabledSpecified {
            get {
                return this.atBootIpV6EnabledFieldSpecified;
            }
            set {
                this.atBootIpV6EnabledFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("netStackInstance")]
        public HostNetStackInstance[] netStackInstance {
            get {
                return this.netStackInstanceField;
            }
            set {
                this.netStackInstanceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("opaqueSwitch")]
        public HostOpaqueSwitch[] opaqueSwitch {
            get {
                return this.opaqueSwitchField;
            }
            set {
                this.opaqueSwitchField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("opaqueNetwork")]
        public HostOpaqueNetworkInfo[] opaqueNetwork {
            get {
                return this.opaqueNetworkField;
            }
            set {
                this.opaqueNetworkField = value;
            }
        }
        
        public string nsxTransportNodeId {
            get {
                return this.nsxTransportNodeIdField;
            }
            set {
                this.nsxTransportNodeIdField = value;
            }
        }
        
        public bool nvdsToVdsMigrationRequired {
            get {
                return this.nvdsToVdsMigrationRequiredField;
            }
            set {
                this.nvdsToVdsMigrationRequiredField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nvdsToVdsMigrationRequiredSpecified {
            get {
                return this.nvdsToVdsMigrationRequiredFieldSpecified;
            }
            set {
                this.nvdsToVdsMigrationRequiredFieldSpecified = value;
            }
        }
        
        public string migrationStatus {
            get {
                return this.migrationStatusField;
            }
            set {
                this.migrationStatusField = value;
            }
        }

        public List<UnusedPnic> VSwitchUnusedPnics
        {
            get
            {
                if (vswitch == null || !vswitch.Any())
                {
                    return null;
                }

                List<UnusedPnic> vswitchUnusedPnics = new List<UnusedPnic>();
                foreach (var item in vswitch)
                {
                    var unusedPnics = GetUnusedPnicList(item);
                    if (unusedPnics != null && unusedPnics.Any())
                    {
                        vswitchUnusedPnics.AddRange(unusedPnics);
                    }
                }

                return vswitchUnusedPnics;
            }
        }

        #region private function
        /// <summary>
        /// 取得未被使用的Host NIC
        /// </summary>
        private List<UnusedPnic> GetUnusedPnicList(HostVirtualSwitch vs)
        {
            if (vs == null)
            {
                return null;
            }

            List<UnusedPnic> unusedPnics = new List<UnusedPnic>();

            //vs pnic
            var vsPnicnames = vs?.pnic?.Select(o =>
            {
                return pnic?.Where(x => string.Compare(o, x.key, StringComparison.OrdinalIgnoreCase) == 0)?.FirstOrDefault()?.device;
            });

            if (vsPnicnames == null || !vsPnicnames.Any())
            {
                return null;
            }

            var nicOrder = vs?.spec?.policy?.nicTeaming?.nicOrder;

            //vSwitch
            unusedPnics.Add(
                new UnusedPnic()
                {
                    Key = vs?.key,
                    Pnics = GetUnusedPnicData(vsPnicnames, nicOrder?.activeNic, nicOrder?.standbyNic)
                }
            );

            //portgroup
            var portgroups = vs?.portgroup?.Select(o =>
            {
                return portgroup?.Where(x => string.Compare(o, x.key, StringComparison.OrdinalIgnoreCase) == 0)?.FirstOrDefault();
            });
            if (portgroups == null || !portgroups.Any())
            {
                return unusedPnics;
            }

            foreach (var item in portgroups)
            {
                if (item == null)
                {
                    continue;
                }
                var pgNicOrder = item?.computedPolicy?.nicTeaming?.nicOrder;
                if (pgNicOrder == null)
                {
                    continue;
                }

                unusedPnics.Add(new UnusedPnic()
                {
                    Key = item?.key,
                    Pnics = GetUnusedPnicData(vsPnicnames, pgNicOrder?.activeNic, pgNicOrder?.standbyNic)
                });
            }

            if (!unusedPnics.Any())
            {
                return null;
            }

            return unusedPnics;
        }

        /// <summary>
        /// 取得Unused Pnic Data, Active NIC, Standby NIC, Unused NIC
        /// </summary>
        private List<ColumnValue> GetUnusedPnicData(IEnumerable<string> pnics, IEnumerable<string> activeNics, IEnumerable<string> standbyNics)
        {
            if (pnics == null || !pnics.Any())
            {
                return null;
            }

            List<string> pnicList = new List<string>(pnics);
            void RemoveFromList(IEnumerable<string> targets)
            {
                if (pnicList == null || !pnicList.Any() || targets == null || !targets.Any())
                {
                    return;
                }
                pnicList.RemoveAll(o =>
                {
                    IEnumerable<string> matches = targets.Where(x => string.Compare(x, o, StringComparison.OrdinalIgnoreCase) == 0);
                    if (matches == null)
                    {
                        return false;
                    }
                    return matches.Any();
                });// remove matched items
            }

            RemoveFromList(activeNics);
            RemoveFromList(standbyNics);

            if (!pnicList.Any())
            {
                return null;
            }
            return pnicList.Select((o, index) =>
            {
                return new ColumnValue(o, index);
            }).ToList();
        }
        #endregion
    }
}
