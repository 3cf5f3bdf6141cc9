/*
 * Lays out a table of contents and a registered-trademark block as stacked TextObjects in a data
 * band. The content comes from a ContentsPageConfig that one of the ReadContentsConfig overloads
 * must load first; until then CreateContents and CreateRegisteredTrademark do nothing. Each text
 * object is placed below what the band already holds, measured with CalcHeight plus a gap, so the
 * order of calls decides the vertical order. SetContents recurses through chapter children,
 * building dotted chapter numbers and adding one Indent per level. SetTextObject turns leading
 * space or '$' characters in a line into extra left offset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using TorvaTra.RALTALIX.FRDesignerEx.Exceptions;
using TorvaTra.RALTALIX.FRDesignerEx.Properties;

using TorvaTra.RALTALIX.FRDesignConfig;
using TorvaTra.RALTALIX.FRDesignConfig.Extensions;

using FastReport;
using FastReport.Data;
using FastReport.Table;
using FastReport.Utils;

namespace TorvaTra.RALTALIX.FRDesignerEx
{
    public class ContentsCustomDesigner : CustomDesigner
    {
        /// <summary>
        /// Style for Chapter caption text.
        /// </summary>
        public Style TitleStyle { get; set; }

        /// <summary>
        /// Style for Reference Paragraph caption text.
        /// </summary>
        public Style SubTitleStyle { get; set; }

        /// <summary>
        /// Style for any description text.
        /// </summary>
        public Style DescriptionStyle { get; set; }

        /// <summary>
        /// Style for any registered trademark text.
        /// </summary>
        public Style TrademarkStyle { get; set; }

        /// <summary>
        /// Default text object height.
        /// </summary>
        public float TextObjectHeight { get; set; } = 0.5f * Units.Centimeters;

        /// <summary>
        /// 目次、　引用箇所インデント幅
        /// </summary>
        public float Indent { get; set; } = MinIndent * 2;

        /// <summary>
        /// Spacing width between each text object.
        /// </summary>
        public float LineSpacing { get; set; } = MinLineSpacing;
        /// <summary>
        /// Spacing width between each chapter.
        /// </summary>
        public float WideLineSpacing { get; set; } = MinLineSpacing * 2;

        /// <summary>
        /// Stays null until a ReadContentsConfig overload succeeds; each successful read replaces
        /// it.
        /// </summary>
        private ContentsPageConfig _contentsConfig;

        /// <summary>
        /// Matches a leading run of full-width spaces, '$' characters or ASCII spaces. Inside the
        /// character class '$' is a literal, not an anchor.
        /// </summary>
        readonly Regex RegexStartIndent = new Regex("^(?<indent>[　$ ]+)");
        public ContentsCustomDesigner(Report report) : base(report)
        {
        }
        /// <summary>
        /// Reads the ContentsPageConfig from report Parameters.
        /// </summary>
        public void ReadContentsConfig()
        {
            object paramValue = _report.GetParameterValue(FRParameterKey.ContentsPageConfig.ToString());
            // A missing parameter or one that is not a byte array leaves any previously loaded
            // config in place.
            if (paramValue == null || paramValue is not byte[])
            {
                return;
            }
            _contentsConfig = ((byte[])paramValue).ToConfig<ContentsPageConfig>();
        }
        /// <summary>
        /// Reads the ContentsPageConfig from file.
        /// </summary>
        public void ReadContentsConfig(string path)
        {
            // ConvertReadableConfigPath resolves a path that does not exist as given against the
            // directory of the report's file.
            _contentsConfig = ContentsPageConfig.ReadConfig(ConvertReadableConfigPath(path));
        }
        /// <summary>
        /// Creates a set of text object from Contents (Table of contents).
        /// </summary>
        /// <param name="band"></param>
        /// <param name="startIndent">Indentation position of the items.</param>
        public void CreateContents(DataBand band, float startIndent = 0)
        {
            if (band == null || _contentsConfig == null)
            {
                return;
            }
            var contents = _contentsConfig.Contents;
            if (contents == null)
            {
                return;
            }
            // Top-level chapters use TitleStyle and the wider gap; deeper levels switch to
            // SubTitleStyle and LineSpacing inside SetContents.
            SetContents(
                contents, band, TitleStyle,
                startIndent, WideLineSpacing);
        }
        /// <summary>
        /// Form a set of registered trademark text objects.
        /// </summary>
        /// <param name="band"></param>
        /// <param name="topSpace"></param>
        /// <param name="startIndent"></param>
        public void CreateRegisteredTrademark(DataBand band, float topSpace = 0, float startIndent = 0)
        {
            if (band == null || _contentsConfig == null)
            {
                return;
            }
            var rtc = _contentsConfig.RegisteredTrademark;
            if (rtc == null)
            {
                return;
            }

            var title = rtc.Title;
            float indent = startIndent;
            // Descriptions are indented one step further only when a title was drawn above them;
            // otherwise they start at startIndent.
            if (!string.IsNullOrEmpty(title))
            {
                SetTextObject(band, topSpace, startIndent, TrademarkStyle, title);
                indent += Indent;
            }

            var descriptions = rtc.Description;
            // Only the first description gets the LineSpacing gap; later ones are placed directly
            // below the previous text.
            var space = LineSpacing;
            if (descriptions != null && descriptions.Any())
            {
                foreach (var desc in descriptions)
                {
                    SetTextObject(band, space, indent, TrademarkStyle, desc);
                    space = 0;
                }
            }
        }
        #region -----Contents & ContentsHtml Addin parts-----
        /// <summary>
        /// Example: a top-level item with ChapterNumber "1" shows "1. Title". Its child with
        /// ChapterNumber "2" receives parent "1." and shows "1.2. Title".
        /// </summary>
        void SetContents(
            List<ContentConfig> contents, BandBase band, Style titleStyle,
            float startIndent, float topSpace, string parentChapterNumber = null)
        {
            if (contents == null || band == null)
            {
                return;
            }


            foreach (var item in contents)
            {
                if (item == null)
                {
                    continue;
                }


                string chapterNumber = $"{parentChapterNumber}{item.ChapterNumber}";
                string displayText = $"{chapterNumber}. {item.Title}";
                SetTextObject(band, topSpace, startIndent, titleStyle, displayText);

                var descriptions = item.Description;
                var space = LineSpacing;
                // Descriptions sit one Indent deeper than their chapter title and follow it before
                // any child chapters.
                if (descriptions != null)
                {
                    foreach (var desc in descriptions)
                    {
                        SetTextObject(band, space, startIndent + Indent, DescriptionStyle, desc);
                        space = 0;
                    }
                }

                var children = item.Children;
                if (children != null)
                {
                    SetContents(
                        children, band, SubTitleStyle,
                        startIndent + Indent, LineSpacing, $"{chapterNumber}.");
                }
            }
        }
        void SetTextObject(BandBase band, float topSpace, float indent, Style style, string text)
        {
            // An empty line adds no object but grows the band by the gap plus MinLineSpacing,
            // leaving a blank line.
            if (string.IsNullOrEmpty(text))
            {
                band.Height = band.CalcHeight() + topSpace + MinLineSpacing;
                return;
            }

            Match m = RegexStartIndent.Match(text);
            if (m.Success)
            {
                string indentStr = m.Groups["indent"].Value;
                indentStr = indentStr.Replace("　", "  ");
                indent += indentStr.Length * MinIndent;
                // The whole leading run that counted toward the indent, '$' included, is removed
                // from the text.
                text = text.Substring(m.Length);
            }

            // Placing the object at the band's calculated height plus the gap stacks it under
            // everything already added.
            float newTop = band.CalcHeight() + topSpace;
            TextObject obj = new()
            {
                Text = text,
                Top = newTop,
                Left = indent,
                CanGrow = true,
                CanBreak = false,
                Height = TextObjectHeight,
                Width = band.Width - indent
            };
            if (style != null)
            {
                obj.ApplyStyle(style);
            }

            band.AddChild(obj);
        }
        #endregion // end of Contents & ContentsHtml Addin parts //
    }
}
