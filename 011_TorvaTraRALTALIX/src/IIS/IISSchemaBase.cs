/*
 * Turns IIS schema XML, held in the root element of IISConfigBase, into dictionaries of attribute
 * defaults and lists of flag names. GetSectionSchema picks a sectionSchema child of root by its
 * full path. The child lookups then descend to element, attribute or collection nodes matched by
 * name or addElement. GetSchemaData collects name to defaultValue pairs. GetFlagsData merges a
 * flag list with a comma-separated value into name to true/false text, and ApplyCollectionSchema
 * applies an item schema to a table's add records. Missing nodes mostly yield null or an empty
 * result, so chained lookups need no checks.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TorvaTra.RALTALIX.CustomExtensions;

namespace TorvaTra.RALTALIX.IIS
{
    /// <summary>
    /// Web Server (IIS) Schema Configuration
    /// </summary>
    public abstract class IISSchemaBase : IISConfigBase
    {
        /// <summary>
        /// The root element read by GetSectionSchema is a member of IISConfigBase.
        /// </summary>
        public IISSchemaBase(string dir) : base(dir) { }

        #region Section Schema
        /// <summary>
        /// Get Section schema data.
        /// </summary>
        public RegDataDictionary GetSectionSchemaData(string name)
        {
            XElement section = GetSectionSchema(name);

            // A missing section gives an empty dictionary rather than null, so callers can
            // enumerate the result directly.
            if (section == null)
            {
                return new RegDataDictionary();
            }

            return GetSchemaData(section);
        }

        /// <summary>
        /// Get Section schema.
        /// </summary>
        public XElement GetSectionSchema(string name)
        {
            // Returns null for an empty path or an unloaded root. The later GetChildSchema calls
            // then return null or empty data in turn.
            if (string.IsNullOrEmpty(name) || root == null)
            {
                return null;
            }

            // Only direct children of root are searched, matched on a name attribute holding the
            // full path, for example system.webServer/httpErrors.
            return GetChildSchema(root, "sectionSchema", name);
        }
        #endregion Section Schema

        #region Flags
        /// <summary>
        /// Get Flags Data.
        /// </summary>
        protected static RegDataDictionary GetFlagsData(IEnumerable<string> flagsSchemaNames, RegDataDictionary propertyData, string keyName)
        {
            string value = null;
            // With no property data the value stays null, so every schema flag comes back false.
            if (propertyData != null)
            {
                value = propertyData.GetValue(keyName);
            }

            return GetFlagsData(flagsSchemaNames, value);
        }

        /// <summary>
        /// Get Flags Data.
        /// </summary>
        public static RegDataDictionary GetFlagsData(IEnumerable<string> flagsSchemaNames, string value)
        {
            RegDataDictionary list = new RegDataDictionary();

            if (flagsSchemaNames != null && flagsSchemaNames.Any())
            {
                foreach (string flag in flagsSchemaNames)
                {
                    // Every flag known from the schema starts as false, so flags absent from the
                    // value still appear in the result.
                    list.Add(flag, false.ToDisplayString());
                }
            }

            if (string.IsNullOrEmpty(value))
            {
                return list;
            }

            // Splitting on commas and trimming handles "a, b". For example, schema flags [a, b, c]
            // with value "b, d" give a=false, b=true, c=false and d=true, with d added.
            IEnumerable<string> flagsList = value.Split(',')
                .Select(o => o.Trim());

            foreach (string flag in flagsList)
            {
                if (list.ContainsKey(flag))
                {
                    list[flag] = true.ToDisplayString();
                }
                else
                {
                    // A name that is not in the schema list is still recorded as true rather than
                    // dropped.
                    list.Add(flag, true.ToDisplayString());
                }
            }

            return list;
        }
        #endregion Flags

        #region ApplyCollectionSchema
        /// <summary>
        /// For RegDataSchema ApplyCollectionSchema.
        /// </summary>
        public static void ApplyCollectionSchema(RegDataDictionaryCollection<IISRecordDictionary> table, IReadOnlyDictionary<string, object> schema)
        {
            // A null or empty table is left untouched.
            if (table == null || !table.Any())
            {
                return;
            }

            // add
            table.ApplySchema(schema, data =>
            {
                // The predicate accepts only non-null records whose RecordType is add, so other
                // record kinds do not get the collection schema.
                if (data == null || data.RecordType != RecordType.add)
                {
                    return false;
                }

                return true;
            });
        }
        #endregion ApplyCollectionSchema

        #region Schema
        /// <summary>
        /// Get child schema data.
        /// </summary>
        public static RegDataDictionary GetChildSchemaData(XElement element, string name)
        {
            XElement child = GetChildSchema(element, name);

            // A missing child gives an empty dictionary, matching GetSectionSchemaData.
            if (child == null)
            {
                return new RegDataDictionary();
            }

            return GetSchemaData(child);
        }

        /// <summary>
        /// Get child schema.
        /// </summary>
        /// <param name="element">XElement</param>
        /// <param name="attributeValue">xElement Name in schema config.</param>
        public static XElement GetChildSchema(XElement element, string attributeValue)
        {
            // Looks only at element children, not attribute or collection nodes.
            return GetChildSchema(element, "element", attributeValue);
        }

        /// <summary>
        /// Get collection schema.
        /// </summary>
        public static XElement GetChildCollectionSchema(XElement root, string addElementName)
        {
            if (root == null)
            {
                return null;
            }

            // Matches a collection child by its addElement attribute, for example the item element
            // name NameRecordElementAdd for application pools.
            return root.GetSingleChildXElement("collection", "addElement", addElementName);
        }

        /// <summary>
        /// Get child xAttribute schema.
        /// </summary>
        /// <param name="element">XElement</param>
        /// <param name="attributeValue">xElement Name in schema config.</param>
        public static XElement GetChildSchemaAttribute(XElement element, string attributeValue)
        {
            // Attribute nodes are where flag definitions live, so this lookup feeds
            // GetSchemaFlagsList.
            return GetChildSchema(element, "attribute", attributeValue);
        }
        #endregion Schema

        #region Collections
        /// <summary>
        /// Get child schema.
        /// </summary>
        /// <param name="element">XElement</param>
        /// <param name="childElementName">element Name</param>
        /// <param name="attributeValue">name Attribute in schema config.</param>
        public static XElement GetChildSchema(XElement element, string childElementName, string attributeValue)
        {
            // A null parent returns null, so a lookup chain stops quietly when an outer node is
            // missing.
            if (element == null
                || string.IsNullOrEmpty(attributeValue) || string.IsNullOrEmpty(childElementName))
            {
                return null;
            }

            // The match is on the name attribute of a child with the given element name, for
            // example element name="hsts".
            return element.GetSingleChildXElement(childElementName, "name", attributeValue);
        }

        /// <summary>
        /// Get Collection schema data.
        /// </summary>
        public static IReadOnlyDictionary<string, object> GetCollectionSchemaData(XElement element, string addElementNameValue)
        {
            // The item schema's defaults are returned as a RegDataDictionary viewed through a
            // read-only interface.
            return GetSchemaData(element.GetSingleChildXElement("collection", "addElement", addElementNameValue));
        }
        #endregion Collections

        #region Schema Data
        /// <summary>
        /// Get Schema Data
        /// </summary>
        public static RegDataDictionary GetSchemaData(XElement element)
        {
            RegDataDictionary data = new RegDataDictionary();

            // A node with no child elements has no attribute definitions, so it yields an empty
            // dictionary.
            if (element == null || !element.HasElements)
            {
                return data;
            }

            IEnumerable<XElement> attributeElements = element.GetChildXElements("attribute");
            foreach (XElement attribute in attributeElements)
            {
                if (!attribute.HasAttributeIgnoreCase("name"))
                {
                    continue;
                }

                string name = attribute.GetXAttributeValue("name");

                if (string.IsNullOrEmpty(name))
                {
                    continue;
                }

                // Attributes without a defaultValue are skipped, so a missing key means the schema
                // gives no default. For example, attribute name="enabled" defaultValue="false"
                // becomes enabled to "false".
                if (!attribute.HasAttributeIgnoreCase("defaultValue"))
                {
                    continue;
                }

                string defaultValue = attribute.GetXAttributeValue("defaultValue");

                // The default stays as raw schema text, with no conversion by type.
                data.UpdateValue(name, defaultValue);
            }

            return data;
        }

        /// <summary>
        /// Get Schema Flags List
        /// </summary>
        public static IReadOnlyCollection<string> GetSchemaFlagsList(XElement element)
        {
            List<string> flags = new List<string>();

            if (element == null || !element.HasElements)
            {
                return flags;
            }

            // Flag names are kept in document order, and flag children with an empty or missing
            // name are skipped.
            IEnumerable<XElement> flagElements = element.GetChildXElements("flag");
            foreach (XElement flagElement in flagElements)
            {
                string name = flagElement.GetXAttributeValue("name");

                if (string.IsNullOrEmpty(name))
                {
                    continue;
                }

                flags.Add(name);
            }

            return flags;
        }
        #endregion Schema Data
    }
}
