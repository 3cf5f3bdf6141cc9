/*
 * Reads the value from a key/value line in multi-line text, and reshapes data text by doubling a
 * leading space and widening tabs. The colon and equal variants pass one separator into
 * ExtractLine, which escapes the key and separator into a single regex.
 */
using System.Globalization;
using System.Text.RegularExpressions;

namespace TorvaTra.RALTALIXReportLib
{
    /// <summary>
    /// テキストユーティリティ
    /// </summary>
    public static class TextUtil
    {
        /// <summary>
        /// 1行抽出用の正規表現文字列
        /// 以下フォーマットの1行を抽出する
        /// [開始行頭][開始空白0回以上]KEY[区切文字][区切文字後空白0回以上][行末]
        /// </summary>
        private const string ExtractLineRegexPattern = @"(?<=^|[\r\n]+)[\ \t]*{0}[\ \t]*{1}(.*)(?=$|[\r\n]+)";

        /// <summary>
        /// コロン区切りの行から、指定したキーを指定した行を抽出する
        /// </summary>
        /// <param name="text">キーと値の行が含まれたテキスト</param>
        /// <param name="key">指定キー</param>
        /// <returns>1行分の値</returns>
        public static string ExtractLineColonSeparator(string text, string key)
        {
            return ExtractLine(text, key, ":");
        }

        /// <summary>
        /// イコール区切りの行から、指定したキーを指定した行を抽出する
        /// </summary>
        /// <param name="text">キーと値の行が含まれたテキスト</param>
        /// <param name="key">指定キー</param>
        /// <returns>1行分の値</returns>
        public static string ExtractLineEqualSeparator(string text, string key)
        {
            return ExtractLine(text, key, "=");
        }

        /// <summary>
        /// キーと値の行セットから、指定したキーを抽出した行を抽出する
        /// </summary>
        /// <param name="text">キーと値の行が含まれたテキスト</param>
        /// <param name="key">指定キー</param>
        /// <param name="separator">区切り文字</param>
        /// <returns>1行分の値</returns>
        public static string ExtractLine(string text, string key, string separator)
        {
            string rtVal = string.Empty;

            // Null or empty text or key gives an empty string, not null, as does a failed match
            // below.
            if (string.IsNullOrEmpty(text) == true || string.IsNullOrEmpty(key) == true)
            {
                return rtVal;
            }

            if (string.IsNullOrEmpty(separator) == true)
            {
                // With no separator, key and value are split by spaces, so "Name   foo" gives
                // "foo".
                separator = " ";
            }

            // The key must start a line, after optional spaces or tabs, and be followed by
            // optional spaces or tabs and then the separator; the rest of that line is captured,
            // and only the first such line is used.
            string regPattern = string.Format(CultureInfo.CurrentCulture,
                                            ExtractLineRegexPattern,
                                            Regex.Escape(key),
                                            Regex.Escape(separator));

            Match m = Regex.Match(text, regPattern);
            if (m.Success == false)
            {
                return rtVal;
            }

            rtVal = m.Groups[1].Value;

            // Trim drops the spaces after the separator and the '\r' that CRLF line endings leave
            // in the capture: "Name : foo\r\n" yields "foo".
            return rtVal.Trim();
        }

        /// <summary>
        /// CSV用にデータテキストを整形する
        /// </summary>
        /// <param name="value">データテキスト</param>
        /// <returns>整形結果</returns>
        public static string AdjustTextDataLine(string value)
        {
            // The leading space is checked before tabs are converted, so a value starting with a
            // tab gets just the four spaces from that tab, while a value starting with one space
            // gets two.
            return ConvertTabToSpace(AddLeadingSpace(value));
        }

        /// <summary>
        /// タブ文字をスペースに置き換える
        /// </summary>
        /// <param name="value">値</param>
        /// <returns>入替後</returns>
        public static string ConvertTabToSpace(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            // Each tab becomes exactly four spaces, whatever its column.
            return value.Replace("\t", "    ");
        }

        /// <summary>
        /// 先頭がスペースの場合はスペースを付け足す
        /// </summary>
        /// <param name="value">データ</param>
        /// <returns>整形結果</returns>
        public static string AddLeadingSpace(string value)
        {
            if (string.IsNullOrEmpty(value) == false
                && value.Substring(0, 1) == " ")
            {
                // Only one space is added, however many the value starts with.
                return value.Insert(0, " ");
            }

            return value;
        }
    }
}
