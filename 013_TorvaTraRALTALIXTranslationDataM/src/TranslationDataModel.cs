/*
 * Three plain entity classes describe rows of three tables through TableMap and ColumnMap
 * attributes, which name each table and column and mark keys. Label translations are keyed by
 * xpath, value translations by an integer id, and translation map rows by xpath. The value
 * translation and map tables both have a translation_group column.
 */
using System;
using TorvaTra.RALTALIX.DatasourceCommon;

namespace TorvaTra.RALTALIX.TranslationDataModel
{
    [TableMap("m_label_translation")]
    public class LabelTranslationEntity
    {
        /// <summary>
        /// With xpath as the only key, each xpath has at most one label row.
        /// </summary>
        [ColumnMap("xpath", IsKey = true, IsMaxLength = true)]
        public string XPath
        {
            get;
            set;
        }

        /// <summary>
        /// The property name differs from its column name, so the ColumnMap attribute ties it to
        /// display_label.
        /// </summary>
        [ColumnMap("display_label", IsMaxLength = true)]
        public string DisplayLable
        {
            get;
            set;
        }
    }

    [TableMap("m_value_translation")]
    public class ValueTranslationEntity
    {
        [ColumnMap("id", IsKey = true)]
        public int Id
        {
            get;
            set;
        }

        [ColumnMap("translation_group", IsMaxLength = true)]
        public string Group
        {
            get;
            set;
        }

        [ColumnMap("source", IsMaxLength = true)]
        public string Source
        {
            get;
            set;
        }

        [ColumnMap("display_value", IsMaxLength = true)]
        public string DisplayValue
        {
            get;
            set;
        }

        /// <summary>
        /// This is stored as an int rather than a bool.
        /// </summary>
        [ColumnMap("is_default")]
        public int IsDefault
        {
            get;
            set;
        }
    }

    [TableMap("m_value_translation_map")]
    public class ValueTranslationMapEntity
    {
        /// <summary>
        /// Being the sole key, each xpath has at most one map row.
        /// </summary>
        [ColumnMap("xpath", IsKey = true, IsMaxLength = true)]
        public string XPath
        {
            get;
            set;
        }

        [ColumnMap("translation_type")]
        public int Type
        {
            get;
            set;
        }

        [ColumnMap("translation_group", IsMaxLength = true)]
        public string TranslationGroup
        {
            get;
            set;
        }

        [ColumnMap("class_name", IsMaxLength = true)]
        public string ClassName
        {
            get;
            set;
        }

        [ColumnMap("method_name", IsMaxLength = true)]
        public string MethodName
        {
            get;
            set;
        }
    }
}
