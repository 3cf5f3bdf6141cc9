using System.Collections.Generic;
using System.Linq;

namespace TorvaTra.RALTALIX.CollectVMwareModel {
    /// <remarks/>
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:vim25")]
    public partial class HostNicOrderPolicy : DynamicData {
        
        private string[] activeNicField;
        
        private string[] standbyNicField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("activeNic")]
        public string[] activeNic {
            get {
                return this.activeNicField;
            }
            set {
                this.activeNicField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("standbyNic")]
        public string[] standbyNic {
            get {
                return this.standbyNicField;
            }
            set {
                this.standbyNicField = value;
            }
        }

        public bool IsSpecified {
            get {
                if (activeNic != null && activeNic.Any()) {
                    return true;
                }

                if (standbyNic != null && standbyNic.Any()) {
                    return true;
                }

                return false;
            }
        }
        
        public List<ColumnValue> ActiveNicValues => activeNic?.Select((o, index) => new ColumnValue(o, index)).ToList();
        public List<ColumnValue> StandbyNicValues => standbyNic?.Select((o, index) => new ColumnValue(o, index)).ToList();
    }
}
