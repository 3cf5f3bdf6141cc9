/*
 * Collects IIS configuration for one machine. The constructor reads the install path from the
 * registry, loads the schema and the redirection config that picks the config folder, and then
 * builds default application pool, site, web site and feature-delegation data from
 * applicationHost.config, administration.config and the .NET root web.config. The pool, site and
 * web site queries reopen those files from the stored folders on every call, build each configured
 * pool or site on the matching defaults, and sort the result. Feature records are built once with
 * server-level delegation and cloned for each site with that site's location settings. The feature
 * list must be built before the default web site data, because that data is created with it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using TorvaTra.RALTALIX.CustomExtensions;
using TorvaTra.RALTALIX.RegistryAccess;

namespace TorvaTra.RALTALIX.IIS
{
    /// <summary>
    /// Disposal only drops the feature list; every config reader this class opens is disposed
    /// inside the call that opened it.
    /// </summary>
    public class IISManager : IDisposable
    {
        /// <summary>
        /// Starts as an empty list rather than null, so the feature queries return nothing instead
        /// of failing when the constructor stops early because the install path is missing.
        /// </summary>
        private IReadOnlyList<IISFeature> _features = new List<IISFeature>();
        private readonly RegDataDictionaryCollection<RegDataDictionary> _featureDelegationList = new RegDataDictionaryCollection<RegDataDictionary>();
        /// <summary>
        /// Registry data read first in the constructor; its InstallPath value decides whether
        /// anything else is loaded.
        /// </summary>
        private RegDataDictionary _inetStp;
        /// <summary>
        /// The defaults for pools, site settings, redirection and web sites are set only by the
        /// constructor, and stay null when the install path is missing.
        /// </summary>
        private ApplicationPool _defaultAppPool;
        private SiteSettingData _defaultSiteSettingData;
        private RedirectionData _redirectionData;
        private WebSiteData _defaultWebSiteData;

        private bool disposedValue;

        /// <summary>
        /// Taken from the schema's HasSiteDefaultsHsts; it stays false when the install path is
        /// missing.
        /// </summary>
        public bool IsSupportedHsts { get; set; }

        /// <summary>
        /// Folder for applicationHost.config and administration.config. It starts as the local
        /// config folder and is replaced by the redirection path when redirection is enabled with a
        /// non-empty path.
        /// </summary>
        private string _configDir;
        /// <summary>
        /// Always the local install's schema folder, even when the config folder is redirected.
        /// </summary>
        private string _schemaDir;
        /// <summary>
        /// Folder of the machine-level root web.config; null when no Windows folder is found.
        /// </summary>
        private string _aspNetRootWebConfDir;

        /// <summary>
        /// Order matters: the schema first, then redirection (which may move the config folder),
        /// then pool and site defaults, then features, and the default web site data last.
        /// </summary>
        public IISManager(CurrentMachine currentMachine)
        {
            _inetStp = RegSoftwareMicrosoft.GetInetStp();
            var installPath = _inetStp.GetValue("InstallPath");
            // Without an install path nothing else is loaded, so every default, folder and
            // IsSupportedHsts keeps its initial value.
            if (string.IsNullOrEmpty(installPath)) { return; }
            var configDir = Path.Combine(installPath, "config");
            _schemaDir = Path.Combine(configDir, "schema");
            _configDir = configDir;

            using (var iisSchema = new IISSchema(_schemaDir))
            {
                IsSupportedHsts = iisSchema.HasSiteDefaultsHsts;

                var redData = new RedirectionData(iisSchema);
                // The redirection data kept is a new instance built from the one created from the
                // schema.
                _redirectionData = new RedirectionData(redData);

                // Read from the local config folder. It decides where the other config files live,
                // so it has to be handled before applicationHost.config is opened.
                using (var redirectionConfig = new RedirectionConfig(configDir))
                {
                    if (redirectionConfig.Enabled)
                    {
                        var path = redirectionConfig.Path;
                        if (!string.IsNullOrEmpty(path))
                        {
                            _configDir = path;
                        }
                    }
                    _redirectionData.SetConfig(redirectionConfig);
                }

                // Opened from the possibly redirected folder, as are administration.config and
                // every later query.
                using (var applicationHostConfig = new ApplicationHostConfig(_configDir))
                {
                    // Pool and site defaults need only the schema and applicationHost.config.
                    SetApplicationPoolDefaults(iisSchema, applicationHostConfig);
                    SetSiteDefault(iisSchema, applicationHostConfig);

                    // The .NET Framework 4 folder's Config subfolder holds the machine-level root
                    // web.config (Framework64 for a 64-bit process, Framework for a 32-bit one),
                    // whatever runtime the collector runs on. Without a Windows folder, this path
                    // stays null.
                    var windowsDir = Environment.GetFolderPath(Environment.SpecialFolder.Windows);
                    if (!string.IsNullOrEmpty(windowsDir))
                    {
                        var aspNetRootDir = Path.Combine(windowsDir, "Microsoft.NET", Environment.Is64BitProcess ? "Framework64" : "Framework", "v4.0.30319");
                        _aspNetRootWebConfDir = Path.Combine(aspNetRootDir, "Config");
                    }

                    using (var aspNetConfig = new WebConfig(_aspNetRootWebConfDir, false))
                    {
                        using (var adminConfig = new AdministrationConfig(_configDir))
                        {
                            // Features are built before SetDefaultWebSiteData because that method
                            // passes _features into the default web site data; GetFeatures later
                            // clones this same list for each site.
                            SetFeaturesDefault(adminConfig, applicationHostConfig, aspNetConfig, currentMachine);
                        }
                        SetDefaultWebSiteData(iisSchema, applicationHostConfig, aspNetConfig);
                    }
                }
            }
        }

        /// <summary>
        /// Same as calling the constructor; all the loading happens there.
        /// </summary>
        public static IISManager Create(CurrentMachine currentMachine)
        {
            return new IISManager(currentMachine);
        }

        /// <summary>
        /// Returns the stored instance itself, so changes the caller makes are also seen by this
        /// manager.
        /// </summary>
        public RegDataDictionary GetInetStp()
        {
            return _inetStp;
        }

        /// <summary>
        /// Gives an empty dictionary when no redirection data was built, which happens when the
        /// install path is missing.
        /// </summary>
        public RegDataDictionary GetRedirection()
        {
            return _redirectionData == null ? new RegDataDictionary() : _redirectionData.GetConfigurationRedirection();
        }

        /// <summary>
        /// The server defaults come first. Each pool element from applicationHost.config is then
        /// built on those defaults and given, as a string, the count of applications that name it.
        /// For example, a pool used by three applications gets "3". The final position of each
        /// entry depends on ApplicationPool.ComparisonByOrder.
        /// </summary>
        public IReadOnlyList<ApplicationPool> GetAppPools()
        {
            var appPools = new List<ApplicationPool>();
            if (_defaultAppPool != null) { appPools.Add(new ApplicationPool(_defaultAppPool)); }

            using (var applicationHostConfig = new ApplicationHostConfig(_configDir))
            {
                foreach (var appPoolElement in applicationHostConfig.GetApplicationPoolsAdds())
                {
                    using (var appPoolConfig = new ApplicationPoolConfig(appPoolElement))
                    {
                        // Each pool is created from the defaults before its own element is
                        // applied.
                        var setting = new ApplicationPool(_defaultAppPool);
                        setting.SetConfig(appPoolConfig);
                        // The count is looked up by pool name in the same applicationHost.config
                        // reader.
                        setting.ApplicationCount = applicationHostConfig.GetApplicationsCountOnAppPool(appPoolConfig.Name).ToString();
                        appPools.Add(setting);
                    }
                }
            }

            appPools.Sort(ApplicationPool.ComparisonByOrder);
            return appPools;
        }

        /// <summary>
        /// Same pattern as GetAppPools: the site defaults first, then each site element from
        /// applicationHost.config applied to a new instance built from those defaults, then a sort
        /// by order.
        /// </summary>
        public IReadOnlyList<SiteSettingData> GetSiteSettings()
        {
            var siteSettings = new List<SiteSettingData>();
            if (_defaultSiteSettingData != null) { siteSettings.Add(new SiteSettingData(_defaultSiteSettingData)); }

            using (var applicationHostConfig = new ApplicationHostConfig(_configDir))
            {
                foreach (var siteElement in applicationHostConfig.GetSites())
                {
                    using (var siteConfig = new SiteConfig(siteElement))
                    {
                        var setting = new SiteSettingData(_defaultSiteSettingData);
                        setting.SetSiteConfig(siteConfig);
                        siteSettings.Add(setting);
                    }
                }
            }

            siteSettings.Sort(SiteSettingData.ComparisonByOrder);
            return siteSettings;
        }

        /// <summary>
        /// The server-level web site data first, then one entry per site. The three config readers
        /// are opened once and shared by every site in the loop.
        /// </summary>
        public IReadOnlyList<WebSiteData> GetWebSites()
        {
            var webSites = new List<WebSiteData>();
            if (_defaultWebSiteData != null) { webSites.Add(new WebSiteData(_defaultWebSiteData, false)); }

            using (var aspNetConfig = new WebConfig(_aspNetRootWebConfDir, false))
            using (var adminConfig = new AdministrationConfig(_configDir))
            using (var applicationHostConfig = new ApplicationHostConfig(_configDir))
            {
                foreach (var siteElement in applicationHostConfig.GetSites())
                {
                    var webSiteData = GetWebSiteData(siteElement, applicationHostConfig, adminConfig, aspNetConfig);
                    // GetWebSiteData gives null only for a null site element, and such entries are
                    // skipped.
                    if (webSiteData != null)
                    {
                        webSites.Add(webSiteData);
                    }
                }
            }

            webSites.Sort(WebSiteData.ComparisonByOrder);
            return webSites;
        }

        /// <summary>
        /// Keeps only installed features that can be delegated, sorted by display name.
        /// ActiveDirectoryAuthentication is the only default feature created with delegationTarget
        /// false, so it never appears here.
        /// </summary>
        public IReadOnlyList<IISFeature> GetFeatureDelegationModuleProviders()
        {
            return _features.Where(o => o.DelegationTarget && o.Installed).OrderBy(o => o.FeatureName).ToList();
        }

        /// <summary>
        /// Iterator: the server-level feature list is read while the caller enumerates, not when
        /// this method is called.
        /// </summary>
        public IEnumerable<RegDataDictionary> GetModuleProvidersCollection()
        {
            foreach (var iisFeature in _features)
            {
                yield return iisFeature.GetData();
            }
        }

        /// <summary>
        /// Matches the provider name case-insensitively among installed features only; a null or
        /// empty provider gives false.
        /// </summary>
        public bool IsInstalledModule(string provider)
        {
            if (string.IsNullOrEmpty(provider)) { return false; }
            return _features.Any(o => string.Compare(o.Provider, provider, StringComparison.OrdinalIgnoreCase) == 0 && o.Installed);
        }

        /// <summary>
        /// Uses no manager state.
        /// </summary>
        public static ServerCertificate GetServerCertificate()
        {
            return new ServerCertificate();
        }

        /// <summary>
        /// Builds one site's data in stages: the site's own feature clones together with the server
        /// web site defaults, then the site element, then location sections for the site name in
        /// applicationHost.config, then in the root web.config, and last the web.config in the
        /// site's physical path. Each stage is applied after the earlier ones. A site with no
        /// physical path stops before the last stage.
        /// </summary>
        private WebSiteData GetWebSiteData(XElement siteElement, ApplicationHostConfig applicationHostConfig, AdministrationConfig adminConfig, WebConfig aspNetConfig)
        {
            if (siteElement == null) { return null; }
            using (var siteConfig = new SiteConfig(siteElement))
            {
                var location = siteConfig.Name;
                // The site name is used as the location path for the delegation and override-mode
                // lookups.
                var features = GetFeatures(location, adminConfig, applicationHostConfig, aspNetConfig);
                var data = new WebSiteData(features, _defaultWebSiteData, true);

                // Local function that captures location and data, so both config files are applied
                // in the same way; a null config is skipped.
                void SetLocationConfig(WebConfig config)
                {
                    if (config != null)
                    {
                        // Each matching element gets its own wrapper, which is disposed at the end
                        // of its iteration.
                        foreach (var webServerElement in config.GetLocationWebServer(location))
                        using (var systemWebServerConfig = new SystemWebServerConfig(webServerElement))
                        {
                            data.SetSystemWebServer(systemWebServerConfig);
                        }

                        foreach (var webElement in config.GetLocationWeb(location))
                        using (var systemWebConfig = new SystemWebConfig(webElement))
                        {
                            data.SetSystemWeb(systemWebConfig);
                        }
                    }
                }

                data.SetSite(siteConfig);
                // applicationHost.config is applied before the root web.config, so the root
                // web.config's location sections are applied second.
                SetLocationConfig(applicationHostConfig);
                SetLocationConfig(aspNetConfig);

                var webRootDir = siteConfig.PhysicalPath;
                // No physical path means there is no site web.config to read, so the data is
                // returned without that stage.
                if (string.IsNullOrEmpty(webRootDir)) { return data; }
                using (var webConfig = new WebConfig(webRootDir))
                {
                    using (var systemWebServerConfig = new SystemWebServerConfig(webConfig.WebServerRoot))
                    {
                        data.SetSystemWebServer(systemWebServerConfig);
                    }
                    using (var systemWebConfig = new SystemWebConfig(webConfig.WebRoot))
                    {
                        data.SetSystemWeb(systemWebConfig);
                    }
                    return data;
                }
            }
        }

        /// <summary>
        /// Server pool defaults: the schema values first, then the applicationPoolDefaults element
        /// from applicationHost.config applied to them. Does nothing if either argument is null,
        /// leaving _defaultAppPool null.
        /// </summary>
        private void SetApplicationPoolDefaults(IISSchema schema, ApplicationHostConfig applicationHostConfig)
        {
            if (schema == null || applicationHostConfig == null) { return; }

            var defaultAppPoolTemp = new ApplicationPool(schema);
            _defaultAppPool = new ApplicationPool(defaultAppPoolTemp);

            using (var appPoolConfig = new ApplicationPoolConfig(applicationHostConfig.ApplicationPoolDefaults))
            {
                _defaultAppPool.SetConfig(appPoolConfig);
            }
        }

        /// <summary>
        /// Server site defaults: the schema values, then the siteDefaults element, then data from
        /// applicationHost.config as a whole. Does nothing if either argument is null.
        /// </summary>
        private void SetSiteDefault(IISSchema schema, ApplicationHostConfig applicationHostConfig)
        {
            if (schema == null || applicationHostConfig == null) { return; }

            var defaultSiteSettingDataTemp = new SiteSettingData(schema);
            _defaultSiteSettingData = new SiteSettingData(defaultSiteSettingDataTemp);

            using (var siteConfig = new SiteConfig(applicationHostConfig.ApplicationHostSiteDefaults))
            {
                _defaultSiteSettingData.SetSiteConfig(siteConfig);
                _defaultSiteSettingData.SetApplicationHostConfig(applicationHostConfig);
            }
        }

        /// <summary>
        /// Merges the server-level system.webServer and system.web sections in this order:
        /// applicationHost.config's own sections, its root location (empty path), then the root
        /// web.config's own sections and its root location. The elements are passed by ref because
        /// each merge may replace them. The result starts from IIS and ASP.NET schema defaults and
        /// carries the server-level feature list, so _features must already be built.
        /// </summary>
        private void SetDefaultWebSiteData(IISSchema schema, ApplicationHostConfig applicationHostConfig, WebConfig aspNetConfig)
        {
            if (applicationHostConfig == null) { return; }

            var webServerRoot = applicationHostConfig.WebServerRoot;
            var webRoot = applicationHostConfig.WebRoot;
            applicationHostConfig.MergeLocationWebServer(ref webServerRoot, string.Empty);
            applicationHostConfig.MergeLocationWeb(ref webRoot, string.Empty);

            if (aspNetConfig != null)
            {
                aspNetConfig.MergeWebServerRoot(ref webServerRoot);
                aspNetConfig.MergeWebRoot(ref webRoot);
                aspNetConfig.MergeLocationWebServer(ref webServerRoot, string.Empty);
                aspNetConfig.MergeLocationWeb(ref webRoot, string.Empty);
            }
            // The ASP.NET schema is read from the same local schema folder as the IIS schema.
            using (var aspNetSchema = new AspNetSchema(_schemaDir))
            {
                using (var systemWebServerSetting = new SystemWebServerConfig(webServerRoot))
                {
                    using (var systemWebSetting = new SystemWebConfig(webRoot))
                    {
                        var defaultWebSiteDataTemp = new WebSiteData(schema, aspNetSchema);
                        _defaultWebSiteData = new WebSiteData(_features, defaultWebSiteDataTemp, false);
                        _defaultWebSiteData.SetSystemWebServer(systemWebServerSetting);
                        _defaultWebSiteData.SetSystemWeb(systemWebSetting);
                        _defaultWebSiteData.SetApplicationHost(applicationHostConfig);
                    }
                }
            }
        }

        private void SetFeaturesDefault(AdministrationConfig adminConfig, ApplicationHostConfig appHostConfig, WebConfig aspNetConfig, CurrentMachine currentMachine)
        {
            // Replaces the empty initial list with the fixed server-level feature list.
            _features = GetFeaturesDefault(adminConfig, appHostConfig, aspNetConfig, currentMachine);
        }

        /// <summary>
        /// Returns the first non-empty override mode for a section at a location, checking in turn
        /// applicationHost.config's location entry, the root web.config's location entry, and the
        /// section's overrideModeDefault in applicationHost.config. It can still return null or
        /// empty; only the server-level features turn that into "Allow".
        /// </summary>
        private string GetOverrideMode(string location, string section, ApplicationHostConfig appHostConfig, WebConfig aspNetConfig)
        {
            string overrideMode = null;

            if (appHostConfig != null)
            {
                overrideMode = appHostConfig.GetLocationOverrideMode(location, section);
            }
            if (string.IsNullOrEmpty(overrideMode) && aspNetConfig != null)
            {
                overrideMode = aspNetConfig.GetLocationOverrideMode(location, section);
            }
            if (string.IsNullOrEmpty(overrideMode))
            {
                overrideMode = appHostConfig.GetSectionOverrideModeDefault(section);
            }
            return overrideMode;
        }

        /// <summary>
        /// Gives each site one clone per server feature, in the same order. Delegation flag,
        /// override mode and delegation level are recomputed for the site; name, provider, section
        /// and installed state come from the server feature.
        /// </summary>
        private List<IISFeature> GetFeatures(string location, AdministrationConfig adminConfig, ApplicationHostConfig appHostConfig, WebConfig aspNetConfig)
        {
            var features = new List<IISFeature>();
            var enabledDelegationList = adminConfig.GetLocationModulesList(location);
            foreach (var iisFeature in _features)
            {
                var clone = iisFeature.Clone();
                // Delegation counts as enabled for the site when administration.config lists the
                // provider under that site's location, compared case-insensitively.
                var enabledDelegation = enabledDelegationList.Any(o => string.Compare(o, clone.Provider, StringComparison.OrdinalIgnoreCase) == 0);
                var overrideMode = GetOverrideMode(location, clone.Section, appHostConfig, aspNetConfig);
                clone.EnabledDelegation = enabledDelegation;
                clone.OverrideMode = overrideMode;
                // An override mode that stays null here is passed on as is and, when delegation is
                // enabled, maps to Unknown.
                clone.Delegation = GetFeatureDelegation(enabledDelegation, clone.Provider, overrideMode);
                features.Add(clone);
            }
            return features;
        }

        /// <summary>
        /// Builds the fixed server-level feature list. Delegation flags come from
        /// administration.config's root-location module list, override modes from root-location
        /// lookups, and installed state from machine optional features or registered module
        /// providers.
        /// </summary>
        private List<IISFeature> GetFeaturesDefault(AdministrationConfig adminConfig, ApplicationHostConfig appHostConfig, WebConfig aspNetConfig, CurrentMachine currentMachine)
        {
            var enableDelegationList = adminConfig.GetLocationRootModulesList();
            var moduleProvidersList = adminConfig.GetModuleProviders();

            // Installed stays true when there is no machine or no optional feature names;
            // otherwise the machine's ContainFeature check on the given names decides. For
            // example, Cgi depends on IIS-CGI.
            IISFeature Create(string featureName, string provider, bool delegationTarget, string section, string[] optionalFeatureNames)
            {
                var installed = true;
                if (currentMachine != null && optionalFeatureNames != null && optionalFeatureNames.Any())
                {
                    installed = currentMachine.ContainFeature(optionalFeatureNames.ToArray());
                }
                return CreateIISFeature(featureName, provider, delegationTarget, section, installed);
            }

            // Installed when administration.config registers the provider among its module
            // providers, compared case-insensitively.
            IISFeature CreateOptionFeature(string featureName, string provider, bool delegationTarget, string section)
            {
                var installed = moduleProvidersList.Any(o => string.Compare(o, provider, StringComparison.OrdinalIgnoreCase) == 0);
                return CreateIISFeature(featureName, provider, delegationTarget, section, installed);
            }

            // Shared by both builders, so every server feature computes its delegation flag,
            // override mode and delegation level in the same way.
            IISFeature CreateIISFeature(string featureName, string provider, bool delegationTarget, string section, bool installed)
            {
                var enabledDelegation = enableDelegationList.Any(o => string.Compare(o, provider, StringComparison.OrdinalIgnoreCase) == 0);
                var overrideMode = GetOverrideMode(string.Empty, section, appHostConfig, aspNetConfig);
                // At server level, finding no override mode anywhere counts as "Allow".
                if (string.IsNullOrEmpty(overrideMode))
                {
                    overrideMode = "Allow";
                }

                return new IISFeature
                {
                    FeatureName = featureName,
                    Provider = provider,
                    Section = section,
                    EnabledDelegation = enabledDelegation,
                    DelegationTarget = delegationTarget,
                    Installed = installed,
                    OverrideMode = overrideMode,
                    Delegation = GetFeatureDelegation(enabledDelegation, provider, overrideMode)
                };
            }

            // Arguments are display name, provider, whether the feature is a delegation target,
            // config section, and optional feature names; null names mean the feature is always
            // installed when built through Create.
            var features = new List<IISFeature>();
            features.Add(Create(".NET グローバリゼーション", "Globalization", true, "system.web/globalization", new[] { "IIS-NetFxExtensibility45", "IIS-NetFxExtensibility" }));
            features.Add(Create(".NET コンパイル", "Compilation", true, "system.web/compilation", new[] { "IIS-NetFxExtensibility45", "IIS-NetFxExtensibility" }));
            features.Add(Create(".NET のエラー ページ", "ASPNETErrorPages", true, "system.web/customErrors", new[] { "IIS-NetFxExtensibility45", "IIS-NetFxExtensibility" }));
            features.Add(Create(".NET の承認の規則", "ASPNETAuthorization", true, "system.web/authorization", new[] { "IIS-NetFxExtensibility45", "IIS-NetFxExtensibility" }));
            features.Add(Create(".NET の役割", "Roles", true, "system.web/roleManager", new[] { "IIS-ASPNET45", "IIS-ASPNET" }));
            features.Add(Create(".NET プロファイル", "Profile", true, "system.web/profile", new[] { "IIS-ASPNET45", "IIS-ASPNET" }));
            features.Add(Create(".NET ユーザー", "Users", true, "system.web/membership", new[] { "IIS-ASPNET45", "IIS-ASPNET" }));
            features.Add(Create(".NET 信頼レベル", "TrustLevels", true, "system.web/trust", new[] { "IIS-NetFxExtensibility45", "IIS-NetFxExtensibility" }));
            features.Add(Create("ASP", "ClassicAsp", true, "system.webServer/asp", new[] { "IIS-ASP" }));
            features.Add(Create("ASP.NET 偽装", "Impersonation", true, "system.web/identity", null));
            features.Add(Create("CGI", "Cgi", true, "system.webServer/cgi", new[] { "IIS-CGI" }));
            features.Add(Create("HTTP リダイレクト", "HttpRedirect", true, "system.webServer/httpRedirect", new[] { "IIS-HttpRedirect" }));
            features.Add(Create("HTTP 応答ヘッダー", "HttpHeaders", true, "system.webServer/httpProtocol", null));
            features.Add(Create("IP アドレスおよびドメインの制限", "IPRestrictions", true, "system.webServer/security/ipSecurity", new[] { "IIS-IPSecurity" }));
            features.Add(Create("ISAPI フィルター", "IsapiFilters", true, "system.webServer/isapiFilters", new[] { "IIS-ISAPIFilter" }));
            features.Add(Create("MIME の種類", "MimeTypes", true, "system.webServer/staticContent", new[] { "IIS-StaticContent" }));
            features.Add(Create("SMTP 電子メール", "SmtpMail", true, "system.net/mailSettings/smtp", new[] { "IIS-NetFxExtensibility45", "IIS-NetFxExtensibility" }));
            features.Add(Create("SSL 設定", "Ssl", true, "system.webServer/security/access", null));
            features.Add(Create("アプリケーションの設定", "AppSettings", true, "appSettings", new[] { "IIS-NetFxExtensibility45", "IIS-NetFxExtensibility" }));
            features.Add(Create("エラー ページ", "CustomErrors", true, "system.webServer/httpErrors", new[] { "IIS-HttpErrors" }));
            features.Add(Create("コンピューター キー", "MachineKey", true, "system.web/machineKey", new[] { "IIS-ASPNET45", "IIS-ASPNET" }));
            features.Add(Create("セッション状態", "SessionState", true, "system.web/sessionState", new[] { "IIS-ASPNET45", "IIS-ASPNET" }));
            features.Add(Create("ディレクトリの参照", "DirectoryBrowse", true, "system.webServer/directoryBrowse", new[] { "IIS-DirectoryBrowsing" }));
            features.Add(Create("ハンドラー マッピング", "Handlers", true, "system.webServer/handlers", null));
            features.Add(Create("ページおよびコントロール", "WebForms", true, "system.web/pages", new[] { "IIS-ASPNET45" }));
            features.Add(Create("モジュール", "Modules", true, "system.webServer/modules", null));
            features.Add(Create("ログの記録", "Logging", true, "system.webServer/httpLogging", new[] { "IIS-HttpLogging" }));
            features.Add(Create("圧縮", "Compression", true, "system.webServer/urlCompression", new[] { "IIS-Performance" }));
            features.Add(Create("既定のドキュメント", "DefaultDocument", true, "system.webServer/defaultDocument", new[] { "IIS-DefaultDocument" }));
            // Delegation has an empty section. GetFeatureDelegation decides this provider from the
            // enabled flag alone and ignores its override mode.
            features.Add(Create("機能の委任", "Delegation", true, string.Empty, null));
            features.Add(Create("失敗した要求トレース規則", "FailureTracing", true, "system.webServer/tracing/traceFailedRequests", new[] { "IIS-HttpTracing" }));
            features.Add(Create("出力キャッシュ", "NativeCaching", true, "system.webServer/caching", null));
            features.Add(Create("承認の規則", "Authorization", true, "system.webServer/security/authorization", new[] { "IIS-URLAuthorization" }));
            features.Add(Create("接続文字列", "ConnectionStrings", true, "connectionStrings", new[] { "IIS-NetFxExtensibility45", "IIS-NetFxExtensibility" }));
            features.Add(Create("認証 - Windows", "WindowsAuthentication", true, "system.webServer/security/authentication/windowsAuthentication", new[] { "IIS-WindowsAuthentication" }));
            features.Add(Create("認証 - ダイジェスト", "DigestAuthentication", true, "system.webServer/security/authentication/digestAuthentication", new[] { "IIS-DigestAuthentication" }));
            features.Add(Create("認証 - フォーム", "FormsAuthentication", true, "system.web/authentication/forms", new[] { "IIS-ASPNET45", "IIS-ASPNET" }));
            features.Add(Create("認証 - 基本", "BasicAuthentication", true, "system.webServer/security/authentication/basicAuthentication", new[] { "IIS-BasicAuthentication" }));
            features.Add(Create("認証 - 匿名", "AnonymousAuthentication", true, "system.webServer/security/authentication/anonymousAuthentication", null));
            // The only entry built with delegationTarget false, so
            // GetFeatureDelegationModuleProviders leaves it out.
            features.Add(Create("認証 - Active Directory クライアント証明書の認証", "ActiveDirectoryAuthentication", false, "system.webServer/security/authentication/clientCertificateMappingAuthentication", new[] { "IIS-ClientCertificateMappingAuthentication" }));
            features.Add(Create("要求フィルター", "RequestFiltering", true, "system.webServer/security/requestFiltering", new[] { "IIS-RequestFiltering" }));
            // Installed state is checked against registered module providers instead of machine
            // optional features.
            features.Add(CreateOptionFeature("詳細ログ", "Advanced Logging", true, "system.webServer/advancedLogging/server"));

            return features;
        }

        /// <summary>
        /// Turns the delegation flag, provider and override mode into a delegation level.
        /// </summary>
        private FeatureDelegation GetFeatureDelegation(bool enabled, string provider, string overrideMode)
        {
            const FeatureDelegation readWrite = FeatureDelegation.ReadWrite;
            const FeatureDelegation read = FeatureDelegation.Read;

            var manager = readWrite;
            var manager2 = read;
            // Roles and Users use the Configuration variants of read/write and read.
            if (string.Compare(provider, "Roles", StringComparison.OrdinalIgnoreCase) == 0 || string.Compare(provider, "Users", StringComparison.OrdinalIgnoreCase) == 0)
            {
                manager = FeatureDelegation.ConfigurationReadWrite;
                manager2 = FeatureDelegation.ConfigurationRead;
            }
            // Delegation depends only on the enabled flag: enabled gives the read/write level,
            // otherwise None.
            if (string.Compare(provider, "Delegation", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return enabled ? manager : FeatureDelegation.None;
            }
            // "allow" in any letter case gives read/write even when delegation is not enabled. For
            // example, Users with "Allow" gives ConfigurationReadWrite.
            if (string.Compare(overrideMode, "allow", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return manager;
            }
            // When enabled, "deny" gives the read level and any other value, null included, gives
            // Unknown. For example, Ssl with "Deny" gives Read; the same with delegation not
            // enabled falls through to None.
            if (enabled)
            {
                if (string.Compare(overrideMode, "deny", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return manager2;
                }
                return FeatureDelegation.Unknown;
            }
            return FeatureDelegation.None;
        }

        #region IDisposable Support
        /// <summary>
        /// Only drops the feature list; the flag makes any further call do nothing. The disposing
        /// argument is not checked, so the finalizer and Dispose do the same work.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                _features = null;
                disposedValue = true;
            }
        }

        /// <summary>
        /// Runs only when Dispose was not called, because Dispose suppresses finalization.
        /// </summary>
        ~IISManager() {
           Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
