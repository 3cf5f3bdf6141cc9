/*
 * Wraps an Open XML package so that its core package properties and custom file properties can be
 * read into, or written from, an OfficeReportConfig, and so that the package can be saved and
 * disposed. GetInfo copies the core properties and the list from GetCustomProperties into a new
 * config. SetReportConfig writes the core properties back. SetCustomProperties appends config
 * entries to a copy of the custom properties and rewrites that part's XML by hand. Custom property
 * values are handled by reflection over the VariantTypes-typed properties of
 * CustomDocumentProperty, with compiled constructor and setter delegates cached per value-type
 * name in static dictionaries shared by all instances.
 */
using DocumentFormat.OpenXml.Packaging;
using TorvaTra.RALTALIX.FRDesignConfig;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO.Packaging;
using System.Linq;
using XDR = DocumentFormat.OpenXml.Drawing.Spreadsheet;
using A = DocumentFormat.OpenXml.Drawing;
using S = DocumentFormat.OpenXml.VariantTypes;
using C = DocumentFormat.OpenXml.CustomProperties;
using DocumentFormat.OpenXml;
using System.Reflection;
using TorvaTra.RALTALIX.FRExcelReport.Properties;
using System.Linq.Expressions;
using System.Xml;

namespace TorvaTra.RALTALIX.FRExcelReport
{
    /// <summary>
    /// Office报表文档Document基类
    /// </summary>
    public abstract class OfficeReportDocument : IDisposable
    {
        #region Protected Field

        /// <summary>
        /// 报表文档Document
        /// </summary>
        protected OpenXmlPackage _document { get; set; }

        /// <summary>
        /// 报表打开设置
        /// </summary>
        protected readonly OpenSettings ReportOpenSettings =
            new OpenSettings() { AutoSave = false, };

        #endregion

        #region Document属性

        /// <summary>
        /// 概要 - 题目
        /// </summary>
        public string Title
        {
            get
            {
                // Only PackageProperties is null-conditional here, so this getter and the ones
                // below throw NullReferenceException when _document is null, for example after
                // Dispose.
                return _document.PackageProperties?.Title;
            }
        }

        /// <summary>
        /// 作者
        /// </summary>
        public string Creator
        {
            get { return _document.PackageProperties?.Creator; }
        }

        /// <summary>
        /// 最近保存者
        /// </summary>
        public string LastModifiedBy
        {
            get { return _document.PackageProperties?.LastModifiedBy; }
        }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? Created
        {
            get { return _document.PackageProperties?.Created; }
        }

        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime? Modified
        {
            get { return _document.PackageProperties?.Modified; }
        }

        #endregion

        /// <summary>
        /// 克隆报表文档
        /// </summary>
        /// <returns>克隆后的报表文档</returns>
        public abstract OfficeReportDocument Clone();

        #region ctor

        /// <summary>
        /// 新建一个报表
        /// </summary>
        public OfficeReportDocument() { }

        /// <summary>
        /// 根据文件新建一个报表
        /// </summary>
        /// <param name="document">Document</param>
        public OfficeReportDocument(OpenXmlPackage document)
        {
            // The package is kept as given, and Dispose later closes and disposes it, so the
            // caller should not close it separately while this instance is in use.
            _document = document;
        }

        #endregion

        /// <summary>
        /// 获取Office报表文档的信息
        /// </summary>
        /// <typeparam name="T">报表文档信息类型</typeparam>
        /// <returns>报表文档信息</returns>
        public OfficeReportConfig GetInfo<T>() where T : OfficeReportConfig, new()
        {
            // 配置
            var doc = new T();

            // Unlike GetCustomProperties, this does not check _document for null first.
            var properties = _document.PackageProperties;

            // When there are no package properties, the core fields keep whatever defaults T's
            // parameterless constructor gave them.
            if (properties != null)
            {
                doc.Title = properties.Title;
                doc.Creator = properties.Creator;
                doc.LastModifiedBy = properties.LastModifiedBy;
                doc.Created = properties.Created;
                doc.Modified = properties.Modified;
            }

            // Custom properties are always assigned; the list is empty rather than null when the
            // package has none.
            doc.CustomProperties = GetCustomProperties();

            return doc;
        }

        #region Get Custom Properties

        /// <summary>
        /// The property is looked up on the runtime type of the package, so any package subclass
        /// that exposes a CustomFilePropertiesPart property works; other types yield null.
        /// </summary>
        private PropertyInfo GetPropertyInfoCustomFilePropertiesPart()
        {
            return _document.GetType().GetProperty(nameof(CustomFilePropertiesPart));
        }
        private CustomFilePropertiesPart GetCustomFilePropertiesPart()
        {
            var propInfo = GetPropertyInfoCustomFilePropertiesPart();

            // A missing property, or one of another type, is reported as null, which callers treat
            // as "no custom properties part".
            if (propInfo == null || propInfo.PropertyType != typeof(CustomFilePropertiesPart))
            {
                return null;
            }

            // This can still be null when the package has no custom properties part yet.
            return (CustomFilePropertiesPart)propInfo.GetValue(_document);
        }

        /// <summary>
        /// 获取Office报表文档的自定义属性信息
        /// </summary>
        /// <returns>报表文档的自定义属性信息</returns>
        public List<CustomDocumentPropertyConfig> GetCustomProperties()
        {
            var list = new List<CustomDocumentPropertyConfig>();

            if (_document == null)
            {
                return list;
            }

            CustomFilePropertiesPart part = GetCustomFilePropertiesPart();
            // A package without a custom properties part, or with an empty one, gives an empty
            // list.
            if (part == null || part.Properties == null) { return list; }

            foreach (var customProperty in part.Properties.Cast<C.CustomDocumentProperty>())
            {
                // Returns the name of the first VariantTypes property holding a value, such as
                // ("VTLPWSTR", element) for a string property, so that SetCustomProperties can
                // later rebuild the same element type from ValuePropertyName.
                var (valuePropertyName, value) = GetCustomPropertyValue(customProperty);
                string valueStr = null;
                if (value != null)
                {
                    // The cast assumes the value element is a leaf text element; only its text is
                    // kept. A property with no value gives a null Value and a null
                    // ValuePropertyName.
                    valueStr = ((OpenXmlLeafTextElement)value).Text;
                }

                var item = new CustomDocumentPropertyConfig()
                {
                    Name = customProperty.Name,
                    FormatId = customProperty.FormatId,
                    LinkTarget = customProperty.LinkTarget,
                    ValuePropertyName = valuePropertyName,
                    Value = valueStr,
                };
                list.Add(item);
            }

            return list;
        }

        #endregion

        #region Save

        /// <summary>
        /// 保存报表文档
        /// </summary>
        /// <param name="path">路径</param>
        /// <exception cref="OfficeReportException"></exception>
        public virtual void Save(string path)
        {
            // A null or empty path fails before the package is touched, with the same message as a
            // failed save.
            if (string.IsNullOrEmpty(path))
            {
                throw new OfficeReportException(Resources.Msg_Err_SaveOfficeReportFailed);
            }
            try
            {
                // SaveAs writes the package to the new path and returns a package for that file,
                // which is closed at once to release it; _document itself stays open.
                this._document.SaveAs(path).Close();
            }
            catch (Exception ex)
            {
                // The inner exception is not attached; only its message is appended after a CRLF.
                throw new OfficeReportException(Resources.Msg_Err_SaveOfficeReportFailed + "\r\n" + ex.Message);
            }
        }

        #endregion

        /// <summary>
        /// 根据报表文档信息设置文档
        /// </summary>
        /// <param name="config">报表文档信息</param>
        public virtual void SetReportConfig(OfficeReportConfig config)
        {
            // A disposed instance or a null config makes this a silent no-op.
            if (_document == null || config == null)
            {
                return;
            }

            // PackageProperties is used without the null check that the getters apply.
            var property = _document.PackageProperties;

            // DB中无数据无法赋值，使用当前时间赋值
            property.Title = config.Title;
            property.Creator = config.Creator;
            property.LastModifiedBy = config.LastModifiedBy;
            // Missing times fall back to the current local time, so a config without dates still
            // yields Created and Modified values.
            property.Created = config.Created ?? DateTime.Now;
            property.Modified = config.Modified ?? DateTime.Now;
        }

        #region Set Custom Properties

        /// <summary>
        /// 设置Office报表文档的自定义属性信息
        /// </summary>
        /// <param name="config">自定义属性信息</param>
        protected virtual void SetCustomProperties(OfficeReportConfig config)
        {
            if (config == null)
            {
                return;
            }

            var configProperties = config.CustomProperties;

            // Returning here means an empty config never creates a custom properties part.
            if (configProperties == null || !configProperties.Any())
            {
                return;
            }

            CustomFilePropertiesPart part = GetCustomFilePropertiesPart();

            if (part == null)
            {
                // The part is created only when there is at least one config entry to write.
                part = _document.AddNewPart<CustomFilePropertiesPart>();
            }

            var properties = new C.Properties();

            if (part.Properties != null)
            {
                // Working on a clone keeps the existing properties and appends to them; the part
                // is then rewritten in full from this copy. Names are not compared, so a config
                // entry whose name already exists becomes a second entry.
                properties = (C.Properties)part.Properties.Clone();
            }

            var propertyId = 2;
            if (properties.Any())
            {
                // New ids continue after the largest existing one. For example, existing ids 2, 3
                // and 5 give 6, then 7 for the next added entry. An empty list starts at 2.
                propertyId = properties.Cast<C.CustomDocumentProperty>().Max(o => o.PropertyId) + 1;
            }

            // Maps each value element's prefix to its namespace URI so that the root can declare
            // each one once.
            var customNamespaces = new Dictionary<string, string>();

            // 填充属性
            foreach (var configItem in configProperties)
            {
                var value = CreateCustomPropertyValue(configItem.ValuePropertyName);

                if (value == null)
                {
                    // An entry whose value type is empty or names no VariantTypes property is
                    // dropped without using up a property id.
                    continue;
                }


                var property = new C.CustomDocumentProperty()
                {
                    Name = configItem.Name,
                    PropertyId = propertyId,
                    FormatId = configItem.FormatId,
                };

                var valueStr = configItem.Value;

                var linkTarget = configItem.LinkTarget;
                if (!string.IsNullOrEmpty(linkTarget))
                {
                    // The subclass may set link data on the property and rewrite the value text
                    // through the ref parameter before that text is assigned below.
                    this.SetLinkTargetToCustomDocumentProperty(property, linkTarget, ref valueStr);
                }

                value.Text = valueStr;
                // The value element is placed in the property slot named by ValuePropertyName,
                // through the cached compiled setter.
                SetCustomPropertyValue(property, configItem.ValuePropertyName, value);
                properties.Append(property);

                // If two value types share a prefix, the first URI seen for that prefix is the one
                // declared.
                if (!customNamespaces.ContainsKey(value.Prefix))
                {
                    customNamespaces.Add(value.Prefix, value.NamespaceUri);
                }

                // Ids advance only for entries that were actually appended, so the ids stay
                // consecutive.
                propertyId++;
            }

            // 重新写入
            var settings = new XmlWriterSettings();
            // Omitting duplicates stops child elements from redeclaring namespaces that the root
            // already declares.
            settings.NamespaceHandling = NamespaceHandling.OmitDuplicates;
            // 自动决定 Xml 片段或者完整的 Xml 文件
            settings.ConformanceLevel = ConformanceLevel.Auto;

            // FileMode.Create replaces the part's previous content, so everything, including the
            // preserved old properties, must be written again below.
            using (var stream = part.GetStream(System.IO.FileMode.Create, System.IO.FileAccess.Write))
            {
                using (XmlWriter writer = XmlWriter.Create(stream, settings))
                {
                    stream.Position = 0;
                    // The true argument writes standalone="yes" in the XML declaration.
                    writer.WriteStartDocument(true);
                    // The root is written without a prefix, which makes the Properties namespace
                    // the default namespace for the document.
                    writer.WriteStartElement(null, properties.LocalName, properties.NamespaceUri);
                    if (customNamespaces.Any())
                    {
                        foreach (var customNamespace in customNamespaces)
                        {
                            // Each value namespace (for example the vt prefix) is declared once on
                            // the root so that nested value elements can use their prefix.
                            writer.WriteAttributeString("xmlns", customNamespace.Key, null, customNamespace.Value);
                        }
                    }
                    var defaultNamespacePrefix = properties.Prefix;
                    foreach (var propertyItem in properties.Elements())
                    {
                        // Every property is written, old and new alike; elements whose prefix
                        // equals the root's prefix are written unprefixed in the default
                        // namespace.
                        AddCustomPropertyElement(writer, propertyItem, defaultNamespacePrefix);
                    }
                    writer.WriteEndElement();

                    //保存
                    writer.WriteEndDocument();
                    writer.Flush();
                }
            }
        }

        /// <summary>
        /// 向XmlWriter添加一个自定义属性元素
        /// </summary>
        /// <param name="writer">XmlWriter</param>
        /// <param name="root">元素</param>
        /// <param name="defaultNamespacePrefix">默认的命名空间前缀</param>
        private static void AddCustomPropertyElement(XmlWriter writer, OpenXmlElement root, string defaultNamespacePrefix)
        {
            if (root == null)
            {
                return;
            }

            // A null prefix lets the writer place the element in the default namespace declared on
            // the root, or in whatever prefix is already in scope for its URI.
            string prefix = string.IsNullOrEmpty(root.Prefix) || root.Prefix == defaultNamespacePrefix ? null : root.Prefix;

            writer.WriteStartElement(prefix, root.LocalName, root.NamespaceUri);

            if (root.HasAttributes)
            {
                foreach (var attribute in root.GetAttributes())
                {
                    string attributePrefix = string.IsNullOrEmpty(attribute.Prefix) || attribute.Prefix == defaultNamespacePrefix ? null : attribute.Prefix;
                    writer.WriteStartAttribute(attributePrefix, attribute.LocalName, attribute.NamespaceUri);
                    writer.WriteValue(attribute.Value);
                }
            }

            // Elements with children are written recursively and their own text is not written;
            // only leaf elements get their inner text.
            if (root.HasChildren)
            {
                foreach (var item in root.Elements())
                {
                    AddCustomPropertyElement(writer, item, defaultNamespacePrefix);
                }
            }
            else
            {
                writer.WriteValue(root.InnerText);
            }

            writer.WriteEndElement();
        }

        //获取所有VT类型命名空间
        /// <summary>
        /// VT命名空间
        /// </summary>
        private static readonly string CustomDocumentPropertyValueNamespace = typeof(S.VTArray).Namespace;

        /// <summary>
        /// 自定义属性的值PropertyInfo集合
        /// </summary>
        private static readonly IEnumerable<PropertyInfo> CustomDocumentPropertyValuePropertyInfos =
            typeof(C.CustomDocumentProperty).GetProperties()
            .Where(o => string.Compare(o.PropertyType.Namespace, CustomDocumentPropertyValueNamespace, StringComparison.OrdinalIgnoreCase) == 0);

        /// <summary>
        /// 创建一个自定义属性的值的创建委托
        /// </summary>
        /// <param name="variantTypePropertyName">自定义属性的值的类型</param>
        /// <returns>自定义属性的值的创建委托</returns>
        private static OpenXmlLeafTextElement CreateCustomPropertyValue(string variantTypePropertyName)
        {
            // Unknown or empty type names give null, and SetCustomProperties then skips the entry.
            var builder = GetCreateCustomPropertyValueFunc(variantTypePropertyName);

            if (builder == null)
            {
                return null;
            }

            return builder.Invoke();
        }

        /// <summary>
        /// 缓存 值创建委托
        /// </summary>
        private static ConcurrentDictionary<string, Func<OpenXmlLeafTextElement>> _createCustomPropertyValueFuncs = new ConcurrentDictionary<string, Func<OpenXmlLeafTextElement>>();

        /// <summary>
        /// 获取一个自定义属性的值的创建委托
        /// </summary>
        /// <param name="variantTypePropertyName">自定义属性的值的类型</param>
        /// <returns>自定义属性的值的创建委托</returns>
        private static Func<OpenXmlLeafTextElement> GetCreateCustomPropertyValueFunc(string variantTypePropertyName)
        {
            if (string.IsNullOrEmpty(variantTypePropertyName))
            {
                return null;
            }

            if (_createCustomPropertyValueFuncs.TryGetValue(variantTypePropertyName, out Func<OpenXmlLeafTextElement> func))
            {
                return func;
            }

            // Names match case-insensitively, but the cache key is the caller's exact string, so
            // "vtlpwstr" and "VTLPWSTR" are cached as separate entries.
            var castPropertyInfo = CustomDocumentPropertyValuePropertyInfos.FirstOrDefault(o => string.Compare(o.Name, variantTypePropertyName, StringComparison.OrdinalIgnoreCase) == 0);
            if (castPropertyInfo == null) { return null; }

            Type type = castPropertyInfo.PropertyType;
            if (type == null) { return null; }

            Type[] typeArguments = new Type[] { };
            ParameterExpression[] parameterExpressions = new ParameterExpression[] { };

            // Looks up the public parameterless constructor, because both arrays are empty.
            ConstructorInfo ci = type.GetConstructor(typeArguments);

            var parameters = parameterExpressions.Take(typeArguments.Length).ToList();

            // Compiles () => new VTxxx() returned as OpenXmlLeafTextElement; a new element is
            // created on each call.
            func = Expression.Lambda<Func<OpenXmlLeafTextElement>>(Expression.New(ci, parameters), parameterExpressions).Compile();
            // If two threads race, both compile a delegate, the first one stored wins, and either
            // delegate works.
            _createCustomPropertyValueFuncs.TryAdd(variantTypePropertyName, func);
            return func;
        }

        /// <summary>
        /// 设置一个自定义属性的值
        /// </summary>
        /// <param name="property">自定义属性</param>
        /// <param name="valuePropertyName">值类型属性名</param>
        /// <param name="value">值</param>
        private static void SetCustomPropertyValue(C.CustomDocumentProperty property, string valuePropertyName, OpenXmlLeafTextElement value)
        {
            // A null property or empty name leaves the property unchanged.
            if (property == null || string.IsNullOrEmpty(valuePropertyName))
            {
                return;
            }

            var method = GetSetCustomPropertyValueAction(valuePropertyName);

            if (method == null)
            {
                return;
            }

            method.Invoke(property, value);
        }

        /// <summary>
        /// 缓存 值设置委托
        /// </summary>
        private static ConcurrentDictionary<string, Action<object, object>> _setCustomPropertyValueFuncs = new ConcurrentDictionary<string, Action<object, object>>();

        /// <summary>
        /// 获取一个自定义属性的值设置委托
        /// </summary>
        /// <param name="valuePropertyName">自定义属性的值类型</param>
        /// <returns>自定义属性的值的设置委托</returns>
        private static Action<object, object> GetSetCustomPropertyValueAction(string valuePropertyName)
        {
            if (string.IsNullOrEmpty(valuePropertyName))
            {
                return null;
            }

            if (_setCustomPropertyValueFuncs.TryGetValue(valuePropertyName, out var func))
            {
                return func;
            }

            ParameterExpression tar = Expression.Parameter(typeof(object), "target");
            ParameterExpression val = Expression.Parameter(typeof(object), "value");
            // Builds ((CustomDocumentProperty)target).<valuePropertyName>; Expression.Property
            // throws ArgumentException if no such property exists.
            MemberExpression prop = Expression.Property(Expression.Convert(tar, typeof(C.CustomDocumentProperty)), valuePropertyName);
            // The value is converted to the slot's own type, so a value element of a different
            // type throws InvalidCastException when the delegate runs.
            UnaryExpression castValue = Expression.Convert(val, prop.Type);
            BinaryExpression assign = Expression.Assign(prop, castValue);
            // The compiled delegate takes object arguments so that one cached delegate type serves
            // every value slot.
            func = Expression.Lambda<Action<object, object>>(assign, tar, val).Compile();
            _setCustomPropertyValueFuncs.TryAdd(valuePropertyName, func);
            return func;
        }

        /// <summary>
        /// 获取自定义属性的值类型
        /// </summary>
        /// <param name="customDocumentProperty">自定义属性</param>
        /// <returns>自定义属性的值类型</returns>
        private static (string valuePropertyName, object value) GetCustomPropertyValue(C.CustomDocumentProperty customDocumentProperty)
        {
            // The first non-null slot wins; reflection gives no guaranteed property order, so the
            // result is only unambiguous when a single slot is set.
            foreach (var infoItem in CustomDocumentPropertyValuePropertyInfos)
            {
                var value = infoItem.GetValue(customDocumentProperty);

                if (value != null)
                {
                    return (infoItem.Name, value);
                }
            }

            // A property with no VariantTypes value returns (null, null).
            return (null, null);
        }

        /// <summary>
        /// 设置自定义属性的链接目标类型
        /// </summary>
        /// <param name="property">自定义属性</param>
        /// <param name="linkTarget">链接目标</param>
        /// <param name="text">自定义属性的值</param>
        protected abstract void SetLinkTargetToCustomDocumentProperty(C.CustomDocumentProperty property, string linkTarget, ref string text);

        #endregion

        #region IDisposable Support

        /// <summary>
        /// Makes Dispose idempotent, so that later calls do nothing.
        /// </summary>
        private bool disposedValue;

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                // The package is touched only on an explicit Dispose; during finalization it may
                // already have been finalized itself.
                if (disposing)
                {
                    if (_document != null)
                    {
                        _document.Close();
                        _document.Dispose();
                        // After this, GetCustomProperties returns an empty list and
                        // SetReportConfig does nothing, while the property getters throw.
                        _document = null;
                    }
                }
                disposedValue = true;
            }
        }

        ~OfficeReportDocument()
        {
            // 不更改此代码。请将清理代码放入以上 Dispose(bool disposing) 中。
            Dispose(false);
        }

        // 添加此代码以正确实现可处置模式。
        public void Dispose()
        {
            // 不更改此代码。请将清理代码放入以上 Dispose(bool disposing) 中。
            Dispose(true);
            // The finalizer is no longer needed once the package has been released.
            GC.SuppressFinalize(this);
        }

        #endregion

    }
}
