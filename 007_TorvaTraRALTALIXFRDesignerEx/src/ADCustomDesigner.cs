/*
 * Builds a weekly replication-schedule grid inside a data band. The grid is a 25-column FastReport
 * table: a header row lists hours 0 to 23, and every further row holds one day-of-week cell plus
 * 24 hour cells. The three public entry points, for sites, replication connections and site links,
 * differ only in the three data source names and the value converter they pass to
 * SetReplicationSchedule. That method walks related data sources four levels deep (band source,
 * day rows, hours, hour details) through InitDataSource. It writes converted Times values into the
 * hour cells and attaches the finished table to the band last.
 */
using System;
using System.Linq;

using FastReport;
using FastReport.Data;
using FastReport.Table;
using FastReport.Utils;

using TorvaTra.RALTALIX.FRDesignerEx.Exceptions;
using TorvaTra.RALTALIX.FRDesignerEx.Properties;

namespace TorvaTra.RALTALIX.FRDesignerEx
{
    public class ADCustomDesigner : CustomDesigner
    {
        /// <summary>
        /// Name of Site ReplicationSchedule (root) DataSource.
        /// </summary>
        public string DSNameSiteSchedule { get; set; } = "AD_Site_ReplicationSchedule_Data";

        /// <summary>
        /// Name of Site ReplicationSchedule (Hours) DataSource.
        /// </summary>
        public string DSNameSiteScheduleHours { get; set; } = "AD_Site_ReplicationSchedule_Hours";

        /// <summary>
        /// Name of Site ReplicationSchedule (Hours Data) DataSource.
        /// </summary>
        public string DSNameSiteScheduleHoursData { get; set; } = "AD_Site_ReplicationSchedule_Hours_Data";

        /// <summary>
        /// Name of ReplicationConnection ReplicationSchedule (root) DataSource.
        /// </summary>
        public string DSNameReplicationConnectionSchedule { get; set; } = "AD_ReplicationConnection_ReplicationSchedule_Data";

        /// <summary>
        /// Name of ReplicationConnection ReplicationSchedule (Hours) DataSource.
        /// </summary>
        public string DSNameReplicationConnectionScheduleHours { get; set; } = "AD_ReplicationConnection_ReplicationSchedule_Hours";

        /// <summary>
        /// Name of ReplicationConnection ReplicationSchedule (Hours Data) DataSource.
        /// </summary>
        public string DSNameReplicationConnectionScheduleHoursData { get; set; } = "AD_ReplicationConnection_ReplicationSchedule_Hours_Data";

        /// <summary>
        /// Name of SiteLink ReplicationSchedule (root) DataSource.
        /// </summary>
        public string DSNameSiteLinkSchedule { get; set; } = "AD_SiteLink_ReplicationSchedule_Data";

        /// <summary>
        /// Name of SiteLink ReplicationSchedule (Hours) DataSource.
        /// </summary>
        public string DSNameSiteLinkScheduleHours { get; set; } = "AD_SiteLink_ReplicationSchedule_Hours";

        /// <summary>
        /// Name of SiteLink ReplicationSchedule (Hours Data) DataSource.
        /// </summary>
        public string DSNameSiteLinkScheduleHoursData { get; set; } = "AD_SiteLink_ReplicationSchedule_Hours_Data";

        /// <summary>
        /// Column width of ReplicationSchedule Table's hour columns.
        /// </summary>
        public float ScheduleTableHourColWidth = Units.Centimeters * 0.75f;

        /// <summary>
        /// Column width of ReplicationSchedule Table's DayOfWeek column.
        /// </summary>
        public float ScheduleTableDayOfWeekColWidth = Units.Centimeters * 0.5f;

        public ADCustomDesigner(Report report) : base(report)
        {
        }
        public void SetSiteReplicationSchedule(DataBand band, float top, float left, Style hourStyle, Style dayOfWeekStyle, Style valueStyle)
        {
            SetReplicationSchedule(band, top, left, hourStyle, dayOfWeekStyle, valueStyle,
                TranslateDayOfWeek, ConvertScheduleValue,
                DSNameSiteSchedule, DSNameSiteScheduleHours, DSNameSiteScheduleHoursData);
        }
        public void SetReplicationConnectionSchedule(DataBand band, float top, float left, Style hourStyle, Style dayOfWeekStyle, Style valueStyle)
        {
            SetReplicationSchedule(band, top, left, hourStyle, dayOfWeekStyle, valueStyle,
                TranslateDayOfWeek, ConvertScheduleValue,
                DSNameReplicationConnectionSchedule, DSNameReplicationConnectionScheduleHours, DSNameReplicationConnectionScheduleHoursData);
        }
        public void SetSiteLinkReplicationSchedule(DataBand band, float top, float left, Style hourStyle, Style dayOfWeekStyle, Style valueStyle)
        {
            // Site links use the single-mark converter rather than the three-line bar used for
            // sites and replication connections.
            SetReplicationSchedule(band, top, left, hourStyle, dayOfWeekStyle, valueStyle,
                TranslateDayOfWeek, ConvertSiteLinkScheduleValue,
                DSNameSiteLinkSchedule, DSNameSiteLinkScheduleHours, DSNameSiteLinkScheduleHoursData);
        }
        /// <summary>
        /// Nothing is drawn unless the band has a data source with a relation to the root source.
        /// Null converter functions are allowed and fall back to identity. InitDataSource throws,
        /// rather than returning null, when a named data source or a needed relation is not found
        /// in the report.
        /// </summary>
        public void SetReplicationSchedule(
            DataBand band, float top, float left, Style hourStyle, Style dayOfWeekStyle, Style valueStyle,
            Func<string, string> translateDayOfWeekFunc,
            Func<string, string> createValueFunc,
            string rootDataSourceName, string hoursDataSourceName, string hourDetailDataSourceName)
        {
            // Any missing band or empty source name silently leaves the band untouched.
            if(band == null || string.IsNullOrEmpty(rootDataSourceName) ||
                string.IsNullOrEmpty(hoursDataSourceName) || string.IsNullOrEmpty(hourDetailDataSourceName))
            {
                return;
            }

            DataSourceBase dataSource = band.DataSource;
            if (dataSource == null)
            {
                return;
            }

            // Binding the root source through its relation with the band's own source limits the
            // day rows to those belonging to the band's current record.
            var d1 = InitDataSource(dataSource.Name, rootDataSourceName);
            // With no day rows the method returns before any table exists, so the band gets no
            // table at all, not even the hour header.
            if (d1 == null || !d1.HasMoreRows)
            {
                return;
            }

            translateDayOfWeekFunc ??= (o) => o;
            createValueFunc ??= (o) => o;

            // Table行
            var table = CreateScheduleTable(hourStyle);
            // Top and Left are positions inside the band, taken as given by the caller.
            table.Top = top;
            table.Left = left;
            // Each root record becomes one table row, in the order the root source yields them.
            while (d1.HasMoreRows)
            {
                var tableRow = CreateTableRow();
                tableRow.MinHeight = Units.Centimeters * 0.5f;
                table.Rows.Add(tableRow);

                // Table行Headerセル
                string dayOfWeek = (string)_report.GetColumnValue($"{ rootDataSourceName }.DayOfTheWeek");
                TableCell dayOfWeekCell = CreateTableCell();
                dayOfWeekCell.ApplyStyle(dayOfWeekStyle);
                dayOfWeekCell.Text = translateDayOfWeekFunc(dayOfWeek);
                dayOfWeekCell.VertAlign = VertAlign.Center;
                dayOfWeekCell.HorzAlign = HorzAlign.Center;
                tableRow.AddChild(dayOfWeekCell);

                // Table行Bodyセル
                for (int i = 0; i < 24; i++)
                {
                    // All 24 hour cells are created empty first, so ChildObjects indexes 1 to 24
                    // exist for every row and hours without detail records stay blank.
                    TableCell valueCell = CreateTableCell();
                    valueCell.ApplyStyle(valueStyle);
                    valueCell.VertAlign = VertAlign.Bottom;
                    valueCell.HorzAlign = HorzAlign.Center;
                    tableRow.AddChild(valueCell);
                }

                // The hours source is re-initialised for each day row, which binds it to the
                // current root record through their relation.
                var hoursDataSource = InitDataSource(
                    rootDataSourceName, hoursDataSourceName);
                if (hoursDataSource == null)
                {
                    // 親子リレーションシップが無い場合、当日から次のレコードにTableセルの行を切り替える
                    d1.Next();
                    continue;
                }

                // Details are sorted on the Hour expression with no filter. When two records carry
                // the same hour, the later one's text overwrites the earlier one in the cell.
                var d2 = InitDataSource(
                    hoursDataSourceName, hourDetailDataSourceName,
                    default, $"[{hourDetailDataSourceName}.Hour]");
                // The day row is kept in the table even here, with all its hour cells left blank.
                if (d2 == null || !d2.HasMoreRows)
                {
                    // Hours下層レコード(値レコード)が無い場合、当日から次のレコードにTableセルの行を切り替える
                    d1.Next();
                    continue;
                }

                // Example: a detail record with Hour "5" and Times "2" fills ChildObjects[6], the
                // sixth hour column after the day cell. A record with Hour "24" or "x" is skipped
                // without touching any cell.
                while (d2.HasMoreRows)
                {
                    // 設定時刻を取得
                    string h = (string)_report.GetColumnValue($"{ hourDetailDataSourceName }.Hour");
                    // Hourが数値変換不可、二十四時間超過の場合
                    if (string.IsNullOrEmpty(h) || !int.TryParse(h, out var hour) || hour > 23)
                    {
                        // 次の親子リレーションシップに切り替える
                        d2.Next();
                        continue;
                    }
                    // 当日の値セルを取得 (1-HourはHeaderセルが位置することによるずれ [1- = + 0 - 1])
                    var cell = tableRow.ChildObjects[hour + 1] as TableCell;
                    if (cell == null)
                    {
                        // 次の親子リレーションシップに切り替える
                        d2.Next();
                        continue;
                    }
                    // 用意した変換関数を使って値をセルTextに設定する                   
                    string times = (string)_report.GetColumnValue($"{ hourDetailDataSourceName }.Times");
                    // With ConvertScheduleValue a non-numeric Times yields null text; with the
                    // site-link converter it yields an empty string.
                    cell.Text = createValueFunc(times);

                    // 次の親子リレーションシップに切り替える
                    d2.Next();
                }

                // 次のレコードに切り替える
                d1.Next();
            }
            // The table is added only after every row is built, so the band never holds a
            // half-filled grid.
            band.AddChild(table);
        }
        /// <summary>
        /// ReplicationScheduleのTableObjectを作成する。
        /// </summary>
        /// <param name="hourStyle">Hour行のスタイル</param>
        /// <returns>作成されたTableObject</returns>
        TableObject CreateScheduleTable(Style hourStyle)
        {
            // Column 0 holds the day name and is narrower (0.5 cm by default); the 24 hour columns
            // default to 0.75 cm each.
            TableObject tbl = CreateTable();
            // 列数 WeekDay列 + 時間24列
            SetTableColumns(ref tbl, 25, ScheduleTableHourColWidth);
            // WeekDay列の列幅を調整
            tbl.Columns[0].Width = ScheduleTableDayOfWeekColWidth;

            // 見出し行
            TableRow headerRow = CreateTableRow();
            // 見出し行の先頭セル (WeekDay列)
            headerRow.AddChild(CreateTableCell());
            for (int i = 0; i < 24; i++)
            {
                TableCell cell = CreateTableCell();
                // 時、スタイルに従ってセル作る
                cell.Text = i.ToString();
                cell.ApplyStyle(hourStyle);
                cell.VertAlign = VertAlign.Bottom;
                cell.HorzAlign = HorzAlign.Center;
                headerRow.AddChild(cell);
            }
            // The header is row 0, so data rows added by the caller start at index 1. CreateTable
            // sets RepeatHeaders to false, so the header is not repeated after a page break.
            tbl.Rows.Add(headerRow);
            return tbl;
        }
        /// <summary>
        /// DayOfWeekのローカライズ文字を取得する。
        /// </summary>
        /// <param name="value">DayOfWeek値</param>
        /// <returns>ローカライズ後のDayOfWeek</returns>
        protected string TranslateDayOfWeek(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            // Enum.Parse ignores case and also accepts numeric strings, so "monday" and "1" both
            // map to index 1 of the abbreviated names. Any input that fails to parse or to index
            // the array falls through to return the input unchanged.
            try
            {
                // 英語のDayOfWeek値より、
                object dow = Enum.Parse(typeof(DayOfWeek), value, true);
                // 現地化DayOfWeek名を作成する。 
                return dayOfWeekNames[(int)dow];
            }
            catch
            {
            }
            return value;
        }
        /// <summary>
        /// ReplicationScheduleの値を整理、変換する。
        /// </summary>
        /// <param name="value">変換前のReplicationSchedule値</param>
        /// <returns>変換後のReplicationSchedule値</returns>
        protected static string ConvertScheduleValue(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }
            // The three entries become three text lines, top to bottom. They are filled from the
            // bottom up so that the bottom-aligned cell shows a bar whose height grows with the
            // value.
            string[] others = new string[] { string.Empty, string.Empty, string.Empty };
            if (!int.TryParse(value.Trim(), out var intValue))
            {
                return null;
            }
            else
            {
                // Example: "2" sets entries 2 and 1, giving an empty top line and a mark on each
                // of the two lower lines. Any value of 3 or more fills all three lines, and 0 or a
                // negative value gives three empty lines.
                if (intValue > 0)
                {
                    others[2] = "■";
                }
                if (intValue > 1)
                {
                    others[1] = "■";
                }
                if (intValue > 2)
                {
                    others[0] = "■";
                }
                return string.Join("\r\n", others);
            }
        }
        /// <summary>
        /// Any positive integer gives one mark; empty, non-numeric, zero or negative input gives an
        /// empty string, never null.
        /// </summary>
        protected static string ConvertSiteLinkScheduleValue(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }
            if (!int.TryParse(value.Trim(), out var intValue))
            {
                return string.Empty;
            }
            else
            {
                if (intValue > 0)
                {
                    return "■";
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Read once when the type is initialised, so a later change of culture does not affect it.
        /// The array is indexed by the DayOfWeek value, with Sunday at 0.
        /// </summary>
        static readonly string[] dayOfWeekNames = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.AbbreviatedDayNames;
    }
}
