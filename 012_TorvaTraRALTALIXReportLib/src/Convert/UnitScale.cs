/*
 * Holds six (label, divisor) pairs for one unit series, from no prefix up to P, with each divisor
 * a power of one base. Common.ConvertDispScale reads them to choose and label a display unit. The
 * setters are private, so only the constructor fills them; default(UnitScale) has null labels and
 * zero divisors.
 */
using System;
using System.Globalization;

namespace TorvaTra.RALTALIXReportLib.Convert
{
    /// <summary>
    /// 単位変換用の情報を保持する
    /// </summary>
    public struct UnitScale
    {
        /// <summary>
        /// スケール無し
        /// </summary>
        public (string unit, double scale) ScaleNone { get; private set; }
        /// <summary>
        /// キロ
        /// </summary>
        public (string unit, double scale) ScaleK { get; private set; }
        /// <summary>
        /// メガ
        /// </summary>
        public (string unit, double scale) ScaleM { get; private set; }
        /// <summary>
        /// ギガ
        /// </summary>
        public (string unit, double scale) ScaleG { get; private set; }
        /// <summary>
        /// テラ
        /// </summary>
        public (string unit, double scale) ScaleT { get; private set; }
        /// <summary>
        /// ペタ
        /// </summary>
        public (string unit, double scale) ScaleP { get; private set; }

        /// <summary>
        /// abbreviationFormat receives the prefix letter as {0}. Example: UnitScale(1024, "{0}B",
        /// "byte") gives ("byte", 1), ("KB", 1024), ("MB", 1048576), and so on up to ("PB",
        /// 1024^5).
        /// </summary>
        public UnitScale(double unitNum, string abbreviationFormat, string defaultUnitChar)
        {
            ScaleNone = new ValueTuple<string, double>(defaultUnitChar, 1);
            ScaleK = new ValueTuple<string, double>(string.Format(CultureInfo.CurrentCulture, abbreviationFormat, "K"), unitNum);
            ScaleM = new ValueTuple<string, double>(string.Format(CultureInfo.CurrentCulture, abbreviationFormat, "M"), Math.Pow(unitNum, 2));
            ScaleG = new ValueTuple<string, double>(string.Format(CultureInfo.CurrentCulture, abbreviationFormat, "G"), Math.Pow(unitNum, 3));
            ScaleT = new ValueTuple<string, double>(string.Format(CultureInfo.CurrentCulture, abbreviationFormat, "T"), Math.Pow(unitNum, 4));
            ScaleP = new ValueTuple<string, double>(string.Format(CultureInfo.CurrentCulture, abbreviationFormat, "P"), Math.Pow(unitNum, 5));
        }
    }
}
