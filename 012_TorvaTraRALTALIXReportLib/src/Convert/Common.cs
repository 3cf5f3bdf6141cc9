/*
 * Formats numbers held as text for report display. Sizes and bit rates are parsed, optionally
 * scaled, and passed to ConvertDispScale with a UnitScale table: steps of 1024 labelled KB, MB and
 * so on with "byte", or steps of 1000 labelled Kbps and so on with "bps". ConvertDispScale moves
 * one unit up from the largest unit in which the rounded value reaches 1000, and a format function
 * renders the result. Millisecond and second counts are divided down to whole minutes or days.
 * GetMappingDataValue turns a code into display text through a list of pairs.
 */
using System;
using System.Globalization;
using System.Linq;
using TorvaTra.RALTALIXReportLib.CustomExtensions;

namespace TorvaTra.RALTALIXReportLib.Convert
{
    public static class Common
    {
        /// <summary>
        /// バッファ単位
        /// </summary>
        private const double UnitSize = 1024;

        /// <summary>
        /// 通信量の単位
        /// </summary>
        private const double UnitBps = 1000;

        /// <summary>
        /// サイズを文字列表現に変換する
        /// </summary>
        /// <param name="size">単位</param>
        /// <returns>文字列表現</returns>
        public static string GetDispSizeFromKB(string size)
        {
            // Input in kilobytes is multiplied by 1024 first. Example: "2048" becomes 2,097,152
            // bytes, which rounds to 2048 in KB. MB is therefore used, and GetRoundSize gives
            // "2.00 MB".
            return GetDispSize(size, UnitSize);
        }
        /// <summary>
        /// サイズを文字列表現に変換する
        /// </summary>
        /// <param name="size">単位</param>
        /// <returns>文字列表現</returns>
        public static string GetDispSize(string size)
        {
            return GetDispSize(size, 1);
        }
        /// <summary>
        /// BPSを文字列表現に変換する
        /// </summary>
        /// <param name="size">単位</param>
        /// <returns>文字列表現</returns>
        public static string GetDispBps(string size)
        {
            return GetDispBps(size, 1);
        }
        /// <summary>
        /// サイズを文字列表現に変換する
        /// </summary>
        /// <param name="size">サイズ</param>
        /// <param name="scale">倍率</param>
        /// <returns>単位変換後の値の文字列表現</returns>
        public static string GetDispSize(string size, double scale)
        {
            double dSize;
            // double.TryParse uses the current culture. Null or unparseable text is returned as
            // given rather than formatted.
            if (!double.TryParse(size, out dSize))
            {
                return size;
            }
            return GetDispSize(dSize * scale);
        }
        /// <summary>
        /// BPSを文字列表現に変換する
        /// </summary>
        /// <param name="bps">通信量</param>
        /// <param name="scale">倍率</param>
        /// <returns>単位変換後の値の文字列表現</returns>
        public static string GetDispBps(string bps, double scale)
        {
            double dBps;
            if (!double.TryParse(bps, out dBps))
            {
                return bps;
            }
            return GetDispBps(dBps * scale);
        }

        /// <summary>
        /// サイズを文字列表現に変換する
        /// </summary>
        /// <param name="size">サイズ</param>
        /// <returns>単位変換後の値の文字列表現</returns>
        public static string GetDispSize(double size)
        {
            Func<double, (string unit, double scale), double> conditionValueFunc
                = (double value, (string unit, double scale) unitScale) =>
                {
                    // Used only to choose the unit: the value, rounded to a whole number in a
                    // given unit, is compared with 1000.
                    return Math.Round((value / unitScale.scale), 0);
                };

            Func<double, (string unit, double scale), string> dispValueFunc
                = (double value, (string unit, double scale) unitScale) =>
                {
                    (string unit, double scale) = unitScale;
                    // The number follows GetRoundSize, so the digits shown depend on magnitude.
                    return $"{GetRoundSize(value / scale)} {unit}";
                };

            // Example: 1000 bytes rounds to 1000 in bytes, so KB is chosen and the result is "0.98
            // KB"; 999 bytes stays "999 byte".
            return ConvertDispScale(size, new UnitScale(UnitSize, "{0}B", "byte"), conditionValueFunc, dispValueFunc);
        }

        /// <summary>
        /// BPSを文字列表現に変換する
        /// </summary>
        /// <param name="bps">通信量</param>
        /// <returns>単位変換後の値の文字列表現</returns>
        public static string GetDispBps(double bps)
        {
            Func<double, (string unit, double scale), double> conditionValueFunc
                = (double value, (string unit, double scale) unitScale) =>
                {
                    return Math.Round((value / unitScale.scale), 0);
                };

            Func<double, (string unit, double scale), string> dispValueFunc
                = (double value, (string unit, double scale) unitScale) =>
                {
                    (string unit, double scale) = unitScale;
                    // Bit rates are always shown as whole numbers with group separators. Example:
                    // 1,234,000 rounds to 1234 in Kbps, so Mbps is chosen and the result is "1
                    // Mbps".
                    return $"{string.Format(CultureInfo.CurrentCulture, "{0:#,##0}", Math.Round((value / scale), 0))} {unit}";
                };

            return ConvertDispScale(bps, new UnitScale(UnitBps, "{0}bps", "bps"), conditionValueFunc, dispValueFunc);
        }

        /// <summary>
        /// 値(サイズ)を丸める
        /// </summary>
        /// <param name="size">値</param>
        /// <returns>丸め後の値</returns>
        public static string GetRoundSize(double size)
        {
            // Example: 123.456 gives "123", 12.345 gives "12.3" and 1.234 gives "1.23". Zero or
            // negative gives "0".
            if (size >= 100)
            {
                return string.Format(CultureInfo.CurrentCulture, "{0:#,##0}", Math.Round(size, 0));
            }
            else if (size >= 10)
            {
                return string.Format(CultureInfo.CurrentCulture, "{0:0.0}", Math.Round(size, 1));
            }
            else if (size > 0)
            {
                return string.Format(CultureInfo.CurrentCulture, "{0:0.00}", Math.Round(size, 2));
            }
            else
            {
                //ここでは0未満は考慮しない
                return "0";
            }
        }

        /// <summary>
        /// 単位を推測してそれにあった単位変換を行う
        /// </summary>
        /// <param name="value">数値</param>
        /// <param name="unitScale">基準値</param>
        /// <param name="conditionValueFunc">判定用関数</param>
        /// <param name="dispValueFunc">表示用関数</param>
        /// <returns>単位変換後の値の文字列表現</returns>
        private static string ConvertDispScale(double value, UnitScale unitScale, Func<double, (string unit, double scale), double> conditionValueFunc, Func<double, (string unit, double scale), string> dispValueFunc)
        {
            // The threshold is UnitBps (1000) for both sizes and bit rates, so a size moves to the
            // next unit at 1000 of the smaller one, not 1024. Checks run from the largest unit
            // down. Anything at 1000 P or more stays in P, and negative values reach the last
            // branch.
            if (conditionValueFunc(value, unitScale.ScaleT) >= UnitBps)
            {
                return dispValueFunc(value, unitScale.ScaleP);
            }
            else if (conditionValueFunc(value, unitScale.ScaleG) >= UnitBps)
            {
                return dispValueFunc(value, unitScale.ScaleT);
            }
            else if (conditionValueFunc(value, unitScale.ScaleM) >= UnitBps)
            {
                return dispValueFunc(value, unitScale.ScaleG);
            }
            else if (conditionValueFunc(value, unitScale.ScaleK) >= UnitBps)
            {
                return dispValueFunc(value, unitScale.ScaleM);
            }
            else if (conditionValueFunc(value, unitScale.ScaleNone) >= UnitBps)
            {
                return dispValueFunc(value, unitScale.ScaleK);
            }
            else
            {
                return dispValueFunc(value, unitScale.ScaleNone);
            }
        }

        #region 時間

        /// <summary>
        /// 分の単位(ms)
        /// </summary>
        private static readonly long ScaleMinutes = ScaleSeconds * 60;

        /// <summary>
        /// 時間の単位(ms)
        /// </summary>
        private static readonly long ScaleHour = ScaleMinutes * 60;

        /// <summary>
        /// 日の単位(ms)
        /// </summary>
        private static readonly long ScaleDay = ScaleHour * 24;

        /// <summary>
        /// ms を minutes に変換する
        /// </summary>
        /// <param name="ms">ミリ秒</param>
        /// <returns>単位変換後の値の文字列表現</returns>
        public static string ConvertMsToMin(string ms)
        {
            // Floors the result: "90000" ms gives "1", while ConvertMsToMinRoudUp gives "2".
            // ScaleMinutes, ScaleHour and ScaleDay are static readonly fields initialised in
            // textual order, each built from the one above, so that order must be kept.
            return ConvertTime(DivideWithRoundDown, ms, ScaleMinutes);
        }

        /// <summary>
        /// ms を minutes に変換する(切り上げ)
        /// </summary>
        /// <param name="ms">ミリ秒</param>
        /// <returns>単位変換後の値の文字列表現</returns>
        public static string ConvertMsToMinRoudUp(string ms)
        {
            return ConvertTime(DivideWithRoundUp, ms, ScaleMinutes);
        }

        /// <summary>
        /// sec を days に変換する
        /// </summary>
        /// <param name="sec">秒</param>
        /// <returns>単位変換後の値の文字列表現</returns>
        public static string ConvertSecToDay(string sec)
        {
            // Divides by ScaleDay / ScaleSeconds, which is 86,400 seconds per day, then floors:
            // "172800" gives "2" and "86399" gives "0".
            return ConvertTime(DivideWithRoundDown, sec, ScaleDay / ScaleSeconds);
        }

        #region private method

        /// <summary>
        /// ms を sec に変換する用の数値
        /// </summary>
        private const long ScaleSeconds = 1000;

        /// <summary>
        /// 時間変換
        /// </summary>
        /// <param name="func">変換用関数</param>
        /// <param name="source">変換対象</param>
        /// <param name="scale">単位変換用の数値</param>
        /// <returns>変換後の文字列表現</returns>
        private static string ConvertTime(Func<double, double, double> func, string source, double scale)
        {
            if (string.IsNullOrEmpty(source))
            {
                return source;
            }

            double _source;
            if (!double.TryParse(source, out _source))
            {
                return source;
            }            

            // nullではないようにしたい
            if (_source == 0)
            {
                return "0";
            }

            // func receives the value and the divisor, in that order. The result is formatted with
            // the current culture.
            return func(_source, scale).ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// 除算して小数点以下切り捨て
        /// </summary>
        /// <param name="x">値</param>
        /// <param name="y">除数</param>
        /// <returns>除算後の値</returns>
        private static double DivideWithRoundDown(double x, double y)
        {
            if (x == 0)
            {
                return x;
            }
            return Math.Floor(x / y);
        }

        /// <summary>
        /// 除算して小数点以下切り上げ
        /// </summary>
        /// <param name="x">値</param>
        /// <param name="y">除数</param>
        /// <returns>除算後の値</returns>
        private static double DivideWithRoundUp(double x, double y)
        {
            if (x == 0)
            {
                return x;
            }
            return Math.Ceiling(x / y);
        }
        #endregion
        #endregion

        /// <summary>
        /// マッピングに従って変換する
        /// </summary>
        /// <param name="value">変換対象</param>
        /// <param name="defaultValue">該当なしの場合の値</param>
        /// <param name="dic">変換マッチングのデータ</param>
        /// <returns>変換後の値</returns>
        public static string GetMappingDataValue(string value, string defaultValue, params (string type, string text)[] dic)
        {
            // An empty value or an empty pair list yields defaultValue without any comparison.
            if (string.IsNullOrEmpty(value) || dic == null || dic.Count() == 0)
            {
                return defaultValue;
            }

            foreach (var o in dic)
            {
                // Pairs are tried in order and the first type that CompareEquals matches wins, so
                // an earlier duplicate hides a later one.
                if (o.type.CompareEquals(value))
                {
                    return o.text;
                }
            }

            return defaultValue;
        }

        /// <summary>
        /// マッピングに従って変換する
        /// </summary>
        /// <param name="value">変換対象</param>
        /// <param name="dic">変換マッチングのデータ</param>
        /// <returns>変換後の値</returns>
        public static string GetMappingDataValue(string value, params (string type, string text)[] dic)
        {
            // The value itself is the default, so unmapped codes are shown as they came.
            return GetMappingDataValue(value, value, dic);
        }
    }
}
