/*
 * Builds FastReport table objects inside a data band from three linked data sources that describe
 * tables, their rows and their cells, and also offers a helper that adds a full-width text line.
 * SetGPOReportTable takes the band's data source name, and ConvertDSToList walks the table, row
 * and cell sources through the report's column values into GPOReportTable, GPOReportTableRow and
 * GPOReportTableCell objects. CreateGPOReportTable then renders them, starting from the table
 * whose TableId is 0. A cell that carries a SubTableId splits its parent: the rows gathered so far
 * become one table, the referenced table is rendered recursively one level deeper, and the
 * parent's remaining rows follow as another table. Every piece is placed at the band's current
 * calculated height, so the order of AddChild calls is the visual order from top to bottom.
 */
using FastReport;
using FastReport.Data;
using FastReport.Table;
using FastReport.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace TorvaTra.RALTALIX.FRDesignerEx.GPOReport {
    /// <summary>
    /// GPO结果Report的快速设计工具
    /// </summary>
    public class GPOReportCustomDesigner : CustomDesigner {
        #region 公有属性/默认值
        /// <summary>
        /// 数据集对用的名称(被转换成ReportTables集合)
        /// </summary>
        public string DsNameTable { get; set; } = "GPOReport_Tables_Data";
        /// <summary>
        /// 数据集对用的名称(被转换成ReportTableRows集合)
        /// </summary>
        public string DsNameTableRow { get; set; } = "GPOReport_Rows_Data";
        /// <summary>
        /// 数据集对用的名称(被转换成ReportTableCells集合)
        /// </summary>
        public string DsNameTableCol { get; set; } = "GPOReport_Cells_Data";
        /// <summary>
        /// 表格中表头样式
        /// </summary>
        public Style TableHeaderStyle { get; set; }
        /// <summary>
        /// 表格中值的样式
        /// </summary>
        public Style TableValueStyle { get; set; }
        /// <summary>
        /// 子表中表头样式
        /// </summary>
        public Style SubTableHeaderStyle { get; set; }
        /// <summary>
        /// 子表中值的样式
        /// </summary>
        public Style SubTableValueStyle { get; set; }
        /// <summary>
        /// 表格列最小宽度(以厘米为单位)
        /// </summary>
        public float TableCellMinWidth { get; set; } = 1F * Units.Centimeters;
        /// <summary>
        /// 单元最大内容长度(大于该值将被截断)
        /// </summary>
        public int MaxCellValueLength { get; set; }
        #endregion
        #region 构造函数/初始化
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="report"></param>
        public GPOReportCustomDesigner(Report report) : base(report) { }
        #endregion
        #region 设置表格数据
        /// <summary>
        /// 生成带标题的文本控件
        /// </summary>
        /// <param name="band">带容器</param>
        /// <param name="top">距离带头顶部距离</param>
        /// <param name="left">距离带头左侧距离</param>
        /// <param name="value">值</param>
        /// <param name="style">样式</param>
        public void SetGPOReportText(BandBase band, float top, float left, string value, Style style) {
            if (band == null)
                return;
            // The width runs from left to the band's right edge, and the Right anchor keeps the
            // text stretching with the band.
            TextObject textObj = CreateTextObject(top, left, band.Width - left, style);
            textObj.Text = value;
            textObj.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            band.AddChild(textObj);
        }
        /// <summary>
        /// 设置GPOReport的表格数据
        /// </summary>
        /// <param name="band">指定带容器</param>
        /// <param name="left">距离表格左侧距离/缩进量</param>
        /// <param name="hierarchyLevel">表格缩进层级</param>
        public void SetGPOReportTable(DataBand band, float left, int hierarchyLevel) {
            if (band == null)
                return;
            //获取父数据报表
            DataSourceBase parentDS = band.DataSource;
            // A missing or empty data source means nothing to draw; the parent name taken below is
            // what the table data source is initialized from.
            if (parentDS == null || parentDS.RowCount == 0)
                return;
            // Rendering starts at TableId 0; tables with other ids are drawn only when a cell
            // refers to them through SubTableId.
            string parent = parentDS.Name;
            //获取数据集
            List<GPOReportTable> tables = this.ConvertDSToList(parent);
            //创建表格
            CreateGPOReportTable(band, 0, tables, left, hierarchyLevel, 0);
        }
        /// <summary>
        /// 提取数据集转换成集合
        /// </summary>
        /// <param name="parent"></param>
        /// <returns></returns>
        private List<GPOReportTable> ConvertDSToList(string parent) {
            List<GPOReportTable> result = new List<GPOReportTable>();
            //初始化表格数据集
            DataSourceBase tableDS = base.InitDataSource(parent, DsNameTable);
            if (tableDS == null)
                return result;
            // Three nested cursors: the row source is re-initialized from DsNameTable inside each
            // table iteration, and the cell source from DsNameTableRow inside each row iteration.
            // Every loop must call Next on its own source, on the skip paths too, or it would
            // never end.
            while (tableDS.HasMoreRows) {
                // Values are read by "source.column" name from the report; ids that do not parse
                // become -1 through ConvertIndexToInt.
                string strTableId = (string)_report.GetColumnValue($"{DsNameTable}.TableId");
                string tableClass = (string)_report.GetColumnValue($"{DsNameTable}.TableClass");
                GPOReportTable table = new GPOReportTable() {
                    TableId = ConvertIndexToInt(strTableId),
                    TableClass = tableClass,
                };
                //初始化表格行数据集
                DataSourceBase rowDS = base.InitDataSource(DsNameTable, DsNameTableRow);
                // A table with no rows is skipped and never added to the result, so a SubTableId
                // pointing at it later finds nothing.
                if (rowDS == null || rowDS.RowCount == 0) {
                    tableDS.Next();
                    continue;
                }
                while (rowDS.HasMoreRows) {
                    string strIndex = (string)_report.GetColumnValue($"{DsNameTableRow}.Index");
                    string strIsHeader = (string)_report.GetColumnValue($"{DsNameTableRow}.IsHeader");
                    bool bIsHeader;
                    // bool.TryParse accepts only true/false text, in any letter case; anything
                    // else, null included, counts as a data row.
                    if (!bool.TryParse(strIsHeader, out bIsHeader))
                        bIsHeader = false;
                    GPOReportTableRow row = new GPOReportTableRow() {
                        Index = ConvertIndexToInt(strIndex),
                        IsHeader = bIsHeader,
                    };
                    //初始化单元格数据集
                    DataSourceBase colDS = base.InitDataSource(DsNameTableRow, DsNameTableCol);
                    // Rows without cells are likewise dropped and never added to the table.
                    if (colDS == null || colDS.RowCount == 0) {
                        rowDS.Next();
                        continue;
                    }
                    while (colDS.HasMoreRows) {
                        string strCellIndex = (string)_report.GetColumnValue($"{DsNameTableCol}.Index");
                        string strCellColSpan = (string)_report.GetColumnValue($"{DsNameTableCol}.ColSpan");
                        string strCellRowSpan = (string)_report.GetColumnValue($"{DsNameTableCol}.RowSpan");
                        string cellValue = (string)_report.GetColumnValue($"{DsNameTableCol}.Value");
                        string cellFont = (string)_report.GetColumnValue($"{DsNameTableCol}.Font");
                        string strSubTableId = (string)_report.GetColumnValue($"{DsNameTableCol}.SubTableId");
                        int? subTableId = null;
                        // SubTableId stays null unless the text parses as an integer; a non-null
                        // value is what later triggers sub-table rendering.
                        if (!string.IsNullOrEmpty(strSubTableId) && int.TryParse(strSubTableId, out var tmpSubTableId))
                            subTableId = tmpSubTableId;
                        GPOReportTableCell cell = new GPOReportTableCell() {
                            Index = ConvertIndexToInt(strCellIndex),
                            Value = cellValue,
                            Font = cellFont,
                            SubTableId = subTableId,
                        };
                        // Unparseable spans leave ColSpan and RowSpan at 0, which
                        // CreateGPOReportTable treats like 1 because it only copies values above
                        // 1.
                        if (int.TryParse(strCellColSpan, out int colSpan))
                            cell.ColSpan = colSpan;
                        if (int.TryParse(strCellRowSpan, out int rowSpan))
                            cell.RowSpan = rowSpan;
                        row.AddCell(cell);
                        colDS.Next();
                    }
                    table.AddRow(row);
                    rowDS.Next();
                }
                result.Add(table);
                tableDS.Next();
            }
            return result;
        }
        /// <summary>
        /// 将字符串转换为int
        /// </summary>
        /// <param name="strIndex"></param>
        /// <param name="defaultIndex">转换失败的默认值</param>
        /// <returns></returns>
        private int ConvertIndexToInt(string strIndex, int defaultIndex = -1) {
            // Example: "3" gives 3, while "" or "x" give defaultIndex (-1 unless passed), so such
            // rows and cells sort ahead of all non-negative indexes.
            if (!int.TryParse(strIndex, out int index))
                index = defaultIndex;
            return index;
        }
        /// <summary>
        /// 创建表格
        /// </summary>
        /// <param name="band">带容器</param>
        /// <param name="tableId">需要创建的表ID(null则不创建)</param>
        /// <param name="tables">表格所有数据集(子级表格也包含)</param>
        /// <param name="left">距离表格左侧距离/缩进量</param>
        /// <param name="hierarchyLevel">缩进层级</param>
        /// <param name="subTableHierarchyLevel">子表缩进层级(根表一直是0，对应的子表=根表缩进层级+1)</param>
        private TableObject CreateGPOReportTable(DataBand band, int? tableId, IEnumerable<GPOReportTable> tables, float left, int hierarchyLevel, int subTableHierarchyLevel) {
            // A null tableId returns null here, which ends the recursion for ordinary cells; an
            // unknown id or a table without rows also returns null.
            if (tables == null || !tables.Any() || tableId == null)
                return null;
            // With duplicate TableIds, only the first match in list order is rendered.
            GPOReportTable table = tables.FirstOrDefault(o => o.TableId == tableId);
            if (table == null)
                return null;
            //提取本级表格数据
            string tableClass = table.TableClass;
            List<GPOReportTableRow> rows = table.Rows;
            if (rows == null || !rows.Any())
                return null;
            //获取表格样式
            Style headerStyle = TableHeaderStyle?.Clone();
            Style valueStyle = TableValueStyle?.Clone();
            // These defaults hold when TableClass matches none of the cases in SetTableStyle:
            // inner lines stay and no separator is added.
            bool visibleInnerLine = true;//是否可见内部单元格线(第一行和第一列的线要特殊处理)
            float separator = 0F;//本级表格与上级表格距离
            SetTableStyle(tableClass, ref headerStyle, ref valueStyle, ref visibleInnerLine, ref separator);
            //生成表格表行二位数组
            List<TableCell[]> list = new List<TableCell[]>();
            // Rows and cells are placed in Index order, not in data-source order.
            foreach (var row in rows.OrderBy(o => o.Index)) {
                List<TableCell> rowCells = new List<TableCell>();
                foreach (var cell in row.Cells.OrderBy(o => o.Index)) {
                    //生成单元格
                    TableCell tabCell = CreateTableCell();
                    // Header rows take the header style only when one exists; otherwise, and for
                    // data rows, the value style is applied if present.
                    if (row.IsHeader && headerStyle != null)
                        tabCell.ApplyStyle(headerStyle);
                    else if (valueStyle != null)
                        tabCell.ApplyStyle(valueStyle);
                    //判断是否包含子表
                    if (cell.SubTableId != null) {
                        // A sub-table reference ends the current row. Cells before it are flushed,
                        // with the rows collected so far, into one display table, and the list is
                        // cleared once that table exists. The referenced table is then drawn below
                        // at subTableHierarchyLevel + 1, and the break skips the rest of this row,
                        // including the referencing cell itself.
                        if (rowCells.Any())
                            list.Add(rowCells.ToArray());
                        rowCells.Clear();
                        //移除内部线
                        if (!visibleInnerLine)
                            RemoveInnerLine(ref list);
                        //创建表格
                        if (CreateDisplayTable(list, band, left, hierarchyLevel, subTableHierarchyLevel) != null)
                            list?.Clear();
                        //处理子表格
                        CreateGPOReportTable(band, cell.SubTableId, tables, left, hierarchyLevel, subTableHierarchyLevel + 1);
                        break;
                    }
                    //表头加粗单独处理
                    if (cell.Font.ToLower(System.Globalization.CultureInfo.CurrentCulture) == "bold")
                        tabCell.Font = new Font(tabCell.Font, FontStyle.Bold);
                    // Cells whose Font text is "bold" in any letter case get a bold version of the
                    // font the style gave them.
                    string txtValue = cell.Value;
                    // A MaxCellValueLength of 0 or less disables truncation; with 5, "abcdefgh"
                    // becomes "abcde".
                    if (MaxCellValueLength > 0 && !string.IsNullOrEmpty(txtValue) && txtValue.Length > MaxCellValueLength)
                        txtValue = txtValue.Substring(0, MaxCellValueLength);
                    tabCell.Text = txtValue;
                    // Spans of 0 or 1 leave the TableCell at its own default span.
                    if (cell.ColSpan > 1)
                        tabCell.ColSpan = cell.ColSpan;
                    if (cell.RowSpan > 1)
                        tabCell.RowSpan = cell.RowSpan;
                    rowCells.Add(tabCell);
                }
                // A row that ended in a sub-table reference was already flushed and cleared, so
                // only ordinary rows are added here.
                if (rowCells != null && rowCells.Any())
                    list.Add(rowCells.ToArray());
            }
            //移除内部线
            if (!visibleInnerLine)
                RemoveInnerLine(ref list);
            // Rows left after the last sub-table form the final table of this level; the result is
            // null when every row was already flushed.
            var tableObj = CreateDisplayTable(list, band, left, hierarchyLevel, subTableHierarchyLevel);
            // The spacer container goes below everything drawn for this level, nested sub-tables
            // included, so the next content starts 0.25 cm lower for the sub-table classes.
            if (separator > 0F) {
                float top = band.CalcHeight();
                ContainerObject separatorObj = CreateSeparatorContainer(top, separator);
                band.AddChild(separatorObj);
            }
            return tableObj;
        }
        /// <summary>
        /// 移除列表中表格的内部线
        /// </summary>
        /// <param name="list"></param>
        private void RemoveInnerLine(ref List<TableCell[]> list) {
            // The row arrays are treated as a grid. In each row, every cell but the first loses
            // its left line and every cell but the last loses its right line; across rows, all
            // rows but the first lose top lines and all but the last lose bottom lines. Example:
            // in a 2 by 3 grid the middle top cell keeps only its top line, so only the outer
            // frame stays.
            int topCount = list.Count;
            //先优先处理一行带所有对象的内部线
            if (topCount > 0) {
                for (int i = 0; topCount > i; i++) {
                    var array = list[i];
                    int tcCount = array.Count();
                    if (tcCount > 0) {
                        //处理左边垂直线
                        for (int tc = 1; tcCount > tc; tc++) {
                            var border = array[tc].Border;
                            border.Lines -= BorderLines.Left;
                        }
                        //处理右边垂直线
                        for (int tc = 0; tcCount - 1 > tc; tc++) {
                            var border = array[tc].Border;
                            border.Lines -= BorderLines.Right;
                        }
                    }
                }
            }
            //处理一列对象都在数组中的内部线
            if (topCount > 1) {
                //处理底边水平线
                for (int i = 1; topCount > i; i++) {
                    // ConvertAll serves only to visit each cell; its returned array is discarded,
                    // and the change is made through each cell's Border.
                    Array.ConvertAll(list[i], o => {
                        var border = o.Border;
                        border.Lines -= BorderLines.Top;
                        return border.Lines;
                    });
                }
                //处理上边水平线
                for (int i = 0; topCount - 1 > i; i++) {
                    Array.ConvertAll(list[i], o => {
                        var border = o.Border;
                        border.Lines -= BorderLines.Bottom;
                        return border.Lines;
                    });
                }
            }
        }
        /// <summary>
        /// 根据类型设置表格样式
        /// </summary>
        /// <param name="tableClass">类型</param>
        /// <param name="headerStyle">表头样式</param>
        /// <param name="valueStyle">表格值样式</param>
        /// <param name="visibleInnerLine">是否可见内部单元格线(第一行和第一列的线要特殊处理)</param>
        /// <param name="separator">本级表格与上级表格距离</param>
        private void SetTableStyle(string tableClass, ref Style headerStyle, ref Style valueStyle, ref bool visibleInnerLine, ref float separator) {
            // A null or empty class keeps the caller's defaults, and so does any class other than
            // the three cases below.
            if (string.IsNullOrEmpty(tableClass))
                return;
            // Matching ignores letter case. "subtable" and "subtable3" keep inner lines, while
            // "subtable_frame" hides them so RemoveInnerLine leaves only the outer frame. The
            // sub-table styles are assigned as they are, without cloning, and may be null.
            switch (tableClass.ToLower(System.Globalization.CultureInfo.CurrentCulture)) {
                case "subtable":
                case "subtable3":
                    headerStyle = this.SubTableHeaderStyle;
                    valueStyle = this.SubTableValueStyle;
                    visibleInnerLine = true;
                    separator = 0.25F * Units.Centimeters;
                    break;
                case "subtable_frame":
                    headerStyle = this.SubTableHeaderStyle;
                    valueStyle = this.SubTableValueStyle;
                    visibleInnerLine = false;
                    separator = 0.25F * Units.Centimeters;
                    break;
            }
        }
        /// <summary>
        /// 根据数据集生成表格对象
        /// </summary>
        /// <param name="list"></param>
        /// <param name="band"></param>
        /// <param name="left"></param>
        /// <param name="hierarchyLevel"></param>
        /// <param name="subTableHierarchyLevel">子表缩进层级(根表一直是0，子表缩要+1)</param>
        private TableObject CreateDisplayTable(List<TableCell[]> list, DataBand band, float left, int hierarchyLevel, int subTableHierarchyLevel) {
            // An empty list returns null, which CreateGPOReportTable uses to tell whether a table
            // was drawn before clearing the list.
            if (list == null || !list.Any())
                return null;
            // Example: with band.Indent 0.5 cm, hierarchyLevel 3 gives an indent of 1 cm, so the
            // width cap is band.Width minus 1 cm minus left; levels 0 and 1 both give no indent.
            float indent = hierarchyLevel == 0 ? 0F : band.Indent * (hierarchyLevel - 1);
            float maxTableWidth = band.Width - indent - left;
            // The widest row, counted in column spans, fixes the column count. Example: rows
            // spanning 4 and 2 columns give 4 columns, and the loop below widens the last cell of
            // the second row by 2 so every row fills the grid.
            int maxColCount = list.Max(row => row.Sum(cell => cell.ColSpan));
            TableObject table = CreateTable();
            table.Left = left;
            SetTableColumns(ref table, maxColCount, 0F);
            for (int row = 0; list.Count > row; row++) {
                var array = list[row];
                if (array == null || array.Length == 0)
                    continue;
                int count = array.Sum(o => o.ColSpan);
                if (maxColCount > count) {
                    var cell = array.Last();
                    cell.ColSpan += maxColCount - count;
                }
                TableRow tabRow = CreateTableRow();
                table.Rows.Add(tabRow);
                foreach (var cell in array)
                    tabRow.AddChild(cell);
            }
            // Column widths are fitted between TableCellMinWidth and the width cap only after all
            // rows are in place.
            AdjustTableColumnWidth(ref table, TableCellMinWidth, maxTableWidth);
            //需要处理子表在最左端
            if (subTableHierarchyLevel > 0) {
                // Sub-tables move right by band.Indent per nesting level, and the space is taken
                // from the first column and the total width so the right edge stays put. Example:
                // an Indent of 0.5 cm at sub level 2 moves Left by 1 cm and narrows column 0 by 1
                // cm.
                float indentValue = band.Indent;
                if (indentValue > 0F) {
                    float offset = indentValue * subTableHierarchyLevel;
                    table.Columns[0].Width -= offset;
                    table.Width -= offset;
                    table.Left += offset;
                }
            }
            // Top comes from the band's calculated height before this table is added, which stacks
            // it under the objects added earlier.
            float top = band.CalcHeight();
            table.Top = top;
            band.AddChild(table);
            return table;
        }

        #endregion
    }
    #region 数据模型定义

    /// <summary>
    /// Table node keyed by TableId; Rows exposes the same list that AddRow appends to, in read
    /// order.
    /// </summary>
    public class GPOReportTable {
        public int TableId { get; set; }
        public string TableClass { get; set; }
        public List<GPOReportTableRow> Rows { get => _rows; }
        public void AddRow(GPOReportTableRow row) {
            _rows.Add(row);
        }
        private List<GPOReportTableRow> _rows = new List<GPOReportTableRow>();
    }
    /// <summary>
    /// Row node; Index orders rows and IsHeader selects the header style.
    /// </summary>
    public class GPOReportTableRow {
        public int Index { get; set; }
        public bool IsHeader { get; set; }
        public List<GPOReportTableCell> Cells { get => _cells; }
        public void AddCell(GPOReportTableCell cell) {
            _cells.Add(cell);
        }
        private List<GPOReportTableCell> _cells = new List<GPOReportTableCell>();
    }
    /// <summary>
    /// Cell data as read; ColSpan and RowSpan stay 0 when not given, and a non-null SubTableId
    /// makes this cell a link to another table rather than content.
    /// </summary>
    public class GPOReportTableCell {
        public int Index { get; set; }
        public int ColSpan { get; set; }
        public int RowSpan { get; set; }
        public string Value { get; set; }
        public string Font { get; set; }
        public int? SubTableId { get; set; }
    }
    #endregion
}
