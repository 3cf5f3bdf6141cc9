/*
 * Converts raw web server configuration property strings into Japanese display labels for a
 * report. Most methods hand a fixed token-to-label table to Common.GetMappingDataValue. The rest
 * compare case-insensitively by hand, split comma lists, parse numbers or match the private
 * regexes. ConvertLoggingRolloverMethod falls back to ConvertLoggingRolloverSchedule, and
 * ConvertCacheControlMode hands embedded durations and dates to DisplayInterval and
 * DisplayDateTime. The only shared state is the public label constants and the static read-only
 * regexes, so calls need no order.
 */
namespace TorvaTra.RALTALIXReportLib.Convert
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Class WebServer
    /// </summary>
    public static class WebServer
    {
        /// <summary>
        /// The security client cert ignore
        /// </summary>
        public const string SecurityClientCertIgnore = "無視";

        /// <summary>
        /// The security client cert negotiate
        /// </summary>
        public const string SecurityClientCertNegotiate = "受理";

        /// <summary>
        /// The security client cert require
        /// </summary>
        public const string SecurityClientCertRequire = "必要";

        /// <summary>
        /// FeatureDelegation プロパティの値を表示用の形式に変換する。
        /// </summary>
        /// <param name="value">変換する値</param>
        /// <returns>表示用の形式に変換された値</returns>
        public static string ConvertFeatureDelegation(string value)
        {
            // Null or empty input is returned before any comparison.
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            // Each comparison is ordinal and case-insensitive against the whole string, so
            // "readwrite" matches the third branch but a combined value such as "Read,Write"
            // matches none.
            if (string.Compare(value, "None", System.StringComparison.OrdinalIgnoreCase) == 0)
            {
                return "委任されていません";
            }
            else if (string.Compare(value, "Read", System.StringComparison.OrdinalIgnoreCase) == 0)
            {
                return "読み取り専用";
            }
            else if (string.Compare(value, "ReadWrite", System.StringComparison.OrdinalIgnoreCase) == 0)
            {
                return "読み取り/書き込み";
            }
            else if (string.Compare(value, "ConfigurationRead", System.StringComparison.OrdinalIgnoreCase) == 0)
            {
                return "構成の読み取り専用設定";
            }
            else if (string.Compare(value, "ConfigurationReadWrite", System.StringComparison.OrdinalIgnoreCase) == 0)
            {
                return "構成の読み取り/書き込み設定";
            }

            // Unrecognised tokens are shown as they came in.
            return value;
        }

        /// <summary>
        /// RequestFiltering Scan プロパティの値を表示用の形式に変換する。
        /// </summary>
        /// <param name="value">変換する値</param>
        /// <returns>表示用の形式に変換された値</returns>
        public static string ConvertRequestFilteringScan(string value)
        {
            string convertValue = value;

            if (string.IsNullOrEmpty(convertValue))
            {
                return convertValue;
            }

            // Replacements ignore case and hit every occurrence anywhere in the string, leaving
            // separators as they are; e.g. "url,headers" becomes "URL,ヘッダー". None of the three
            // patterns contains another, so their order does not change the result.
            convertValue = Regex.Replace(convertValue, "QueryString", "クエリ文字列", RegexOptions.IgnoreCase);
            convertValue = Regex.Replace(convertValue, "Url", "URL", RegexOptions.IgnoreCase);
            convertValue = Regex.Replace(convertValue, "Headers", "ヘッダー", RegexOptions.IgnoreCase);

            return convertValue;
        }

        /// <summary>
        /// AppPoolState プロパティの値を表示用の形式に変換する。
        /// </summary>
        /// <param name="value">変換する値</param>
        /// <returns>表示用の形式に変換された値</returns>
        public static string ConvertAppPoolState(string value)
        {
            // Each tuple pairs a raw token with its display label; lookup and fallback behaviour
            // belong to Common.GetMappingDataValue.
            return Common.GetMappingDataValue(value, new (string, string)[]
            {
                ("Started", "開始済み"),
                ("Stopped", "停止"),
            });
        }

        /// <summary>
        /// ManagedPipelineMode プロパティの値を表示用の形式に変換する。
        /// </summary>
        /// <param name="value">変換する値</param>
        /// <returns>表示用の形式に変換された値</returns>
        public static string ConvertManagedPipelineMode(string value)
        {
            return Common.GetMappingDataValue(value, new (string, string)[]
            {
                ("Integrated", "統合"),
                ("Classic", "クラシック"),
            });
        }

        /// <summary>
        /// SiteState プロパティの値を表示用の形式に変換する。
        /// </summary>
        /// <param name="value">変換する値</param>
        /// <returns>表示用の形式に変換された値</returns>
        public static string ConvertSiteState(string value)
        {
            // The site state arrives as boolean text, so the keys are the strings "true" and
            // "false".
            return Common.GetMappingDataValue(value, new (string, string)[]
            {
                ("true", "開始済み"),
                ("false", "停止"),
            });
        }

        /// <summary>
        /// HttpResponseMode プロパティの値を表示用の形式に変換する。
        /// </summary>
        /// <param name="value">変換する値</param>
        /// <returns>表示用の形式に変換された値</returns>
        public static string ConvertHttpResponseMode(string value)
        {
            return Common.GetMappingDataValue(value, new (string, string)[]
            {
                ("File", "ファイル"),
                ("ExecuteUrl", "URL の実行"),
                ("Redirect", "リダイレクト"),
            });
        }

        /// <summary>
        /// RequestFiltering Allowed プロパティの値を表示用の形式に変換する。
        /// </summary>
        /// <param name="value">変換する値</param>
        /// <returns>表示用の形式に変換された値</returns>
        public static string ConvertRequestFilteringAllowed(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            // bool.TryParse ignores case; anything that is not bool text, e.g. "Allow", is
            // returned unchanged.
            if (!bool.TryParse(value, out bool ret))
            {
                return value;
            }

            if (ret)
            {
                return "常に許可";
            }
            else
            {
                return "拒否";
            }
        }

        /// <summary>
        /// Handlers ResourceType プロパティ、DirectoryBrowse ShowFlags プロパティ、StaticContent FileExtension プロパティの値を表示用の形式に変換する。
        /// </summary>
        /// <param name="value">変換する値</param>
        /// <returns>表示用の形式に変換された値</returns>
        public static string ConvertHandlerResourceType(string value)
        {
            return Common.GetMappingDataValue(value, new (string, string)[]
            {
                ("File", "ファイル"),
                ("Directory", "ディレクトリ"),
                ("Either", "ファイルまたはフォルダー"),
                ("Unspecified", "指定なし"),
            });
        }

        /// <summary>
        /// Modules Type プロパティの値を表示用の形式に変換する。
        /// </summary>
        /// <param name="value">変換する値</param>
        /// <returns>表示用の形式に変換された値</returns>
        public static string ConvertModulesType(string value)
        {
            return Common.GetMappingDataValue(value, new (string, string)[]
            {
                ("Managed", "マネージド"),
                ("Native", "ネイティブ"),
            });
        }

        /// <summary>
        /// Security Access ClientCert プロパティの値を表示用の形式に変換する。
        /// </summary>
        /// <param name="value">変換する値</param>
        /// <returns>表示用の形式に変換された値</returns>
        public static string ConvertSecurityAccessClientCert(string value)
        {
            // Unlike most converters here, null or empty maps to the Ignore label rather than
            // being passed through.
            if (string.IsNullOrEmpty(value))
            {
                return SecurityClientCertIgnore;
            }

            // The flags come as a comma-separated list; each item is trimmed so "Ssl,
            // SslNegotiateCert" still matches. The lazy sequence is re-enumerated by each Any call
            // below.
            IEnumerable<string> values = value.Split(',').Select(o => o.Trim());

            // SslRequireCertが含まれていれば「必要」
            if (values.Any(o => string.Compare(o, "SslRequireCert", System.StringComparison.OrdinalIgnoreCase) == 0))
            {
                // Require is checked before Negotiate, so "SslNegotiateCert,SslRequireCert" yields
                // the Require label.
                return SecurityClientCertRequire;
            }

            // SslNegotiateCertが含まれていれば「受理」
            if (values.Any(o => string.Compare(o, "SslNegotiateCert", System.StringComparison.OrdinalIgnoreCase) == 0))
            {
                // Reached only when no item is SslRequireCert; with neither flag present the
                // result is the Ignore label.
                return SecurityClientCertNegotiate;
            }

            // それ以外なら「無視」
            return SecurityClientCertIgnore;
        }

        /// <summary>
        /// Authentication Forms Cookieless プロパティの値を表示用の形式に変換する。
        /// </summary>
        /// <param name="value">変換する値</param>
        /// <returns>表示用の形式に変換された値</returns>
        public static string ConvertFormsAuthCookieless(string value)
        {
            return Common.GetMappingDataValue(value, new (string, string)[]
            {
                ("UseUri", "Cookie を使用しない"),
                ("UseCookies", "Cookie を使用する"),
                ("AutoDetect", "自動検出"),
                ("UseDeviceProfile", "デバイス プロファイルを使用する"),
            });
        }

        /// <summary>
        /// Authentication Forms Protection プロパティの値を表示用の形式に変換する。
        /// </summary>
        /// <param name="value">変換する値</param>
        /// <returns>表示用の形式に変換された値</returns>
        public static string ConvertFormsAuthProtection(string value)
        {
            return Common.GetMappingDataValue(value, new (string, string)[]
            {
                ("All", "暗号化と検証"),
                ("None", "なし"),
                ("Encryption", "暗号化"),
                ("Validation", "検証"),
            });
        }

        /// <summary>
        /// Authentication Windows extendedProtectionPolicy プロパティの値を表示用の形式に変換する。
        /// </summary>
        /// <param name="value">変換する値</param>
        /// <returns>表示用の形式に変換された値</returns>
        public static string ConvertWindowsAuthExtendedProtection(string value)
        {
            return Common.GetMappingDataValue(value, new (string, string)[]
            {
                ("None", "オフ"),
                ("Allow", "許可"),
                ("Require", "必須"),
            });
        }

        /// <summary>
        /// OutputCache CachingPolicy プロパティの値を表示用の形式に変換する。
        /// </summary>
        /// <param name="value">変換する値</param>
        /// <returns>表示用の形式に変換された値</returns>
        public static string ConvertCachingPolicy(string value)
        {
            return Common.GetMappingDataValue(value, new (string, string)[]
            {
                ("DontCache", "キャッシュしない"),
                ("CacheUntilChange", "変更完了までキャッシュ"),
                ("CacheForTimePeriod", "一定期間キャッシュする"),
                ("DisableCache", "すべてのキャッシュの禁止"),
            });
        }

        /// <summary>
        /// logFile RolloverSchedule プロパティの値を表示用の形式に変換する。
        /// </summary>
        /// <param name="value">変換する値</param>
        /// <returns>表示用の形式に変換された値</returns>
        public static string ConvertLoggingRolloverSchedule(string value)
        {
            // Also used as the fallback of ConvertLoggingRolloverMethod, which wraps its result in
            // the schedule brackets.
            return Common.GetMappingDataValue(value, null, new (string, string)[]
            {
                ("Daily", "毎日"),
                ("Weekly", "毎週"),
                ("Monthly", "毎月"),
                ("Hourly", "毎時間"),
            });
        }

        /// <summary>
        /// logFile RolloverMethod プロパティの値を表示用の形式に変換する。
        /// </summary>
        /// <param name="value">変換する値</param>
        /// <returns>表示用の形式に変換された値</returns>
        public static string ConvertLoggingRolloverMethod(string value)
        {
            // Null or empty is returned before any label is built.
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            // Order matters: None first, then the MaxSize pattern, then everything else treated as
            // a schedule.
            if (string.Compare(value, "None", System.StringComparison.OrdinalIgnoreCase) == 0)
            {
                return "新しいログ ファイルを作成しない";
            }

            // The regex is anchored at the start, allows optional spaces and ignores anything
            // after the digits; e.g. "MaxSize 1048576" shows the size label with 1048576 bytes.
            Match m = LoggingRolloverMaxSizeRegex.Match(value);
            if (m.Success)
            {
                return "ファイルの最大サイズ [ " + m.Groups[1].Value + " バイト ]";
            }

            // Any other text, known or not, is wrapped as a schedule; e.g. "Weekly" gives the
            // bracketed weekly label.
            return "スケジュール [ " + ConvertLoggingRolloverSchedule(value) + " ]";
        }

        /// <summary>
        /// LoggingLogFormat プロパティの値を表示用の形式に変換する。
        /// </summary>
        /// <param name="value">変換する値</param>
        /// <returns>表示用の形式に変換された値</returns>
        public static string ConvertLoggingLogFormat(string value)
        {
            return Common.GetMappingDataValue(value, new (string, string)[]
            {
                ("Custom", "カスタム"),
            });
        }

        /// <summary>
        /// EntryType プロパティの値を表示用の形式に変換する。
        /// </summary>
        /// <param name="value">変換する値</param>
        /// <returns>表示用の形式に変換された値</returns>
        public static string ConvertEntryType(string value)
        {
            return Common.GetMappingDataValue(value, new (string, string)[]
            {
                ("Local", "ローカル"),
                ("Inheritance", "継承"),
            });
        }

        /// <summary>
        /// LogFileMode プロパティの値を表示用の形式に変換する。
        /// </summary>
        /// <param name="value">変換する値</param>
        /// <returns>表示用の形式に変換された値</returns>
        public static string ConvertLogFileMode(string value)
        {
            return Common.GetMappingDataValue(value, new (string, string)[]
            {
                ("Server", "サーバー"),
                ("Site", "サイト"),
            });
        }

        /// <summary>
        /// .NET のバージョン プロパティの値を表示用の形式に変換する。
        /// </summary>
        /// <param name="value">変換する値</param>
        /// <returns>表示用の形式に変換された値</returns>
        public static string ConvertManagedRuntimeVersion(string value)
        {
            // An empty version means no managed runtime, so it gets a label instead of being
            // passed through.
            if (string.IsNullOrEmpty(value))
            {
                return "マネージド コードなし";
            }

            return value;
        }

        /// <summary>
        /// limit プロパティの値を表示用の形式に変換する。
        /// </summary>
        /// <param name="value">変換する値</param>
        /// <returns>表示用の形式に変換された値</returns>
        public static string ConvertAppPoolCpuLimit(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            // Non-numeric text is returned unchanged.
            int i = 0;
            if (!int.TryParse(value, out i))
            {
                return value;
            }

            // Values below 1000, including zero and negatives, are shown as they are.
            if (1000 > i)
            {
                return value;
            }

            // Integer division truncates; e.g. "12345" becomes "12" and "1000" becomes "1".
            return (i / 1000).ToString(System.Globalization.CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Cache-Control max-age プロパティの値を表示用の形式に変換する。
        /// </summary>
        /// <param name="value">変換する値</param>
        /// <returns>表示用の形式に変換された値</returns>
        public static string ConvertCacheControlMode(string value)
        {
            // Null or empty is returned before trimming, so null never reaches Trim.
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            // Trimmed so that leading spaces do not defeat the start-anchored patterns below.
            value = value.Trim();

            // UseMaxAge is tried first; the captured remainder goes to DisplayInterval.Convert,
            // e.g. "UseMaxAge 1.00:00:00" gives a whole one-day span, which that method shows in
            // days.
            Match m = UseMaxAgeRegex.Match(value);
            if (m.Success)
            {
                string maxAge = DisplayInterval.Convert(m.Groups[1].Value);
                return "失効までの期間 [ " + maxAge + " ]";
            }

            m = UseExpiresRegex.Match(value);
            if (m.Success)
            {
                // The captured text is parsed as an invariant-culture date adjusted to UTC and
                // reformatted; text that does not parse is shown unchanged inside the brackets.
                string time = DisplayDateTime.ConvertAdjustToUniversal(m.Groups[1].Value);
                return "有効期限 (世界協定時刻(UTC)) [ " + time + " ]";
            }

            // Reached only when neither prefix matched; the plain modes go through the lookup
            // table.
            return Common.GetMappingDataValue(value, new (string, string)[]
            {
                ("NoControl", "無効"),
                ("DisableCache", "即時"),
            });
        }

        /// <summary>
        /// errorMode プロパティ
        /// </summary>
        /// <param name="value">変換する値</param>
        /// <returns>表示用の形式に変換された値</returns>
        public static string ConvertHttpErrorsErrorMode(string value)
        {
            return Common.GetMappingDataValue(value, new (string, string)[]
            {
                ("DetailedLocalOnly", "ローカル要求に対するエラーの詳細とリモート要求に対するカスタム エラー ページ"),
                ("Custom", "カスタム エラー ページ"),
                ("Detailed", "詳細なエラー"),
            });
        }

        /// <summary>
        /// target のW3Cログ 情報log 対象
        /// </summary>
        /// <param name="value">変換する値</param>
        /// <returns>表示用の形式に変換された値</returns>
        public static string ConvertLogTargetW3C(string value)
        {
            // Null or empty is returned before splitting.
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            // Each comma-separated item is trimmed and compared case-insensitively, and both flags
            // can be set, so "File, ETW" selects the combined label.
            string[] ss = value.Split(',');
            bool file = false;
            bool etw = false;
            foreach (string str in ss)
            {
                if (string.Compare(str.Trim(), "File", System.StringComparison.OrdinalIgnoreCase) == 0)
                {
                    file = true;
                }

                if (string.Compare(str.Trim(), "ETW", System.StringComparison.OrdinalIgnoreCase) == 0)
                {
                    etw = true;
                }
            }

            if (file && etw)
            {
                return "ログ ファイルと ETW イベントの両方";
            }
            else if (file)
            {
                return "ログ ファイルのみ";
            }
            else if (etw)
            {
                return "ETW イベントのみ";
            }

            // With neither File nor ETW present, e.g. "None", the raw value is shown.
            return value;
        }

        #region private

        /// <summary>
        /// All three patterns are case-insensitive, anchored at the start and allow zero or more
        /// spaces after the keyword; the UseMaxAge and UseExpires captures take the rest of the
        /// string and may be empty.
        /// </summary>
        private static readonly Regex LoggingRolloverMaxSizeRegex = new Regex(@"^MaxSize\ *(\d+)", RegexOptions.IgnoreCase);

        private static readonly Regex UseMaxAgeRegex = new Regex(@"^UseMaxAge\ *(.*)", RegexOptions.IgnoreCase);

        private static readonly Regex UseExpiresRegex = new Regex(@"^UseExpires\ *(.*)", RegexOptions.IgnoreCase);

        #endregion
    }
}
