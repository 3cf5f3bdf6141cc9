/*
 * Extension helpers that read one attribute from a class or property, or all attributes of a kind
 * from a class, and return null instead of throwing when the Type or PropertyInfo is null. The
 * DirectXml shortcuts fix the attribute type; because DirectXmlAttribute allows several instances,
 * the single read throws AmbiguousMatchException when a class carries more than one.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace TorvaTra.RALTALIX
{
    public static class AttributeUtil
    {
        public static T GetClassAttribute<T>(this Type type) where T : Attribute
        {
            if (type == null) return default(T);
            return type.GetCustomAttribute<T>();
        }
        public static IEnumerable<T> GetClassAttributes<T>(this Type type) where T : Attribute
        {
            if (type == null) return null;
            return type.GetCustomAttributes<T>();
        }
        public static T GetPropertyAttribute<T>(this PropertyInfo propertyInfo) where T : Attribute
        {
            if (propertyInfo == null) return default(T);
            return propertyInfo.GetCustomAttribute<T>();
        }
        public static DirectXmlAttribute GetDirectXmlAttribute(this Type type) => type.GetClassAttribute<DirectXmlAttribute>();

        public static DirectXmlPropertyAttribute GetDirectXmlPropertyAttribute(this PropertyInfo propertyInfo) => propertyInfo.GetPropertyAttribute<DirectXmlPropertyAttribute>();
    }
}
