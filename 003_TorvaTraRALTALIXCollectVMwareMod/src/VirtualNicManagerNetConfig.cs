namespace TorvaTra.RALTALIX.CollectVMwareModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:vim25")]
    public class VirtualNicManagerNetConfig : DynamicData
    {
        
        private string nicTypeField;
        
        private bool multiSelectAllowedField;
        
        private HostVirtualNic[] candidateVnicField;
        
        private string[] selectedVnicField;
        
        public string nicType {
            get {
                return this.nicTypeField;
            }
            set {
                this.nicTypeField = value;
            }
        }
        
        public bool multiSelectAllowed {
            get {
                return this.multiSelectAllowedField;
            }
            set {
                this.multiSelectAllowedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("candidateVnic")]
        public HostVirtualNic[] candidateVnic {
            get {
                return this.candidateVnicField;
            }
            set {
                this.candidateVnicField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("selectedVnic")]
        public string[] selectedVnic {
            get {
                return this.selectedVnicField;
            }
            set {
                this.selectedVnicField = value;
            }
        }

        public List<HostVirtualNic> SelectedVirtualNics
        {
            get
            {
                if (selectedVnic == null)
                {
                    return null;
                }
                List<HostVirtualNic> ls = new List<HostVirtualNic>();
                foreach (var vnicKey in selectedVnic)
                {
                    var vnic = candidateVnic.Where(o => string.Compare(o.key, vnicKey, StringComparison.OrdinalIgnoreCase) == 0)?.FirstOrDefault();
                    if (vnic != null)
                    {
                        ls.Add(vnic);
                    }
                }
                return ls;
            }
        }
    }
}
