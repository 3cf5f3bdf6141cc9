// Stand-in for the FastReport report engine (the Report class): written from the calls in parts
// 006 and 007, not the engine's code. It runs no report scripts and lays out no bands: Prepare
// lays the registered data out as text pages, one for each data source, that the exports write.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using FastReport.Data;
using FastReport.Export;

namespace FastReport
{
    /// <summary>
    /// The report's data sources and their relations.
    /// </summary>
    public class Dictionary
    {
        public RelationCollection Relations { get; } = new RelationCollection();
        internal List<DataSourceBase> DataSources { get; } = new List<DataSourceBase>();
    }

    /// <summary>
    /// One prepared page: a title and rows of cell texts, the first row holding the column names.
    /// </summary>
    internal class PreparedPage
    {
        public string Title { get; set; }
        public List<string[]> Rows { get; } = new List<string[]>();
    }

    public class Report : Base, IDisposable
    {
        private readonly Dictionary<string, object> _parameters = new Dictionary<string, object>();
        private readonly List<PreparedPage> _preparedPages = new List<PreparedPage>();
        private XDocument _design;

        public Report()
        {
            Pages = new ObjectCollection<PageBase>(this);
        }

        public Dictionary Dictionary { get; } = new Dictionary();
        public StyleCollection Styles { get; } = new StyleCollection();
        public ObjectCollection<PageBase> Pages { get; }

        /// <summary>
        /// The design file last loaded.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// The prepared pages; an empty report gives one empty page, so every export has a page.
        /// </summary>
        internal IReadOnlyList<PreparedPage> PreparedPages =>
            _preparedPages.Count > 0 ? _preparedPages : new List<PreparedPage> { new PreparedPage() };

        /// <summary>
        /// Loads a design (.frx): the file must be an XML document; it is kept with its name.
        /// </summary>
        public void Load(string fileName)
        {
            _design = XDocument.Load(fileName);
            FileName = fileName;
        }

        /// <summary>
        /// Makes each table of the data set a data source, and each relation between its tables a
        /// relation between those sources.
        /// </summary>
        public void RegisterData(DataSet data)
        {
            foreach (DataTable table in data.Tables)
            {
                Dictionary.DataSources.Add(new DataSourceBase(table));
            }
            foreach (DataRelation r in data.Relations)
            {
                Dictionary.Relations.Add(new Relation(
                    Find(r.ParentTable), Find(r.ChildTable),
                    r.ParentColumns.Select(c => c.ColumnName).ToArray(),
                    r.ChildColumns.Select(c => c.ColumnName).ToArray()));
            }
        }

        private DataSourceBase Find(DataTable table)
        {
            return Dictionary.DataSources.Last(d => d.Table == table);
        }

        /// <summary>
        /// The first data source with the name, whatever its case; null when there is none.
        /// </summary>
        public DataSourceBase GetDataSource(string name)
        {
            return Dictionary.DataSources.FirstOrDefault(d => string.Equals(d.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Reads "Source.Column" from the source's current row.
        /// </summary>
        public object GetColumnValue(string complexName)
        {
            DataSourceBase source = Dictionary.DataSources
                .Where(d => complexName.StartsWith(d.Name + ".", StringComparison.OrdinalIgnoreCase))
                .OrderByDescending(d => d.Name.Length).FirstOrDefault();
            if (source == null)
            {
                throw new ArgumentException("Unknown column: " + complexName, nameof(complexName));
            }
            return source.GetValue(complexName.Substring(source.Name.Length + 1));
        }

        public object GetParameterValue(string complexName)
        {
            return _parameters.TryGetValue(complexName, out var value) ? value : null;
        }

        public void SetParameterValue(string complexName, object value)
        {
            _parameters[complexName] = value;
        }

        /// <summary>
        /// Lays each data source out as a page: its name, its column names, then one line per row.
        /// Returns false when a design was not loaded.
        /// </summary>
        public bool Prepare()
        {
            _preparedPages.Clear();
            if (_design == null)
            {
                return false;
            }
            foreach (var source in Dictionary.DataSources)
            {
                var page = new PreparedPage { Title = source.Name };
                page.Rows.Add(source.Table.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray());
                foreach (DataRow row in source.Table.Rows)
                {
                    page.Rows.Add(row.ItemArray.Select(v => v == DBNull.Value ? string.Empty : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray());
                }
                _preparedPages.Add(page);
            }
            return true;
        }

        public void Export(ExportBase export, Stream stream)
        {
            export.Export(this, stream);
        }

        public void Export(ExportBase export, string fileName)
        {
            using (var stream = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite))
            {
                Export(export, stream);
            }
        }

        public void Dispose()
        {
            _preparedPages.Clear();
            Dictionary.DataSources.Clear();
            Dictionary.Relations.Clear();
        }
    }
}
