using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace TorvaTra.RALTALIX.CollectVMwareModel
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:vim25")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "urn:vim25", IsNullable = false)]
    public class ArrayOfManagedObjectReference
    {

        private ManagedObjectReference[] managedObjectReferenceField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ManagedObjectReference")]
        public ManagedObjectReference[] ManagedObjectReference
        {
            get
            {
                return this.managedObjectReferenceField;
            }
            set
            {
                this.managedObjectReferenceField = value;
            }
        }
    }


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:vim25")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "urn:vim25", IsNullable = false)]
    public class ArrayOfInt
    {

        private int[] intField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("int")]
        public int[] @int
        {
            get
            {
                return this.intField;
            }
            set
            {
                this.intField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:vim25")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "urn:vim25", IsNullable = false)]
    public class ArrayOfDatastoreHostMount
    {

        private DatastoreHostMount[] datastoreHostMountField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("DatastoreHostMount")]
        public DatastoreHostMount[] DatastoreHostMount
        {
            get
            {
                return this.datastoreHostMountField;
            }
            set
            {
                this.datastoreHostMountField = value;
            }
        }
    }
}
