/*
 * Wraps one reflected property together with the settings that shape its XML element. The
 * constructor keeps the PropertyInfo, copies the order, element name, source name and naming flags
 * from an optional DirectXmlPropertyAttribute into settable properties, and builds a getter
 * delegate once. The getter takes any DirectXmlBase, casts it to the type the property was
 * reflected from, reads the property and returns the value as object. When the attribute sets
 * NotInheritPropertyName, the DirectXmlAttribute on the property's type, or on a collection's
 * element type, fills OrginalPrefix, OrginalBody and OrginalSuffix. Attribute settings that are
 * not copied stay readable through GetAttribute.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

namespace TorvaTra.RALTALIX {
    public class DirectXmlPropertyInfo {
        public string Name { get; private set; }
        public int Order { get; set; }
        private PropertyInfo _propertyInfo = null;

        public PropertyInfo Info {
            get { return _propertyInfo; }
        }

        /// <summary>
        /// Placeholder getter that returns null for any input; it is kept when the constructor
        /// receives a null PropertyInfo.
        /// </summary>
        public Func<DirectXmlBase, object> GetPropertyValueFunc { get; protected set; } = new Func<DirectXmlBase, object>((o) => { return null; });

        private DirectXmlPropertyAttribute _directXmlPropertyAttr = null;

        public string ElementName { get; set; }

        public string SourceName { get; set; }

        public bool WithParentElementName { get; set; }

        public bool WithParentPrefix { get; set; }

        public bool WithoutPropertyNameElement { get; set; }

        public bool NotInheritPropertyName { get; set; }

        public Type PropertyType { get; set; }

        public bool IgnoreXml { get; set; }

        /// <summary>
        /// 羅生屬性是否為 DirectXmlBase。
        /// </summary>
        public bool IsDirectXml { get => TypeIsDirectXml(PropertyType); }

        /// <summary>
        /// 羅生屬性是否為 IEnumerable&lt; DirectXmlBase &gt;。
        /// </summary>
        public bool IsMultipleDirectXml { get => TypeIsMultipleDirectXml(PropertyType); }

        /// <summary>
        /// 羅生屬性是否為 IEnumerable&lt; string &gt;。
        /// </summary>
        public bool IsMultipleString { get => TypeIsMultipleString(PropertyType); }

        /// <summary>
        /// 在屬性中假如類別為 DirectXmlBase 且元素名稱為空時，以此項目轉譯的 DirectXmlAttribute Prefix 做為原始的元素名稱前綴字。
        /// </summary>
        public string OrginalPrefix {
            get; set;
        }

        /// <summary>
        /// 在屬性中假如類別為 DirectXmlBase 且元素名稱為空時，以此項目轉譯的 DirectXmlAttribute Body 做為原始的元素名稱。
        /// </summary>
        public string OrginalBody {
            get; set;
        }

        /// <summary>
        /// 在屬性中假如類別為 DirectXmlBase 且元素名稱為空時，以此項目轉譯的 DirectXmlAttribute Suffix 做為原始的元素名稱結尾字。
        /// </summary>
        public string OrginalSuffix {
            get; set;
        }

        /// <summary>
        /// With a null propertyInfo the constructor returns at once, leaving Name and PropertyType
        /// null, so the Is* checks give false and the getter returns null. With a null attribute
        /// only Name, PropertyType and the getter are set; Order stays 0, the flags stay false and
        /// the names stay null.
        /// </summary>
        public DirectXmlPropertyInfo(PropertyInfo propertyInfo, DirectXmlPropertyAttribute attribute = null) {
            if (propertyInfo == null) {
                return;
            }

            _propertyInfo = propertyInfo;
            _directXmlPropertyAttr = attribute;

            var propType = propertyInfo.PropertyType;
            PropertyType = propType;
            Name = propertyInfo.Name;

            GetPropertyValueFunc = CreateGetPropertyValueFunc(propertyInfo);
            SetAttributeItems(propType, attribute);
        }

        /// <summary>
        /// Returns the stored attribute only when it is of type T, and null when none was given or
        /// it is of another type; this is the only way to read Asc, Desc, Default, Ignore,
        /// SetMethod and the convert settings, which SetAttributeItems does not copy.
        /// </summary>
        public T GetAttribute<T>() where T : DirectXmlPropertyAttribute {
            if (!(_directXmlPropertyAttr is T) || _directXmlPropertyAttr == null) {
                return null;
            }

            return (T)_directXmlPropertyAttr;
        }

        private void SetAttributeItems(Type type, DirectXmlPropertyAttribute propertyAttribute) {
            if (type == null || propertyAttribute == null) {
                return;
            }

            Order = propertyAttribute.Order;
            ElementName = propertyAttribute.ElementName;
            WithParentElementName = propertyAttribute.WithParentElementName;
            WithParentPrefix = propertyAttribute.WithParentPrefix;
            WithoutPropertyNameElement = propertyAttribute.WithoutPropertyNameElement;
            IgnoreXml = propertyAttribute.IgnoreXml;
            NotInheritPropertyName = propertyAttribute.NotInheritPropertyName;

            SourceName = propertyAttribute.SourceName;

            // The Orginal name parts are filled only in this case; otherwise they remain null.
            if (NotInheritPropertyName) {
                SetOriginalElementName(type);
            }
        }

        /// <summary>
        /// 假如父元素不允許屬性名稱繼承，那就允許依屬性類別，取得該類別上的 DirectXmlAttribute 型態的原始元素名稱文字。
        /// </summary>
        /// <param name="type"></param>
        private void SetOriginalElementName(Type type) {
            if (type == null) {
                return;
            }

            DirectXmlAttribute xmlAttribute = null;

            // A non-generic class that derives from a list of DirectXmlBase items passes the
            // collection check but has no generic arguments of its own, so no attribute is looked
            // up and the name parts stay unset.
            if (TypeIsDirectXml(type)) {
                //為 DirectXmlBase
                xmlAttribute = AttributeUtil.GetDirectXmlAttribute(type);
            }
            else if (TypeIsMultipleDirectXml(type)) {
                //為 IEnumerable< DirectXmlBase >
                var childType = type.IsArray ? type.GetElementType() : (type.GenericTypeArguments.Length > 0 ? type.GenericTypeArguments[0] : null);
                // Only the first generic argument is used. An array has no generic arguments,
                // so its element type is used instead.
                xmlAttribute = childType != null ? AttributeUtil.GetDirectXmlAttribute(childType) : null;
            }

            if (xmlAttribute == null) {
                return;
            }

            OrginalBody = xmlAttribute.Body;
            OrginalPrefix = xmlAttribute.Prefix;
            OrginalSuffix = xmlAttribute.Suffix;
        }

        private bool TypeIsDirectXml(Type type) {
            if (type == null) {
                return false;
            }

            return type.IsSubclassOf(typeof(DirectXmlBase)) || (type == typeof(DirectXmlBase));
        }

        private bool TypeIsMultipleDirectXml(Type type) {
            if (type == null) {
                return false;
            }

            // IEnumerable<T> is covariant, so List<Derived> or Derived[] for any DirectXmlBase
            // subclass Derived also passes, not only IEnumerable<DirectXmlBase> itself.
            return typeof(IEnumerable<DirectXmlBase>).IsAssignableFrom(type);
        }

        private bool TypeIsMultipleString(Type type) {
            if (type == null) {
                return false;
            }

            // string[] and List<string> match; a plain string property does not, since a string
            // enumerates chars.
            return typeof(IEnumerable<string>).IsAssignableFrom(type);
        }

        private Func<DirectXmlBase, object> CreateGetPropertyValueFunc(PropertyInfo propertyInfo) {
            if (propertyInfo == null) {
                return null;
            }

            var builder = new DirectXmlExpressionBuilder();
            // The parameter is cast to the property's ReflectedType, so invoking the delegate with
            // a DirectXmlBase that is not of that type throws InvalidCastException.
            var expr_class = Expression.Convert(builder.CreateParameter(typeof(DirectXmlBase)), propertyInfo.ReflectedType);

            Expression expr_prop = Expression.Property(expr_class, propertyInfo);

            //屬性為 Value 型態時便轉成物件（引用型態不須轉換）。
            var propertyType = propertyInfo.PropertyType;
            var isRefType = typeof(object).IsAssignableFrom(propertyType);
            var isNullableValType = Nullable.GetUnderlyingType(propertyType) != null || propertyType.IsSubclassOf(typeof(object));

            // IsSubclassOf(typeof(object)) holds for every value type, so each value-type
            // property, nullable or not, is wrapped in a Convert to object; the compiled Func
            // returns object, and a value-type body must be boxed to fit it.
            if (!isRefType || (isRefType && isNullableValType)) {
                expr_prop = Expression.Convert(expr_prop, typeof(object));
            }

            builder.AppendExpression(expr_prop);
            // Built once here in the constructor and stored in GetPropertyValueFunc for all later
            // reads.
            return builder.Compile<Func<DirectXmlBase, object>>();
        }
    }
}
