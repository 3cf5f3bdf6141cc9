namespace TorvaTra.RALTALIX.CollectVMwareModel
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:vim25")]
    public class HostDatastoreSystemCapabilities : DynamicData
    {
        
        private bool nfsMountCreationRequiredField;
        
        private bool nfsMountCreationSupportedField;
        
        private bool localDatastoreSupportedField;
        
        private bool vmfsExtentExpansionSupportedField;
        
        private bool vmfsExtentExpansionSupportedFieldSpecified;
        
        public bool nfsMountCreationRequired {
            get {
                return this.nfsMountCreationRequiredField;
            }
            set {
                this.nfsMountCreationRequiredField = value;
            }
        }
        
        public bool nfsMountCreationSupported {
            get {
                return this.nfsMountCreationSupportedField;
            }
            set {
                this.nfsMountCreationSupportedField = value;
            }
        }
        
        public bool localDatastoreSupported {
            get {
                return this.localDatastoreSupportedField;
            }
            set {
                this.localDatastoreSupportedField = value;
            }
        }
        
        public bool vmfsExtentExpansionSupported {
            get {
                return this.vmfsExtentExpansionSupportedField;
            }
            set {
                this.vmfsExtentExpansionSupportedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool vmfsExtentExpansionSupportedSpecified {
            get {
                return this.vmfsExtentExpansionSupportedFieldSpecified;
            }
            set {
                this.vmfsExtentExpansionSupportedFieldSpecified = value;
            }
        }
    }
}
