/*
 * Turns task-scheduler values into display text: ISO 8601-style durations such as "P1D" or
 * "PT30M", XML fragments to indent, and lists of self-closing day or month elements.
 * DisplayInterval adds every day, hour, minute and second part into one TimeSpan and formats it.
 * DisplayIntervalWithUnit accepts only single-unit durations, trying the PT form before the P…D
 * form, and ModifyUnit recursively moves exact multiples up to larger units. GetInnerXmlItems maps
 * element names through case-insensitive day or month tables to resource strings. All members are
 * static, and the tables are only read after they are initialized.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;

namespace TorvaTra.RALTALIXReportLib.Convert
{
    /// <summary>
    /// タスク スケジューラ用ユーティリティ
    /// </summary>
    public static class ScheduledTask
    {
        /// <summary>
        /// 日時の時間をスパン文字列に変換する(0秒の場合0秒を返却) 
        /// </summary>
        /// <param name="interval">Interval．</param>
        public static string DisplayInterval(string interval) {

            // Passing null means a zero-length duration is formatted like any other span instead
            // of being replaced.
            return DisplayInterval(interval, null);
        }

        /// <summary>
        /// 日時の時間をスパン文字列に変換する(0秒指定した変換文字列に変換)
        /// </summary>
        /// <param name="interval">Interval．</param>
        /// <param name="zeroValue"></param>
        public static string DisplayInterval(string interval, string zeroValue){

            // "c" is the constant TimeSpan format [-][d.]hh:mm:ss[.fffffff], so "P1DT2H" becomes
            // "1.02:00:00".
            return DisplayInterval(interval, zeroValue, "c");
        }

        /// <summary>
        /// 日時の時間をスパン文字列に変換する
        /// </summary>
        /// <param name="interval">Interval．</param>
        /// <param name="zeroValue"></param>
        public static string DisplayInterval(string interval, string zeroValue, string format){

            // Null or whitespace-only input is returned as given, untrimmed.
            if (string.IsNullOrEmpty(interval?.Trim()))
            {
                return interval;
            }

            // 値の初期化
            var span = new TimeSpan(0, 0, 0 , 0); // 時間スパン
            // Set by any successful component match; if it stays false, the text was not a
            // recognizable duration and is returned unchanged.
            bool matchFlg = false; // パース可能なパターン判定用

            // Local function that captures span and matchFlg; it uses only the first match of the
            // pattern and adds the converted group-1 digits to the running span.
            void AddTimeSpan(string source, string pattern, Func<double, TimeSpan> func)
            {
                Match match = Regex.Match(source, pattern, RegexOptions.IgnoreCase);
                if (match.Success)
                {
                    // The group holds digits only, so parsing does not depend on culture. A count
                    // too large for the converter makes FromDays and the others throw
                    // OverflowException, and nothing here catches it.
                    var num = double.Parse(match.Groups[1].Value);
                    span += func(num);
                    matchFlg = true;
                }
            }

            // The lookbehind needs the digits directly after P, so "P3DT4H" gives 3 days, while a
            // day count anywhere else is ignored.
            AddTimeSpan(interval, @"(?<=P)([0-9]+)(?=D)", TimeSpan.FromDays);

            // T以降の時分秒設定部分を取得
            Match matchTime = Regex.Match(interval, "(?<=T)(.+)");
            if (matchTime.Success)
            {
                var source = matchTime.Groups[1].Value;
                AddTimeSpan(source, @"([0-9]+)(?=H)", TimeSpan.FromHours);
                // Only the text after T is searched, so this M always means minutes: "PT1H30M"
                // gives source "1H30M", then 1 hour plus 30 minutes, then "01:30:00".
                AddTimeSpan(source, @"([0-9]+)(?=M)", TimeSpan.FromMinutes);
                AddTimeSpan(source, @"([0-9]+)(?=S)", TimeSpan.FromSeconds);
            }

            // P以前のパターンがマッチしなかった場合は変換前の時間で返却
            if (!matchFlg)
            {
                return interval;
            }

            // zeroValue applies only when some component matched and the total is zero, as with
            // "PT0S".
            if (span.TotalSeconds == 0 && zeroValue != null)
            {
                return zeroValue;
            }

            // An invalid format string makes ToString throw FormatException.
            return span.ToString(format, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// 日時の時間を時間単位の文字列に置換する
        /// </summary>
        /// <param name="interval">Interval．</param>
        public static string DisplayIntervalWithUnit(string interval) {
            
            return DisplayIntervalWithUnit(interval, null);
        }

        /// <summary>
        /// 日時の時間を時間単位の文字列に置換する(0秒指定した変換文字列に変換)
        /// </summary>
        /// <param name="interval">Interval．</param>
        /// <param name="zeroValue"></param>
        public static string DisplayIntervalWithUnit(string interval, string zeroValue){

            return DisplayIntervalWithUnit(interval,zeroValue ,true);
        }

        /// <summary>
        /// 日時の時間を時間単位の文字列に置換する
        /// </summary>
        /// <param name="interval">Interval．</param>
        /// <param name="zeroValue"></param>
        /// <param name="allowModfUnit"></param>
        public static string DisplayIntervalWithUnit(string interval, string zeroValue, bool allowModfUnit){

            // The trimmed text is what gets parsed; empty input still returns the caller's
            // original value.
            string result = interval?.Trim();

            if (string.IsNullOrEmpty(result))
            {
                return interval;
            }

            // The time conversion runs first. If it succeeds, its output such as "2 時間" cannot
            // match the day pattern and passes through. A mixed value like "P1DT2H" matches
            // neither and comes back trimmed but otherwise unchanged.
            result = DisplayTimeInterval(result, zeroValue, allowModfUnit);
            result = DisplayDayInterval(result, zeroValue);

            return result;
        }

        /// <summary>
        /// 日付の日数を日数単位の文字列に置換する
        /// </summary>
        private static string DisplayDayInterval(string day, string zeroValue){

            int result = 0;
            string pattern = "^P([0-9]+)D$";
            // Anchored at both ends and upper-cased, so "p7d" is accepted but "P7DT1H" is not.
            MatchCollection dayMatches = Regex.Matches(day.ToUpper(CultureInfo.CurrentCulture), pattern);

            if (dayMatches == null || dayMatches.Count == 0)
            {
                return day;
            }

            if (dayMatches[0].Groups.Count != 2)
            {
                return day;
            }

            // A count beyond int range throws OverflowException.
            result = int.Parse(dayMatches[0].Groups[1].Value, CultureInfo.CurrentCulture);

            if (result == 0 && zeroValue != null)
            {
                return zeroValue;
            }

            // For example "P7D" gives "7 日間".
            return string.Format(CultureInfo.CurrentCulture, "{0} 日間", result);
        }

        /// <summary>
        /// 日付の時間を時間単位の文字列に置換する
        /// </summary>
        private static string DisplayTimeInterval(string time, string zeroValue, bool allowModifyUnit){

            int result = 0;
            string unit = null;
            string pattern = @"^PT([0-9]+)([H|M|S])$";
            MatchCollection timeMatches = Regex.Matches(time.ToUpper(CultureInfo.CurrentCulture), pattern);

            if (timeMatches == null || timeMatches.Count == 0)
            {
                return time;
            }

            if (timeMatches[0].Groups.Count != 3)
            {
                return time;
            }

            result = int.Parse(timeMatches[0].Groups[1].Value, CultureInfo.CurrentCulture);

            // With a null zeroValue, a zero count falls through to ModifyUnit and shows as, for
            // example, "0 分間".
            if (result == 0 && zeroValue != null)
            {
                return zeroValue;
            }

            unit = timeMatches[0].Groups[2].Value;
            return ModifyUnit(result, unit, allowModifyUnit);
        }

        /// <summary>
        /// 単位を修正する
        /// </summary>
        private static string ModifyUnit(int num, string unit, bool allowModifyUnit){

            string result = null;
            // Zero is never promoted, so "PT0H" stays "0 時間" rather than becoming days.
            if (num == 0)
            {
                allowModifyUnit = false;
            }

            switch (unit.ToUpper(CultureInfo.CurrentCulture))
            {
                case "D":
                    result = string.Format(CultureInfo.CurrentCulture, "{0} 日間", num);
                    break;
                case "H":
                    result = string.Format(CultureInfo.CurrentCulture, "{0} 時間", num);

                    // 48 hours is a whole number of days and becomes "2 日間"; 36 hours stays "36
                    // 時間".
                    if (allowModifyUnit == false || num % 24 != 0)
                    {
                        break;
                    }

                    result = ModifyUnit((num / 24), "D", true);
                    break;
                case "M":
                    result = string.Format(CultureInfo.CurrentCulture, "{0} 分間", num);

                    if (allowModifyUnit == false || num % 60 != 0)
                    {
                        break;
                    }

                    // Promotion chains: 120 minutes becomes 2 hours, which is not a whole day,
                    // giving "2 時間"; 1440 minutes becomes 24 hours and then "1 日間".
                    result = ModifyUnit(num / 60, "H", true);
                    break;
                case "S":
                    result = string.Format(CultureInfo.CurrentCulture, "{0} 秒間", num);

                    // 3600 seconds becomes 60 minutes, then 1 hour, giving "1 時間".
                    if (allowModifyUnit && num % 60 == 0)
                    {
                        result = ModifyUnit((num / 60), "M", true);
                    }
                    break;
                // Any other unit leaves result null, and null is returned.
                default:

                    break;
            }

            return result;
        }

        /// <summary>
        /// XMLの書式を整えて返却する
        /// </summary>
        /// <param name="source">値．</param>
        public static string FormatXmlText(string source){

            if (string.IsNullOrEmpty(source))
            {
                return source;
            }

            string result = source;
            // XElement.Parse throws on malformed XML, and the catch below then returns the input
            // untouched.
            try{

                // XMLの構造が壊れている場合は、変換しない
                XElement x = XElement.Parse(source);

                // XMLをインデント付きで整形　
                XmlDocument xmlDoc = new XmlDocument();
                // The parsed element is serialized again and loaded into an XmlDocument, whose
                // Save writes the indented output.
                xmlDoc.LoadXml(x.ToString());

                using (var ms = new MemoryStream()){
                    xmlDoc.Save(ms);
                    // The saved bytes are decoded as UTF-8 to produce the returned string.
                    result = Encoding.UTF8.GetString(ms.ToArray());
                }

                return result;
            }catch{

                // Any failure during parsing or saving yields the original text.
                return source;
            }
        }

        /// <summary>
        /// トリガー曜日を取得する
        /// </summary>
        /// <param name="value">値．</param>
        public static string GetDayOfWeekForTrigger(string value) {

            // The default separator puts " / " between the mapped names.
            return GetDayOfWeekForTrigger(value, " / ");
        }
        
        /// <summary>
        /// トリガー曜日を取得する
        /// </summary>
        /// <param name="value">値．</param>
        /// <param name="separator">区切り文字</param>
        public static string GetDayOfWeekForTrigger(string value, string separator) {

            return GetInnerXmlItems(value, DicDayOfWeek, separator);
        }
        
        /// <summary>
        /// 月を取得する(詳細スケジュール用)
        /// </summary>
        /// <param name="value">値．</param>
        public static string GetMonthForTrigger(string value) {

            return GetMonthForTrigger(value, " / ");
        }
        
        /// <summary>
        /// 月を取得する(詳細スケジュール用)
        /// </summary>
        /// <param name="value">値．</param>
        /// <param name="separator">区切り文字</param>
        public static string GetMonthForTrigger(string value, string separator) {

            return GetInnerXmlItems(value, DicMonth, separator);
        }
        
        /// <summary>
        /// テキストに含まれるXML要素を置き換える
        /// </summary>
        /// <param name="value">値．</param>
        /// <param name="dictionary">辞書．</param>
        /// <param name="separator">区切り文字列．</param>
        public static string GetInnerXmlItems(string value, Dictionary<string, string> dictionary, string separator){

            if (string.IsNullOrEmpty(value)) {
                return value;
            }

            // Captures the text between '<' and "/>" when it contains none of the excluded
            // characters such as '<', '>' or '/', so "<Monday /><Friday />" yields "Monday " and
            // "Friday ", while paired tags are not matched.
            MatchCollection matches = Regex.Matches(value, @"<([^<(?:\/>)]+?)\/>");

            if (matches == null || matches.Count == 0) {
                return value;
            }

            List<string> items = new List<string>();
            foreach (Match match in matches) {
                
                // Trimming removes the space before "/>" so the lookup key is the bare element
                // name.
                string day = match.Groups[1].Value.Trim();
                if (dictionary == null || !dictionary.ContainsKey(day))
                {
                    // Unknown names, or every name when no dictionary is given, are kept as
                    // written.
                    items.Add(day);
                }
                else {
                    items.Add(dictionary[day]);
                }
            }

            // Items keep their order of appearance and duplicates are not removed.
            return string.Join(separator, items);
        }

        #region 定数
        /// <summary>
        /// 表示文言(曜日)
        /// </summary>
        private static readonly Dictionary<string, string> DicDayOfWeek = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase){ //大文字小文字無視
            { "Sunday",    Properties.Resources.DisplayDayOfWeek_Sunday }, //日曜日
            { "Monday",    Properties.Resources.DisplayDayOfWeek_Monday }, //月曜日
            { "Tuesday",   Properties.Resources.DisplayDayOfWeek_Tuesday }, //火曜日
            { "Wednesday", Properties.Resources.DisplayDayOfWeek_Wednesday }, //水曜日
            { "Thursday",  Properties.Resources.DisplayDayOfWeek_Thursday }, //木曜日
            { "Friday",    Properties.Resources.DisplayDayOfWeek_Friday }, //金曜日
            { "Saturday",  Properties.Resources.DisplayDayOfWeek_Saturday } //土曜日
        };

        /// <summary>
        /// 表示文言(月)
        /// </summary>
        private static readonly Dictionary<string, string> DicMonth = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase){ //大文字小文字無視
            { "January",   Properties.Resources.DisplayMonth_January }, //1月
            { "February",  Properties.Resources.DisplayMonth_February }, //2月
            { "March",     Properties.Resources.DisplayMonth_March }, //3月
            { "April",     Properties.Resources.DisplayMonth_April }, //4月
            { "May",       Properties.Resources.DisplayMonth_May }, //5月
            { "June",      Properties.Resources.DisplayMonth_June }, //6月
            { "July",      Properties.Resources.DisplayMonth_July }, //7月
            { "August",    Properties.Resources.DisplayMonth_August }, //8月
            { "September", Properties.Resources.DisplayMonth_September }, //9月
            { "October",   Properties.Resources.DisplayMonth_October }, //10月
            { "November",  Properties.Resources.DisplayMonth_November }, //11月
            { "December",  Properties.Resources.DisplayMonth_December } //12月
        };
        #endregion
    }
}
