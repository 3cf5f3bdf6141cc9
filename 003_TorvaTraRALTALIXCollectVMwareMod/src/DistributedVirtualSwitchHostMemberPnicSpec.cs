namespace TorvaTra.RALTALIX.CollectVMwareModel {
    /// <remarks/>
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:vim25")]
    public partial class DistributedVirtualSwitchHostMemberPnicSpec : DynamicData {
        
        private string pnicDeviceField;
        
        private string uplinkPortKeyField;
        
        private string uplinkPortgroupKeyField;
        
        private int connectionCookieField;
        
        private bool connectionCookieFieldSpecified;
        
        /// <remarks/>
        public string pnicDevice {
            get {
                return this.pnicDeviceField;
            }
            set {
                this.pnicDeviceField = value;
            }
        }
        
        /// <remarks/>
        public string uplinkPortKey {
            get {
                return this.uplinkPortKeyField;
            }
            set {
                this.uplinkPortKeyField = value;
            }
        }
        
        /// <remarks/>
        public string uplinkPortgroupKey {
            get {
                return this.uplinkPortgroupKeyField;
            }
            set {
                this.uplinkPortgroupKeyField = value;
            }
        }
        
        /// <remarks/>
        public int connectionCookie {
            get {
                return this.connectionCookieField;
            }
            set {
                this.connectionCookieField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool connectionCookieSpecified {
            get {
                return this.connectionCookieFieldSpecified;
            }
            set {
                this.connectionCookieFieldSpecified = value;
            }
        }
    }
}
