namespace TorvaTra.RALTALIX.CollectVMwareModel
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:vim25")]
    public class HostIpRouteTableInfo : DynamicData
    {
        
        private HostIpRouteEntry[] ipRouteField;
        
        private HostIpRouteEntry[] ipv6RouteField;
        
        [System.Xml.Serialization.XmlElementAttribute("ipRoute")]
        public HostIpRouteEntry[] ipRoute {
            get {
                return this.ipRouteField;
            }
            set {
                this.ipRouteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ipv6Route")]
        public HostIpRouteEntry[] ipv6Route {
            get {
                return this.ipv6RouteField;
            }
            set {
                this.ipv6RouteField = value;
            }
        }
    }
}
