#pragma warning disable 1591

namespace TorvaTra.RALTALIX.CollectVMwareModel {
    using System.Xml.Serialization;
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:vim25")]
    public partial class OptionValue : DynamicData {
        
        private string keyField;
        
        private object valueField;
        
        /// <remarks/>
        public string key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
        
        /// <remarks/>
        public object value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        /// <summary>
        /// The value as text: typed values in invariant form, untyped content as its inner text.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string StringValue {
            get {
                if (this.valueField == null) {
                    return null;
                }
                if (this.valueField is System.Xml.XmlNode[] nodes) {
                    return string.Concat(System.Linq.Enumerable.Select(nodes, o => o.InnerText));
                }
                return System.Convert.ToString(this.valueField, System.Globalization.CultureInfo.InvariantCulture);
            }
        }
    }
}

#pragma warning restore 1591
