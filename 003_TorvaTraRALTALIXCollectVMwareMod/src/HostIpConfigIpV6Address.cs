using System;

namespace TorvaTra.RALTALIX.CollectVMwareModel {
    /// <remarks/>
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:vim25")]
    public partial class HostIpConfigIpV6Address : DynamicData {
        
        private string ipAddressField;
        
        private int prefixLengthField;
        
        private string originField;
        
        private string dadStateField;
        
        private System.DateTime lifetimeField;
        
        private bool lifetimeFieldSpecified;
        
        private string operationField;
        
        /// <remarks/>
        public string ipAddress {
            get {
                return this.ipAddressField;
            }
            set {
                this.ipAddressField = value;
            }
        }
        
        /// <remarks/>
        public int prefixLength {
            get {
                return this.prefixLengthField;
            }
            set {
                this.prefixLengthField = value;
            }
        }
        
        /// <remarks/>
        public string origin {
            get {
                return this.originField;
            }
            set {
                this.originField = value;
            }
        }
        
        /// <remarks/>
        public string dadState {
            get {
                return this.dadStateField;
            }
            set {
                this.dadStateField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime lifetime {
            get {
                return this.lifetimeField;
            }
            set {
                this.lifetimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool lifetimeSpecified {
            get {
                return this.lifetimeFieldSpecified;
            }
            set {
                this.lifetimeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string operation {
            get {
                return this.operationField;
            }
            set {
                this.operationField = value;
            }
        }
    }
}
