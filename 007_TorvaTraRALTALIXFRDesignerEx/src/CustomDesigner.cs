using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using TorvaTra.RALTALIX.FRDesignerEx.Exceptions;
using TorvaTra.RALTALIX.FRDesignerEx.Properties;

using FastReport;
using FastReport.Data;
using FastReport.Table;
using FastReport.Utils;

namespace TorvaTra.RALTALIX.FRDesignerEx
{
    /// <summary>
    /// Base for the report layout helpers. It holds the target report and shared factories for text
    /// objects, tables, rows, cells and columns.
    /// </summary>
    public class CustomDesigner
    {
        /// <summary>
        /// The smallest indentation unit in FR-Generator.
        /// </summary>
        public static readonly float MinIndent = 0.25f * Units.Centimeters;

        /// <summary>
        /// The smallest line spacing unit in FR-Generator.
        /// </summary>
        public static readonly float MinLineSpacing = 0.25f * Units.Centimeters;

        /// <summary>
        /// The smallest spacing unit in FR-Generator.
        /// </summary>
        public static readonly float MinUnit = 0.25f * Units.Centimeters;
        /// <summary>
        /// Logo Image's horizonal align.
        /// </summary>
        public enum LogoImageHorizontalAlign
        {
            None = 0,
            Left = 1,
            Center = 2,
            Right = 3
        }
        /// <summary>
        /// Logo Image's location.
        /// </summary>
        public enum LogoImageLocation
        {
            None = 0,
            Header = 1,
            Footer = 2
        }

        protected Report _report;

        public CustomDesigner(Report report)
        {
            _report = report;
        }

        #region --- Util and Helper (inner method) ---

        /// <summary>
        /// Init datasource.
        /// </summary>
        /// <param name="parent">Name of parent datasource.</param>
        /// <param name="name">Name of current datasource.</param>
        /// <param name="filter">Filter expression.</param>
        /// <param name="sorts">Sort field names.</param>
        /// <returns>Datasource object.</returns>
        public DataSourceBase InitDataSource(string parent, string name, string filter = null, params string[] sorts)
        {
            SortCollection sc = null;
            if (sorts != null)
            {
                sc = new SortCollection();
                foreach (string s in sorts)
                {
                    sc.Add(new Sort(s));
                }
            }
            return InitDataSource(parent, name, filter, sc);
        }
        public DataSourceBase InitDataSource(string parent, string name, string filter, SortCollection sortCollection)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            // Throws when the named source is not found, instead of returning null. Null is
            // returned only for an empty name.
            var d = _report.GetDataSource(name);
            if (d == null)
            {
                throw new DataSourceNotFoundException(Resources.Msg_Err_NotFoundDataSource);
            }
            // With a parent, the source is filtered to the parent's current row through the
            // relation, and the call throws if no relation exists.
            if (!string.IsNullOrEmpty(parent))
            {
                // 親Datasourceが引数指定された場合、親子リレーションシップを取得する
                var r = GetRelation(parent, name);
                if (r == null)
                {
                    throw new FRDesignerExtensionException(Resources.Msg_Err_NotFoundDataSourceRelation);
                }
                d.Init(r, filter, sortCollection);
            }
            else
            {
                d.Init(filter, sortCollection);
            }
            return d;
        }
        /// <summary>
        /// Gets the datasource relation.
        /// </summary>
        /// <param name="parent">Name of parent datasource.</param>
        /// <param name="child">Name of child datasource.</param>
        /// <returns>Datasource relation object.</returns>
        public Relation GetRelation(string parent, string child)
        {
            if (string.IsNullOrEmpty(parent) || string.IsNullOrEmpty(child))
            {
                return null;
            }
            var relations = _report?.Dictionary?.Relations;
            if (relations == null || relations.Count == 0)
            {
                return null;
            }
            // Matching ignores case, and when several relations match, the first one wins.
            return relations.Cast<Relation>().FirstOrDefault(
                o => string.Compare(o.ParentDataSource?.Name, parent, StringComparison.OrdinalIgnoreCase) == 0 &&
                string.Compare(o.ChildDataSource?.Name, child, StringComparison.OrdinalIgnoreCase) == 0);
        }
        /// <summary>
        /// Gets the report's style object by name.
        /// </summary>
        /// <param name="name">Name of the style.</param>
        /// <returns>Style object.</returns>
        public Style GetStyle(string name)
        {
            return GetStyle(name, _report);
        }
        public static Style GetStyle(TextObjectBase text)
        {
            var report = text.Report;
            return GetStyle(text.Style, report);
        }
        /// <summary>
        /// Gets the report's style object by name.
        /// </summary>
        /// <param name="name">Name of the style.</param>
        /// <param name="report">The FastReport.Report object.</param>
        /// <returns>Style object.</returns>
        public static Style GetStyle(string name, Report report)
        {
            if (report == null || string.IsNullOrEmpty(name))
            {
                return null;
            }
            var sc = report.Styles;
            if (sc == null)
            {
                return null;
            }
            // Returns the first style whose name matches without regard to case.
            foreach (Style s in sc)
            {
                if (string.Compare(s.Name, name, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return s;
                }
            }
            return null;
        }
        /// <summary>
        /// Turns on all border lines of the component, except the top line unless the band is the first row
        /// and the bottom line unless the band is the last row.
        /// </summary>
        /// <param name="band"></param>
        /// <param name="component"></param>
        public static void SetStyleInnerLineOff(BandBase band, ReportComponentBase component)
        {
            if (band == null || component == null)
            {
                return;
            }

            // This changes the component's own Border object in place.
            Border border = component.Border;
            // "新式罫線" ON
            border.Lines = BorderLines.All;
            // "新式罫線" First Band変の「上」off
            if (!band.IsFirstRow)
            {
                border.Lines &= ~BorderLines.Top;
            }
            // "新式罫線" Last Bandの「下」off
            if (!band.IsLastRow)
            {
                border.Lines &= ~BorderLines.Bottom;
            }
        }
        /// <summary>
        /// Gets the report object's parent Band.
        /// </summary>
        /// <param name="child">The object.</param>
        /// <returns>The parent Band of specified object.</returns>
        public BandBase GetParentBand(Base child)
        {
            if (child == null)
            {
                return null;
            }
            var parent = child.Parent;
            if (parent == null || typeof(BandBase).IsAssignableFrom(parent.GetType()) == false)
            {
                return null;
            }
            return parent as BandBase;
        }
        /// <summary>
        /// Inserts desired page to specified position.
        /// </summary>
        /// <param name="index">Insert position.</param>
        /// <param name="page">The page object.</param>
        public void InsertPage(int index, PageBase page)
        {
            var pages = _report.Pages;
            if (pages == null)
            {
                return;
            }
            int targetIndex = index;
            if (targetIndex > pages.Count)
            {
                targetIndex = pages.Count;
            }
            pages.Insert(targetIndex, page);
        }
        /// <summary>
        /// Adds parent cell(s), set heiarchy and adjusts the width of the specified TextObject.
        /// </summary>
        /// <param name="band"></param>
        /// <param name="textObject"></param>
        /// <param name="indent">Level of indent of the specified TextObject.</param>
        /// <param name="indentWidth">Indentation width.</param>
        /// <param name="indentStyle">Cell's style.</param>
        public void MakeHierarchy(BandBase band, TextObject textObject, int indent, float indentWidth, Style indentStyle)
        {
            if (band == null || textObject == null || indent < 1 || indentWidth <= 0)
            {
                return;
            }
            float width = textObject.Width;
            if (width <= 0 || indentWidth >= width)
            {
                return;
            }
            float left = textObject.Left;
            // For example, width 5 cm and indentWidth 1 cm give pCount 5. One slot is kept for the
            // text, which leaves 4, and that is capped at indent.
            int pCount = (int)Math.Floor(width / indentWidth);
            if (pCount < 2)
            {
                return;
            }

            // 親数セル自分自身を引く
            pCount--;
            pCount = indent > pCount ? pCount : indent;

            // 親セルを作るなら、TextObjectの幅を調整する
            textObject.Width = width - (pCount * indentWidth);
            textObject.Left = left + (pCount * indentWidth);

            for (int p = 0; p < pCount; p++)
            {
                //親セルを作成
                var parent = CreateTextObject(0, left + (p * indentWidth), indentWidth, indentStyle);
                band.AddChild(parent);
            }
        }
        /// <summary>
        /// Process the path of the FastReport format file (frf) for FastReport Designer / Preview.
        /// </summary>
        /// <param name="path">The frf file path</param>
        /// <returns>Path of a mixed environment of Designer and Preview</returns>
        public string ConvertReadableConfigPath(string path)
        {
            // パスNullであるため、そのまま
            if (string.IsNullOrEmpty(path))
            {
                return path;
            }
            // パスファイル存在しない場合、PreviewのカレントディレクトリにFilePathを結合して、再度検索する
            if (!File.Exists(path))
            {
                var fileName = _report.FileName;
                if (!string.IsNullOrEmpty(fileName))
                {
                    // Takes the folder that contains the report file.
                    var dir = Directory.GetParent(fileName);
                    if (dir != null)
                    {
                        return Path.Combine(dir.FullName, path);
                    }
                }
            }
            // 最初から、Designerで使える場合
            return path;
        }
        /// <summary>
        /// Breaks the long description into several parts.
        /// </summary>
        /// <param name="textObject">The target TextObject</param>
        /// <param name="threshold">If the string length of TextObject.Text is greater than this value, it responds.</param>
        /// <param name="separator">String to break</param>
        /// <param name="max">Maximum number of descriptions</param>
        /// <param name="style">The Style object for a new TextObject.</param>
        /// <returns>True : Applied, False : No change</returns>
        public static bool BreakTextObject(TextObjectBase textObject, int threshold, string separator, int max, Style style)
        {
            // Keeps the first max parts in the original object and moves each further group of up
            // to max parts into a new TextObject placed below the band's content.
            string text = textObject?.Text;
            if (text == null)
            {
                return false;
            }
            if (threshold >= text.Count())
            {
                return false;
            }

            var parent = textObject.Parent;
            if (parent == null || typeof(BandBase).IsAssignableFrom(parent.GetType()) == false)
            {
                return false;
            }

            // 変更前の値情報を控えておく
            BandBase band = parent as BandBase;
            string[] parts = text.Split(new string[] { separator }, StringSplitOptions.None);
            int maximum = parts.Length;
            int current = 0;
            // If max is zero or negative, nothing is changed.
            if (max < 1 || max >= maximum)
            {
                return false;
            }
            float width = textObject.Width;
            float left = textObject.Left;
            AnchorStyles anchor = textObject.Anchor;
            bool canBreak = textObject.CanBreak;
            bool canGrow = textObject.CanGrow;
            bool canShrink = textObject.CanShrink;

            // 先頭のmax件だけを残す
            textObject.Text = string.Join(separator, parts.Take(max));
            textObject.GrowToBottom = false;
            current += max;
            while (maximum > current)
            {
                int cnt = maximum - current;
                cnt = cnt >= max ? max : cnt;
                string concatStr = string.Join(separator, parts.Skip(current).Take(cnt));
                var tx = new TextObject();
                if (style != null)
                {
                    tx.ApplyStyle(style);
                }
                // The band height is measured again each time, so each new object sits below the
                // one added just before.
                float height = band.CalcHeight();
                tx.Height = Units.Centimeters * 0.5f;
                tx.Anchor = anchor;
                tx.CanBreak = canBreak;
                tx.CanGrow = canGrow;
                tx.CanShrink = canShrink;
                tx.Text = concatStr;
                tx.Top = height;
                tx.Left = left;
                tx.Width = width;
                band.AddChild(tx);
                current += cnt;
            }
            return true;
        }
        /// <summary>
        /// Automatically adjusts the column width of the specified Table.
        /// NOTE: It adjusts the string to the 0.25cm address.
        /// </summary>
        /// <param name="table">The target TableObject</param>
        /// <param name="min">The minimum column width</param>
        /// <param name="tableWidth">The table width.</param>
        public static void AdjustTableColumnWidth(ref TableObject table, float min, float tableWidth)
        {
            if (table == null)
            {
                return;
            }
            int columnCount = table.ColumnCount;
            if (columnCount == 0)
            {
                return;
            }

            // Rounds the average down to a 0.25 cm step. For example, 10 cm over 3 columns gives
            // 3.33 cm, floored to 3.25 cm, and the last column takes the remaining 3.5 cm. If the
            // average is at or below min, every column but the last gets min.
            float width = min;
            float aveWidth = tableWidth / columnCount;
            if (aveWidth > min)
            {
                double wdCm = Math.Floor(aveWidth / Units.Centimeters / 0.25) * 0.25;
                width = Units.Centimeters * (float)wdCm;
            }
            for (int i = 0; columnCount - 1 > i; i++)
            {
                table.Columns[i].Width = width;
            }
            table.Columns[columnCount - 1].Width = tableWidth - (width * (columnCount - 1));
        }
        /// <summary>
        /// Gets the leftmost TextObject of the specified Band.
        /// </summary>
        /// <param name="band">The target BandObject.</param>
        /// <returns>The leftmost TextObject.</returns>
        public static TextObjectBase GetLeftText(BandBase band)
        {
            if (band == null)
            {
                return null;
            }
            var allObjects = band.ChildObjects;
            if (allObjects == null)
            {
                return null;
            }
            // Children that are not text objects are skipped.
            return allObjects.OfType<TextObjectBase>().OrderBy(o => o.Left).FirstOrDefault();
        }
        /// <summary>
        /// Remove the one-byte space at the beginning and end of all the TextObjects in the specified Band.
        /// </summary>
        /// <param name="band"></param>
        private void TrimAllTextObject(ref BandBase band)
        {
            if (band == null)
            {
                return;
            }
            var allObjects = band.AllObjects;
            if (allObjects == null)
            {
                return;
            }
            foreach (var o in allObjects)
            {
                if (typeof(TextObjectBase).IsAssignableFrom(o.GetType()))
                {
                    TextObjectBase tb = o as TextObjectBase;
                    if (string.IsNullOrEmpty(tb.Text))
                    {
                        continue;
                    }
                    tb.Text = tb.Text.Trim();
                }
            }
        }

        #endregion //--- Util and Helper (inner method) ---

        #region ----- Common Generate Method -----
        public virtual TextObject CreateTextObject(float top, float left, float width, Style style)
        {
            // Returns null for zero or negative widths, so callers must check the result before
            // adding it.
            if (width <= 0)
            {
                return null;
            }
            TextObject text = new()
            {
                Top = top,
                Left = left,
                Width = width,
                CanGrow = true,
                CanBreak = false,
                GrowToBottom = true
            };
            if (style != null)
            {
                text.ApplyStyle(style);
            }
            return text;
        }
        public virtual TableObject CreateTable()
        {
            TableObject table = new()
            {
                Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
                CanBreak = true,
                CanGrow = true,
                GrowToBottom = false,
                RepeatHeaders = false
            };
            return table;
        }

        #region ----TableRow----
        /// <summary>
        /// Create TableRow
        /// </summary>
        /// <param name="maxHeight"></param>
        /// <param name="minHeight"></param>
        /// <returns></returns>
        public virtual TableRow CreateTableRow(float maxHeight, float minHeight)
        {
            TableRow tableRow = new()
            {
                AutoSize = true,
                CanBreak = false
            };
            if (maxHeight > 0)
            {
                tableRow.MaxHeight = maxHeight;
            }
            if (minHeight > 0)
            {
                tableRow.MinHeight = minHeight;

            }
            return tableRow;
        }
        /// <summary>
        /// Create TableRow
        /// 主に目次、引用対応場合内的使用
        /// MinHeight：0,5cm
        /// </summary>
        /// <returns></returns>
        public virtual TableRow CreateTableRow()
        {
            return CreateTableRow(0, Units.Centimeters * 0.5f);
        }
        #endregion
        #region ----TableCell----
        /// <summary>
        /// Create TableCell
        /// </summary>
        /// <returns></returns>
        public virtual TableCell CreateTableCell()
        {
            TableCell cell = new()
            {
                CanGrow = true,
                CanBreak = false,
                Text = string.Empty,
                Padding = new System.Windows.Forms.Padding()
                {
                    Bottom = 0,
                    Left = 2,
                    Top = 0,
                    Right = 2
                }
            };
            return cell;
        }
        #endregion
        #region ----TableColumn----
        /// <summary>
        /// Create TableColumns
        /// </summary>
        /// <param name="table"></param>
        /// <param name="count"></param>
        /// <param name="width"></param>
        public virtual void SetTableColumns(ref TableObject table, int count, float width = 0)
        {
            if (count < 1)
            {
                return;
            }
            // The table passed in must not be null. The ref is never reassigned, so columns are
            // only appended.
            for (int i = 0; count > i; i++)
            {
                TableColumn column = new()
                {
                    AutoSize = false
                };
                // A zero or negative width leaves the column at its default width.
                if (width > 0)
                {
                    column.Width = width;
                }
                table.Columns.Add(column);
            }
        }
        #endregion
        #region ----ContainerObject----
        public virtual ContainerObject CreateSeparatorContainer(float top, float height)
        {
            ContainerObject container = new();

            container.Height = height;
            container.Top = top;
            container.CanShrink = false;
            container.CanGrow = false;
            return container;
        }
        #endregion
        #endregion // end of Common Generate Method //
    }
}
