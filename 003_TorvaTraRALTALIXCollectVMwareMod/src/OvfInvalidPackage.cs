#pragma warning disable 1591

namespace TorvaTra.RALTALIX.CollectVMwareModel {
    using System.Xml.Serialization;
    using System;
    
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OvfXmlFormat))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OvfWrongNamespace))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OvfProperty))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OvfPropertyValue))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OvfPropertyType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OvfPropertyQualifierIgnored))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OvfPropertyQualifierDuplicate))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OvfPropertyQualifier))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OvfPropertyNetwork))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OvfElement))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OvfWrongElement))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OvfUnexpectedElement))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OvfMissingElement))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OvfMissingElementNormalBoundary))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OvfElementInvalidValue))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OvfDuplicatedElementBoundary))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OvfDuplicateElement))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OvfConstraint))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OvfHostResourceConstraint))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OvfDiskOrderConstraint))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OvfAttribute))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OvfMissingAttribute))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OvfInvalidValue))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OvfInvalidValueReference))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OvfInvalidValueFormatMalformed))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OvfInvalidValueEmpty))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OvfInvalidValueConfiguration))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:vim25")]
    public partial class OvfInvalidPackage : OvfFault {
        
        private int lineNumberField;
        
        /// <remarks/>
        public int lineNumber {
            get {
                return this.lineNumberField;
            }
            set {
                this.lineNumberField = value;
            }
        }
    }
}

#pragma warning restore 1591
