namespace TorvaTra.RALTALIX.CollectVMwareModel
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:vim25")]
    public class HostServiceSourcePackage : DynamicData
    {
        
        private string sourcePackageNameField;
        
        private string descriptionField;
        
        public string sourcePackageName {
            get {
                return this.sourcePackageNameField;
            }
            set {
                this.sourcePackageNameField = value;
            }
        }
        
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
    }
}
