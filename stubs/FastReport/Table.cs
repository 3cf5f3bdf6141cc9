// Stand-in for the FastReport report engine (its table objects): written from the calls in parts
// 006 and 007, not the engine's code.
using System.Collections.Generic;
using System.Linq;
using FastReport.Utils;

namespace FastReport.Table
{
    /// <summary>
    /// A grid of rows and columns. Its width is the sum of its columns and its height the sum of
    /// its rows.
    /// </summary>
    public class TableObject : ReportComponentBase
    {
        public TableObject()
        {
            Columns = new ObjectCollection<TableColumn>(this);
            Rows = new ObjectCollection<TableRow>(this);
        }

        public ObjectCollection<TableColumn> Columns { get; }
        public ObjectCollection<TableRow> Rows { get; }
        public int ColumnCount => Columns.Count;
        public bool RepeatHeaders { get; set; }

        /// <summary>
        /// Follows the columns; setting it changes nothing.
        /// </summary>
        public override float Width
        {
            get { return Columns.Sum(c => c.Width); }
            set { }
        }

        /// <summary>
        /// Follows the rows; setting it changes nothing.
        /// </summary>
        public override float Height
        {
            get { return Rows.Sum(r => System.Math.Max(r.Height, r.MinHeight)); }
            set { }
        }

        internal override IEnumerable<Base> Children => Columns.Cast<Base>().Concat(Rows);
    }

    public class TableColumn : ComponentBase
    {
        public TableColumn()
        {
            Width = 2.5f * Units.Centimeters;
        }

        public bool AutoSize { get; set; }
    }

    public class TableRow : ComponentBase
    {
        public TableRow()
        {
            ChildObjects = new ObjectCollection<Base>(this);
        }

        public ObjectCollection<Base> ChildObjects { get; }
        public bool AutoSize { get; set; }
        public bool CanBreak { get; set; }
        public float MinHeight { get; set; }
        public float MaxHeight { get; set; }

        internal override IEnumerable<Base> Children => ChildObjects;

        public void AddChild(Base child)
        {
            ChildObjects.Add(child);
        }
    }

    /// <summary>
    /// A text cell that spans one or more columns and rows.
    /// </summary>
    public class TableCell : TextObject
    {
        public int ColSpan { get; set; } = 1;
        public int RowSpan { get; set; } = 1;
    }
}
