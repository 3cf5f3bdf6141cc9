/*
 * Converts English code values from directory data into Japanese display labels for reports. Most
 * methods pass a fixed list of code/label pairs to Common.GetMappingDataValue, so an unmapped
 * value is returned unchanged. Day names come from the abbreviated names of the culture that is
 * current when the type is initialised. Replication schedule entries of the form "hour[f,f,f,f]"
 * are parsed into an hour and a count of 1 flags. These are rendered as an hour range followed by
 * a count text that the caller chooses.
 */
using System;

namespace TorvaTra.RALTALIXReportLib.Convert
{
    public static class PSActiveDirectory
    {
        public static string TranslateTrustDirection(string value)
        {
            return Common.GetMappingDataValue(
                value,
                ("bidirectional", "双方向"),
                ("inbound", "一方向: 入力方向"),
                ("outbound", "一方向: 出力方向"));
        }

        public static string TranslateTrustType(string value)
        {
            return Common.GetMappingDataValue(
                value,
                ("CrossLink", "ショートカット"),
                ("External", "外部"),
                ("Forest", "フォレスト"),
                ("Kerberos", "領域"),
                ("ParentChild", "親または子"),
                ("TreeRoot", "ツリー ルート"),
                ("Unknown", "不明"));
        }

        public static string TranslateOperationMaster(string value)
        {
            return Common.GetMappingDataValue(
                value,
                ("schemamaster", "スキーママスター"),
                ("domainnamingmaster", "ドメイン名前付けマスター"),
                ("pdcemulator", "PDC エミュレーター"),
                ("ridmaster", "RID マスター"),
                ("infrastructuremaster", "インフラストラクチャ マスター"));
        }

        public static string TranslateGroupCategory(string value)
        {
            return Common.GetMappingDataValue(value,
                ("security", "セキュリティ グループ"),
                ("distribution", "配布グループ"));
        }

        public static string TranslateGroupScope(string value)
        {
            return Common.GetMappingDataValue(
                value,
                ("domainlocal", "ドメイン ローカル"),
                ("global", "グローバル"),
                ("universal", "ユニバーサル"));
        }

        public static string TranslateOptionalFeature(string value)
        {
            return Common.GetMappingDataValue(
                value,
                ("Recycle Bin Feature", "ごみ箱"));
        }

        public static string TranslateObjectClass(string value)
        {
            return Common.GetMappingDataValue(value,
                ("container", "コンテナー"),
                ("organizationalUnit", "組織単位 (OU)"));
        }

        /// <summary>
        /// Read once, at type initialisation, so a later change of CurrentCulture does not change
        /// the names. Index 0 is Sunday, matching DayOfWeek numbering.
        /// </summary>
        private static readonly string[] _dayOfWeekNames = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.AbbreviatedDayNames;

        public static string TranslateDayOfWeek(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            try
            {
                // Enum.Parse ignores case and also accepts numbers. "7" parses but falls outside
                // the seven names; that IndexOutOfRangeException, like a parse failure, is caught
                // and the input is returned.
                var dow = Enum.Parse(typeof(DayOfWeek), value, true);
                return _dayOfWeekNames[(int)dow];
            }
            catch
            {
                return value;
            }
        }

        public static string ConvertDisplayReplicationScheduleSiteLink(string value)
        {
            return ConvertDisplayReplicationSchedule(value,
                o =>
                {
                    // Any 1 flag within the hour counts as available.
                    return (o > 0) ? "利用可能" : "利用不可";
                });
        }

        public static string ConvertDisplayReplicationSchedule(string value)
        {
            return ConvertDisplayReplicationSchedule(value,
                o =>
                {
                    return (o > 0) ? $"{o} 回" : "なし";
                });
        }

        /// <summary>
        /// レプリケーション スケジュールを変換して表示する
        /// </summary>
        /// <param name="value">スケジュール情報</param>
        /// <returns>指定文字列をレプリケーション スケジュールのフォーマットに従って辞書化して、変換したスケジュール情報</returns>
        public static string ConvertDisplayReplicationSchedule(string value, Func<int, string> displayCountFunc)
        {
            var scheduleValue = GetDisplayReplicationSchedule(value);
            if (scheduleValue == null)
            {
                return value;
            }

            var hour = scheduleValue.Value.Hour;
            var nextHour = ((hour == 23) ? 0 : hour + 1); //ここは23時なら次は0時に

            var replicationCount = scheduleValue.Value.ReplicationCount;

            var countDisplay = displayCountFunc(replicationCount);

            // Example: "9[1,0,1,1]" gives "9:00 ～ 10:00" followed by the count text for 3, such as
            // "3 回".
            return $"{hour}:00 ～ {nextHour}:00    {countDisplay}";
        }

        /// <summary>
        /// デフォルトのレプリケーション間隔のスケジュールに従いつつ、表示用に変換したスケジュールを返す 
        /// </summary>
        /// <param name="value">スケジュール(時間と間隔各0か1が「,」区切りで指定した文字列)</param>
        /// <returns>時間と変換済みレプリケーション間隔の値</returns>
        private static (int Hour, int ReplicationCount)? GetDisplayReplicationSchedule(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }

            // The pattern needs one or two hour digits, optional spaces, and exactly four 0/1
            // flags in brackets. Anything else yields null, which the caller turns back into the
            // original text.
            var m = _regexReplicationSchedule.Match(value.Trim());
            if (!m.Success)
            {
                return null;
            }
            var hourValue = m.Groups["hour"].Value;
            var flagsValue = m.Groups["flags"].Value;

            int hour;
            if (!int.TryParse(hourValue, out hour))
            {
                return null;
            }
            // The regex allows hours up to 99, so the 0–23 range is enforced here.
            if (!(0 <= hour && hour <= 23))
            {
                return null;
            }

            var inputValue = flagsValue.Trim().Split(',');
            // Counts flags equal to "1". The regex already limits flags to 0 or 1, so the count is
            // between 0 and 4.
            var replicationCount = System.Linq.Enumerable.Count(inputValue, o => (string.Compare(o.Trim(), "1", StringComparison.OrdinalIgnoreCase) == 0));
            return (hour, replicationCount);
        }

        /// <summary>
        /// スケジュール情報の取得用正規表現オブジェクト
        /// </summary>
        private static readonly System.Text.RegularExpressions.Regex _regexReplicationSchedule = new System.Text.RegularExpressions.Regex(@"^(?<hour>[0-9]{1,2})\ *\[\ *(?<flags>[01]\ *,\ *[01]\ *,\ *[01]\ *,\ *[01])\ *\]$");
    }
}
