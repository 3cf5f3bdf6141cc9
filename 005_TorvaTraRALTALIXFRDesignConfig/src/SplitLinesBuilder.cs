/*
 * Stores multi-line text as rows of a SplitLines table inside a caller's DataSet, one row per
 * line, keyed by an Id plus a zero-based Index. The constructor creates the table and adds it to
 * the DataSet. A caller then puts a column from CreateLinkParentKeyColumn into its own table and
 * links it to Id with AddForeignKeyConstraint. GetNextId returns one past the largest Id,
 * SetSplitLines writes lines under an Id, and disposing releases the table.
 */
using System;
using System.Data;
using System.Linq;

namespace TorvaTra.RALTALIX.FRDesignConfig
{
    public class SplitLinesBuilder : IDisposable
    {
        public const string TableName = "SplitLines";
        public const string IdColumnName = "Id";
        public const string IndexColumnName = "Index";
        public const string ValueColumnName = "Value";
        public const string ForeinKeyConstraintNameForamat = "{0}_{1}_Lines_FK";
        DataTable _table;
        public DataColumn IdColumn { get; private set; }
        public DataColumn IndexColumn { get; private set; }
        public DataColumn ValueColumn { get; private set; }
        /// <summary>
        /// Adding to a DataSet that already holds a table named SplitLines throws, so each DataSet
        /// gets one builder.
        /// </summary>
        public SplitLinesBuilder(DataSet dataSet)
        {
            _table = new DataTable(TableName);
            this.IdColumn = new DataColumn()
            {
                ColumnName = IdColumnName,
                DataType = typeof(int)
            };
            this.IndexColumn = new DataColumn()
            {
                ColumnName = IndexColumnName,
                DataType = typeof(int)
            };
            this.ValueColumn = new DataColumn()
            {
                ColumnName = ValueColumnName,
                DataType = typeof(string)
            };
            _table.Columns.Add(this.IdColumn);
            _table.Columns.Add(this.IndexColumn);
            _table.Columns.Add(this.ValueColumn);
            dataSet.Tables.Add(_table);
        }

        /// <summary>
        /// The column takes the Id column's int type so the foreign key types match, and it is
        /// unique so each parent row owns one set of lines.
        /// </summary>
        public DataColumn CreateLinkParentKeyColumn(string name)
        {
            return new DataColumn()
            {
                ColumnName = name,
                DataType = this.IdColumn.DataType,
                Unique = true
            };
        }

        /// <summary>
        /// parentColumn must already be in a table, because that table's name goes into the
        /// constraint name; table "Doc" with column "Note" gives "Doc_Note_Lines_FK".
        /// </summary>
        public void AddForeignKeyConstraint(DataColumn parentColumn)
        {
            ForeignKeyConstraint fkConstraint = new ForeignKeyConstraint(
                string.Format(ForeinKeyConstraintNameForamat, parentColumn.Table.TableName, parentColumn.ColumnName),
                parentColumn,
                this.IdColumn);
            _table.Constraints.Add(fkConstraint);
        }

        public long GetNextId()
        {
            long result = 0;
            // The filter keeps rows whose Id equals the largest Id, so an empty table leaves the
            // result at 0, and Ids 0, 0 and 3 give 4.
            DataRow[] maxIdRows = _table.Select("Id=MAX(Id)");
            if (maxIdRows != null && maxIdRows.Any())
            {
                DataRow row = maxIdRows[0];
                if (row != null)
                {
                    result = (int)row[IdColumnName] + 1;
                }
            }
            return result;
        }

        public void SetSplitLines(long id, string value)
        {
            int index = 0;
            // "\r\n" becomes "\n" before splitting, so "a\r\nb" gives "a" at index 0 and "b" at
            // index 1, while an empty string gives one empty row and null gives one row with a
            // null item.
            foreach (var item in value?.Replace("\r\n", "\n")?.Split('\n') ?? new string[1])
            {
                var row = _table.NewRow();
                row[IdColumnName] = id;
                row[IndexColumnName] = index;
                row[ValueColumnName] = item;
                _table.Rows.Add(row);
                index++;
            }
        }


        #region IDisposable Support
        private bool disposedValue = false; // 偵測多餘的呼叫

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                // Only an explicit Dispose call releases the table, because the finalizer passes
                // false.
                if (disposing)
                {
                    if (_table != null)
                    {
                        _table.Dispose();
                        _table = null;
                    }
                }

                disposedValue = true;
            }
        }

        ~SplitLinesBuilder()
        {
            // 請勿變更此程式碼。請將清除程式碼放入上方的 Dispose(bool disposing) 中。
            Dispose(false);
        }

        // 加入此程式碼的目的在正確實作可處置模式。
        public void Dispose()
        {
            // 請勿變更此程式碼。請將清除程式碼放入上方的 Dispose(bool disposing) 中。
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
