namespace TorvaTra.RALTALIX.CollectVMwareModel
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:vim25")]
    public class HostVirtualNicManagerInfo : DynamicData
    {
        
        private VirtualNicManagerNetConfig[] netConfigField;
        
        [System.Xml.Serialization.XmlElementAttribute("netConfig")]
        public VirtualNicManagerNetConfig[] netConfig {
            get {
                return this.netConfigField;
            }
            set {
                this.netConfigField = value;
            }
        }
    }
}
