/*
 * Static helpers for slash-separated XPath strings whose steps may carry a numeric index in
 * parentheses, such as "a/b(2)/c". They cut a path down to an ancestor prefix, cut it after its
 * first indexed step, take its last step as a label, strip every index, or read the last step
 * index, each from the string alone.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace TorvaTra.RALTALIXReportLib
{
    /// <summary>
    /// 共通部品
    /// </summary>
    public static class Common
    {
        #region パス操作

        /// <summary>
        /// 親XPathを取得
        /// </summary>
        /// <param name="xpath">基準パス</param>
        /// <param name="parentNo">親番号</param>
        /// <returns>親XPath</returns>
        public static string GetParentXPath(string xpath, int parentNo)
        {
            // parentNo is the number of leading steps to keep; a negative value gets past the
            // checks below and makes string.Join throw.
            if (xpath == null || parentNo == 0)
            {
                return null;
            }

            string[] splitPath = xpath.Trim().Split('/');

            if (parentNo == 1 && splitPath.Length == 1)
            {
                return xpath;
            }

            // For "a/b/c", parentNo 1 or 2 gives "a" or "a/b", and 3 gives null because a path is
            // not its own parent; only a single-step path with parentNo 1 comes back unchanged.
            if (parentNo > (splitPath.Length - 1))
            {
                return null;
            }

            return string.Join("/", splitPath, 0, parentNo);
        }

        /// <summary>
        /// グループ判定用XPathを取得
        /// </summary>
        /// <param name="xpath">XPath</param>
        /// <returns>グループ判定用のXPath</returns>
        public static string GetGroupXPath(string xpath)
        {
            if (string.IsNullOrEmpty(xpath))
            {
                return xpath;
            }

            // The match is non-greedy, so it stops at the first indexed step that has a step after
            // it: "a/b(2)/c(1)/d" gives "a/b(2)", while "a/b(2)" is returned whole.
            Match match = Regex.Match(xpath, @"^(.+?\([0-9]+\))\/");
            if (match.Success == true)
            {
                return match.Groups[1].Value;
            }

            return xpath;
        }

        /// <summary>
        /// デフォルトのJSONオブジェクトキー（ラベル）を取得
        /// </summary>
        /// <param name="xpath">XPath</param>
        /// <returns>デフォルトラベル</returns>
        internal static string GetDefaultLabel(string xpath)
        {
            if (string.IsNullOrEmpty(xpath))
            {
                return null;
            }

            // GetFileName yields the text after the last separator, so "a/b(2)" gives "b(2)" with
            // its index kept.
            return Path.GetFileName(xpath);
        }

        /// <summary>
        /// XPathから要素番号を除いた文字列を取得
        /// </summary>
        /// <param name="xpath">XPath</param>
        /// <returns>取得結果</returns>
        internal static string ExcludeElemIndex(string xpath)
        {
            // Every index is removed, so "a(1)/b(2)" becomes "a/b"; a null xpath makes
            // Regex.Replace throw.
            return Regex.Replace(xpath, @"\([0-9]+\)", string.Empty);
        }

        /// <summary>
        /// XPathから要素番号を取得
        /// </summary>
        /// <param name="xpath">XPath</param>
        /// <returns>要素番号</returns>
        public static string GetElemIndexFromXPath(string xpath)
        {
            // Only an index that ends a step counts, and the last one wins: "a(1)/b(2)/c" gives
            // "2".
            MatchCollection matches = Regex.Matches(xpath, @"\(([0-9]+)\)(?:\/|$)");
            if (matches == null || matches.Count == 0)
            {
                return null;
            }

            //最後の要素を取得
            Match lastMatch = matches[matches.Count - 1];
            if (lastMatch.Success)
            {
                return lastMatch.Groups[1].Value;
            }

            return null;
        }
        #endregion

    }
}
