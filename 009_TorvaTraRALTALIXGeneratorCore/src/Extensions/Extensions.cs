using System;
using System.Collections.Generic;
using System.IO.Compression;

namespace TorvaTra.RALTALIX.Generator.Core.Extensions
{
    /// <summary>
    /// Extension methods used while unpacking archives and collecting report parameters.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// A zip directory entry has a full name ending in a separator and so an empty file name.
        /// </summary>
        public static bool IsDirectory(this ZipArchiveEntry entry)
        {
            return entry.FullName.EndsWith("/", StringComparison.Ordinal) || entry.FullName.EndsWith("\\", StringComparison.Ordinal);
        }

        /// <summary>
        /// Adds every pair with plain Add, so a key already present throws and leaves the pairs
        /// before it added. A null dictionary or null pairs do nothing.
        /// </summary>
        public static void AddRange<TKey, TValue>(this IDictionary<TKey, TValue> dic, IEnumerable<KeyValuePair<TKey, TValue>> pairs)
        {
            if (dic == null || pairs == null)
            {
                return;
            }
            foreach (var pair in pairs)
            {
                dic.Add(pair.Key, pair.Value);
            }
        }
    }
}
