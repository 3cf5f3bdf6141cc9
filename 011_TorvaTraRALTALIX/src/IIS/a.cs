using TorvaTra.RALTALIX.CustomExtensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace TorvaTra.RALTALIX.IIS
{
    /// <summary>
    /// [ApplicationHost.config]
    /// </summary>
    public class ApplicationHostConfig : WebConfig
    {
        /// <summary>
        /// [WebConfig] configFileNameが継承されるabstractメソッドの実装です。
        /// </summary>
        protected override string ConfigFileName => "applicationHost.config";


        public static IReadOnlyList<IReadOnlyDictionary<string, object>> GlobalModulesList { get; set; }


        #region Element

        /// <summary>
        /// [ApplicationHost.config] configSections（XElement）
        /// </summary>
        public XElement ConfigSections
        {
            get
            {
                return root?.GetSingleChildXElement("configSections");
            }
        }

        /// <summary>
        /// [ApplicationHost.config] configSections - sectionGroup
        /// </summary>
        public XElement SectionGroupApplicationHost
        {
            get
            {
                return ConfigSections?.GetSingleChildXElement("sectionGroup", "name", "system.applicationHost");
            }
        }
        /// <summary>
        /// [ApplicationHost.config] configSections - sectionGroup
        /// </summary>
        public XElement SectionGroupWebServer
        {
            get
            {
                return ConfigSections?.GetSingleChildXElement("sectionGroup", "name", "system.webServer");
            }
        }
        /// <summary>
        /// [ApplicationHost.config] configuration - system.applicationHost
        /// </summary>
        public XElement SystemApplicationHost
        {
            get
            {
                return root?.GetSingleChildXElement("system.applicationHost");
            }
        }
        /// <summary>
        /// [ApplicationHost.config] applicationPools
        /// </summary>
        public XElement ApplicationPools
        {
            get
            {
                return SystemApplicationHost?.GetSingleChildXElement("applicationPools");
            }
        }
        /// <summary>
        /// [ApplicationHost.config] applicationPoolDefaults
        /// </summary>
        public XElement ApplicationPoolDefaults
        {
            get
            {
                return ApplicationPools?.GetSingleChildXElement("applicationPoolDefaults");
            }
        }
        /// <summary>
        /// [ApplicationHost.config] sites
        /// </summary>
        public XElement ApplicationHostSites
        {
            get
            {
                return SystemApplicationHost?.GetSingleChildXElement("sites");
            }
        }
        /// <summary>
        /// [ApplicationHost.config] siteDefaults
        /// </summary>
        public XElement ApplicationHostSiteDefaults
        {
            get
            {
                return ApplicationHostSites?.GetSingleChildXElement("siteDefaults");
            }
        }
        /// <summary>
        /// [ApplicationHost.config] applicationDefaults
        /// </summary>
        public XElement ApplicationDefaults
        {
            get
            {
                return ApplicationHostSites?.GetSingleChildXElement("applicationDefaults");
            }
        }
        /// <summary>
        /// [ApplicationHost.config] log
        /// </summary>
        public XElement ApplicationHostLog
        {
            get
            {
                return SystemApplicationHost?.GetSingleChildXElement("log");
            }
        }
        /// <summary>
        /// [ApplicationHost.config] applicationDefaults - applicationPool
        /// </summary>
        public string SiteApplicationDefaultPool
        {
            get
            {
                return ApplicationDefaults?.GetXAttributeValue("applicationPool");
            }
        }
        /// <summary>
        /// [ApplicationHost.config] globalModules XElement
        /// </summary>
        public XElement GlobalModules
        {
            get
            {
                return root?.GetSingleChildXElement("system.webServer/globalModules");
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// [ApplicationHost.config] インスタンス初期化処理
        /// </summary>
        /// <param name="dir"></param>
        public ApplicationHostConfig(string dir)
            : base(dir, true)
        {
            // The lazy sequence is materialized here. Because GlobalModulesList is static, each
            // new instance replaces the list for every reader, and the last config constructed
            // wins.
            var globalModulesList = new List<IReadOnlyDictionary<string, object>>();
            foreach (var regData in GetGlobalModulesData())
            {
                globalModulesList.Add(regData);
            }
            GlobalModulesList = globalModulesList;
        }

        #endregion

        #region XPath result

        /// <summary>
        /// [ApplicationHost.config] sites - site
        /// </summary>
        public IEnumerable<XElement> GetSites()
        {
            return XElementEx.GetChildXElements(this.ApplicationHostSites, "site");
        }
        /// <summary>
        /// [ApplicationHost.config] applicationPools - add
        /// </summary>
        public IEnumerable<XElement> GetApplicationPoolsAdds()
        {
            return XElementEx.GetChildXElements(this.ApplicationPools, NameRecordElementAdd);
        }
        /// <summary>
        /// [ApplicationHost.config] sites - site - application
        /// </summary>
        public IEnumerable<XElement> GetSiteApplications()
        {
            // This covers only applications directly under a site element inside sites.
            return XElementEx.GetChildXElements(this.ApplicationHostSites, "site/application");
        }
        /// <summary>
        /// [ApplicationHost.config] applicationDefaults
        /// </summary>
        public RegDataDictionary GetApplicationDefaultsData()
        {
            return GetAttributeData(this.ApplicationDefaults);
        }
        /// <summary>
        /// [ApplicationHost.config] sites - virtualDirectoryDefaults
        /// </summary>
        public RegDataDictionary GetVirtualDirectoryDefaultsData()
        {
            return GetChildElementAttributeData(this.ApplicationHostSites, "virtualDirectoryDefaults");
        }
        /// <summary>
        /// [ApplicationHost.config] log
        /// </summary>
        public RegDataDictionary GetApplicationHostLogData()
        {
            return GetAttributeData(this.ApplicationHostLog);
        }
        /// <summary>
        /// [ApplicationHost.config] log - centralBinaryLogFile
        /// </summary>
        public RegDataDictionary GetCentralBinaryLogFileData()
        {
            var data = GetChildElementAttributeData(this.ApplicationHostLog, "centralBinaryLogFile");
            // The log format is not an attribute of the element, so it is added here to tell the
            // binary and W3C results apart.
            data.Add("logFormat", "Binary");
            return data;
        }
        /// <summary>
        /// [ApplicationHost.config] log - centralW3CLogFile
        /// </summary>
        public RegDataDictionary GetCentralW3CLogFileData()
        {
            var data = GetChildElementAttributeData(this.ApplicationHostLog, "centralW3CLogFile");
            data.Add("logFormat", "W3C");
            return data;
        }
        /// <summary>
        /// [ApplicationHost.config] siteDefaults - logFile
        /// </summary>
        public RegDataDictionary GetSiteDefaultLogFileData()
        {
            return GetChildElementAttributeData(this.ApplicationHostSiteDefaults, "logFile");
        }
        /// <summary>
        /// [ApplicationHost.config]コンフィグ継承のデフォルト値を取得します。
        /// </summary>
        /// <param name="sectionsString"></param>
        public string GetSectionOverrideModeDefault(string sectionsString)
        {
            var section = GetSectionElement(sectionsString);
            if(section == null)
                { return null; }
            return section.GetXAttributeValue("overrideModeDefault");
        }

        public XElement GetSectionElement(string sectionsString)
        {
            // A null or empty path returns null, not the root configSections element.
            if (String.IsNullOrEmpty(sectionsString))
            {
                return null;
            }
            // A path such as "system.webServer/security/access" walks two sectionGroup levels and
            // then looks up the section named "access".
            var sections = sectionsString.Split('/');
            // sectionGroup - [sections]をたどって section要素 を取得する
            return GetSectionElement(this.ConfigSections, sections);
        }

        /// <summary>
        /// Each name but the last must match a sectionGroup's name attribute at the next level
        /// down. The last must match a section element. Any level that is missing yields null.
        /// </summary>
        public XElement GetSectionElement(XElement root, IEnumerable<string> sections)
        {
            if (root == null || sections == null || !sections.Any())
            {
                return null;
            }
            var name = sections.First();
            if (sections.Count() > 1)
            {
                return GetSectionElement(
                    XElementEx.GetSingleChildXElement(root, "sectionGroup", "name", name),
                    sections.Skip(1)
                    );
            }
            // 一番後尾（section要素）
            return XElementEx.GetSingleChildXElement(root, "section", "name", name);
        }
        /// <param name="appPoolName"></param>
        public int GetApplicationsCountOnAppPool(string appPoolName)
        {
            var count = 0;
            // A null or empty pool name always yields 0 and skips the scan.
            if (String.IsNullOrEmpty(appPoolName))
            {
                return count;
            }
            // An application with no applicationPool attribute, or an empty one, counts against
            // the pool named in applicationDefaults. Pool names compare ordinally ignoring case.
            foreach (var app in GetSiteApplications())
            {
                var poolName = this.SiteApplicationDefaultPool;
                var value = XElementEx.GetXAttributeValue(app, "applicationPool");
                if (!string.IsNullOrEmpty(value))
                {
                    poolName = value;
                }
                if (String.Compare(poolName, appPoolName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    count++;
                }
            }
            return count;
        }
        #endregion

        #region Results

        /// <summary>
        /// [ApplicationHost.config] GlobalModules Add data.
        /// </summary>
        private IEnumerable<IReadOnlyDictionary<string, object>> GetGlobalModulesData()
        {
            var globalModules = this.GlobalModules;
            if (globalModules == null)
                yield break;
            foreach (var element in globalModules.Elements())
            {
                // Only "add" elements count, matched ignoring case. Attribute values are kept as
                // the raw strings from the file.
                if (string.Compare(element.Name.LocalName, NameRecordElementAdd, StringComparison.OrdinalIgnoreCase) != 0)
                    continue;
                var data = new Dictionary<string, object>();
                foreach (var attr in element.Attributes())
                {
                    string key = attr.Name.LocalName;
                    string value = attr.Value;
                    data.Add(key, value);
                }
                yield return data;
            }
        }

        #endregion
    }
}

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
