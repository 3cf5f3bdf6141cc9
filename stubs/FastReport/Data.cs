// Stand-in for the FastReport report engine (its data sources): written from the calls in parts
// 006 and 007, not the engine's code. A data source here is one DataTable registered through
// Report.RegisterData.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;

namespace FastReport.Data
{
    /// <summary>
    /// Iterates the rows of one table: all of them, or after Init those that pass the filter,
    /// belong to the parent's current row and come in the sort's order.
    /// </summary>
    public class DataSourceBase
    {
        private readonly DataTable _table;
        private List<DataRow> _rows;
        private int _index;

        internal DataSourceBase(DataTable table)
        {
            _table = table;
            _rows = table.Rows.Cast<DataRow>().ToList();
        }

        public string Name => _table.TableName;
        public int RowCount => _rows.Count;
        public bool HasMoreRows => _index < _rows.Count;
        internal int CurrentRowNo => _index;
        internal DataRow CurrentRow => HasMoreRows ? _rows[_index] : null;
        internal DataTable Table => _table;

        public void Next()
        {
            _index++;
        }

        /// <summary>
        /// Starts over on every row that passes the filter (a DataTable.Select expression).
        /// </summary>
        public void Init(string filter, SortCollection sort)
        {
            Init(null, filter, sort);
        }

        /// <summary>
        /// Starts over on the rows related to the parent's current row.
        /// </summary>
        public void Init(Relation relation, string filter, SortCollection sort)
        {
            IEnumerable<DataRow> rows = string.IsNullOrEmpty(filter) ? _table.Rows.Cast<DataRow>() : _table.Select(filter);
            if (relation != null)
            {
                DataRow parent = relation.ParentDataSource.CurrentRow;
                rows = rows.Where(r => parent != null && relation.ChildColumns.Select((c, i) =>
                    Equals(r[c], parent[relation.ParentColumns[i]])).All(o => o));
            }
            if (sort != null)
            {
                foreach (Sort s in sort)
                {
                    string column = ColumnName(s.Expression);
                    rows = rows is IOrderedEnumerable<DataRow> o
                        ? o.ThenBy(r => Value(r, column), Comparer<object>.Default)
                        : rows.OrderBy(r => Value(r, column), Comparer<object>.Default);
                }
            }
            _rows = rows.ToList();
            _index = 0;
        }

        /// <summary>
        /// The current row's value of the column; DBNull reads as null.
        /// </summary>
        internal object GetValue(string column)
        {
            DataRow row = CurrentRow;
            return row == null ? null : Value(row, column);
        }

        private static object Value(DataRow row, string column)
        {
            object v = row[column];
            return v == DBNull.Value ? null : v;
        }

        /// <summary>
        /// "[Source.Column]" or "Source.Column" gives "Column".
        /// </summary>
        private string ColumnName(string expression)
        {
            string e = expression.Trim().TrimStart('[').TrimEnd(']');
            return e.StartsWith(Name + ".", StringComparison.OrdinalIgnoreCase) ? e.Substring(Name.Length + 1) : e;
        }
    }

    /// <summary>
    /// A parent-child link between two data sources over matching columns.
    /// </summary>
    public class Relation
    {
        internal Relation(DataSourceBase parent, DataSourceBase child, string[] parentColumns, string[] childColumns)
        {
            ParentDataSource = parent;
            ChildDataSource = child;
            ParentColumns = parentColumns;
            ChildColumns = childColumns;
        }

        public DataSourceBase ParentDataSource { get; }
        public DataSourceBase ChildDataSource { get; }
        public string[] ParentColumns { get; }
        public string[] ChildColumns { get; }
    }

    public class RelationCollection : Collection<Relation>
    {
    }

    /// <summary>
    /// Sorts rows by the value of the column the expression names, in ascending order.
    /// </summary>
    public class Sort
    {
        public Sort(string expression)
        {
            Expression = expression;
        }

        public string Expression { get; }
    }

    public class SortCollection : Collection<Sort>
    {
    }
}
