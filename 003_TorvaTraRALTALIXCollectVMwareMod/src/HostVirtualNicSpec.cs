namespace TorvaTra.RALTALIX.CollectVMwareModel {
    /// <remarks/>
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:vim25")]
    public partial class HostVirtualNicSpec : DynamicData {
        
        private HostIpConfig ipField;
        
        private string macField;
        
        private DistributedVirtualSwitchPortConnection distributedVirtualPortField;
        
        private string portgroupField;
        
        private int mtuField;
        
        private bool mtuFieldSpecified;
        
        private bool tsoEnabledField;
        
        private bool tsoEnabledFieldSpecified;
        
        private string netStackInstanceKeyField;
        
        private HostVirtualNicOpaqueNetworkSpec opaqueNetworkField;
        
        private string externalIdField;
        
        private string pinnedPnicField;
        
        private HostVirtualNicIpRouteSpec ipRouteSpecField;
        
        private bool systemOwnedField;
        
        private bool systemOwnedFieldSpecified;
        
        /// <remarks/>
        public HostIpConfig ip {
            get {
                return this.ipField;
            }
            set {
                this.ipField = value;
            }
        }
        
        /// <remarks/>
        public string mac {
            get {
                return this.macField;
            }
            set {
                this.macField = value;
            }
        }
        
        /// <remarks/>
        public DistributedVirtualSwitchPortConnection distributedVirtualPort {
            get {
                return this.distributedVirtualPortField;
            }
            set {
                this.distributedVirtualPortField = value;
            }
        }
        
        /// <remarks/>
        public string portgroup {
            get {
                return this.portgroupField;
            }
            set {
                this.portgroupField = value;
            }
        }
        
        /// <remarks/>
        public int mtu {
            get {
                return this.mtuField;
            }
            set {
                this.mtuField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool mtuSpecified {
            get {
                return this.mtuFieldSpecified;
            }
            set {
                this.mtuFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool tsoEnabled {
            get {
                return this.tsoEnabledField;
            }
            set {
                this.tsoEnabledField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tsoEnabledSpecified {
            get {
                return this.tsoEnabledFieldSpecified;
            }
            set {
                this.tsoEnabledFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string netStackInstanceKey {
            get {
                return this.netStackInstanceKeyField;
            }
            set {
                this.netStackInstanceKeyField = value;
            }
        }
        
        /// <remarks/>
        public HostVirtualNicOpaqueNetworkSpec opaqueNetwork {
            get {
                return this.opaqueNetworkField;
            }
            set {
                this.opaqueNetworkField = value;
            }
        }
        
        /// <remarks/>
        public string externalId {
            get {
                return this.externalIdField;
            }
            set {
                this.externalIdField = value;
            }
        }
        
        /// <remarks/>
        public string pinnedPnic {
            get {
                return this.pinnedPnicField;
            }
            set {
                this.pinnedPnicField = value;
            }
        }
        
        /// <remarks/>
        public HostVirtualNicIpRouteSpec ipRouteSpec {
            get {
                return this.ipRouteSpecField;
            }
            set {
                this.ipRouteSpecField = value;
            }
        }
        
        /// <remarks/>
        public bool systemOwned {
            get {
                return this.systemOwnedField;
            }
            set {
                this.systemOwnedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool systemOwnedSpecified {
            get {
                return this.systemOwnedFieldSpecified;
            }
            set {
                this.systemOwnedFieldSpecified = value;
            }
        }
    }
}
