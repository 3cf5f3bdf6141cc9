/*
 * Attribute holding a column name plus key and max-length flags; without AttributeUsage it may
 * appear once on any target.
 */
namespace TorvaTra.RALTALIX.DatasourceCommon
{
    public class ColumnMapAttribute : System.Attribute
    {
        public string Name { get; set; }
        public bool IsKey { get; set; }
        public bool IsMaxLength { get; set; }

        /// <summary>
        /// Leaves Name null unless set through the property.
        /// </summary>
        public ColumnMapAttribute()
        {
        }

        public ColumnMapAttribute(string name)
        {
            Name = name;
        }

    }
}
