/*
 * Checks the static string converters of the report library's Convert namespace, with one xUnit
 * theory per converter class. Each InlineData row gives a method name, the expected display text
 * and then the raw arguments, which the params array collects. Call resolves the method from those
 * strings alone and reduces the outcome to text. Rows pair recognised input with its display form
 * and unrecognised input with passthrough.
 */
using System;
using System.Linq;
using System.Reflection;
using TorvaTra.RALTALIXReportLib.Convert;
using Xunit;

namespace TorvaTra.RALTALIX.Tests.ReportLib
{
    /// <summary>
    /// One theory per file of Convert/, calling its public string methods by name as a translation
    /// map does. A thrown exception is reported by its type name.
    /// </summary>
    public class ConvertTests
    {
        /// <summary>
        /// Finds a public static overload whose parameters are all strings and whose count is
        /// args.Length, then invokes it without an instance.
        /// </summary>
        private static string Call(Type type, string method, string[] args)
        {
            // With no overload of that exact shape, info is null and the Invoke below throws
            // outside the catch, so the row fails instead of returning a name.
            MethodInfo info = type.GetMethod(method, args.Select(o => typeof(string)).ToArray());
            try
            {
                // A non-string result is compared through ToString, so a boolean shows as True or
                // False, and a null result stays null.
                return info.Invoke(null, args)?.ToString();
            }
            catch (TargetInvocationException ex)
            {
                // Reflection wraps an exception from the invoked method in
                // TargetInvocationException, so the inner type is what a row names, as
                // ArgumentException for HasFileSystemRight given "999".
                return ex.InnerException.GetType().Name;
            }
        }

        /// <summary>
        /// Sizes divide by 1024 and show three significant digits: 1000 / 1024 = 0.977 gives 0.98
        /// KB, and 13207024435 / 1024³ = 12.30 gives 12.3 GB. ConvertMsToMin truncates, so 119999
        /// ms gives 1, while RoudUp turns 60001 ms into 2. The value 172799 s falls just under two
        /// days and gives 1.
        /// </summary>
        [Theory]
        [InlineData("GetDispSize", "512 byte", "512")]
        [InlineData("GetDispSize", "0.98 KB", "1000")]
        [InlineData("GetDispSizeFromKB", "2.00 MB", "2048")]
        [InlineData("GetDispSize", "12.3 GB", "13207024435")]
        [InlineData("GetDispSize", "abc", "abc")]
        [InlineData("GetDispBps", "1 Mbps", "1234567")]
        [InlineData("ConvertMsToMin", "1", "119999")]
        [InlineData("ConvertMsToMinRoudUp", "2", "60001")]
        [InlineData("ConvertSecToDay", "1", "172799")]
        [InlineData("ConvertMsToMin", "0", "0")]
        public void Common_(string method, string expected, params string[] args)
            => Assert.Equal(expected, Call(typeof(global::TorvaTra.RALTALIXReportLib.Convert.Common), method, args));

        /// <summary>
        /// Depth, flag and name become two spaces per level plus ■ or □. "true" and "FALSE" are
        /// accepted, yet "tRue" and a line without a depth come back unchanged.
        /// </summary>
        [Theory]
        [InlineData("CheckBoxTreeFormat", "    ■ Name", "2 true Name")]
        [InlineData("CheckBoxTreeFormat", "□ A", "0 FALSE A")]
        [InlineData("CheckBoxTreeFormat", "1 tRue A", "1 tRue A")]
        [InlineData("PlainTreeFormat", "  A b", "1 A b")]
        [InlineData("PlainTreeFormat", "no depth", "no depth")]
        public void DisplayTree_(string method, string expected, params string[] args)
            => Assert.Equal(expected, Call(typeof(DisplayTree), method, args));

        /// <summary>
        /// ConvertToRB gives ● when its two arguments match ignoring case. ConvertToSwitch trims
        /// before matching, and other unmatched text, including the empty string, passes through.
        /// </summary>
        [Theory]
        [InlineData("ConvertToJPEnabled", "有効", "True")]
        [InlineData("ConvertToJPEnabled", "無効", "0")]
        [InlineData("ConvertToJPEnabled", "2", "2")]
        [InlineData("ConvertToJPEnabled", "", "")]
        [InlineData("ConvertToCB", "□", "")]
        [InlineData("ConvertToCB", "■", "1")]
        [InlineData("ConvertToRB", "●", "auto", "Auto")]
        [InlineData("ConvertToRB", "〇", "", "a")]
        [InlineData("ConvertToSwitch", "ON", " 1 ")]
        [InlineData("ConvertToSwitch", "OFF", "false")]
        [InlineData("ConvertToSwitch", "2", "2")]
        [InlineData("ConvertToBool", "True", "1")]
        [InlineData("ConvertToBool", "False", "yes")]
        public void DisplayControl_(string method, string expected, params string[] args)
            => Assert.Equal(expected, Call(typeof(DisplayControl), method, args));

        /// <summary>
        /// The argument is an hour plus four 0/1 flags; the set flags decide the suffix (three
        /// gives 3 回, none なし). Hour 23 ends at 0:00, and hour 24 is returned as given.
        /// </summary>
        [Theory]
        [InlineData("TranslateTrustDirection", "一方向: 入力方向", "Inbound")]
        [InlineData("TranslateTrustType", "Other", "Other")]
        [InlineData("TranslateDayOfWeek", "9", "9")]
        [InlineData("ConvertDisplayReplicationSchedule", "23:00 ～ 0:00    3 回", "23 [1,0,1,1]")]
        [InlineData("ConvertDisplayReplicationSchedule", "5:00 ～ 6:00    なし", " 5 [ 0, 0, 0, 0 ] ")]
        [InlineData("ConvertDisplayReplicationScheduleSiteLink", "5:00 ～ 6:00    利用可能", "5 [0,1,0,0]")]
        [InlineData("ConvertDisplayReplicationSchedule", "24 [1,1,1,1]", "24 [1,1,1,1]")]
        public void PSActiveDirectory_(string method, string expected, params string[] args)
            => Assert.Equal(expected, Call(typeof(PSActiveDirectory), method, args));

        /// <summary>
        /// These rows use the largest of days, hours or seconds that divides evenly: 90 s is not
        /// whole minutes, so it stays in seconds, and 36 h is not whole days, while ConvertDays
        /// shows 36/24 = 1.5. A fractional second passes through.
        /// </summary>
        [Theory]
        [InlineData("Convert", "45 秒間", "00:00:45")]
        [InlineData("Convert", "90 秒間", "00:01:30")]
        [InlineData("Convert", "2 時間", "02:00:00")]
        [InlineData("Convert", "36 時間", "1.12:00:00")]
        [InlineData("Convert", "2 日間", "2.00:00:00")]
        [InlineData("ConvertDays", "1.5 日間", "1.12:00:00")]
        [InlineData("ConvertMinutesWithoutUnit", "120", "02:00:00")]
        [InlineData("Convert", "02:03:04.5", "02:03:04.5")]
        public void DisplayInterval_(string method, string expected, params string[] args)
            => Assert.Equal(expected, Call(typeof(DisplayInterval), method, args));

        /// <summary>
        /// GetAppliedString takes the bracketed pair as names or as GetApplied's numbers and leaves
        /// the {0}–{2} placeholders for the caller. Unmatched rights text passes through, and an
        /// unknown right name throws, while a lower-case name is accepted.
        /// </summary>
        [Theory]
        [InlineData("GetApplied", "7", "ContainerInherit, ObjectInherit", "None")]
        [InlineData("GetApplied", "2", "ContainerInherit", "InheritOnly")]
        [InlineData("GetAppliedString", "規則「{0}」が対象オブジェクト「{1}」に対し「{2}」、そのサブフォルダーおよびファイルに適用されました。", "[ContainerInherit, ObjectInherit][None]")]
        [InlineData("GetAppliedString", "規則「{0}」が対象オブジェクト「{1}」に対し「{2}」およびそのファイルに適用されました。", "[2][0]")]
        [InlineData("GetAppliedString", "[None][InheritOnly]", "[None][InheritOnly]")]
        [InlineData("GetFileSystemRightsString", "フルコントロール", "GA")]
        [InlineData("GetFileSystemRightsString", "ファイルの読み取り, 拡張属性の取得, 読み取り属性, アクセス許可の取得", "0x120089")]
        [InlineData("GetFileSystemRightsString", "xyz", "xyz")]
        [InlineData("GetSharePermissionString", "変更する", "1245631")]
        [InlineData("GetSharePermissionString", "読み取りと実行", "FX, FR")]
        [InlineData("GetSharePermissionString", "1", "1")]
        [InlineData("HasReadRights", "True", "GR")]
        [InlineData("HasModifyRights", "False", "FR")]
        [InlineData("HasFileSystemRight", "True", "FA", "takeownership")]
        [InlineData("HasFileSystemRight", "ArgumentException", "FA", "999")]
        public void AccessControl_(string method, string expected, params string[] args)
            => Assert.Equal(expected, Call(typeof(AccessControl), method, args));

        /// <summary>
        /// Names match the text before each colon ignoring case, and the padding after it is
        /// dropped. Only MemTotal gains a GB figure here (2097152 / 1024 / 1024 = 2.00), and an
        /// absent name gives null.
        /// </summary>
        [Theory]
        [InlineData("MemTotal", "2097152 kB (2.00 GB)")]
        [InlineData("memfree", "1024 kB")]
        [InlineData("HugePages_Total", "0")]
        [InlineData("Missing", null)]
        public void LinuxMeminfo_(string name, string expected)
            => Assert.Equal(expected, LinuxMeminfo.GetValueOnMeminfo("MemTotal:  2097152 kB\nMemFree:     1024 kB\nHugePages_Total:  0\n", name));

        /// <summary>
        /// Input is trimmed before lookup. The reset count is in seconds (172800 / 86400 = 2 days),
        /// and restart and reboot delays are in milliseconds (120000 / 60000 = 2 min).
        /// </summary>
        [Theory]
        [InlineData("ConvertServiceFailure", "サービスを再起動する", " 1 ")]
        [InlineData("ConvertStartupType", "自動 (遅延開始)", "21")]
        [InlineData("ConvertStartupType", "9", "9")]
        [InlineData("ConvertResetFailCountArterDays", "2 日後に行う", "172800")]
        [InlineData("ConvertServiceRestart", "2 分後に行う", "120000")]
        [InlineData("ConvertReboot", "1 分", " 60000 ")]
        public void WindowsServiceSettings_(string method, string expected, params string[] args)
            => Assert.Equal(expected, Call(typeof(WindowsServiceSettings), method, args));

        /// <summary>
        /// 03:04:05 at +09:00 is 18:04:05 UTC on the previous day, shown without zero padding; text
        /// that does not parse is returned unchanged.
        /// </summary>
        [Theory]
        [InlineData("2020-01-02T03:04:05+09:00", "2020年1月1日 18:04:05")]
        [InlineData("not a date", "not a date")]
        public void DisplayDateTime_(string value, string expected)
            => Assert.Equal(expected, DisplayDateTime.ConvertAdjustToUniversal(value));

        /// <summary>
        /// DMTF text is eight digits of days, then hhmmss, a six-digit fraction and :000, so
        /// 00000001020304 gives 1.02:03:04 and a .500000 fraction is kept.
        /// </summary>
        [Theory]
        [InlineData("ToDisplayIntervalFromDmtfTimeInterval", "1.02:03:04", "00000001020304.000000:000")]
        [InlineData("ToDisplayIntervalWithUnlimitedString", "無期限", DisplayTime.DmtfTimeIntervalInfinity)]
        [InlineData("ToDisplayInterval", "01:02:03.500000", "00000000010203.500000:000")]
        [InlineData("ToDisplayInterval", "12:00", "12:00")]
        public void DisplayTime_(string method, string expected, params string[] args)
            => Assert.Equal(expected, Call(typeof(DisplayTime), method, args));

        /// <summary>
        /// ISO 8601 durations become TimeSpan text, and year-based P1Y is left alone; the optional
        /// second argument names a zero duration. WithUnit picks a whole unit (7200 s = 2 h, 1440
        /// min = 1 day), and returns the mixed P1DT2H trimmed. Trigger names are read with or
        /// without a space before /&gt; and joined by " / ".
        /// </summary>
        [Theory]
        [InlineData("DisplayInterval", "01:30:00", "PT1H30M")]
        [InlineData("DisplayInterval", "1.02:00:00", "P1DT2H")]
        [InlineData("DisplayInterval", "なし", "PT0S", "なし")]
        [InlineData("DisplayInterval", "P1Y", "P1Y")]
        [InlineData("DisplayIntervalWithUnit", "2 時間", "PT7200S")]
        [InlineData("DisplayIntervalWithUnit", "90 秒間", "PT90S")]
        [InlineData("DisplayIntervalWithUnit", "1 日間", "PT1440M")]
        [InlineData("DisplayIntervalWithUnit", "2 日間", "p2d")]
        [InlineData("DisplayIntervalWithUnit", "0 時間", "PT0H")]
        [InlineData("DisplayIntervalWithUnit", "P1DT2H", " P1DT2H ")]
        [InlineData("GetDayOfWeekForTrigger", "月曜 / 金曜", "<DaysOfWeek><Monday /><Friday/></DaysOfWeek>")]
        [InlineData("GetMonthForTrigger", "1月 / Foo", "<January/><Foo/>")]
        [InlineData("FormatXmlText", "<a>", "<a>")]
        public void ScheduledTask_(string method, string expected, params string[] args)
            => Assert.Equal(expected, Call(typeof(ScheduledTask), method, args));

        /// <summary>
        /// Flag lists match ignoring case, a leading space is tolerated, and rollover and cache
        /// modes carry their size or TimeSpan into the label.
        /// </summary>
        [Theory]
        [InlineData("ConvertFeatureDelegation", "読み取り/書き込み", "readwrite")]
        [InlineData("ConvertRequestFilteringScan", "URL, ヘッダー", "Url, Headers")]
        [InlineData("ConvertSecurityAccessClientCert", "必要", "Ssl, SslNegotiateCert, SslRequireCert")]
        [InlineData("ConvertSecurityAccessClientCert", "無視", "")]
        [InlineData("ConvertLoggingRolloverMethod", "ファイルの最大サイズ [ 1048576 バイト ]", "MaxSize 1048576")]
        [InlineData("ConvertLoggingRolloverMethod", "スケジュール [ 毎週 ]", "Weekly")]
        [InlineData("ConvertCacheControlMode", "失効までの期間 [ 1 日間 ]", " UseMaxAge 1.00:00:00")]
        [InlineData("ConvertCacheControlMode", "即時", "DisableCache")]
        [InlineData("ConvertAppPoolCpuLimit", "1", "1500")]
        [InlineData("ConvertAppPoolCpuLimit", "999", "999")]
        [InlineData("ConvertLogTargetW3C", "ログ ファイルと ETW イベントの両方", "File, etw")]
        [InlineData("ConvertManagedRuntimeVersion", "マネージド コードなし", "")]
        [InlineData("ConvertSiteState", "開始済み", "True")]
        public void WebServer_(string method, string expected, params string[] args)
            => Assert.Equal(expected, Call(typeof(WebServer), method, args));
    }
}
