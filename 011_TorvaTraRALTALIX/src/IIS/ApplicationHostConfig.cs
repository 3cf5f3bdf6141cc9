/*
 * Reads an IIS applicationHost.config through the WebConfig base and exposes chains of getters
 * that walk from root down to configSections, system.applicationHost, sites, log and
 * globalModules. The query methods build on those getters: they list site and application
 * elements, turn default and log elements into attribute dictionaries, and follow a
 * slash-separated path through nested sectionGroup elements. The constructor copies every matching
 * globalModules child into a static list. Each new instance therefore replaces the list seen by
 * all instances. The getters cache nothing and walk from root again on each call.
 */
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


        /// <summary>
        /// Static and filled by the constructor, so the last ApplicationHostConfig built decides
        /// what every caller sees. It stays null until an instance is constructed, and its public
        /// setter lets other code replace it.
        /// </summary>
        public static IReadOnlyList<IReadOnlyDictionary<string, object>> GlobalModulesList { get; set; }


        #region Element

        /// <summary>
        /// [ApplicationHost.config] configSections（XElement）
        /// </summary>
        public XElement ConfigSections
        {
            get
            {
                // Every element getter below hangs off this one through ?., so a missing ancestor
                // makes each descendant getter return null instead of throwing.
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
                // Passes a slash-separated path in a single call, unlike the other getters, which
                // step down one level at a time through another getter.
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
            // Runs after base(dir, true), so GlobalModules reads whatever root the base
            // constructor set up. Draining the lazy iterator into a list stores concrete data in
            // the static property, not a deferred query tied to this instance.
            var globalModulesList = new List<IReadOnlyDictionary<string, object>>();
            foreach (var regData in GetGlobalModulesData())
            {
                globalModulesList.Add(regData);
            }
            // Overwrites the shared static for all existing instances, not only this one.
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
            // The two-step path reaches application elements nested in each site, not direct
            // children of sites.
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
            // logFormat is not read from the XML. It is a fixed marker that labels this dictionary
            // as binary central log data; the W3C variant below adds "W3C" the same way.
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
            // Returns null both when the path is null or empty and when no matching section
            // element exists. Callers cannot tell a missing section from a section without
            // overrideModeDefault by the result alone.
            var section = GetSectionElement(sectionsString);
            if(section == null)
                { return null; }
            return section.GetXAttributeValue("overrideModeDefault");
        }

        public XElement GetSectionElement(string sectionsString)
        {
            if (String.IsNullOrEmpty(sectionsString))
            {
                return null;
            }
            // For example, "system.webServer/security/authentication" becomes three names: two
            // sectionGroup levels and then the final section. A doubled slash yields an empty name
            // at that level.
            var sections = sectionsString.Split('/');
            // sectionGroup - [sections]をたどって section要素 を取得する
            return GetSectionElement(this.ConfigSections, sections);
        }

        /// <summary>
        /// Works recursively: while more than one name remains, the first name picks a
        /// sectionGroup, and the rest are searched under it. The last name picks a section element.
        /// A null root, a null sequence or an empty sequence ends the walk with null.
        /// </summary>
        public XElement GetSectionElement(XElement root, IEnumerable<string> sections)
        {
            if (root == null || sections == null || !sections.Any())
            {
                return null;
            }
            var name = sections.First();
            // If an intermediate sectionGroup is absent, the recursive call receives a null root
            // and returns null from the guard above. A broken path never throws.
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
            // Counts the applications that resolve to the given pool. An application's own
            // applicationPool attribute wins, and an empty or missing attribute falls back to the
            // applicationDefaults pool. Matching ignores case. Example: the default pool is
            // "DefaultAppPool", app1 has no attribute and app2 has "Pool2"; then "defaultapppool"
            // gives 1 and "Pool2" gives 1.
            var count = 0;
            if (String.IsNullOrEmpty(appPoolName))
            {
                return count;
            }
            foreach (var app in GetSiteApplications())
            {
                // Read inside the loop, so the default pool is looked up again from root for each
                // application.
                var poolName = this.SiteApplicationDefaultPool;
                var value = XElementEx.GetXAttributeValue(app, "applicationPool");
                if (!string.IsNullOrEmpty(value))
                {
                    poolName = value;
                }
                // OrdinalIgnoreCase treats pool names that differ only in letter case as the same
                // pool.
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
            // A lazy iterator: nothing is read until it is enumerated, and it yields nothing when
            // there is no globalModules element.
            var globalModules = this.GlobalModules;
            if (globalModules == null)
                yield break;
            foreach (var element in globalModules.Elements())
            {
                // Skips any child whose local name is not NameRecordElementAdd, compared without
                // regard to case, so other child elements contribute no dictionary.
                if (string.Compare(element.Name.LocalName, NameRecordElementAdd, StringComparison.OrdinalIgnoreCase) != 0)
                    continue;
                var data = new Dictionary<string, object>();
                foreach (var attr in element.Attributes())
                {
                    // Uses only the local name, so namespace prefixes are dropped from the keys.
                    // Two attributes with the same local name in different namespaces would make
                    // Add throw ArgumentException.
                    string key = attr.Name.LocalName;
                    string value = attr.Value;
                    // Values are stored as strings even though the dictionary is typed object, so
                    // consumers must cast or parse them.
                    data.Add(key, value);
                }
                yield return data;
            }
        }

        #endregion
    }
}
