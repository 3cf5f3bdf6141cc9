/*
 * Copies values from arbitrary source objects onto attributed properties of derived types by
 * compiling expression trees, and writes those derived objects out as XML elements. Constructing
 * an instance registers its attributed properties in a static metadata cache. SetProperties
 * compiles one copy action per type name and reuses it. SetSingleNode, SetMultipleNodes and
 * SetNode walk the cached metadata in Order sequence and build elements whose names come from
 * CreateElementName. GetCreateInstanceFunc and ToDirectXmlList turn source values into sorted
 * read-only lists of instances, and all three static caches are keyed by simple type name and can
 * be emptied by ClearStaticDictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Xml;
using TorvaTra.RALTALIX.Properties;
using EditorBrowsableState = System.ComponentModel.EditorBrowsableState;

namespace TorvaTra.RALTALIX
{
    /// <summary>
    /// Derived types mark properties with DirectXmlPropertyAttribute and the type itself with
    /// DirectXmlAttribute; both are read through AttributeUtil, and a property with no attribute or
    /// with Ignore set takes no part in copying or XML output.
    /// </summary>
    public abstract class DirectXmlBase
    {
        #region fields
        /// <summary>
        /// Compiled copy actions keyed by the destination type's simple Name; created lazily on the
        /// first SetProperties call.
        /// </summary>
        internal static Dictionary<string, Action<object, DirectXmlBase>> ActionSetPropertyDictionary;
        /// <summary>
        /// Attributed property metadata keyed by simple type Name; entries are added from the
        /// constructor, so a type has an entry once one instance of it has been built.
        /// </summary>
        internal static Dictionary<string, List<DirectXmlPropertyInfo>> DirectXmlPropertyInfosDictionary;
        /// <summary>
        /// Compiled constructor delegates keyed by the simple Name of the created type, stored
        /// through the base-typed Func so that one dictionary can hold factories for every derived
        /// type.
        /// </summary>
        internal static Dictionary<string, Func<object, DirectXmlBase>> CreateDirectXmlInstanceDictionary;
        #endregion

        #region protected const fields
        /// <summary>
        /// Includes Static as well as Instance, so a conversion method named in an attribute may be
        /// either kind, public or not, and may be declared on a base class.
        /// </summary>
        protected const BindingFlags ConvertMethodBindingFlags = BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;
        /// <summary>
        /// Instance-only lookup: a setter method named in an attribute must be an instance method
        /// of the destination type or one of its bases.
        /// </summary>
        protected const BindingFlags SetMethodBindingFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;
        #endregion

        #region protected properties

        /// <summary>
        /// Name of the element that wraps each string of a string-list property, giving the shape
        /// &lt;item&gt;&lt;Value&gt;text&lt;/Value&gt;&lt;/item&gt;.
        /// </summary>
        protected virtual string ListValueElementName { get => "Value"; }
        /// <summary>
        /// Default suffix for the element names of list items and nested objects written under a
        /// property element; overrides change every such name.
        /// </summary>
        protected virtual string ListValueSuffix { get => "Data"; }

        #endregion

        #region constructors
        /// <summary>
        /// GetType() returns the most-derived type even inside this base constructor, so the
        /// metadata registered here is that of the concrete subclass.
        /// </summary>
        protected DirectXmlBase()
        {
            AddDirectXmlPropertyInfoList();
        }
        #endregion

        #region methods

        #region static methods
        /// <param name="source"></param>
        protected void SetProperties(object source)
        {
            // A null source leaves every property untouched and compiles nothing.
            if (source is null)
            {
                return;
            }

            Type instanceType = GetType();
            string instanceName = instanceType.Name;

            Type sourceType = source?.GetType();


            if (ActionSetPropertyDictionary is null)
            {
                ActionSetPropertyDictionary = new Dictionary<string, Action<object, DirectXmlBase>>();
            }

            // The action is built from the source type seen on the first call for this instance
            // type name and reused afterwards, whatever the runtime type of later sources.
            if (!DirectXmlBase.ActionSetPropertyDictionary.TryGetValue(instanceName, out Action<object, DirectXmlBase> actionSetProperties))
            {
                // A null action is returned only for a null type, which cannot reach here because
                // a null source has already returned.
                actionSetProperties = CreateSetPropertiesAction(sourceType);
                DirectXmlBase.ActionSetPropertyDictionary.Add(instanceName, actionSetProperties);
            }



            if (source is object)
            {
                actionSetProperties.Invoke(source, this);
            }

        }

        /// <param name="trgType"></param>
        /// <returns></returns>
        protected virtual Action<object, DirectXmlBase> CreateSetPropertiesAction(Type trgType)
        {
            if (trgType == null)
            {
                return null;
            }

            DirectXmlExpressionBuilder builder = new DirectXmlExpressionBuilder();

            // Two parameters are created in order, the object source and then the DirectXmlBase
            // destination, which matches the Action<object, DirectXmlBase> signature compiled at
            // the end; each gets a variable typed as the real source or destination type.
            Expression fromInstanceExpression = CreateFromInstanceExpression(trgType, ref builder);
            Expression toInstanceExpression = CreateThisInstanceExpression(ref builder);

            Type type = GetType();

            // Every public attributed property appends its own assignment to the shared builder,
            // so the compiled action runs them in the order GetProperties returns the properties.
            foreach (PropertyInfo propertyInfo in type.GetProperties())
            {
                DirectXmlPropertyAttribute attr = AttributeUtil.GetDirectXmlPropertyAttribute(propertyInfo);
                if (attr == null || attr.Ignore)
                {
                    continue;
                }

                // The builder is passed by ref because each Create method replaces a null builder
                // with a new one.
                CreateSetPropertyAction(fromInstanceExpression, toInstanceExpression, propertyInfo, ref builder);
            }

            return builder.Compile<Action<object, DirectXmlBase>>();
        }

        /// <param name="fromInstanceExpression"></param>
        /// <param name="toInstanceExpression"></param>
        /// <param name="propertyInfo"></param>
        /// <param name="builder"></param>
        protected virtual void CreateSetPropertyAction(Expression fromInstanceExpression, Expression toInstanceExpression, PropertyInfo propertyInfo, ref DirectXmlExpressionBuilder builder)
        {
            if (builder == null)
            {
                builder = new DirectXmlExpressionBuilder();
            }

            if (propertyInfo == null || fromInstanceExpression == null || toInstanceExpression == null)
            {
                return;
            }

            DirectXmlPropertyAttribute attr = AttributeUtil.GetDirectXmlPropertyAttribute(propertyInfo);
            if (attr == null || attr.Ignore)
            {
                return;
            }

            // SourceName is the property read on the source object; without it the property is
            // skipped, even though it still appears in XML output.
            string name = attr.SourceName;
            if (string.IsNullOrEmpty(name))
            {
                return;
            }

            string originalChildName = attr.ChildSourceName;
            string setMethod = attr.SetMethod;
            string convertMethod = attr.ConvertMethod;
            Type convertMethodClass = attr.ConvertMethodClass;

            //from instance or child actual value.
            Expression propertyValueExpression = CreatePropertyValueExpression(fromInstanceExpression, name, ref builder);

            // With a child name the lookup goes one level deeper: the value read from the source
            // becomes the object whose ChildSourceName property is read.
            if (!string.IsNullOrEmpty(originalChildName))
            {
                propertyValueExpression = CreateChildPropertyValueExpression(propertyValueExpression, originalChildName, ref builder);
            }

            // A SetMethod takes precedence over a ConvertMethod, and both take precedence over
            // direct assignment; only direct assignment uses the attribute's Default.
            MemberExpression toProperty = Expression.Property(toInstanceExpression, propertyInfo);

            //property's setting method. not need more procedure.
            if (!string.IsNullOrEmpty(setMethod))
            {
                //mapping method
                CreateSetMethodExpression(toInstanceExpression, propertyValueExpression, setMethod, ref builder);
                return;
            }

            // property's function name is specified. convert to expected type.
            if (!string.IsNullOrEmpty(convertMethod))
            {
                CreateConvertAndAssignExpression(toInstanceExpression,
                                                 toProperty,
                                                 propertyValueExpression,
                                                 convertMethodClass,
                                                 convertMethod,
                                                 ref builder);
                return;
            }


            // then set directly.
            CreateSetDestPropertyExpression(toProperty
                                    , propertyValueExpression
                                    , attr.Default
                                    , ref builder);


        }

        /// <summary>
        /// The source parameter is typed object so that one delegate signature serves every source
        /// type; the returned variable carries the concrete type for strongly typed property
        /// access.
        /// </summary>
        protected virtual Expression CreateFromInstanceExpression(Type type, ref DirectXmlExpressionBuilder builder)
        {
            if (builder == null)
            {
                builder = new DirectXmlExpressionBuilder();
            }

            ParameterExpression p = builder.CreateParameter(typeof(object), "pfrom");
            return builder.CreateVariable(type, p, "from");
        }

        protected virtual Expression CreateThisInstanceExpression(ref DirectXmlExpressionBuilder builder)
        {
            if (builder == null)
            {
                builder = new DirectXmlExpressionBuilder();
            }

            ParameterExpression p = builder.CreateParameter(typeof(DirectXmlBase), "pto");
            return builder.CreateVariable(GetType(), p, "to");
        }

        /// <summary>
        /// Two paths. If the source expression is typed object, or its static type has no public
        /// property of that name, the value is fetched at run time by reflection through
        /// GetObjectPropertyValue and is typed object. Otherwise a new variable of the property's
        /// type receives source.Property, or null when the source is null. Example: a source type
        /// with string Name yields a string variable holding from.Name, or null for a null source.
        /// </summary>
        protected virtual Expression CreatePropertyValueExpression(Expression fromInstanceExpression
                               , string propertyName
                               , ref DirectXmlExpressionBuilder builder)
        {
            if (builder == null)
            {
                builder = new DirectXmlExpressionBuilder();
            }

            if (fromInstanceExpression == null)
            {
                return null;
            }

            Type actType = fromInstanceExpression.Type;

            PropertyInfo actProperty = actType?.GetProperty(propertyName);

            if (actType == typeof(object) || actProperty == null)
            {
                // return the value of a object property expression(per the own real type of source).

                return Expression.Call(GetType().GetMethod(nameof(GetObjectPropertyValue), BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy)
                                                                        , fromInstanceExpression
                                                                        , Expression.Constant(propertyName));
            }


            Type cvtType = actProperty.PropertyType;
            Expression rfProperty = Expression.Property(fromInstanceExpression, actProperty);
            ParameterExpression v = builder.CreateVariable(cvtType, (string)null);
            Type valType = v.Type;
            // The null check guards the property read, so a missing parent object yields null
            // rather than an exception when the compiled action runs.
            builder.AppendCondition(Expression.NotEqual(fromInstanceExpression, Expression.Constant(null, actType))

                                   , Expression.Assign(v, Expression.Convert(rfProperty, valType))
                                   , Expression.Assign(v, Expression.Constant(null, valType))
                );
            return v;
        }

        /// <param name="fromInstanceExpression"></param>
        /// <param name="propertyName"></param>
        /// <param name="builder"></param>
        /// <returns></returns>
        protected virtual Expression CreateChildPropertyValueExpression(Expression fromInstanceExpression, string propertyName, ref DirectXmlExpressionBuilder builder)
        {
            return CreatePropertyValueExpression(fromInstanceExpression, propertyName, ref builder);
        }

        /// <summary>
        /// Emits destination.SetMethod(value). The name must resolve to a single instance method
        /// whose one parameter accepts the value expression's type, and its return value is
        /// discarded.
        /// </summary>
        protected virtual void CreateSetMethodExpression(Expression destInstanceExpression,
                                                        Expression propertyValueExpression,
                                                        string setMethod,
                                                        ref DirectXmlExpressionBuilder builder)
        {
            if (builder == null)
            {
                builder = new DirectXmlExpressionBuilder();
            }

            if (string.IsNullOrEmpty(setMethod))
            {
                return;
            }

            MethodInfo setMethodInfo = GetType()
                                        .GetMethod(setMethod
                                                    , BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);
            builder.AppendExpression(Expression.Call(destInstanceExpression, setMethodInfo, propertyValueExpression));
        }

        /// <summary>
        /// Emits destination.Property = ConvertMethod(value). The method is looked up on
        /// ConvertMethodClass, or on the destination's own type when none is given; static methods
        /// are called with the value alone, and instance methods are called on the destination
        /// instance.
        /// </summary>
        protected virtual void CreateConvertAndAssignExpression(Expression destInstanceExpression
                                                                , Expression destPropertyExpression
                                                                , Expression propertyValueExpression
                                                                , Type convertMethodClassType
                                                                , string convertMethod
                                                                , ref DirectXmlExpressionBuilder builder)
        {
            if (builder == null)
            {
                builder = new DirectXmlExpressionBuilder();
            }

            if (string.IsNullOrEmpty(convertMethod))
            {
                return;
            }

            Type convertMethodClass = convertMethodClassType ?? GetType();

            MethodInfo conversionMethodInfo = convertMethodClass.GetMethod(convertMethod, ConvertMethodBindingFlags);

            MethodCallExpression conversionMethodCallExpression;

            // call the static method
            if (conversionMethodInfo.IsStatic)
            {
                conversionMethodCallExpression = Expression.Call(conversionMethodInfo, propertyValueExpression);
            }
            else// call the instance method
            {
                conversionMethodCallExpression = Expression.Call(destInstanceExpression, conversionMethodInfo, propertyValueExpression);
            }

            // The conversion result is assigned as it is, so its return type must be assignable to
            // the property type.
            builder.AppendAssign(destPropertyExpression, conversionMethodCallExpression);
        }

        protected virtual void CreateSetDestPropertyExpression(Expression destPropertyExpression, Expression propertyValueExpression, ref DirectXmlExpressionBuilder builder)
        {
            CreateSetDestPropertyExpression(destPropertyExpression, propertyValueExpression, null, ref builder);
        }

        /// <summary>
        /// Assigns the source value to the destination property, converting it to the property
        /// type, and falls back to a default when the value is null. The fallback is the
        /// attribute's Default converted to the property type, or default(T) of the property type
        /// when no Default is given.
        /// </summary>
        protected virtual void CreateSetDestPropertyExpression(Expression destPropertyExpression, Expression propertyValueExpression, object defaultValue, ref DirectXmlExpressionBuilder builder)
        {
            if (builder == null)
            {
                builder = new DirectXmlExpressionBuilder();
            }


            // A ref parameter cannot be captured by the local function below, so the builder is
            // copied into a local first.
            DirectXmlExpressionBuilder localBuilder = builder;

            if (destPropertyExpression is null)
            {
                return;
            }

            Type destPropertyType = destPropertyExpression.Type;
            Expression defaultValueExpression = Expression.Default(destPropertyType);

            if (defaultValue != null)
            {
                // The constant keeps the default's own runtime type and Convert changes it to the
                // property type; for example a Default of 5 (int) on a long property becomes 5L.
                defaultValueExpression = Expression.Convert(Expression.Constant(defaultValue, defaultValue.GetType()), destPropertyType);
            }

            // With no value expression at all, the default is assigned unconditionally.
            if (propertyValueExpression == null)
            {
                localBuilder.AppendAssign(destPropertyExpression, defaultValueExpression);
                return;
            }

            void CreateConditionalExpression(Expression valueExpr)
            {
                // A null source value assigns the attribute default. With no default given, it
                // assigns the destination type's default.
                bool cannotBeNull = valueExpr.Type.IsValueType && Nullable.GetUnderlyingType(valueExpr.Type) == null;
                // A non-nullable value type cannot be compared with a null constant, so the
                // condition is the constant true and the converted value is always assigned. For
                // example, an int source value on a long property is simply converted and
                // assigned.
                localBuilder.AppendCondition(cannotBeNull ? (Expression)Expression.Constant(true) : Expression.NotEqual(valueExpr, Expression.Constant(null, valueExpr.Type))
                                        , Expression.Assign(destPropertyExpression, Expression.Convert(valueExpr, destPropertyType))// Create value expression True clause.
                                        , Expression.Assign(destPropertyExpression, defaultValueExpression) // Create value expression False clause.
                                        );

            }

            Type valueExpressionType = propertyValueExpression.Type;

            // A generic value whose generic definition implements IEnumerable, such as
            // List<string>, is reduced to its first element when the destination can hold that
            // element type. For example, a List<string> source on a string property assigns
            // list.FirstOrDefault(), and the default when that is null.
            if (valueExpressionType.IsGenericType && typeof(IEnumerable).IsAssignableFrom(valueExpressionType.GetGenericTypeDefinition()))
            {
                Type elementType = valueExpressionType.GetGenericArguments()[0];
                if (destPropertyType.IsAssignableFrom(elementType))
                {
                    // Picks the one-parameter FirstOrDefault overload and closes it over the
                    // element type.
                    MethodInfo firstOrDefaultMethod = typeof(Enumerable).GetMethods()
                                                        .First(m => m.Name == nameof(Enumerable.FirstOrDefault) && m.GetParameters().Length == 1)
                                                        .MakeGenericMethod(elementType);

                    CreateConditionalExpression(Expression.Call(firstOrDefaultMethod, propertyValueExpression));
                    return;
                }
            }

            CreateConditionalExpression(propertyValueExpression);
        }

        /// <summary>
        /// Runtime fallback used by the compiled actions: it reflects on the source's actual type,
        /// not its declared type, and returns null for a null source, an empty name or a missing
        /// public property.
        /// </summary>
        protected static object GetObjectPropertyValue(object source, string propertyName)
        {
            if (source is null || string.IsNullOrEmpty(propertyName))
            {
                return null;
            }

            Type t = source.GetType();
            PropertyInfo info = t.GetProperty(propertyName);
            if (info is null)
            {
                return null;
            }

            return info.GetValue(source);
        }

        /// <summary>
        /// Lazy iterator over the cached metadata of this instance's type, sorted by Order with
        /// IgnoreXml entries skipped. It yields nothing when the cache has no entry, for example
        /// after ClearStaticDictionary until another instance of the type is constructed.
        /// </summary>
        protected IEnumerable<DirectXmlPropertyInfo> GetXmlElementProperties()
        {
            string typeName = GetType().Name;


            if (!string.IsNullOrEmpty(typeName) && DirectXmlPropertyInfosDictionary != null)
            {
                if (!DirectXmlPropertyInfosDictionary.ContainsKey(typeName))
                {
                    yield break;
                }

                if (!(DirectXmlPropertyInfosDictionary[typeName] is List<DirectXmlPropertyInfo> infos))
                {
                    yield break;
                }

                // OrderBy is stable, so properties that share an Order value keep the order in
                // which AddDirectXmlPropertyInfoList registered them.
                IEnumerable<DirectXmlPropertyInfo> infoEnum = infos.OrderBy(o => o.Order);

                foreach (DirectXmlPropertyInfo info in infoEnum)
                {
                    if (info.IgnoreXml)
                    {
                        continue;
                    }
                    yield return info;
                }
            }
        }
        #endregion

        #region internal methods
        /// <typeparam name="T"></typeparam>
        /// <param name="argType"></param>
        /// <returns></returns>
        internal static Func<object, T> GetCreateInstanceFunc<T>(Type argType) where T : DirectXmlBase
        {
            Type instanceType = typeof(T);
            string instanceName = instanceType.Name;

            if (CreateDirectXmlInstanceDictionary is null)
            {
                CreateDirectXmlInstanceDictionary = new Dictionary<string, Func<object, DirectXmlBase>>();
            }

            if (!CreateDirectXmlInstanceDictionary.TryGetValue(instanceName, out Func<object, DirectXmlBase> func))
            {

                DirectXmlExpressionBuilder builder = new DirectXmlExpressionBuilder();

                builder.CreateNewInstance(instanceType, argType == null ? new Type[] { } : new Type[] { argType });

                func = builder.Compile<Func<object, T>>();
                CreateDirectXmlInstanceDictionary.Add(instanceName, func);
            }

            // Stored as Func<object, DirectXmlBase> through delegate covariance, the object is
            // still a Func<object, T>, so this cast back succeeds.
            return (Func<object, T>)func;

        }


        /// <summary>
        /// Takes the element name parts and the WithoutRootNode flag from the DirectXmlAttribute on
        /// the data's runtime type; the body part falls back to the type's simple name.
        /// </summary>
        public static void SetSingleNode(XmlNode parent, DirectXmlBase data)
        {

            if (parent is null || data is null)
            {
                return;
            }

            Type type = data.GetType();

            DirectXmlAttribute attr = AttributeUtil.GetDirectXmlAttribute(type);

            //Prefix part of node name.
            string prefix = attr.Prefix;
            // Body part of node name
            string body = attr.Body ?? type.Name;

            //Suffix part of node name.
            string suffix = attr.Suffix;

            // whether or not parent object add to node to be created. 
            bool withoutRootNode = attr.WithoutRootNode;


            SetSingleNode(parent, data, prefix, body, suffix, withoutRootNode);

        }

        /// <summary>
        /// The attribute is read from the first generic argument of the collection's runtime type,
        /// for example Person for List&lt;Person&gt;, not from each item's own type. Every item
        /// gets its own root element, because the flag is left at its default of false.
        /// </summary>
        public static void SetMultipleNodes(XmlNode parent, IEnumerable<DirectXmlBase> list)
        {
            if (parent == null || list == null)
            {
                return;
            }

            Type type = list.GetType().GetGenericArguments()[0];


            DirectXmlAttribute attr = AttributeUtil.GetDirectXmlAttribute(type);
            // Prefix part of node name.
            string prefix = attr.Prefix;
            // Body part of node name
            string body = attr.Body ?? type.Name;

            //Suffix part of node name.
            string suffix = attr.Suffix;


            foreach (DirectXmlBase d in list)
            {
                SetSingleNode(parent, d, prefix, body, suffix);
            }
        }

        public static void SetSingleNode(XmlNode parent
                                        , DirectXmlBase data
                                        , string prefix
                                        , string body
                                        , string suffix
                                        , bool withoutDataRootNode = false
                                        )
        {

            if (parent == null || data == null)
            {
                return;
            }

            data.SetNode(parent, prefix, body, suffix, withoutDataRootNode);
        }

        /// <summary>
        /// Writes this object's attributed properties as XML under parent. With withoutDataRootNode
        /// they are appended directly to parent; otherwise they go into a new element named from
        /// the root parts. The document is parent itself when parent is an XmlDocument, else its
        /// owner document.
        /// </summary>
        public void SetNode(XmlNode parent, string rootPrefix, string rootBody, string rootSuffix, bool withoutDataRootNode)
        {
            if (parent == null)
            {
                return;
            }


            DirectXmlBase data = this;

            XmlDocument doc = parent as XmlDocument ?? parent.OwnerDocument;
            XmlNode objectNode;

            if (withoutDataRootNode)
            {
                objectNode = parent;
            }
            else// create data root node and append it to parent.
            {
                string nodeName = CreateElementName(rootPrefix, rootBody, rootSuffix);

                objectNode = doc.CreateElement(nodeName);
                parent.AppendChild(objectNode);
            }


            foreach (DirectXmlPropertyInfo info in data.GetXmlElementProperties())
            {

                #region read property value 

                // GetPropertyValueFunc reads the current property value.
                object value = info.GetPropertyValueFunc(data);
                #endregion

                #region create child property header node

                // ElementName overrides the property's own name.
                string propNodeName = string.IsNullOrEmpty(info.ElementName) ? info.Name : info.ElementName;

                string preParam = null;
                // WithParentElementName prefixes the property element with the parent's prefix and
                // body, and takes precedence over WithParentPrefix, which adds only the parent's
                // prefix. For example, root parts A and Order with property Id give A_Order_Id or
                // A_Id.
                if (info.WithParentElementName)
                {
                    preParam = CreateElementName(rootPrefix, rootBody);
                }
                else if (info.WithParentPrefix)
                {
                    preParam = rootPrefix;
                }

                XmlNode propNode;

                // WithoutPropertyNameElement writes the value straight into the object element
                // instead of a wrapper element named after the property.
                if (info.WithoutPropertyNameElement)
                {
                    propNode = objectNode;
                }
                else
                {
                    string propElementName = CreateElementName(preParam, propNodeName);


                    propNode = doc.CreateElement(propElementName);
                    // The property element is appended before the value is checked, so a null
                    // value still produces an empty element.
                    objectNode.AppendChild(propNode);
                }

                #endregion

                #region create child properties
                if (value != null)
                {
                    // Names for nested content default to the property element's parts plus
                    // ListValueSuffix. NotInheritPropertyName replaces all three with the parts
                    // stored in the property metadata.
                    string pfx = preParam;
                    string bdy = propNodeName;
                    string sfx = ListValueSuffix;
                    if (info.NotInheritPropertyName)
                    {
                        pfx = info.OrginalPrefix;
                        bdy = info.OrginalBody;
                        sfx = info.OrginalSuffix;
                    }



                    if (info.IsMultipleDirectXml)
                    {

                        // Each non-null item gets its own element named pfx_bdy_sfx holding its
                        // properties; a List of a derived type passes this cast through
                        // IEnumerable<T> covariance.
                        foreach (DirectXmlBase xb in value as IEnumerable<DirectXmlBase>)
                        {
                            if (xb != null)
                            {

                                xb.SetNode(propNode, pfx, bdy, sfx, false);
                            }
                        }

                    }
                    else if (info.IsMultipleString)
                    {

                        foreach (string xbStr in value as IEnumerable<string>)
                        {
                            if (xbStr != null)
                            {

                                XmlText xmlText = doc.CreateTextNode(xbStr.ToString());

                                XmlElement valueElement = doc.CreateElement(ListValueElementName);
                                valueElement.AppendChild(xmlText);

                                //For list element, the prefix and suffix is same with parent node.
                                string finalNodeName = DirectXmlBase.CreateElementName(pfx, bdy, sfx);


                                XmlElement listChildNode = doc.CreateElement(finalNodeName);
                                listChildNode.AppendChild(valueElement);
                                

                                propNode.AppendChild(listChildNode);
                            }
                        }

                    }
                    else if (info.IsDirectXml)
                    {
                        DirectXmlBase sd = value as DirectXmlBase;

                        // A single nested object writes its properties directly into the property
                        // element with no root of its own, and pfx and bdy become the root parts
                        // used for its own property names.
                        sd.SetNode(propNode, pfx, bdy, null, true);
                    }
                    else
                    {
                        // Any other value is written as its ToString() text; an empty string adds
                        // no text node.
                        string valString = value.ToString();



                        if (!string.IsNullOrEmpty(valString))
                        {
                            XmlText xmlText = doc.CreateTextNode(valString);
                            propNode.AppendChild(xmlText);
                        }
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// Returns the cached metadata list for a type name, or null when the name is empty or has
        /// no entry. A missing cache is first created by registering this instance's type, which
        /// may differ from the requested name.
        /// </summary>
        protected List<DirectXmlPropertyInfo> GetDirectXmlPropertyInfoList(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            if (DirectXmlPropertyInfosDictionary is null)
            {
                AddDirectXmlPropertyInfoList();
            }

            if (!DirectXmlPropertyInfosDictionary.TryGetValue(name, out List<DirectXmlPropertyInfo> result))
            {
                return null;
            }

            return result;
        }

        /// <summary>
        /// Registers the public attributed, non-ignored properties of this instance's runtime type
        /// once per simple type name; later calls for a name already present do nothing.
        /// </summary>
        protected void AddDirectXmlPropertyInfoList()
        {
            if (DirectXmlPropertyInfosDictionary is null)
            {
                DirectXmlPropertyInfosDictionary = new Dictionary<string, List<DirectXmlPropertyInfo>>();
            }


            Type type = GetType();
            string name = type.Name;

            if (DirectXmlPropertyInfosDictionary.ContainsKey(name))
            {
                return;
            }

            List<DirectXmlPropertyInfo> infos = new List<DirectXmlPropertyInfo>();
            foreach (PropertyInfo info in type.GetProperties())
            {
                DirectXmlPropertyAttribute attr = AttributeUtil.GetDirectXmlPropertyAttribute(info);
                if (attr != null && !attr.Ignore)
                {
                    DirectXmlPropertyInfo xmlPropertyInfo = new DirectXmlPropertyInfo(info, attr);
                    infos.Add(xmlPropertyInfo);
                }
            }

            DirectXmlPropertyInfosDictionary.Add(name, infos);
        }

        /// <summary>
        /// Turns a source into a read-only list using func for each item. A null source gives an
        /// empty list; a value that is not an ICollection, a string for example, becomes a single
        /// item and is not sorted. A null func throws DirectXmlException.
        /// </summary>
        internal static IReadOnlyList<T> ToDirectXmlList<T>(object source, Func<object, T> func) where T : DirectXmlBase
        {
            if (func == null)
            {
                throw new DirectXmlException(string.Format(Resources.Msg_Err_Unexpected, nameof(ToDirectXmlList)));
            }

            List<T> result = new List<T>();
            if (source is null)
            {
                return result.AsReadOnly();
            }

            if (!(source is ICollection collection))
            {
                result.Add(func(source));
                return result.AsReadOnly();
            }

            foreach (object item in collection)
            {
                result.Add(func(item));
            }

            Type type = typeof(T);

            // Sort keys are the properties whose attribute has a positive Asc or Desc, ranked by
            // that number, with Asc used when both are positive. For example, Asc = 1 on Date and
            // Desc = 2 on Id give OrderBy(Date) followed by ThenByDescending(Id).
            IOrderedEnumerable<KeyValuePair<PropertyInfo, DirectXmlPropertyAttribute>> props = type.GetProperties()
                                .Select(o => new KeyValuePair<PropertyInfo, DirectXmlPropertyAttribute>(o, AttributeUtil.GetDirectXmlPropertyAttribute(o)))
                                .Where(pair => (pair.Value != null) && (pair.Value.Asc > 0 || pair.Value.Desc > 0))
                                .OrderBy(pair => pair.Value.Asc > 0 ? pair.Value.Asc : pair.Value.Desc);

            // Compiles o => (object)o.Property. Expression.Lambda infers Func<T, object>, so the
            // cast below succeeds. The boxed keys are compared with the default object comparer,
            // so their values need to implement IComparable.
            Func<T, object> CreateKeySelector(PropertyInfo propertyInfo)
            {
                ParameterExpression parameter = Expression.Parameter(type, "o");
                MemberExpression propertyExpression = Expression.Property(parameter, propertyInfo);

                LambdaExpression lambdaExpression = Expression.Lambda(Expression.Convert(propertyExpression, typeof(object)), new ParameterExpression[] { parameter });
                return lambdaExpression.Compile() as Func<T, object>;
            }

            if (props != null && props.Count() > 0)
            {
                KeyValuePair<PropertyInfo, DirectXmlPropertyAttribute> firstKV = props.FirstOrDefault();
                PropertyInfo propertyInfo = firstKV.Key;
                DirectXmlPropertyAttribute attr = firstKV.Value;

                Func<T, object> keySelector = CreateKeySelector(propertyInfo);

                // The first key decides between ascending and descending by its Asc value alone;
                // each later key adds a ThenBy or ThenByDescending stage on top of it.
                IOrderedEnumerable<T> orderResult = attr.Asc > 0 ? result.OrderBy(keySelector) : result.OrderByDescending(keySelector);

                if (props.Count() > 1)
                {
                    foreach (KeyValuePair<PropertyInfo, DirectXmlPropertyAttribute> child in props.Skip(1))
                    {
                        PropertyInfo childPropInfo = child.Key;
                        DirectXmlPropertyAttribute childAttr = child.Value;
                        Func<T, object> childKeySelector = CreateKeySelector(childPropInfo);

                        if (childAttr.Asc > 0)
                        {
                            orderResult = orderResult.ThenBy(childKeySelector);
                        }
                        else
                        {
                            orderResult = orderResult.ThenByDescending(childKeySelector);
                        }
                    }
                }

                result = orderResult.ToList();
            }


            return result.AsReadOnly();
        }
        /// <summary>
        /// Same shape as ToDirectXmlList, but for strings: a null source gives an empty list, a
        /// non-collection gives its single ToString(), and a collection gives one string per item
        /// in enumeration order.
        /// </summary>
        protected static IReadOnlyList<string> ToStringList(object source)
        {
            List<string> result = new List<string>();
            if (source is null)
            {
                return result.AsReadOnly();
            }

            if (!(source is ICollection collection))
            {
                result.Add(source.ToString());
                return result.AsReadOnly();
            }

            foreach (object item in collection)
            {
                result.Add(item.ToString());
            }

            return result.AsReadOnly();
        }

        /// <summary>
        /// Joins the parts with underscores after dropping only the leading null or empty parts;
        /// later empty parts still add a separator. For example, (null, "Order", "Data") gives
        /// "Order_Data", and ("A", "Order") gives "A_Order".
        /// </summary>
        internal static string CreateElementName(params string[] names)
        {
            if (names is null)
            {
                return null;
            }

            return string.Join("_", names.SkipWhile(o => string.IsNullOrEmpty(o)));
        }

        /// <summary>
        /// Empties all three caches but keeps the dictionaries, so copy actions and factories are
        /// rebuilt on their next use. Property metadata comes back only when
        /// AddDirectXmlPropertyInfoList runs again, for example from a new instance's constructor.
        /// </summary>
        internal static void ClearStaticDictionary()
        {
            ClearDictionary(ActionSetPropertyDictionary);
            ClearDictionary(DirectXmlPropertyInfosDictionary);
            ClearDictionary(CreateDirectXmlInstanceDictionary);
        }

        internal static void ClearDictionary<TKey, TValue>(Dictionary<TKey, TValue> dic)
        {
            if (dic != null)
            {
                dic.Clear();
            }
        }
        #endregion
        #endregion

    }


}
