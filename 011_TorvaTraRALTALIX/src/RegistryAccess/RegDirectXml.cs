using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Win32;

namespace TorvaTra.RALTALIX.RegistryAccess
{
    /// <summary>
    /// DirectXml data read from the registry. On construction every property marked with
    /// RegistryValue is read under the RootRegistryKey roots of the same RootId, roots taken in
    /// ascending RootId; a value found under a later root replaces one found under an earlier root.
    /// </summary>
    public abstract class RegDirectXml : DirectXmlBase
    {
        protected RegDirectXml()
        {
            SetRegistryValues();
        }

        private void SetRegistryValues()
        {
            Type type = GetType();
            List<RootRegistryKeyAttribute> roots = type.GetClassAttributes<RootRegistryKeyAttribute>().ToList();

            foreach (PropertyInfo property in type.GetProperties())
            {
                if (!property.CanWrite)
                {
                    continue;
                }
                foreach (RegistryValueAttribute valueAttr in property.GetCustomAttributes<RegistryValueAttribute>().OrderBy(o => o.RootId))
                {
                    foreach (RootRegistryKeyAttribute root in roots.Where(o => o.RootId == valueAttr.RootId))
                    {
                        string value = GetValue(root.TargetKey, valueAttr.Name);
                        if (value != null)
                        {
                            property.SetValue(this, value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Name is a value name, optionally preceded by a path below the root key
        /// ("UX\Settings\ActiveHoursStart"). Null when the key or value is absent.
        /// </summary>
        private static string GetValue(string rootKey, string name)
        {
            if (string.IsNullOrEmpty(rootKey) || string.IsNullOrEmpty(name))
            {
                return null;
            }
            int index = name.LastIndexOf('\\');
            string keyName = index < 0 ? rootKey : rootKey + @"\" + name.Substring(0, index);
            string valueName = name.Substring(index + 1);
            return RegCommon.ToValueString(Registry.GetValue(keyName, valueName, null));
        }
    }

    /// <summary>
    /// A registry key, given with its hive name ("HKEY_LOCAL_MACHINE\..."), under which the
    /// RegistryValue attributes of the same RootId are read.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RootRegistryKeyAttribute : Attribute
    {
        public int RootId { get; set; }

        public string TargetKey { get; set; }
    }

    /// <summary>
    /// A registry value that fills the property, named relative to the root with this RootId.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public class RegistryValueAttribute : Attribute
    {
        public int RootId { get; set; }

        public string Name { get; set; }
    }
}
