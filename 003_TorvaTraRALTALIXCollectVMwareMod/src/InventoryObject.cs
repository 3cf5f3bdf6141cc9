using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace TorvaTra.RALTALIX.CollectVMwareModel
{
    /// <summary>
    /// A managed object read from retrieved properties (vim25 ObjectContent: propSet elements with name and val).
    /// </summary>
    public class InventoryObject
    {
        private static readonly XNamespace Vim25 = "urn:vim25";

        private static readonly ConcurrentDictionary<Tuple<Type, XName>, XmlSerializer> Serializers = new ConcurrentDictionary<Tuple<Type, XName>, XmlSerializer>();

        public InventoryObject() { }

        /// <summary>
        /// Fills each property marked with <see cref="InventoryPropertyAttribute"/> from the property of that path;
        /// the value is deserialized in urn:vim25 following its xsi:type.
        /// </summary>
        public InventoryObject(XDocument document)
        {
            if (document == null)
                return;

            var propSets = document.Descendants(Vim25 + "propSet").ToList();

            foreach (var property in this.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                var attribute = property.GetCustomAttribute<InventoryPropertyAttribute>();

                if (attribute == null || !property.CanWrite)
                    continue;

                var val = propSets.FirstOrDefault(o => (string)o.Element(Vim25 + "name") == attribute.Path)?.Element(Vim25 + "val");

                if (val == null)
                    continue;

                var serializer = Serializers.GetOrAdd(Tuple.Create(property.PropertyType, val.Name),
                    k => new XmlSerializer(k.Item1, new XmlRootAttribute(k.Item2.LocalName) { Namespace = k.Item2.NamespaceName }));

                using (var reader = val.CreateReader())
                {
                    property.SetValue(this, serializer.Deserialize(reader));
                }
            }
        }
    }
}
