using System;
using System.Collections.Generic;
using System.Linq;
using TorvaTra.RALTALIX.CustomExtensions;

namespace TorvaTra.RALTALIX.IIS
{
    /// <summary>
    /// IIS Data (Web Site)
    /// </summary>
    public class WebSiteData : IISElementBase
    {
        /// <summary>
        /// Elemen name for HttpErrors.DisplayPath
        /// </summary>
        private const string NameDisplayPath = "displayPath";

        /// <summary>
        /// Elemen name for HttpErrors.DisplayStatusCode
        /// </summary>
        private const string NameDisplayStatusCode = "displayStatusCode";

        /// <summary>
        /// Elemen name for DirectoryBrowse.ShowFlags
        /// </summary>
        private const string NameDirectoryBrowseShowFlags = "showFlags";

        /// <summary>
        /// Elemen name for Handlers(server).AccessEnabled
        /// </summary>
        private const string NameHandlersAccessEnabled = "accessEnabled";

        /// <summary>
        /// Elemen name for Handlers(server).DisplayHandler
        /// </summary>
        private const string NameHandlersDisplayHandler = "displayHandler";

        /// <summary>
        /// Elemen name for Modules(server).moduleType
        /// </summary>
        private const string NameModuleType = "moduleType";

        /// <summary>
        /// Elemen name for Modules(server).displayCode
        /// </summary>
        private const string NameModuleDisplayCode = "displayCode";

        /// <summary>
        /// Elemen name for Handlers(server).AccessPolicyFlags
        /// </summary>
        private const string NameHandlersAccessPolicyFlags = "accessPolicy";

        /// <summary>
        /// Elemen name for SecurityAccess(server).SSLFlags
        /// </summary>
        private const string NameSecurityAccessSslFlags = "sslFlags";

        /// <summary>
        /// Elemen name for LogFile.RolloverMethod
        /// </summary>
        private const string NameRolloverMethod = "RolloverMethod";

        /// <summary>
        /// HttpErrors.PrefixLanguageFilePath tags
        /// </summary>
        private const string HttpErrorsPathLanguageTag = "<LANGUAGE-TAG>";

        #region Enum

        /// <summary>
        /// Module Type
        /// </summary>
        private enum ModuleType
        {
            Managed = 0,
            Native = 1
        }

        /// <summary>
        /// Copy table handler
        /// </summary>
        /// <param name="fromTable">copy source table</param>
        /// <param name="toTable">copy destination table</param>
        private delegate void CopyTableHandler(RegDataDictionaryCollection<IISRecordDictionary> fromTable,
            ref RegDataDictionaryCollection<IISRecordDictionary> toTable);

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="WebSiteData"/> class
        /// delegation data
        /// </summary>
        /// <param name="features">features data</param>
        /// <param name="source">copy element source</param>
        /// <param name="isInherited">True is inherited.</param>
        public WebSiteData(IReadOnlyList<IISFeature> features, WebSiteData source, bool isInherited)
        {
            // Features must be set before any Set* merge, because EqualsOverrideModeDeny reads
            // them when each table is merged.
            _features = features;

            SetCopyData(source, isInherited);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WebSiteData"/> class
        /// defaults data
        /// </summary>
        /// <param name="source">copy element source</param>
        /// <param name="isInherited">True is inherited.</param>
        public WebSiteData(WebSiteData source, bool isInherited)
        {
            // With a null source, features stay an empty list and every element stays an empty
            // dictionary.
            if (source == null)
            {
                return;
            }
            _features = source.Features;

            SetCopyData(source, isInherited);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WebSiteData"/> class.
        /// </summary>
        /// <param name="schema">IIS schema data</param>
        /// <param name="aspNetSchema">ASP.NET schema data</param>
        public WebSiteData(IISSchema schema, AspNetSchema aspNetSchema)
        {
            // Schema defaults replace the field instances outright; a null schema leaves the empty
            // dictionaries in place. General, SiteId and the record lists are not filled here.
            SetIISSchema(schema);
            SetAspNetSchema(aspNetSchema);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets SiteId
        /// </summary>
        public string SiteId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets features data
        /// </summary>
        public IReadOnlyList<IISFeature> Features
        {
            get { return _features; }
        }

        /// <summary>
        /// Gets general data
        /// </summary>
        public RegDataDictionary General
        {
            get { return _general; }
        }

        /// <summary>
        /// Gets httpProtocol data
        /// </summary>
        public RegDataDictionary HttpProtocol
        {
            get { return _httpProtocol; }
        }

        /// <summary>
        /// Gets clientCache element data
        /// </summary>
        public RegDataDictionary ClientCache
        {
            get { return _clientCache; }
        }

        /// <summary>
        /// Gets customHeaders element data
        /// </summary>
        public RegDataDictionaryCollection<IISRecordDictionary> CustomHeaders
        {
            get { return _customHeaders; }
        }

        /// <summary>
        /// Gets CustomHeaders OrderBy data
        /// </summary>
        public IReadOnlyList<IISRecordDictionary> CustomHeadersOrderBy
        {
            // ReSharper disable once ConvertClosureToMethodGroup
            get { return CustomHeaders.OrderBy(o => o.GetValue("name")).ToList(); }
        }

        /// <summary>
        /// Gets mimeMap element data
        /// </summary>
        public RegDataDictionaryCollection<IISRecordDictionary> MimeTypes
        {
            get { return _mimeTypes; }
        }

        /// <summary>
        /// Gets MimeTypes OrderBy data
        /// </summary>
        public IReadOnlyList<IISRecordDictionary> MimeTypesOrderBy
        {
            // ReSharper disable once ConvertClosureToMethodGroup
            get { return MimeTypes.OrderBy(o => o.GetValue("fileExtension")).ToList(); }
        }

        /// <summary>
        /// Gets httpErrors element data
        /// </summary>
        public RegDataDictionary HttpErrorsConfig
        {
            get { return _httpErrorsConfig; }
        }

        /// <summary>
        /// Gets HttpErrors element list data
        /// </summary>
        public RegDataDictionaryCollection<IISRecordDictionary> HttpErrors
        {
            get { return _httpErrors; }
        }

        /// <summary>
        /// Gets HttpErrors OrderBy data
        /// </summary>
        public IReadOnlyList<IISRecordDictionary> HttpErrorsOrderBy
        {
            // ReSharper disable once ConvertClosureToMethodGroup
            get { return HttpErrors.OrderBy(o => o.GetValue("statusCode")).ToList(); }
        }

        /// <summary>
        /// Gets DirectoryBrowse element data
        /// </summary>
        public RegDataDictionary DirectoryBrowse
        {
            get { return _directoryBrowse; }
        }

        /// <summary>
        /// Gets DefaultDocument element data
        /// </summary>
        public RegDataDictionary DefaultDocument
        {
            get { return _defaultDocument; }
        }

        /// <summary>
        /// Gets DefaultDocument->Files element data
        /// </summary>
        public RegDataDictionaryCollection<IISRecordDictionary> DefaultDocumentFiles
        {
            get { return _defaultDocumentFiles; }
        }

        /// <summary>
        /// Gets DefaultDocumentFiles OrderBy data
        /// </summary>
        public IReadOnlyList<IISRecordDictionary> DefaultDocumentFilesOrderBy
        {
            // ReSharper disable once ConvertClosureToMethodGroup
            get { return DefaultDocumentFiles.OrderBy(o => o.Order).ToList(); }
        }

        /// <summary>
        /// Gets RequestFiltering element data
        /// </summary>
        public RegDataDictionary RequestFiltering
        {
            get { return _requestFiltering; }
        }

        /// <summary>
        /// Gets RequestFiltering->FileExtensions element data
        /// </summary>
        public RegDataDictionary RequestFilteringFileExtensions
        {
            get { return _requestFilteringFileExtensions; }
        }

        /// <summary>
        /// Gets httpLogging data
        /// </summary>
        public RegDataDictionary HttpLogging
        {
            get { return _httpLogging; }
        }

        /// <summary>
        /// Gets RequestFiltering FileExtensions element list data
        /// </summary>
        public RegDataDictionaryCollection<IISRecordDictionary> RequestFilteringFileExtensionsList
        {
            get { return _requestFilteringFileExtensionList; }
        }

        /// <summary>
        /// Gets RequestFilteringFileExtensionsList OrderBy data
        /// </summary>
        public IReadOnlyList<IISRecordDictionary> RequestFilteringFileExtensionsListOrderBy
        {
            // ReSharper disable once ConvertClosureToMethodGroup
            get { return RequestFilteringFileExtensionsList.OrderBy(o => o.GetValue("fileExtension")).ToList(); }
        }

        /// <summary>
        /// Gets RequestFiltering->RequestLimits element data
        /// </summary>
        public RegDataDictionary RequestFilteringRequestLimits
        {
            get { return _requestFilteringRequestLimits; }
        }

        /// <summary>
        /// Gets RequestFiltering->Verbs element data
        /// </summary>
        public RegDataDictionary RequestFilteringVerbs
        {
            get { return _requestFilteringVerbs; }
        }

        /// <summary>
        /// Gets RequestFiltering->Verbs element list data
        /// </summary>
        public RegDataDictionaryCollection<IISRecordDictionary> RequestFilteringVerbsList
        {
            get { return _requestFilteringVerbsList; }
        }

        /// <summary>
        /// Gets RequestFilteringVerbsList OrderBy data
        /// </summary>
        public IReadOnlyList<IISRecordDictionary> RequestFilteringVerbsListOrderBy
        {
            // ReSharper disable once ConvertClosureToMethodGroup
            get { return RequestFilteringVerbsList.OrderBy(o => o.GetValue("verb")).ToList(); }
        }

        /// <summary>
        /// Gets FilteringRules element list data
        /// </summary>
        public RegDataDictionaryCollection<IISRecordDictionary> RequestFilteringFilteringRulesList
        {
            get { return _requestFilteringFilteringRuleList; }
        }

        /// <summary>
        /// Gets RequestFilteringFeaturingRulesList OrderBy data
        /// </summary>
        public IReadOnlyList<IISRecordDictionary> RequestFilteringFilteringRulesListOrderBy
        {
            // ReSharper disable once ConvertClosureToMethodGroup
            get { return RequestFilteringFilteringRulesList.OrderBy(o => o.GetValue("name")).ToList(); }
        }

        /// <summary>
        /// Gets RequestFiltering->HiddenSegments element list data
        /// </summary>
        public RegDataDictionaryCollection<IISRecordDictionary> RequestFilteringHiddenSegmentsList
        {
            get { return _requestFilteringHiddenSegmentsList; }
        }

        /// <summary>
        /// Gets RequestFilteringHiddenSegmentsList OrderBy data
        /// </summary>
        public IReadOnlyList<IISRecordDictionary> RequestFilteringHiddenSegmentsListOrderBy
        {
            // ReSharper disable once ConvertClosureToMethodGroup
            get { return RequestFilteringHiddenSegmentsList.OrderBy(o => o.GetValue("segment")).ToList(); }
        }

        /// <summary>
        /// Gets RequestFiltering->Urls element list data
        /// </summary>
        public RegDataDictionaryCollection<IISRecordDictionary> RequestFilteringUrlsList
        {
            get { return _requestFilteringUrlsList; }
        }

        /// <summary>
        /// Gets RequestFilteringUrlsList OrderBy data
        /// </summary>
        public IReadOnlyList<IISRecordDictionary> RequestFilteringUrlsListOrderBy
        {
            // ReSharper disable once ConvertClosureToMethodGroup
            get { return RequestFilteringUrlsList.OrderBy(o => o.GetValue("url")).ToList(); }
        }

        /// <summary>
        /// Gets RequestFiltering->HeaderLimits element list data
        /// </summary>
        public RegDataDictionaryCollection<IISRecordDictionary> RequestFilteringHeaderLimitsList
        {
            get { return _requestFilteringHeaderLimitsList; }
        }

        /// <summary>
        /// Gets RequestFilteringHeaderLimitsList OrderBy data
        /// </summary>
        public IReadOnlyList<IISRecordDictionary> RequestFilteringHeaderLimitsListOrderBy
        {
            // ReSharper disable once ConvertClosureToMethodGroup
            get { return RequestFilteringHeaderLimitsList.OrderBy(o => o.GetValue("header")).ToList(); }
        }

        /// <summary>
        /// Gets RequestFiltering->QueryStrings element list data
        /// </summary>
        public RegDataDictionaryCollection<IISRecordDictionary> RequestFilteringQueryStringsList
        {
            get { return _requestFilteringQueryStringsList; }
        }

        /// <summary>
        /// Gets RequestFilteringQueryStringsList OrderBy data
        /// </summary>
        public IReadOnlyList<IISRecordDictionary> RequestFilteringQueryStringsListOrderBy
        {
            // ReSharper disable once ConvertClosureToMethodGroup
            get { return RequestFilteringQueryStringsList.OrderBy(o => o.GetValue("queryString")).ToList(); }
        }

        /// <summary>
        /// Gets handlers element data
        /// </summary>
        public RegDataDictionary Handlers
        {
            get { return _handlers; }
        }

        /// <summary>
        /// Gets handlers element list data
        /// </summary>
        public RegDataDictionaryCollection<IISRecordDictionary> HandlersList
        {
            get { return _handlersList; }
        }

        /// <summary>
        /// Gets HandlersList OrderBy data
        /// </summary>
        public IReadOnlyList<IISRecordDictionary> HandlersListOrderBy
        {
            // ReSharper disable once ConvertClosureToMethodGroup
            get { return HandlersList.OrderBy(o => o.GetValue("name")).ToList(); }
        }

        /// <summary>
        /// Gets Modules element list data
        /// </summary>
        public RegDataDictionaryCollection<IISRecordDictionary> ModulesList
        {
            get { return _modules; }
        }

        /// <summary>
        /// Gets Modules OrderBy data
        /// </summary>
        public IReadOnlyList<IISRecordDictionary> ModulesListOrderBy
        {
            // ReSharper disable once ConvertClosureToMethodGroup
            get { return ModulesList.OrderBy(o => o.GetValue("name")).ToList(); }
        }

        /// <summary>
        /// Gets System.WebServer/security/access element data
        /// </summary>
        public RegDataDictionary SecurityAccess
        {
            get { return _securityAccess; }
        }

        /// <summary>
        /// Gets system.WebServer/security/authentication/CertificateMappingAuthentication element data
        /// </summary>
        public RegDataDictionary ClientCertificateMappingAuthentication
        {
            get { return _clientCertificateMappingAuthentication; }
        }

        /// <summary>
        /// Gets system.web/authentication element data
        /// </summary>
        public RegDataDictionary SystemWebAuthentication
        {
            get { return _systemWebAuthentication; }
        }

        /// <summary>
        /// Gets system.web/identity element data
        /// </summary>
        public RegDataDictionary SystemWebIdentity
        {
            get { return _identity; }
        }

        /// <summary>
        /// Gets system.webServer/security/authentication/WindowsAuthentication element data
        /// </summary>
        public RegDataDictionary WindowsAuthentication
        {
            get { return _windowsAuthentication; }
        }

        /// <summary>
        /// Gets WindowsAuthentication->ExtendedProtection element data
        /// </summary>
        public RegDataDictionary WindowsAuthenticationExtendedProtection
        {
            get { return _windowsAuthenticationExtendedProtection; }
        }

        /// <summary>
        /// Gets system.WebServer/security/authentication/windowsAuthentication/providers element list data
        /// </summary>
        public RegDataDictionaryCollection<IISRecordDictionary> WindowsAuthenticationProviders
        {
            get { return _windowsAuthenticationProviders; }
        }

        /// <summary>
        /// Gets WindowsAuthenticationProviders OrderBy data
        /// </summary>
        public IReadOnlyList<IISRecordDictionary> WindowsAuthenticationProvidersOrderBy
        {
            // ReSharper disable once ConvertClosureToMethodGroup
            get { return _windowsAuthenticationProviders.OrderBy(o => o.Order).ToList(); }
        }

        /// <summary>
        /// Gets system.WebServer/security/authentication/digestAuthentication element data
        /// </summary>
        public RegDataDictionary DigestAuthentication
        {
            get { return _digestAuthentication; }
        }

        /// <summary>
        /// Gets system.web/authentication/forms element data
        /// </summary>
        public RegDataDictionary FormsAuthentication
        {
            get { return _formsAuthentication; }
        }

        /// <summary>
        /// Gets FormsAuthenticationEnabled data
        /// </summary>
        public string FormsAuthenticationEnabled
        {
            get
            {
                // Only mode "Forms", ignoring case, is shown as enabled; a missing mode is shown
                // as disabled.
                var systemWebAuthenticationValue = SystemWebAuthentication.GetValue("mode");

                return
                    string.Compare(systemWebAuthenticationValue, "Forms", StringComparison.OrdinalIgnoreCase) == 0
                        ? BoolEx.ToDisplayString(true)
                        : BoolEx.ToDisplayString(false);
            }
        }

        /// <summary>
        /// Gets basicAuthentication element data
        /// </summary>
        public RegDataDictionary BasicAuthentication
        {
            get { return _basicAuthentication; }
        }

        /// <summary>
        /// Gets anonymousAuthentication element data
        /// </summary>
        public RegDataDictionary AnonymousAuthentication
        {
            get { return _anonymousAuthentication; }
        }

        /// <summary>
        /// Gets UrlCompression element data
        /// </summary>
        public RegDataDictionary UrlCompression
        {
            get { return _urlCompression; }
        }

        /// <summary>
        /// Gets HttpCompression element data
        /// </summary>
        public RegDataDictionary HttpCompression
        {
            get { return _httpCompression; }
        }

        /// <summary>
        /// Gets Caching element data
        /// </summary>
        public RegDataDictionary Caching
        {
            get { return _caching; }
        }

        /// <summary>
        /// Gets Caching -> Profiles element list data
        /// </summary>
        public RegDataDictionaryCollection<IISRecordDictionary> CachingProfilesList
        {
            get { return _cachingProfilesList; }
        }

        /// <summary>
        /// Gets CachingProfilesList OrderBy data
        /// </summary>
        public IReadOnlyList<IISRecordDictionary> CachingProfilesListOrderBy
        {
            // ReSharper disable once ConvertClosureToMethodGroup
            get { return CachingProfilesList.OrderBy(o => o.GetValue("extension")).ToList(); }
        }

        /// <summary>
        /// Gets hidden logging(log) element data
        /// </summary>
        public RegDataDictionary Logging
        {
            get { return _logging; }
        }

        /// <summary>
        /// Gets site logFile（log element merge）
        /// </summary>
        public RegDataDictionary SiteLogFile
        {
            get { return _logFile; }
        }

        /// <summary>
        /// Gets CentralBinaryLogFile element data
        /// </summary>
        public RegDataDictionary CentralBinaryLogFile
        {
            get { return _centralBinaryLogFile; }
        }

        /// <summary>
        /// Gets CentralW3CLogFile element data
        /// </summary>
        public RegDataDictionary CentralW3CLogFile
        {
            get { return _centralW3CLogFile; }
        }

        #endregion

        #region Field

        /// <summary>
        /// Gets general data
        /// </summary>
        private RegDataDictionary _general = new RegDataDictionary();

        /// <summary>
        /// Gets httpProtocol data
        /// </summary>
        private RegDataDictionary _httpProtocol = new RegDataDictionary();

        /// <summary>
        /// Gets clientCache element data
        /// </summary>
        private RegDataDictionary _clientCache = new RegDataDictionary();

        /// <summary>
        /// Gets httpErrors element data
        /// </summary>
        private RegDataDictionary _httpErrorsConfig = new RegDataDictionary();

        /// <summary>
        /// Gets DirectoryBrowse element data
        /// </summary>
        private RegDataDictionary _directoryBrowse = new RegDataDictionary();

        /// <summary>
        /// Gets DefaultDocument element data
        /// </summary>
        private RegDataDictionary _defaultDocument = new RegDataDictionary();

        /// <summary>
        /// Gets RequestFiltering element data
        /// </summary>
        private RegDataDictionary _requestFiltering = new RegDataDictionary();

        /// <summary>
        /// Gets RequestFiltering->FileExtensions element data
        /// </summary>
        private RegDataDictionary _requestFilteringFileExtensions = new RegDataDictionary();

        /// <summary>
        /// Gets RequestFiltering->RequestLimits element data
        /// </summary>
        private RegDataDictionary _requestFilteringRequestLimits = new RegDataDictionary();

        /// <summary>
        /// Gets RequestFiltering->Verbs element data
        /// </summary>
        private RegDataDictionary _requestFilteringVerbs = new RegDataDictionary();

        /// <summary>
        /// Gets Handlers element data
        /// </summary>
        private RegDataDictionary _handlers = new RegDataDictionary();

        /// <summary>
        /// Gets System.WebServer/security/access element data
        /// </summary>
        private RegDataDictionary _securityAccess = new RegDataDictionary();

        /// <summary>
        /// Gets system.WebServer/security/authentication/CertificateMappingAuthentication element data
        /// </summary>
        private RegDataDictionary _clientCertificateMappingAuthentication = new RegDataDictionary();

        /// <summary>
        /// Gets system.web/Identity element data
        /// </summary>
        private RegDataDictionary _identity = new RegDataDictionary();

        /// <summary>
        /// Gets system.web/Authentication element data
        /// </summary>
        private RegDataDictionary _systemWebAuthentication = new RegDataDictionary();

        /// <summary>
        /// Gets system.web/authentication/forms element data
        /// </summary>
        private RegDataDictionary _formsAuthentication = new RegDataDictionary();

        /// <summary>
        /// Gets system.WebServer/security/authentication/WindowsAuthentication element data
        /// </summary>
        private RegDataDictionary _windowsAuthentication = new RegDataDictionary();

        /// <summary>
        /// Gets WindowsAuthentication->ExtendedProtection element data
        /// </summary>
        private RegDataDictionary _windowsAuthenticationExtendedProtection = new RegDataDictionary();

        /// <summary>
        /// Gets system.WebServer/security/authentication/anonymousAuthentication element data
        /// </summary>
        private RegDataDictionary _anonymousAuthentication = new RegDataDictionary();

        /// <summary>
        /// Gets system.WebServer/security/authentication/BasicAuthentication element data
        /// </summary>
        private RegDataDictionary _basicAuthentication = new RegDataDictionary();

        /// <summary>
        /// Gets system.WebServer/security/authentication/DigestAuthentication element data
        /// </summary>
        private RegDataDictionary _digestAuthentication = new RegDataDictionary();

        /// <summary>
        /// Gets UrlCompression element data
        /// </summary>
        private RegDataDictionary _urlCompression = new RegDataDictionary();

        /// <summary>
        /// Gets HttpCompression element data
        /// </summary>
        private RegDataDictionary _httpCompression = new RegDataDictionary();

        /// <summary>
        /// Gets Caching element data
        /// </summary>
        private RegDataDictionary _caching = new RegDataDictionary();

        /// <summary>
        /// Gets Logging element data
        /// </summary>
        private RegDataDictionary _logging = new RegDataDictionary();

        /// <summary>
        /// Gets CentralBinaryLogFile element data
        /// </summary>
        private RegDataDictionary _centralBinaryLogFile = new RegDataDictionary();

        /// <summary>
        /// Gets CentralW3CLogFile element data
        /// </summary>
        private RegDataDictionary _centralW3CLogFile = new RegDataDictionary();

        /// <summary>
        /// LogFile get/set
        /// </summary>
        private RegDataDictionary _logFile = new RegDataDictionary();

        /// <summary>
        /// Gets httpLogging data
        /// </summary>
        private RegDataDictionary _httpLogging = new RegDataDictionary();

        /// <summary>
        /// Gets customHeaders element data
        /// </summary>
        private RegDataDictionaryCollection<IISRecordDictionary> _customHeaders =
            new RegDataDictionaryCollection<IISRecordDictionary>();

        /// <summary>
        /// Gets MimeMap element list data
        /// </summary>
        private RegDataDictionaryCollection<IISRecordDictionary> _mimeTypes =
            new RegDataDictionaryCollection<IISRecordDictionary>();

        /// <summary>
        /// Gets HttpErrors element list data
        /// </summary>
        private RegDataDictionaryCollection<IISRecordDictionary> _httpErrors =
            new RegDataDictionaryCollection<IISRecordDictionary>();

        /// <summary>
        /// Gets DefaultDocument->Files element list data
        /// </summary>
        private RegDataDictionaryCollection<IISRecordDictionary> _defaultDocumentFiles =
            new RegDataDictionaryCollection<IISRecordDictionary>();

        /// <summary>
        /// Gets RequestFiltering->FileExtensions element list data
        /// </summary>
        private RegDataDictionaryCollection<IISRecordDictionary> _requestFilteringFileExtensionList =
            new RegDataDictionaryCollection<IISRecordDictionary>();

        /// <summary>
        /// Gets RequestFiltering->FilteringRule element list data
        /// </summary>
        private RegDataDictionaryCollection<IISRecordDictionary> _requestFilteringFilteringRuleList =
            new RegDataDictionaryCollection<IISRecordDictionary>();

        /// <summary>
        /// Gets RequestFiltering->Verbs element list data
        /// </summary>
        private RegDataDictionaryCollection<IISRecordDictionary> _requestFilteringVerbsList =
            new RegDataDictionaryCollection<IISRecordDictionary>();

        /// <summary>
        /// Gets RequestFiltering->HiddenSegments element list data
        /// </summary>
        private RegDataDictionaryCollection<IISRecordDictionary> _requestFilteringHiddenSegmentsList =
            new RegDataDictionaryCollection<IISRecordDictionary>();

        /// <summary>
        /// Gets RequestFiltering->Urls element list data
        /// </summary>
        private RegDataDictionaryCollection<IISRecordDictionary> _requestFilteringUrlsList =
            new RegDataDictionaryCollection<IISRecordDictionary>();

        /// <summary>
        /// Gets RequestFiltering->HeaderLimits element list data
        /// </summary>
        private RegDataDictionaryCollection<IISRecordDictionary> _requestFilteringHeaderLimitsList =
            new RegDataDictionaryCollection<IISRecordDictionary>();

        /// <summary>
        /// Gets RequestFiltering->QueryStrings element list data
        /// </summary>
        private RegDataDictionaryCollection<IISRecordDictionary> _requestFilteringQueryStringsList =
            new RegDataDictionaryCollection<IISRecordDictionary>();

        /// <summary>
        /// Gets handlers element list data
        /// </summary>
        private RegDataDictionaryCollection<IISRecordDictionary> _handlersList =
            new RegDataDictionaryCollection<IISRecordDictionary>();

        /// <summary>
        /// Gets Modules element list data
        /// </summary>
        private RegDataDictionaryCollection<IISRecordDictionary> _modules =
            new RegDataDictionaryCollection<IISRecordDictionary>();

        /// <summary>
        /// Gets system.WebServer/security/authentication/WindowsAuthentication/Providers element list data
        /// </summary>
        private RegDataDictionaryCollection<IISRecordDictionary> _windowsAuthenticationProviders =
            new RegDataDictionaryCollection<IISRecordDictionary>();

        /// <summary>
        /// Gets Caching -> Profiles element list data
        /// </summary>
        private RegDataDictionaryCollection<IISRecordDictionary> _cachingProfilesList =
            new RegDataDictionaryCollection<IISRecordDictionary>();

        /// <summary>
        /// Gets Features data
        /// </summary>
        // ReSharper disable once CollectionNeverUpdated.Local
        private IReadOnlyList<IISFeature> _features = new List<IISFeature>();

        #endregion

        #region Comparison Method

        /// <summary>
        /// Comparison method(value order by)
        /// </summary>
        public static readonly Comparison<WebSiteData> ComparisonByOrder =
            delegate(WebSiteData src, WebSiteData cmp)
            {
                // Null sorts before any instance, and an empty or null SiteId sorts before any
                // non-empty one.
                if (src == null)
                {
                    if (cmp == null)
                    {
                        return 0;
                    }
                    return -1;
                }

                if (cmp == null)
                {
                    return 1;
                }

                var srcId = src.SiteId;
                var cmpId = cmp.SiteId;

                if (string.IsNullOrEmpty(srcId))
                {
                    if (string.IsNullOrEmpty(cmpId))
                    {
                        return 0;
                    }
                    return -1;
                }

                if (string.IsNullOrEmpty(cmpId))
                {
                    return 1;
                }

                long srcIdx, cmpIdx;
                // When both ids parse as longs they are compared by number, so "2" sorts before
                // "10"; otherwise the comparison is ordinal on the text, where "10" sorts before
                // "2".
                if (long.TryParse(srcId, out srcIdx) && long.TryParse(cmpId, out cmpIdx))
                {
                    if (srcIdx < cmpIdx)
                    {
                        return -1;
                    }
                    if (srcIdx > cmpIdx)
                    {
                        return 1;
                    }
                    return 0;
                }

                return string.Compare(srcId, cmpId, StringComparison.Ordinal);
            };

        #endregion

        #region Method

        /// <summary>
        /// Get directoryBrowse.showFlags data
        /// </summary>
        /// <returns>directoryBrowse.showFlags data</returns>
        public RegDataDictionary GetDirectoryBrowseFlags()
        {
            return IISSchema.GetDirectoryBrowseFlagsData(DirectoryBrowse, NameDirectoryBrowseShowFlags);
        }

        /// <summary>
        /// Get handlers server element data
        /// </summary>
        /// <returns>handlers server element data</returns>
        public RegDataDictionary GetHandlersAccessPolicyFlags()
        {
            return IISSchema.GetHandlersAccessPolicyFlagsData(Handlers, NameHandlersAccessPolicyFlags);
        }

        /// <summary>
        /// Get access server element flags property data
        /// </summary>
        /// <returns>access server element flags property data</returns>
        public RegDataDictionary GetSecurityAccessFlags()
        {
            return IISSchema.GetSecurityAccessFlagsData(SecurityAccess, NameSecurityAccessSslFlags);
        }

        /// <summary>
        /// Get file log element data
        /// </summary>
        /// <returns>file log element data</returns>
        public RegDataDictionary GetLogFileData()
        {
            // Only "CentralBinary" and "CentralW3C" pull in central log data; any other mode,
            // including a missing value, leaves the result built from the site logFile alone.
            var logMode = _logging.GetValue("centralLogFileMode");
            var data = new RegDataDictionary();

            if (string.Compare(logMode, "CentralBinary", StringComparison.OrdinalIgnoreCase) == 0)
            {
                data.AddRange(_centralBinaryLogFile);
            }

            // ReSharper disable once InvertIf
            if (string.Compare(logMode, "CentralW3C", StringComparison.OrdinalIgnoreCase) == 0)
            {
                data.AddRange(_centralW3CLogFile);
            }

            // Central log settings are added first, so for keys present in both, the central
            // binary or W3C value wins and the site logFile value only fills keys the central data
            // lacks.
            data.AddRangeNoOverwrite(_logFile);

            var period = data.GetValue("period");
            var truncateSize = data.GetValue("truncateSize");

            var rolloverMethod = period;

            // Rollover is shown as "MaxSize <truncateSize>" only when the period is MaxSize and
            // truncateSize parses as a long. For example, period "MaxSize" with truncateSize
            // "1048576" gives "MaxSize 1048576". If it does not parse, the bare period stays and
            // truncateSize is kept.
            if (string.Compare(period, "MaxSize", StringComparison.OrdinalIgnoreCase) == 0)
            {
                long iTruncateSize;
                if (long.TryParse(truncateSize, out iTruncateSize))
                {
                    rolloverMethod = "MaxSize " + truncateSize;

                    // 4294967295 is the largest value of a 32-bit unsigned integer; a MaxSize
                    // truncate size of exactly that value is shown as rollover "None" and the size
                    // itself is cleared from the result.
                    if (iTruncateSize == uint.MaxValue)
                    {
                        rolloverMethod = "None";
                        data.UpdateValue("truncateSize", null);
                    }
                }
            }
            else
            {
                // For every period other than MaxSize, the truncate size is cleared so it is not
                // shown next to a time-based rollover.
                data.UpdateValue("truncateSize", null);
            }

            // This Add runs on a new dictionary and the key is added nowhere else here, so it does
            // not clash with an existing key unless the merged log data already holds
            // "RolloverMethod".
            data.Add(NameRolloverMethod, rolloverMethod);

            return data;
        }

        /// <summary>
        /// Configure ApplicationHost Data
        /// </summary>
        public void SetApplicationHost(ApplicationHostConfig config)
        {
            if (config == null)
            {
                return;
            }

            // The site-defaults logFile is merged here, and SetSite later overwrites it with site
            // values, so this call should come before SetSite.
            _logFile.AddRangeOverwrite(config.GetSiteDefaultLogFileData());
            _logging.AddRangeOverwrite(config.GetApplicationHostLogData());
            _centralBinaryLogFile.AddRangeOverwrite(config.GetCentralBinaryLogFileData());
            _centralW3CLogFile.AddRangeOverwrite(config.GetCentralW3CLogFileData());
        }

        /// <summary>
        /// Configure webServer Data
        /// </summary>
        public void SetSystemWebServer(SystemWebServerConfig config)
        {
            if (config == null)
            {
                return;
            }

            _httpProtocol.AddRangeOverwrite(config.GetHttpProtocolData());
            // The lock flag is computed from _features when the call is made; a site built with
            // the schema constructor has an empty feature list, so every section is then treated
            // as not locked.
            OverwrieInheritanceTable(ref _customHeaders, config.GetCustomHeadersTable(), EqualsOverrideModeDeny("HttpHeaders"));
            _clientCache.AddRangeOverwrite(config.GetClientCacheData());
            OverwrieInheritanceTable(ref _mimeTypes, config.GetMimeTypesTable(),
                EqualsOverrideModeDeny("MimeTypes"));
            _httpErrorsConfig.AddRangeOverwrite(config.GetHttpErrorsData());
            var httpErrors = config.GetHttpErrorsTable();
            // The collection schema is applied before OptimizeHttpErrors, so the display fields
            // are built from the values the schema produced.
            IISSchema.ApplyCollectionSchemaHttpErrors(httpErrors);
            // Display columns are added to the incoming table before it is merged, so inherited
            // entries that already carry displayPath keep their value.
            OptimizeHttpErrors(httpErrors);
            OverwrieInheritanceTable(ref _httpErrors, httpErrors, EqualsOverrideModeDeny("CustomErrors"));
            _directoryBrowse.AddRangeOverwrite(config.GetDirectoryBrowseData());
            _defaultDocument.AddRangeOverwrite(config.GetDefaultDocumentData());
            OverwrieInheritanceTable(ref _defaultDocumentFiles, config.GetDefaultDocumentFilesTable(), EqualsOverrideModeDeny("DefaultDocument"));
            _requestFiltering.AddRangeOverwrite(config.GetRequestFilteringData());
            _requestFilteringFileExtensions.AddRangeOverwrite(config.GetRequestFilteringFileExtensionsData());
            var requestFilteringFileExtensionList = config.GetRequestFilteringFileExtensionsTable();
            IISSchema.ApplyCollectionSchemaFileExtension(requestFilteringFileExtensionList);
            OverwrieInheritanceTable(ref _requestFilteringFileExtensionList, requestFilteringFileExtensionList, EqualsOverrideModeDeny("RequestFiltering"));
            _requestFilteringRequestLimits.AddRangeOverwrite(config.GetRequestFilteringRequestLimitsData());
            _requestFilteringVerbs.AddRangeOverwrite(config.GetRequestFilteringVerbsData());
            OverwrieInheritanceTable(ref _requestFilteringVerbsList, config.GetRequestFilteringVerbsTable(), EqualsOverrideModeDeny("RequestFiltering"));
            var requestFilteringFilteringRuleList = config.GetRequestFilteringFilteringRulesTable();
            IISSchema.ApplyCollectionSchemaFilteringRule(requestFilteringFilteringRuleList);
            OverwrieInheritanceTable(ref _requestFilteringFilteringRuleList, requestFilteringFilteringRuleList, EqualsOverrideModeDeny("RequestFiltering"));
            OverwrieInheritanceTable(ref _requestFilteringHiddenSegmentsList, config.GetRequestFilteringHiddenSegmentsTable(), EqualsOverrideModeDeny("RequestFiltering"));
            OverwrieInheritanceTable(ref _requestFilteringUrlsList, config.GetRequestFilteringUrlsTable(), EqualsOverrideModeDeny("RequestFiltering"));
            OverwrieInheritanceTable(ref _requestFilteringHeaderLimitsList, config.GetRequestFilteringHeaderLimitsTable(), EqualsOverrideModeDeny("RequestFiltering"));
            OverwrieInheritanceTable(ref _requestFilteringQueryStringsList, config.GetRequestFilteringQueryStringsTable(), EqualsOverrideModeDeny("RequestFiltering"));
            _handlers.AddRangeOverwrite(config.GetHandlersData());
            var handlers = config.GetHandlersTable();
            // The schema runs before OptimizeHandlers so that requireAccess and the other defaults
            // are there when accessEnabled is worked out.
            IISSchema.ApplyCollectionSchemaHandlers(handlers);
            // OptimizeHandlers reads accessPolicy from _handlers, so it must run after the server
            // handlers element is merged just above.
            OptimizeHandlers(handlers);
            OverwrieInheritanceTable(ref _handlersList, handlers, EqualsOverrideModeDeny("Handlers"));
            var modules = config.GetModulesTable();
            // Module type and display code are set on the incoming rows before the merge, so
            // entries carried over from a parent keep the values they already had.
            OptimizeModules(modules);
            OverwrieInheritanceTable(ref _modules, modules, EqualsOverrideModeDeny("Modules"));
            _securityAccess.AddRangeOverwrite(config.GetSecurityAccessData());
            _clientCertificateMappingAuthentication.AddRangeOverwrite(config.GetClientCertificateMappingAuthenticationData());
            _windowsAuthentication.AddRangeOverwrite(config.GetWindowsAuthenticationData());
            OverwrieInheritanceTable(ref _windowsAuthenticationProviders, config.GetWindowsAuthenticationProvidersTable(), EqualsOverrideModeDeny("WindowsAuthentication"));
            _windowsAuthenticationExtendedProtection.AddRangeOverwrite(config.GetWindowsAuthenticationExtendedProtectionData());
            _digestAuthentication.AddRangeOverwrite(config.GetDigestAuthenticationData());
            _basicAuthentication.AddRangeOverwrite(config.GetBasicAuthenticationData());
            _anonymousAuthentication.AddRangeOverwrite(config.GetAnonymousAuthenticationData());
            _urlCompression.AddRangeOverwrite(config.GetUrlCompressionData());
            _httpCompression.AddRangeOverwrite(config.GetHttpCompressionData());
            _caching.AddRangeOverwrite(config.GetCachingnData());
            var cachingProfiles = config.GetCachingProfilesTable();
            IISSchema.ApplyCollectionSchemaCachingProfiles(cachingProfiles);
            OverwrieInheritanceTable(ref _cachingProfilesList, cachingProfiles, EqualsOverrideModeDeny("NativeCaching"));
            _httpLogging.AddRangeOverwrite(config.GetHttpLoggingData());
        }

        /// <summary>
        /// Configure webServer/system.web Data
        /// </summary>
        public void SetSystemWeb(SystemWebConfig config)
        {
            if (config == null)
            {
                return;
            }

            _systemWebAuthentication.AddRangeOverwrite(config.GetAuthenticationData());
            _identity.AddRangeOverwrite(config.GetIdentityData());
            _formsAuthentication.AddRangeOverwrite(config.GetAuthenticationFormsData());
        }

        /// <summary>
        /// Configure Site Data
        /// </summary>
        public void SetSite(SiteConfig config)
        {
            if (config == null)
            {
                return;
            }
            // SiteId drives ComparisonByOrder, so the order of sites is set here.
            SiteId = config.SiteId;
            _general.AddRangeOverwrite(config.GetGeneralData());
            // Site logFile values overwrite the site-defaults logFile values that were merged from
            // applicationHost.
            _logFile.AddRangeOverwrite(config.GetLogFileData());
        }

        #endregion

        #region Private Method

        /// <summary>
        /// Copy Data
        /// </summary>
        /// <param name="data">copy element source</param>
        /// <param name="isInherited">True is inherited.</param>
        private void SetCopyData(WebSiteData data, bool isInherited)
        {
            if (data == null)
            {
                return;
            }

            // entryType is captured by the delegate and read only when copyTable runs, so the change to
            // Inheritance below still applies to every table copied after it.
            var entryType = EntryType.Local;

            CopyTableHandler copyTable =
                delegate(RegDataDictionaryCollection<IISRecordDictionary> fromTable, ref RegDataDictionaryCollection<IISRecordDictionary> toTable)
                {
                    if (fromTable == null)
                    {
                        return;
                    }
                    // Each record is cloned with the chosen entry type, so copies from a parent
                    // are marked as Inheritance and the caller can tell them from local entries. A
                    // null source table leaves the destination as it was.
                    toTable = fromTable.Clone(o => o.Clone(entryType));
                };

            if (isInherited)
            {
                entryType = EntryType.Inheritance;
            }

            // Every element is cloned rather than shared, so later merges into this instance never
            // change the source site.
            _httpProtocol = data.HttpProtocol.Clone();
            copyTable(data.CustomHeaders, ref _customHeaders);
            _clientCache = data.ClientCache.Clone();
            copyTable(data.MimeTypes, ref _mimeTypes);
            _httpErrorsConfig = data.HttpErrorsConfig.Clone();
            copyTable(data.HttpErrors, ref _httpErrors);
            _directoryBrowse = data.DirectoryBrowse.Clone();
            _defaultDocument = data.DefaultDocument.Clone();
            copyTable(data.DefaultDocumentFiles, ref _defaultDocumentFiles);
            _requestFiltering = data.RequestFiltering.Clone();
            _requestFilteringFileExtensions = data.RequestFilteringFileExtensions.Clone();
            copyTable(data.RequestFilteringFileExtensionsList, ref _requestFilteringFileExtensionList);
            _requestFilteringRequestLimits = data.RequestFilteringRequestLimits.Clone();
            _requestFilteringVerbs = data.RequestFilteringVerbs.Clone();
            copyTable(data.RequestFilteringVerbsList, ref _requestFilteringVerbsList);
            copyTable(data.RequestFilteringFilteringRulesList, ref _requestFilteringFilteringRuleList);
            copyTable(data.RequestFilteringHiddenSegmentsList, ref _requestFilteringHiddenSegmentsList);
            copyTable(data.RequestFilteringUrlsList, ref _requestFilteringUrlsList);
            copyTable(data.RequestFilteringHeaderLimitsList, ref _requestFilteringHeaderLimitsList);
            copyTable(data.RequestFilteringQueryStringsList, ref _requestFilteringQueryStringsList);
            _handlers = data.Handlers.Clone();
            copyTable(data.HandlersList, ref _handlersList);
            copyTable(data.ModulesList, ref _modules);
            _securityAccess = data.SecurityAccess.Clone();
            _clientCertificateMappingAuthentication = data.ClientCertificateMappingAuthentication.Clone();
            _windowsAuthentication = data.WindowsAuthentication.Clone();
            copyTable(data.WindowsAuthenticationProviders, ref _windowsAuthenticationProviders);
            _windowsAuthenticationExtendedProtection = data.WindowsAuthenticationExtendedProtection.Clone();
            _digestAuthentication = data.DigestAuthentication.Clone();
            _basicAuthentication = data.BasicAuthentication.Clone();
            _anonymousAuthentication = data.AnonymousAuthentication.Clone();
            _urlCompression = data.UrlCompression.Clone();
            _httpCompression = data.HttpCompression.Clone();
            _caching = data.Caching.Clone();
            copyTable(data.CachingProfilesList, ref _cachingProfilesList);
            _systemWebAuthentication = data.SystemWebAuthentication.Clone();
            _identity = data.SystemWebIdentity.Clone();
            _formsAuthentication = data.FormsAuthentication.Clone();
            _logging = data.Logging.Clone();
            _logFile = data.SiteLogFile.Clone();
            _centralBinaryLogFile = data.CentralBinaryLogFile.Clone();
            _centralW3CLogFile = data.CentralW3CLogFile.Clone();
            _httpLogging = data.HttpLogging.Clone();
        }

        /// <summary>
        /// Configure IIS Schema Data
        /// </summary>
        /// <param name="schema">IIS Schema Data</param>
        private void SetIISSchema(IISSchema schema)
        {
            if (schema == null)
            {
                return;
            }

            _httpProtocol = schema.GetWebServerHttpProtocolData();
            _clientCache = schema.GetWebServerStaticContentClientCacheData();
            _httpErrorsConfig = schema.GetWebServerHttpErrorsData();
            _directoryBrowse = schema.GetWebServerDirectoryBrowseData();
            _defaultDocument = schema.GetWebServerDefaultDocumentData();
            _requestFiltering = schema.GetWebServerRequestFilteringData();
            _requestFilteringFileExtensions = schema.GetWebServerRequestFilteringFileExtensionsData();
            _requestFilteringRequestLimits = schema.GetWebServerRequestFilteringRequestLimitsData();
            _requestFilteringVerbs = schema.GetWebServerRequestFilteringVerbsData();
            _handlers = schema.GetWebServerHandlersData();
            _securityAccess = schema.GetWebServerSecurityAccessData();
            _clientCertificateMappingAuthentication = schema.GetClientCertMappingAuthenticationData();
            _windowsAuthentication = schema.GetWindowsAuthenticationData();
            _windowsAuthenticationExtendedProtection = schema.GetWindowsAuthExtendedProtectionData();
            _basicAuthentication = schema.GetBasicAuthenticationData();
            _anonymousAuthentication = schema.GetAnonymousAuthenticationData();
            _digestAuthentication = schema.GetDigestAuthenticationData();
            _urlCompression = schema.GetWebServerUrlCompressionData();
            _httpCompression = schema.GetWebServerHttpCompressionData();
            _caching = schema.GetWebServerCachingData();
            _logFile = schema.GetSiteCollectionDefaultsLogFileData();
            _logging = schema.GetApplicationHostLogData();
            _centralBinaryLogFile = schema.GetCentralBinaryLogFileData();
            _centralW3CLogFile = schema.GetCentralW3CLogFileData();
            _httpLogging = schema.GetSystemWebHttpLoggingData();
        }

        /// <summary>
        /// Configure AspNet Schema Data
        /// </summary>
        /// <param name="schema">AspNet Schema Data</param>
        private void SetAspNetSchema(AspNetSchema schema)
        {
            if (schema == null)
            {
                return;
            }

            _systemWebAuthentication = schema.GetWebAuthenticationData();
            _identity = schema.GetIdentityData();
            _formsAuthentication = schema.GetWebAuthenticationFormsData();
        }

        /// <summary>
        /// Optimized HttpErrors data
        /// </summary>
        /// <param name="table">httpErrors data</param>
        private void OptimizeHttpErrors(RegDataDictionaryCollection<IISRecordDictionary> table)
        {
            // Only add records get display values; remove and clear records pass through
            // unchanged.
            foreach (var data in table.Where(o => o.RecordType == RecordType.add))
            {
                var path = data.GetValue("path");
                var prefixLanguageFilePath = data.GetValue("prefixLanguageFilePath");

                var displayPath = path;
                if (!string.IsNullOrEmpty(prefixLanguageFilePath))
                {
                    // A language-specific error file is shown as prefix\<LANGUAGE-TAG>\path. For
                    // example, prefix "%SystemDrive%\inetpub\custerr" and path "404.htm" give
                    // "%SystemDrive%\inetpub\custerr\<LANGUAGE-TAG>\404.htm".
                    displayPath = prefixLanguageFilePath + "\\" + HttpErrorsPathLanguageTag + "\\" + path;
                }
                // displayPath is added only when it is missing, so a value set at a parent level
                // is kept.
                if (!data.ContainsKey(NameDisplayPath))
                {
                    data.Add(NameDisplayPath, displayPath);
                }

                var statusCode = data.GetValue("statusCode");
                var subStatusCode = data.GetValue("subStatusCode");
                var displayStatusCode = statusCode;
                // A subStatusCode of "-1" or an empty one means no sub-status. Status "404" with
                // sub-status "2" is shown as "404.2", and with "-1" it stays "404".
                if (!string.IsNullOrEmpty(subStatusCode) &&
                    string.Compare(subStatusCode, "-1", StringComparison.OrdinalIgnoreCase) != 0)
                {
                    displayStatusCode += "." + subStatusCode;
                }

                // Unlike displayPath, this Add has no ContainsKey guard, so a row that already has
                // displayStatusCode reaches Add with a key it already holds.
                data.Add(NameDisplayStatusCode, displayStatusCode);
            }
        }

        /// <summary>
        /// Optimized handlers data
        /// </summary>
        /// <param name="table">handlers data</param>
        private void OptimizeHandlers(RegDataDictionaryCollection<IISRecordDictionary> table)
        {
            // accessPolicy is a comma-separated flag list, for example "Read, Script", which
            // becomes "Read" and "Script" after trimming; a null value means only requireAccess
            // "None" counts as enabled.
            var data = Handlers.GetValue(NameHandlersAccessPolicyFlags);
            var accessPolicyArr = data?.Split(',').Select(o => o.Trim());

            table.ForeachEditValue(delegate(IISRecordDictionary o)
            {
                var requireAccess = o.GetValue("requireAccess");
                // Rows without requireAccess, or rows that already have accessEnabled from an
                // earlier level, are left as they are, so a later call never adds a duplicate key.
                if (string.IsNullOrEmpty(requireAccess) || o.ContainsKey(NameHandlersAccessEnabled))
                {
                    return;
                }

                var accessEnabled = BoolEx.ToDisplayString(false);

                // A handler is enabled when it needs no access, or when its requireAccess matches
                // one of the policy flags, ignoring case. With policy "Read, Script",
                // requireAccess "Script" is enabled and "Execute" is not.
                if (string.Compare(requireAccess, "None", StringComparison.OrdinalIgnoreCase) == 0 ||
                    accessPolicyArr != null &&
                    accessPolicyArr.Any(
                        p => string.Compare(p, requireAccess, StringComparison.OrdinalIgnoreCase) == 0))
                {
                    accessEnabled = BoolEx.ToDisplayString(true);
                }

                o.Add(NameHandlersAccessEnabled, accessEnabled);

                // The display handler is the managed "type" when present; otherwise the "modules"
                // value is used.
                var handler = o.GetValue("type");
                if (string.IsNullOrEmpty(handler))
                {
                    handler = o.GetValue("modules");
                }

                o.Add(NameHandlersDisplayHandler, handler);
            });

            // Rows are sorted by name before the merge; the public HandlersListOrderBy sorts again
            // by name.
            table.Sort("name");
        }

        /// <summary>
        /// Optimized Modules data
        /// </summary>
        /// <param name="table">modules data</param>
        private void OptimizeModules(RegDataDictionaryCollection<IISRecordDictionary> table)
        {
            // Every row starts as Managed, with the display code taken from its "type"; rows that
            // match a global module are changed to Native below.
            table.AddProperty(NameModuleType, ModuleType.Managed.ToString());
            table.AddProperty(NameModuleDisplayCode, delegate(IISRecordDictionary o)
            {
                if (!o.ContainsKey("type"))
                {
                    return null;
                }

                return o["type"];
            });

            var globalModules = ApplicationHostConfig.GlobalModulesList;
            if (!globalModules.Any())
            {
                return;
            }

            foreach (var globalModule in globalModules)
            {
                // Global modules without both a name and an image cannot be matched or shown, so
                // they are skipped.
                if (!globalModule.ContainsKey("name") || !globalModule.ContainsKey("image"))
                {
                    continue;
                }
                var globalModuleName = globalModule["name"];
                foreach (
                    var tableModule in
                        table.Where(
                            o =>
                                o.ContainsKey("name") &&
                                string.Compare(globalModuleName.ToString(), o.GetValue("name"),
                                    StringComparison.OrdinalIgnoreCase) == 0))
                {
                    // Global module attributes fill only keys the row lacks. The type and display
                    // code are then set, so a matched row shows Native with the global module's
                    // image.
                    tableModule.AddRangeNoOverwrite(globalModule.ToArray());
                    tableModule[NameModuleType] = ModuleType.Native.ToString();
                    tableModule[NameModuleDisplayCode] = globalModule["image"];
                }
            }
        }

        /// <summary>
        /// Whether the parent resource is deny
        /// </summary>
        /// <param name="name">resource name</param>
        /// <returns>bool</returns>
        private bool EqualsOverrideModeDeny(string name)
        {
            // The first feature whose Provider matches the name, ignoring case, decides the
            // result; later matches are ignored.
            var matchingFeatures = _features.Where(o => string.Compare(o.Provider, name, StringComparison.OrdinalIgnoreCase) == 0);
            // Where never returns null, so this branch is never taken; a missing feature is
            // handled by the Any check below.
            if (matchingFeatures == null)
            {
                return false;
            }
            if (!matchingFeatures.Any())
            {
                return false;
            }

            var feature = matchingFeatures.First();
            // Delegation None, ConfigurationRead or Read counts as a locked parent, so the caller
            // treats the section as not overridable at this level; every other delegation value
            // returns false.
            if (feature.Delegation == FeatureDelegation.None || feature.Delegation == FeatureDelegation.ConfigurationRead ||
                feature.Delegation == FeatureDelegation.Read)
            {
                return true;
            }

            return false;
        }

        #endregion
    }
}
