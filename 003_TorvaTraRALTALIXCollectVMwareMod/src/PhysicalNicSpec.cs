namespace TorvaTra.RALTALIX.CollectVMwareModel {
    /// <remarks/>
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:vim25")]
    public partial class PhysicalNicSpec : DynamicData {
        
        private HostIpConfig ipField;
        
        private PhysicalNicLinkInfo linkSpeedField;
        
        private bool enableEnhancedNetworkingStackField;
        
        private bool enableEnhancedNetworkingStackFieldSpecified;
        
        private bool ensInterruptEnabledField;
        
        private bool ensInterruptEnabledFieldSpecified;
        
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
        public PhysicalNicLinkInfo linkSpeed {
            get {
                return this.linkSpeedField;
            }
            set {
                this.linkSpeedField = value;
            }
        }
        
        /// <remarks/>
        public bool enableEnhancedNetworkingStack {
            get {
                return this.enableEnhancedNetworkingStackField;
            }
            set {
                this.enableEnhancedNetworkingStackField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableEnhancedNetworkingStackSpecified {
            get {
                return this.enableEnhancedNetworkingStackFieldSpecified;
            }
            set {
                this.enableEnhancedNetworkingStackFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool ensInterruptEnabled {
            get {
                return this.ensInterruptEnabledField;
            }
            set {
                this.ensInterruptEnabledField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ensInterruptEnabledSpecified {
            get {
                return this.ensInterruptEnabledFieldSpecified;
            }
            set {
                this.ensInterruptEnabledFieldSpecified = value;
            }
        }
    }
}
