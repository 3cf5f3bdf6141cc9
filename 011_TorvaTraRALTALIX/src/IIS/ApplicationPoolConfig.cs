/*
 * Wraps one applicationPool element and returns its attributes, and those of its cpu,
 * processModel, failure, recycling and recycling/periodicRestart children, as dictionaries built
 * by base-class helpers. Recycling, PeriodicRestart and PeriodicRestartSchedule form a chain of
 * getters in which each returns null as soon as a level is missing, so the data methods may pass
 * null onward. GetPeriodicRestartScheduleTable returns the schedule rows and renumbers the "add"
 * rows when there are nine or more.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TorvaTra.RALTALIX.CustomExtensions;
using CustomExtensions = TorvaTra.RALTALIX.CustomExtensions;

namespace TorvaTra.RALTALIX.IIS
{
    /// <summary>IIS Application Pool Config (root XElement)</summary>
    public class ApplicationPoolConfig : IISConfigBase
    {
        /// <summary>recycling</summary>
        public XElement Recycling
        {
            get
            {
                var element = this.root;
                if (element == null)
                {
                    return null;
                }
                return element.GetSingleChildXElement("recycling");
            }
        }

        /// <summary>recycling/periodicRestart</summary>
        public XElement PeriodicRestart
        {
            get
            {
                var parent = this.Recycling;
                if (parent == null)
                {
                    // A null at any level propagates, so PeriodicRestartSchedule is null whenever
                    // recycling or periodicRestart is absent.
                    return null;
                }
                return parent.GetSingleChildXElement("periodicRestart");
            }
        }

        /// <summary>recycling/periodicRestart/schedule</summary>
        public XElement PeriodicRestartSchedule
        {
            get
            {
                var parent = this.PeriodicRestart;
                if (parent == null)
                {
                    return null;
                }
                return parent.GetSingleChildXElement("schedule");
            }
        }

        /// <summary>name</summary>
        public string Name
        {
            get
            {
                var element = this.root;
                if (element == null)
                {
                    return null;
                }
                return element.GetXAttributeValue("name");
            }
        }

        /// <summary>コンストラクタ</summary>
        public ApplicationPoolConfig(XElement root) : base(root)
        {
        }

        /// <summary>applicationPool</summary>
        public CustomExtensions.RegDataDictionary GetGeneralData()
        {
            return this.GetAttributeData(this.root);
        }

        /// <summary>applicationPool/cpu</summary>
        public CustomExtensions.RegDataDictionary GetCpuData()
        {
            return this.GetChildElementAttributeData(this.root, "cpu");
        }

        /// <summary>applicationPool/processModel</summary>
        public CustomExtensions.RegDataDictionary GetProcessModelData()
        {
            return this.GetChildElementAttributeData(this.root, "processModel");
        }

        /// <summary>applicationPool/failure</summary>
        public CustomExtensions.RegDataDictionary GetFailureData()
        {
            return this.GetChildElementAttributeData(this.root, "failure");
        }

        /// <summary>applicationPool/recycling</summary>
        public CustomExtensions.RegDataDictionary GetRecyclingData()
        {
            return this.GetAttributeData(this.Recycling);
        }

        /// <summary>applicationPool/recycling/periodicRestart</summary>
        public CustomExtensions.RegDataDictionary GetPeriodicRestartData()
        {
            return this.GetAttributeData(this.PeriodicRestart);
        }

        /// <summary>applicationPool/recycling/periodicRestart/schedule</summary>
        public CustomExtensions.RegDataDictionaryCollection<IISRecordDictionary>
            GetPeriodicRestartScheduleTable()
        {
            var result = GetTableData(this.PeriodicRestartSchedule);
            // Where is lazy, so targets is re-filtered on each Any, Count and OrderByDescending
            // below; renumbering Order does not change which rows it selects.
            IEnumerable<IISRecordDictionary> targets = result.Where(
                o => o.RecordType == RecordType.add);
            // With fewer than nine add rows the table is returned in its original order.
            if (!targets.Any() || targets.Count() < 9)
            {
                // 初期値で既定値が設定されているが実質的には未設定の状態と一緒
                // トップから最大9件追加されるというだけである
                return result;
            }
            // 9日以上設定されている場合があるが、下のほうが優先されるので、上に並んでいる物を入れ替える
            int index = 0;
            // OrderByDescending sorts every row before yielding the first, so rewriting Order
            // inside the loop doesn't disturb the iteration. With ten add rows whose Order values
            // are 0 to 9, the row with 9 gets 0, the row with 8 gets 1, and the row with 0 gets 9,
            // reversing them.
            foreach (var target in targets.OrderByDescending(o => o.Order))
            {
                target.Order = index;
                index++;
            }
            // Rows other than add keep their earlier Order values, so after this in-place sort
            // they may fall between the renumbered add rows.
            result.Sort(IISRecordDictionary.ComparisonByOrder);
            return result;
        }
    }
}
