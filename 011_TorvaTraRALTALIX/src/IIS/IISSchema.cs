using System;
using System.Collections.Generic;
using System.Xml.Linq;
using TorvaTra.RALTALIX.CustomExtensions;

namespace TorvaTra.RALTALIX.IIS
{
    /// <summary>
    /// Web Server (IIS) Schema Configuration
    /// </summary>
    public class IISSchema : IISSchemaBase
    {
        /// <summary>
        /// File name the base class loads the schema from, relative to the directory passed to the
        /// constructor.
        /// </summary>
        protected override string ConfigFileName => "IIS_schema.xml";

        #region Flags List
        /// <summary>
        /// logEvent
        /// </summary>
        public static IReadOnlyCollection<string> FlagsLogEventOnProcessModel { get; private set; }

        /// <summary>
        /// logEventOnRecycle
        /// </summary>
        public static IReadOnlyCollection<string> FlagsLogEventOnRecycle { get; private set; }

        /// <summary>
        /// Status
        /// </summary>
        public static IReadOnlyDictionary<string, object> CollectionSchemaHttpErrorsDictionary { get; private set; }

        /// <summary>
        /// enableDefaultDoc
        /// </summary>
        public static IReadOnlyCollection<string> FlagsDirectoryBrowse { get; private set; }

        /// <summary>
        /// Extensions
        /// </summary>
        public static IReadOnlyDictionary<string, object> CollectionSchemaFileExtensionDictionary { get; private set; }

        /// <summary>
        /// Name
        /// </summary>
        public static IReadOnlyDictionary<string, object> CollectionSchemaFilteringRuleDictionary { get; private set; }

        /// <summary>
        /// Get Collection schema - handlers
        /// </summary>
        public static IReadOnlyDictionary<string, object> CollectionSchemaHandlersDictionary { get; private set; }

        /// <summary>
        /// accessPolicy
        /// </summary>
        public static IReadOnlyCollection<string> FlagsHandlersAccessPolicy { get; private set; }

        /// <summary>
        /// sslFlags
        /// </summary>
        public static IReadOnlyCollection<string> FlagsSecurityAccess { get; private set; }

        /// <summary>
        /// Collection schema for caching profiles, filled by SetStaticCollectionSchemas.
        /// </summary>
        public static IReadOnlyDictionary<string, object> CollectionSchemaCachingProfiles { get; private set; }

        /// <summary>
        /// 取 logEventOnRecycle 鍵值資料
        /// </summary>
        /// <param name="data"><see cref="RegDataDictionary"/> of value types.</param>
        /// <param name="keyName"></param>
        public static RegDataDictionary GetLogEventOnRecycleFlagsData(RegDataDictionary data, string keyName)
        {
            // Flags named by the schema start as false; those present in the value at keyName
            // become true, and names not in the schema are added as true.
            return GetFlagsData(FlagsLogEventOnRecycle, data, keyName);
        }

        /// <summary>
        /// 取 logEventOnProcessModel 鍵值資料
        /// </summary>
        /// <param name="data"><see cref="RegDataDictionary"/> of value types.</param>
        /// <param name="keyName"></param>
        public static RegDataDictionary GetLogEventOnProcessModelFlagsData(RegDataDictionary data, string keyName)
        {
            return GetFlagsData(FlagsLogEventOnProcessModel, data, keyName);
        }

        /// <summary>
        /// 取 enableDefaultDoc 鍵值資料
        /// </summary>
        /// <param name="data"><see cref="RegDataDictionary"/> of value types.</param>
        /// <param name="keyName"></param>
        public static RegDataDictionary GetDirectoryBrowseFlagsData(RegDataDictionary data, string keyName)
        {
            return GetFlagsData(FlagsDirectoryBrowse, data, keyName);
        }

        /// <summary>
        /// 取 accessPolicy 鍵值資料
        /// </summary>
        /// <param name="data"><see cref="RegDataDictionary"/> of value types.</param>
        /// <param name="keyName"></param>
        public static RegDataDictionary GetHandlersAccessPolicyFlagsData(RegDataDictionary data, string keyName)
        {
            return GetFlagsData(FlagsHandlersAccessPolicy, data, keyName);
        }

        /// <summary>
        /// 取 sslFlags 鍵值資料
        /// </summary>
        /// <param name="data"><see cref="RegDataDictionary"/> of value types.</param>
        /// <param name="keyName"></param>
        public static RegDataDictionary GetSecurityAccessFlagsData(RegDataDictionary data, string keyName)
        {
            return GetFlagsData(FlagsSecurityAccess, data, keyName);
        }

        /// <summary>
        /// For RegDataSchema ApplyCollectionSchema.
        /// </summary>
        public static void ApplyCollectionSchemaHttpErrors(RegDataDictionaryCollection<IISRecordDictionary> table)
        {
            // Only records of type add receive the collection defaults, and an empty table is left
            // untouched.
            ApplyCollectionSchema(table, CollectionSchemaHttpErrorsDictionary);
        }

        /// <summary>
        /// For RegDataSchema ApplyCollectionSchema.
        /// </summary>
        public static void ApplyCollectionSchemaFileExtension(RegDataDictionaryCollection<IISRecordDictionary> table)
        {
            ApplyCollectionSchema(table, CollectionSchemaFileExtensionDictionary);
        }

        /// <summary>
        /// For RegDataSchema ApplyCollectionSchema.
        /// </summary>
        public static void ApplyCollectionSchemaFilteringRule(RegDataDictionaryCollection<IISRecordDictionary> table)
        {
            ApplyCollectionSchema(table, CollectionSchemaFilteringRuleDictionary);
        }

        /// <summary>
        /// For RegDataSchema ApplyCollectionSchema.
        /// </summary>
        public static void ApplyCollectionSchemaHandlers(RegDataDictionaryCollection<IISRecordDictionary> table)
        {
            ApplyCollectionSchema(table, CollectionSchemaHandlersDictionary);
        }

        /// <summary>
        /// For RegDataSchema ApplyCollectionSchema.
        /// </summary>
        public static void ApplyCollectionSchemaCachingProfiles(RegDataDictionaryCollection<IISRecordDictionary> table)
        {
            ApplyCollectionSchema(table, CollectionSchemaCachingProfiles);
        }

        #endregion Flags List

        #region Root Path
        /// <summary>
        /// applicationPools sectionSchema xElement
        /// </summary>
        public XElement ApplicationPoolsSection => GetSectionSchema("system.applicationHost/applicationPools");

        /// <summary>
        /// system.applicationHost/log section, read for the central binary and W3C log file
        /// defaults.
        /// </summary>
        public XElement LogSection => GetSectionSchema("system.applicationHost/log");

        /// <summary>
        /// applicationDefaults sectionSchema xElement
        /// </summary>
        public XElement ApplicationPoolDefaults => GetChildCollectionSchema(ApplicationPoolsSection, NameRecordElementAdd);

        /// <summary>
        /// Null when the pool collection is missing, and every getter built on it then returns
        /// empty data.
        /// </summary>
        public XElement ApplicationPoolDefaultsProcessModel => GetChildSchema(ApplicationPoolDefaults, "processModel");

        /// <summary>
        /// Recycling holds the logEventOnRecycle flags and the periodicRestart child.
        /// </summary>
        public XElement ApplicationPoolDefaultsRecycling => GetChildSchema(ApplicationPoolDefaults, "recycling");

        /// <summary>
        /// sites sectionSchema xElement
        /// </summary>
        public XElement SitesSection => GetSectionSchema("system.applicationHost/sites");

        /// <summary>
        /// Named child element of sites; only used to test for hsts support.
        /// </summary>
        public XElement SiteDefaults => GetChildSchema(SitesSection, "siteDefaults");

        /// <summary>
        /// False when the schema file has no hsts element under siteDefaults, which lets callers
        /// skip HSTS checks on servers whose schema predates it.
        /// </summary>
        public bool HasSiteDefaultsHsts => GetChildSchema(SiteDefaults, "hsts") != null;

        /// <summary>
        /// Per-site defaults come from the site collection, which is separate from siteDefaults.
        /// </summary>
        public XElement SiteCollectionDefaults => GetChildCollectionSchema(SitesSection, "site");

        /// <summary>
        /// Application defaults are nested inside the site collection, so a missing site collection
        /// makes this and VirtualDirectoryDefaults null too.
        /// </summary>
        public XElement SiteCollectionApplicationDefaults => GetChildCollectionSchema(SiteCollectionDefaults, "application");

        /// <summary>
        /// A named child of the application collection, not a collection of its own.
        /// </summary>
        public XElement VirtualDirectoryDefaults => GetChildSchema(SiteCollectionApplicationDefaults, "virtualDirectoryDefaults");

        /// <summary>
        /// Section holding fileExtensions, filteringRules, requestLimits and verbs.
        /// </summary>
        public XElement WebServerRequestFiltering => GetSectionSchema("system.webServer/security/requestFiltering");

        /// <summary>
        /// Parent of the fileExtensions collection whose schema is read with NameRecordElementAdd.
        /// </summary>
        public XElement WebServerRequestFilteringFileExtensions => GetChildSchema(WebServerRequestFiltering, "fileExtensions");

        /// <summary>
        /// Parent of the filteringRule collection.
        /// </summary>
        public XElement WebServerFilteringRules => GetChildSchema(WebServerRequestFiltering, "filteringRules");

        /// <summary>
        /// Used for the section defaults, the accessPolicy flags and the handler collection schema.
        /// </summary>
        public XElement WebServerHandlers => GetSectionSchema("system.webServer/handlers");

        /// <summary>
        /// Holds the sslFlags attribute whose flag names are listed statically.
        /// </summary>
        public XElement WebServerSecurityAccess => GetSectionSchema("system.webServer/security/access");

        /// <summary>
        /// Also parent of the extendedProtection child.
        /// </summary>
        public XElement WebServerSecurityWindowsAuthentication => GetSectionSchema("system.webServer/security/authentication/windowsAuthentication");

        /// <summary>
        /// system.webServer/caching
        /// </summary>
        public XElement WebServerCaching => GetSectionSchema("system.webServer/caching");

        /// <summary>
        /// Section read by GetSystemWebHttpLoggingData.
        /// </summary>
        public XElement WebServerHttpLogging => GetSectionSchema("system.webServer/httpLogging");

        #endregion Root Path

        /// <summary>
        /// Building an instance overwrites every static flag list and collection schema, so the
        /// most recently constructed schema decides what the static helpers use for all callers.
        /// </summary>
        public IISSchema(string dir) : base(dir)
        {
            // The static lists must be filled before any Get...FlagsData or
            // ApplyCollectionSchema... helper is used; until then those helpers see null and give
            // only empty or unflagged results.
            SetStaticCollectionSchemas();
        }

        public void SetStaticCollectionSchemas()
        {
            // Each entry reads the schema file through the instance paths above, so a section
            // missing from the file leaves an empty list or dictionary rather than throwing.
            FlagsLogEventOnProcessModel = GetFlagsLogEventOnProcessModel();
            FlagsLogEventOnRecycle = GetFlagsLogEventOnRecycle();
            CollectionSchemaHttpErrorsDictionary = GetWebServerCollectionSchemaHttpErrors();
            FlagsDirectoryBrowse = GetWebServerFlagsSchemaDirectoryBrowses();
            CollectionSchemaFileExtensionDictionary = GetWebServerCollectionSchemaFileExtensions();
            CollectionSchemaFilteringRuleDictionary = GetWebServerCollectionSchemaFilteringRules();
            CollectionSchemaHandlersDictionary = GetWebServerCollectionSchemaHandlers();
            FlagsHandlersAccessPolicy = GetWebServerFlagsSchemaHandlersAccessPolicy();
            FlagsSecurityAccess = GetWebServerFlagsSchemaSecurityAccess();
            // The caching profiles collection is looked up under the profiles child of the caching
            // section, with add as the item element name.
            CollectionSchemaCachingProfiles = GetWebServerCollectionSchemaCachingProfiles();
        }

        /// <summary>
        /// <see cref="ApplicationPoolDefaults"/> Get schema data.
        /// </summary>
        public RegDataDictionary GetApplicationPoolDefaultsData() => GetSchemaData(ApplicationPoolDefaults);

        /// <summary>
        /// <see cref="ApplicationPoolDefaults"/> cpu Get schema data.
        /// </summary>
        public RegDataDictionary GetApplicationPoolDefaultsCpuData() => GetChildSchemaData(ApplicationPoolDefaults, "cpu");

        /// <summary>
        /// <see cref="ApplicationPoolDefaultsProcessModel"/> Get schema data.
        /// </summary>
        public RegDataDictionary GetApplicationPoolDefaultsProcessModelData() => GetSchemaData(ApplicationPoolDefaultsProcessModel);

        /// <summary>
        /// 取flags名稱 logEventOnProcessModel
        /// </summary>
        public IReadOnlyCollection<string> GetFlagsLogEventOnProcessModel()
        {
            // accessPolicy-style flags sit on the processModel element's attribute, not on the
            // pool element.
            XElement attributeElement = GetChildSchemaAttribute(ApplicationPoolDefaultsProcessModel, "logEventOnProcessModel");

            return GetSchemaFlagsList(attributeElement);
        }

        /// <summary>
        /// <see cref="ApplicationPoolDefaults"/> failure Get schema data.
        /// </summary>
        public RegDataDictionary GetApplicationPoolDefaultsFailureData() => GetChildSchemaData(ApplicationPoolDefaults, "failure");

        /// <summary>
        /// <see cref="ApplicationPoolDefaultsRecycling"/> Get schema data.
        /// </summary>
        public RegDataDictionary GetApplicationPoolDefaultsRecyclingData() => GetSchemaData(ApplicationPoolDefaultsRecycling);

        /// <summary>
        /// <see cref="ApplicationPoolDefaultsRecycling"/> periodicRestart Get schema data.
        /// </summary>
        public RegDataDictionary GetApplicationPoolDefaultsPeriodicRestartData() => GetChildSchemaData(ApplicationPoolDefaultsRecycling, "periodicRestart");

        /// <summary>
        /// 取flags名稱 logEventOnRecycle
        /// </summary>
        public IReadOnlyCollection<string> GetFlagsLogEventOnRecycle()
        {
            XElement attributeElement = GetChildSchemaAttribute(ApplicationPoolDefaultsRecycling, "logEventOnRecycle");

            return GetSchemaFlagsList(attributeElement);
        }

        /// <summary>
        /// <see cref="SiteCollectionDefaults"/> Get schema data.
        /// </summary>
        public RegDataDictionary GetSiteCollectionDefaultsData() => GetSchemaData(SiteCollectionDefaults);

        /// <summary>
        /// <see cref="SiteCollectionDefaults"/> limits Get schema data.
        /// </summary>
        public RegDataDictionary GetSiteCollectionDefaultsLimitsData() => GetChildSchemaData(SiteCollectionDefaults, "limits");

        /// <summary>
        /// <see cref="SiteCollectionDefaults"/> traceFailedRequestsLogging Get schema data.
        /// </summary>
        public RegDataDictionary GetSiteCollectionDefaultsTraceFailedRequestsLoggingData() => GetChildSchemaData(SiteCollectionDefaults, "traceFailedRequestsLogging");

        /// <summary>
        /// <see cref="SiteCollectionDefaults"/> Hsts Get schema data.
        /// </summary>
        public RegDataDictionary GetSiteCollectionDefaultsHstsData() => GetChildSchemaData(SiteCollectionDefaults, "hsts");

        /// <summary>
        /// <see cref="SiteCollectionDefaults"/> LogFile Get schema data.
        /// </summary>
        public RegDataDictionary GetSiteCollectionDefaultsLogFileData() => GetChildSchemaData(SiteCollectionDefaults, "logFile");

        /// <summary>
        /// <see cref="SiteCollectionApplicationDefaults"/> Get schema data.
        /// </summary>
        public RegDataDictionary GetSiteCollectionApplicationDefaultsData() => GetSchemaData(SiteCollectionApplicationDefaults);

        /// <summary>
        /// <see cref="VirtualDirectoryDefaults"/> Get schema data.
        /// </summary>
        public RegDataDictionary GetVirtualDirectoryDefaultsData() => GetSchemaData(VirtualDirectoryDefaults);

        /// <summary>
        /// Get httpProtocol schema data.
        /// </summary>
        public RegDataDictionary GetWebServerHttpProtocolData() => GetSectionSchemaData("system.webServer/httpProtocol");

        /// <summary>
        /// Get staticContent clientCache schema data.
        /// </summary>
        public RegDataDictionary GetWebServerStaticContentClientCacheData()
        {
            // May be null; GetChildSchemaData then returns an empty dictionary.
            XElement staticContentSectionSchema = GetSectionSchema("system.webServer/staticContent");

            return GetChildSchemaData(staticContentSectionSchema, "clientCache");
        }

        /// <summary>
        /// Get httpErrors schema data.
        /// </summary>
        public RegDataDictionary GetWebServerHttpErrorsData() => GetSectionSchemaData("system.webServer/httpErrors");

        /// <summary>
        /// Get Collection schema - httpErrors.
        /// </summary>
        public IReadOnlyDictionary<string, object> GetWebServerCollectionSchemaHttpErrors()
        {
            XElement section = GetSectionSchema("system.webServer/httpErrors");

            // Each httpErrors collection item uses the element name "error" rather than add.
            return GetCollectionSchemaData(section, "error");
        }

        /// <summary>
        /// Get directoryBrowse schema data.
        /// </summary>
        public RegDataDictionary GetWebServerDirectoryBrowseData() => GetSectionSchemaData("system.webServer/directoryBrowse");

        /// <summary>
        /// Get directoryBrowse schema flags.
        /// </summary>
        public IReadOnlyCollection<string> GetWebServerFlagsSchemaDirectoryBrowses()
        {
            XElement section = GetSectionSchema("system.webServer/directoryBrowse");
            // The directoryBrowse flags come from showFlags, while the static property summary
            // names a different attribute.
            XElement attribute = GetChildSchemaAttribute(section, "showFlags");

            return GetSchemaFlagsList(attribute);
        }

        /// <summary>
        /// Get handlers schema data.
        /// </summary>
        public RegDataDictionary GetWebServerHandlersData() => GetSchemaData(WebServerHandlers);

        /// <summary>
        /// Get defaultDocument schema data.
        /// </summary>
        public RegDataDictionary GetWebServerDefaultDocumentData() => GetSectionSchemaData("system.webServer/defaultDocument");

        /// <summary>
        /// Get requestFiltering schema data.
        /// </summary>
        public RegDataDictionary GetWebServerRequestFilteringData() => GetSchemaData(WebServerRequestFiltering);

        /// <summary>
        /// Get requestFiltering fileExtensions schema data.
        /// </summary>
        public RegDataDictionary GetWebServerRequestFilteringFileExtensionsData() => GetSchemaData(WebServerRequestFilteringFileExtensions);

        /// <summary>
        /// Get requestFiltering requestLimits schema data.
        /// </summary>
        public RegDataDictionary GetWebServerRequestFilteringRequestLimitsData() => GetChildSchemaData(WebServerRequestFiltering, "requestLimits");

        /// <summary>
        /// Get requestFiltering verbs schema data.
        /// </summary>
        public RegDataDictionary GetWebServerRequestFilteringVerbsData() => GetChildSchemaData(WebServerRequestFiltering, "verbs");

        /// <summary>
        /// Get Collection schema - fileExtensions.
        /// </summary>
        public IReadOnlyDictionary<string, object> GetWebServerCollectionSchemaFileExtensions() => GetCollectionSchemaData(WebServerRequestFilteringFileExtensions, NameRecordElementAdd);

        /// <summary>
        /// Get Collection schema - filteringRules.
        /// </summary>
        public IReadOnlyDictionary<string, object> GetWebServerCollectionSchemaFilteringRules() => GetCollectionSchemaData(WebServerFilteringRules, "filteringRule");

        /// <summary>
        /// Get Collection schema - handlers.
        /// </summary>
        public IReadOnlyDictionary<string, object> GetWebServerCollectionSchemaHandlers() => GetCollectionSchemaData(WebServerHandlers, NameRecordElementAdd);

        /// <summary>
        /// 取flags名稱 accessPolicy
        /// </summary>
        public IReadOnlyCollection<string> GetWebServerFlagsSchemaHandlersAccessPolicy()
        {
            XElement flagsSchema = GetChildSchemaAttribute(WebServerHandlers, "accessPolicy");
            return GetSchemaFlagsList(flagsSchema);
        }

        /// <summary>
        /// <see cref="WebServerSecurityAccess"/> schema data.
        /// </summary>
        public RegDataDictionary GetWebServerSecurityAccessData() => GetSchemaData(WebServerSecurityAccess);

        /// <summary>
        /// 取flags名稱 sslFlags in <see cref="WebServerSecurityAccess"/>.
        /// </summary>
        public IReadOnlyCollection<string> GetWebServerFlagsSchemaSecurityAccess()
        {
            XElement flagsSchema = GetChildSchemaAttribute(WebServerSecurityAccess, "sslFlags");
            return GetSchemaFlagsList(flagsSchema);
        }

        /// <summary>
        /// Get anonymousAuthentication schema data.
        /// </summary>
        public RegDataDictionary GetAnonymousAuthenticationData()
        {
            XElement section = GetSectionSchema("system.webServer/security/authentication/anonymousAuthentication");
            return GetSchemaData(section);
        }

        /// <summary>
        /// Get basicAuthentication schema data.
        /// </summary>
        public RegDataDictionary GetBasicAuthenticationData()
        {
            XElement section = GetSectionSchema("system.webServer/security/authentication/basicAuthentication");
            return GetSchemaData(section);
        }

        /// <summary>
        /// Get clientCertMappingAuthentication schema data.
        /// </summary>
        public RegDataDictionary GetClientCertMappingAuthenticationData()
        {
            XElement section = GetSectionSchema("system.webServer/security/authentication/clientCertificateMappingAuthentication");
            return GetSchemaData(section);
        }

        /// <summary>
        /// Get digestAuthentication schema data.
        /// </summary>
        public RegDataDictionary GetDigestAuthenticationData()
        {
            XElement section = GetSectionSchema("system.webServer/security/authentication/digestAuthentication");
            return GetSchemaData(section);
        }

        /// <summary>
        /// Get windowsAuthentication schema data.
        /// </summary>
        public RegDataDictionary GetWindowsAuthenticationData() => GetSchemaData(WebServerSecurityWindowsAuthentication);

        /// <summary>
        /// Empty when the windowsAuthentication section or its extendedProtection child is absent.
        /// </summary>
        public RegDataDictionary GetWindowsAuthExtendedProtectionData() => GetChildSchemaData(WebServerSecurityWindowsAuthentication, "extendedProtection");

        /// <summary>
        /// Get urlCompression schema data.
        /// </summary>
        public RegDataDictionary GetWebServerUrlCompressionData() => GetSectionSchemaData("system.webServer/urlCompression");

        /// <summary>
        /// Get httpCompression schema data.
        /// </summary>
        public RegDataDictionary GetWebServerHttpCompressionData() => GetSectionSchemaData("system.webServer/httpCompression");

        /// <summary>
        /// <see cref="WebServerCaching"/> schema data.
        /// </summary>
        public RegDataDictionary GetWebServerCachingData() => GetSchemaData(WebServerCaching);

        /// <summary>
        /// Throws if the caching section is missing, since GetCollectionSchemaData does not test
        /// for null.
        /// </summary>
        public IReadOnlyDictionary<string, object> GetWebServerCollectionSchemaCachingProfiles() => GetCollectionSchemaData(GetChildSchema(WebServerCaching, "profiles"), NameRecordElementAdd);

        /// <summary>
        /// <see cref="LogSection"/> schema data.
        /// </summary>
        public RegDataDictionary GetApplicationHostLogData() => GetSchemaData(LogSection);

        /// <summary>
        /// centralBinaryLogFile schema data.
        /// </summary>
        public RegDataDictionary GetCentralBinaryLogFileData() => GetChildSchemaData(LogSection, "centralBinaryLogFile");

        /// <summary>
        /// centralW3CLogFile schema data.
        /// </summary>
        public RegDataDictionary GetCentralW3CLogFileData() => GetChildSchemaData(LogSection, "centralW3CLogFile");

        /// <summary>
        /// Get configurationRedirection schema data.
        /// </summary>
        public RegDataDictionary GetConfigurationRedirectionData() => GetSectionSchemaData("configurationRedirection");

        /// <summary>
        /// Get system.webServer/httpLogging schema data.
        /// </summary>
        public RegDataDictionary GetSystemWebHttpLoggingData() => GetSchemaData(WebServerHttpLogging);
    }
}
