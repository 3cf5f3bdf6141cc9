using System.Linq;

namespace TorvaTra.RALTALIX.CollectVMwareModel {
    /// <remarks/>
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:vim25")]
    public partial class HostIpConfigIpV6AddressConfiguration : DynamicData {
        
        private HostIpConfigIpV6Address[] ipV6AddressField;
        
        private bool autoConfigurationEnabledField;
        
        private bool autoConfigurationEnabledFieldSpecified;
        
        private bool dhcpV6EnabledField;
        
        private bool dhcpV6EnabledFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ipV6Address")]
        public HostIpConfigIpV6Address[] ipV6Address {
            get {
                return this.ipV6AddressField;
            }
            set {
                this.ipV6AddressField = value;
            }
        }
        
        /// <remarks/>
        public bool autoConfigurationEnabled {
            get {
                return this.autoConfigurationEnabledField;
            }
            set {
                this.autoConfigurationEnabledField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool autoConfigurationEnabledSpecified {
            get {
                return this.autoConfigurationEnabledFieldSpecified;
            }
            set {
                this.autoConfigurationEnabledFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool dhcpV6Enabled {
            get {
                return this.dhcpV6EnabledField;
            }
            set {
                this.dhcpV6EnabledField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dhcpV6EnabledSpecified {
            get {
                return this.dhcpV6EnabledFieldSpecified;
            }
            set {
                this.dhcpV6EnabledFieldSpecified = value;
            }
        }
        
        public bool HasStaticAddress => ipV6Address?.Where(o => string.Compare(o.origin, "manual", System.StringComparison.OrdinalIgnoreCase) == 0).Any() == true;
    }
}
