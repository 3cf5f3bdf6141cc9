using TorvaTra.RALTALIX.CustomExtensions;
using System;
using System.Linq;

namespace TorvaTra.RALTALIX.IIS
{
    public abstract class IISElementBase
    {
        /// <param name="destTable"></param>
        /// <param name="targetTable"></param>
        /// <param name="isOverrideModeDeny"></param>
        protected static void OverwrieInheritanceTable(ref RegDataDictionaryCollection<IISRecordDictionary> destTable, RegDataDictionaryCollection<IISRecordDictionary> targetTable, bool isOverrideModeDeny)
        {
            if (destTable == null)
            {
                destTable = new RegDataDictionaryCollection<IISRecordDictionary>();
            }
            // Existing entries are marked Local before any merge, so this runs even when
            // targetTable turns out to be empty below.
            if (isOverrideModeDeny && destTable.Any())
            {
                destTable.ForeachEditValue(o => o.EntryType = EntryType.Local);
            }

            // With nothing to merge, destTable keeps its entries but the Local marking above still
            // applies.
            if (targetTable == null || !targetTable.Any())
            {
                return;
            }
            // One counter is shared by every UpdateOrder call in this merge, so later calls
            // continue numbering where earlier ones stopped.
            var order = 0;
            void UpdateOrder(RegDataDictionaryCollection<IISRecordDictionary> table)
            {
                foreach (var item in table.OrderBy(o => o.Order))
                {
                    item.Order = order++;
                }
            }
            {
                // The merge works on a copy, so the RemoveAt, RemoveAll and Order rewrites below
                // never change the caller's targetTable.
                var clone = targetTable.Clone(o => new IISRecordDictionary(o));

                // clear判定は1階層目のみ
                var clearIndex = clone.FindIndex(o => o.Order == 0 && o.RecordType == RecordType.clear);
                // A clear record drops every inherited entry. The remaining child records become
                // the whole list, renumbered from 0 in their existing Order sequence, and no
                // remove processing runs on this path.
                if (clearIndex > -1)
                {
                    destTable.Clear();
                    clone.RemoveAt(clearIndex);
                    destTable.AddRange(clone);
                    UpdateOrder(destTable);
                    return;
                }
                // remove処理
                foreach (var removeData in clone.Where(o => o.RecordType == RecordType.remove))
                {
                    // Each remove record deletes every inherited entry that IsRemovedData matches,
                    // so one remove can drop several entries.
                    destTable.RemoveAll(o => IsRemovedData(removeData, o));
                }
                clone.RemoveAll(o => o.RecordType == RecordType.remove);
                // The child records are numbered first and destTable afterwards. With 3 remaining
                // child records and 2 inherited ones, the child records get Order 0, 1, 2 and the
                // inherited ones 3, 4. The final sort then uses ComparisonByOrder on these
                // numbers.
                UpdateOrder(clone);
                clone.Sort(IISRecordDictionary.ComparisonByOrder);

                // 残ったレコードをアプペンド追加
                UpdateOrder(destTable);
                destTable.AddRange(clone);

                destTable.Sort(IISRecordDictionary.ComparisonByOrder);
            }
        }
        /// <summary>
        /// Returns true when both are null and false when only one is null. Otherwise every key in
        /// removeData must exist in targetData with a value equal ignoring case, compared as
        /// strings. Extra keys on targetData are ignored, and a removeData with no keys matches any
        /// non-null target.
        /// </summary>
        internal static bool IsRemovedData(IISRecordDictionary removeData, IISRecordDictionary targetData)
        {
            if (removeData == null && targetData == null)
                return true;
            else if (removeData != null && targetData == null || removeData == null && targetData != null)
                return false;
            foreach (var item in removeData)
            {
                if (!targetData.ContainsKey(item.Key))
                {
                    return false;
                }
                if (String.Compare(item.Value?.ToString(), targetData.GetValue(item.Key), StringComparison.OrdinalIgnoreCase) != 0)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
