/*
 * Orders ContentId strings such as "0_2_10" by splitting them on '_' and comparing segment by
 * segment. Segments that parse as int compare numerically, and text segments sort after numeric
 * ones. When all shared segments tie, the longer string is greater.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TorvaTra.RALTALIX.GPO
{
    #region "GPOReportContentIdComparer"

    /// <summary>
    /// ContentId comparer.
    /// </summary>
    public class GPOReportContentIdComparer : IComparer<string>
    {
        /// <summary>
        /// Compares ContentId.
        /// </summary>
        /// <param name="x">See <see cref="PSGPOReportContent.ContentId"/>.</param>
        /// <param name="y">See <see cref="PSGPOReportContent.ContentId"/>.</param>
        /// <returns><c>-1</c> means <c>x</c> &lt; <c>y</c>, <c>0</c> means <c>x</c> = <c>y</c>, <c>1</c> means <c>x</c> &gt; <c>y</c>.</returns>
        public int Compare(string x, string y)
        {
            const int XGreater = 1;
            const int XLess = -1;

            // Nulls sort first, then empty strings: null < "" < any non-empty id.
            if (x == null)
            {
                return ((y == null) ? 0 : XLess);
            }

            if (y == null)
            {
                return XGreater;
            }

            if (x.Length == 0)
            {
                return ((y.Length == 0) ? 0 : XLess);
            }

            if (y.Length == 0)
            {
                return XGreater;
            }
            
            // For example, "0_2_10" splits into "0", "2" and "10"; only the first min(xCount,
            // yCount) segments are compared.
            var xParts = x.Split('_');
            var yParts = y.Split('_');

            var partCount = Math.Min(xParts.Length, yParts.Length);
            for (int c = 0; c < partCount; c++)
            {
                var xPart = xParts[c];
                var yPart = yParts[c];

                var isXPartDigit = int.TryParse(xPart, out int xTryInt);
                var isYPartDigit = int.TryParse(yPart, out int yTryInt);

                // A segment that int.TryParse rejects sorts after any numeric segment, so "0_a" >
                // "0_5".
                if (!isXPartDigit)
                {
                    if (!isYPartDigit)
                    {
                        // string.CompareTo uses current-culture ordering, and its result is
                        // returned as is, so it can be any negative or positive value.
                        var ret = xPart.CompareTo(yPart);
                        if (ret != 0)
                        {
                            return ret;
                        }
                    }
                    else
                    {
                        return XGreater;
                    }
                }
                else
                {
                    if (!isYPartDigit)
                    {
                        return XLess;
                    }

                    // The comparison is numeric: "0_10" > "0_9", even though ordinal order would
                    // put it first.
                    if (xTryInt > yTryInt)
                    {
                        return XGreater;
                    }

                    if (yTryInt > xTryInt)
                    {
                        return XLess;
                    }
                }
            }

            // Length breaks the tie: "0_1" < "0_1_3", and "01" > "1" because both parse to 1.
            if (x.Length > y.Length)
            {
                return XGreater;
            }

            if (y.Length > x.Length)
            {
                return XLess;
            }

            return 0;
        }
    }

    #endregion
}
