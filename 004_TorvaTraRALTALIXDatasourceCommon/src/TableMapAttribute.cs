/*
 * Attribute naming a table, allowed only on classes; a class may carry several, each with its own
 * Name.
 */
using System;

namespace TorvaTra.RALTALIX.DatasourceCommon
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class TableMapAttribute : Attribute
    {
        public string Name { get; set; }

        /// <summary>
        /// Leaves Name null unless set through the property.
        /// </summary>
        public TableMapAttribute()
        {
        }

        public TableMapAttribute(string name)
        {
            Name = name;
        }
    }
}
