using TorvaTra.RALTALIX.CustomExtensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TorvaTra.RALTALIX.IIS
{
    /// <summary>
    /// [ApplicationPool]情報レコードのデータモデルです。
    /// </summary>
    public class ApplicationPool : IISElementBase
    {
        public string Name { get; set; }

        public RegDataDictionary General
        {
            get { return _general; }
        }
        public RegDataDictionary Cpu
        {
            get { return _cpu; }
        }
        public RegDataDictionary ProcessModel
        {
            get { return _processModel; }
        }
        public RegDataDictionary Failure
        {
            get { return _failure; }
        }
        public RegDataDictionary Recycling
        {
            get { return _recycling; }
        }
        public RegDataDictionary PeriodicRestart
        {
            get { return _periodicRestart; }
        }
        public RegDataDictionaryCollection<IISRecordDictionary> PeriodicRestartSchedule
        {
            get
            {
                return _periodicRestartSchedule;
            }
        }
        public IReadOnlyList<IISRecordDictionary> PeriodicRestartScheduleOrderBy
        {
            get
            {
                // Builds a new sorted list on each access. The underlying collection is not
                // reordered.
                return PeriodicRestartSchedule.OrderBy(o => o.Order).ToList();
            }
        }
        /// <summary>
        /// Holds the count as text, and nothing in this class sets it.
        /// </summary>
        public string ApplicationCount { get; set; }

        #region Private field

        private RegDataDictionary _general = new RegDataDictionary();
        private RegDataDictionary _cpu = new RegDataDictionary();
        private RegDataDictionary _processModel = new RegDataDictionary();
        private RegDataDictionary _failure = new RegDataDictionary();
        private RegDataDictionary _recycling = new RegDataDictionary();
        private RegDataDictionary _periodicRestart = new RegDataDictionary();
        private RegDataDictionaryCollection<IISRecordDictionary> _periodicRestartSchedule = new RegDataDictionaryCollection<IISRecordDictionary>();

        #endregion

        /// <summary>
        /// Null pools sort first, then pools with a null or empty Name. The rest are ordered by
        /// ordinal, case-sensitive name.
        /// </summary>
        public static readonly Comparison<ApplicationPool> ComparisonByOrder = (src, cmp) =>
        {
            if (src == null)
            {
                if (cmp == null)
                    return 0;
                return -1;
            }
            else if (cmp == null)
                return 1;
            var srcName = src.Name;
            var cmpName = cmp.Name;
            if (String.IsNullOrEmpty(srcName))
            {
                if (String.IsNullOrEmpty(cmpName))
                    return 0;
                return -1;
            }
            else if (String.IsNullOrEmpty(cmpName))
                return 1;
            return String.Compare(src.Name, cmp.Name, StringComparison.Ordinal);
        };

        #region constructor

        /// <param name="source"></param>
        public ApplicationPool(ApplicationPool source)
        {
            SetCopyData(source);
        }
        public RegDataDictionary GetLogEventOnProcessModel()
        {
            return IISSchema.GetLogEventOnProcessModelFlagsData(this.ProcessModel, "logEventOnProcessModel");
        }
        public RegDataDictionary GetLogEventOnRecycle()
        {
            return IISSchema.GetLogEventOnRecycleFlagsData(this.Recycling, "logEventOnRecycle");
        }

        /// <summary>
        /// applicationPoolDefaultsスキーマｍ規定から初期化するコンストラクター
        /// </summary>
        /// <param name="schema"></param>
        public ApplicationPool(IISSchema schema)
        {
            // With a null schema every section stays an empty dictionary, so SetConfig would then
            // supply the only values.
            if (schema == null)
            {
                return;
            }
            // Schema defaults are loaded first so that SetConfig can overlay only the values the
            // user actually configured.
            _general = schema.GetApplicationPoolDefaultsData();

            _cpu = schema.GetApplicationPoolDefaultsCpuData();
            _processModel = schema.GetApplicationPoolDefaultsProcessModelData();
            _failure = schema.GetApplicationPoolDefaultsFailureData();
            _recycling = schema.GetApplicationPoolDefaultsRecyclingData();

            // 定期的な再サイクルPeriodicRestart
            _periodicRestart = schema.GetApplicationPoolDefaultsPeriodicRestartData();
        }

        /// <summary>
        /// ユーザーのユーザーが設定したコンフィグにより上書きします。
        /// </summary>
        /// <param name="config"></param>
        public void SetConfig(ApplicationPoolConfig config)
        {
            // A null config leaves both the defaults and Name unchanged.
            if (config == null)
            {
                return;
            }
            Name = config.Name;
            _general.AddRangeOverwrite(config.GetGeneralData());
            _cpu.AddRangeOverwrite(config.GetCpuData());
            _processModel.AddRangeOverwrite(config.GetProcessModelData());
            _failure.AddRangeOverwrite(config.GetFailureData());
            _recycling.AddRangeOverwrite(config.GetRecyclingData());
            _periodicRestart.AddRangeOverwrite(config.GetPeriodicRestartData());
            // The restart schedule is merged as an inheritance list, not overwritten key by key,
            // so clear and remove records in the config act on the inherited entries. Existing
            // entries are always marked Local here, because true is passed.
            OverwrieInheritanceTable(ref _periodicRestartSchedule, config.GetPeriodicRestartScheduleTable(), true);
        }
        #region シャローコピーする
        /// <summary>
        /// インスタンスをコピー情報で設定
        /// </summary>
        /// <param name="data"></param>
        private void SetCopyData(ApplicationPool data)
        {
            // A null source leaves this copy with fresh empty sections. Name and ApplicationCount
            // are never copied from the source.
            if (data == null)
            {
                return;
            }
            _general = data.General.Clone();
            _cpu = data.Cpu.Clone();
            _processModel = data.ProcessModel.Clone();
            _failure = data.Failure.Clone();
            _recycling = data.Recycling.Clone();
            _periodicRestart = data.PeriodicRestart.Clone();
            _periodicRestartSchedule = data.PeriodicRestartSchedule.Clone();
        }
        #endregion
        #endregion
    }
}
