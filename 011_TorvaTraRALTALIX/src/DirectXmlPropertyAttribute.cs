using System;

namespace TorvaTra.RALTALIX {
    /// <summary>
    /// AllowMultiple lets one property carry several of these attributes; DirectXmlPropertyInfo
    /// holds only the single instance passed to its constructor.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public class DirectXmlPropertyAttribute: Attribute {
        /// <summary>
        /// Order defaults to 0, so properties that leave it unset all share the same position.
        /// </summary>
        public DirectXmlPropertyAttribute(int order = 0) {
            _order = order;
        }

        /// <summary>
        /// Order has no setter, so the constructor argument is the only way to set it.
        /// </summary>
        private int _order = 0;

        /// <summary>
        /// 排序序号（影響XML產生的元素順序）。
        /// </summary>
        public virtual int Order { get { return _order; } }

        /// <summary>
        /// 排序正向序號（影響讀取 XML 後，集合屬性中的元素排序）。
        /// </summary>
        public virtual int Asc { get; set; }

        /// <summary>
        /// 排序反向序號（影響讀取 XML 後，集合屬性中的元素排序）。
        /// </summary>
        public virtual int Desc { get; set; }

        /// <summary>
        /// 應用於 ByNameSourceValue， 指定使用哪一個 ByNameSourceItem 屬性名稱對應的來源來取值及設值。
        /// </summary>
        public virtual string SourceName { get; set; }

        /// <summary>
        /// 預設值。
        /// </summary>
        public virtual string Default { get; set; }

        /// <summary>
        /// 當屬性類別為集合時，指定巢狀的內容所解析的類別以判斷子元素名稱。
        /// </summary>
        public virtual string ChildSourceName { get; set; }

        /// <summary>
        /// 忽略這個屬性的解析。
        /// </summary>
        public virtual bool IgnoreXml { get; set; }

        /// <summary>
        /// 自訂這個屬性元素的名稱（未指定時使用屬性名稱）。
        /// </summary>
        public virtual string ElementName { get; set; }

        /// <summary>
        /// 忽略即使有數值的情況下都產生 XML 元素。
        /// </summary>
        public virtual bool Ignore { get; set; }

        /// <summary>
        /// 強制讓這個屬性的元素名稱以父類別的開頭名稱為自身父類別名稱。
        /// </summary>
        public virtual bool WithParentElementName { get; set; }

        /// <summary>
        /// 強制讓這個屬性的元素名稱以父類別的開頭名稱為前綴文字。
        /// </summary>
        public virtual bool WithParentPrefix { get; set; }

        /// <summary>
        /// 不要繼承父類別中定義的名稱屬性。
        /// </summary>
        public virtual bool NotInheritPropertyName { get; set; }

        /// <summary>
        /// 不要使用屬性名稱作為建立XML的元素名稱。
        /// </summary>
        public virtual bool WithoutPropertyNameElement { get; set; }

        /// <summary>
        /// 自訂取值方法（格式：類別名稱方法名稱 或 自訂方法名稱）。
        /// </summary>
        public virtual string SetMethod { get; set; }

        /// <summary>
        /// 自訂轉換方法（格式：類別名稱方法名稱 或 自訂方法名稱）。
        /// </summary>
        public virtual string ConvertMethod { get; set; }

        /// <summary>
        /// 自訂轉換方法所在的類別。
        /// </summary>
        public virtual Type ConvertMethodClass { get; set; }
    }
}
