/*
 * Reads an IIS system.webServer configuration section from an XElement root and turns its elements
 * into flat attribute dictionaries or row tables. The properties walk down the element tree from
 * the root, and most use the null-conditional operator, so a missing ancestor gives null instead
 * of a deeper lookup. Attribute methods hand one element to the base helpers GetAttributeData or
 * GetChildElementAttributeData. Table methods hand an element to GetTableData, sometimes with
 * record element names and a per-record delegate. The URL and query string tables merge an allowed
 * list and a deny list into one table sorted by a shared key, and filtering rules get a delegate
 * that flattens nested lists and adds a scan summary.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TorvaTra.RALTALIX.CustomExtensions;


namespace TorvaTra.RALTALIX.IIS {
    public class SystemWebServerConfig : IISConfigBase {
        /// <summary>
        /// Keys added to or renamed in table records; the two "allowed" constants hold the same
        /// text, so rows from the allowed and deny lists share one column.
        /// </summary>
        private const string NameRequestFilteringRulesScan = "scan";
        private const string NameRequestFilteringUrlAllowed = "allowed";
        private const string NameRequestFilteringUrl = "url";
        private const string NameRequestQueryStrings = "queryString";
        private const string NameRequestQueryStringsAllowed = "allowed";

        /// <summary>
        /// Only the ToString names of these members are used, as the words of the scan summary
        /// built for each filtering rule.
        /// </summary>
        private enum RequestFilteringScan {
            QueryString, Url, Headers
        }

        #region Properties
        public XElement HttpProtocol => root.GetSingleChildXElement("httpProtocol");
        public XElement StaticContent => root?.GetSingleChildXElement("staticContent");
        public XElement HttpErrors => root?.GetSingleChildXElement("httpErrors");
        public XElement DefaultDocument => root?.GetSingleChildXElement("defaultDocument");
        public XElement Security => root?.GetSingleChildXElement("security");
        /// <summary>
        /// Every request filtering property hangs off this one, so a missing security or
        /// requestFiltering element makes all of them null.
        /// </summary>
        public XElement RequestFiltering => Security?.GetSingleChildXElement("requestFiltering");
        public XElement RequestFilteringFileExtensions => RequestFiltering?.GetSingleChildXElement("fileExtensions");
        public XElement RequestFilteringVerbs => RequestFiltering?.GetSingleChildXElement("verbs");
        public XElement RequestFilteringFilteringRules => RequestFiltering?.GetSingleChildXElement("filteringRules");
        public XElement RequestFilteringHiddenSegments => RequestFiltering?.GetSingleChildXElement("hiddenSegments");
        public XElement RequestFilteringAlwaysAllowedUrls => RequestFiltering?.GetSingleChildXElement("alwaysAllowedUrls");
        public XElement RequestFilteringDenyUrlSequences => RequestFiltering?.GetSingleChildXElement("denyUrlSequences");
        public XElement RequestFilteringHeaderLimits => RequestFiltering?.GetSingleChildXElement("requestLimits/headerLimits");
        public XElement RequestFilteringAlwaysAllowedQueryStrings => RequestFiltering?.GetSingleChildXElement("alwaysAllowedQueryStrings");
        public XElement RequestFilteringDenyQueryStringSequences => RequestFiltering?.GetSingleChildXElement("denyQueryStringSequences");
        public XElement Handlers => root?.GetSingleChildXElement("handlers");
        public XElement Modules => root?.GetSingleChildXElement("modules");
        public XElement GlobalModules => root?.GetSingleChildXElement("globalModules");
        public XElement SecurityAccess => Security?.GetSingleChildXElement("access");
        public XElement SecurityAuthentication => Security?.GetSingleChildXElement("authentication");
        /// <summary>
        /// Windows authentication sits under security/authentication, and its providers and
        /// extendedProtection elements are read one level further down.
        /// </summary>
        public XElement WindowsAuthentication => SecurityAuthentication?.GetSingleChildXElement("windowsAuthentication");
        public XElement WindowsAuthenticationProviders => WindowsAuthentication?.GetSingleChildXElement("providers");
        public XElement WindowsAuthenticationExtendedProtection => WindowsAuthentication?.GetSingleChildXElement("extendedProtection");
        public XElement UrlCompression => root?.GetSingleChildXElement("urlCompression");
        public XElement HttpCompression => root?.GetSingleChildXElement("httpCompression");
        public XElement Caching => root?.GetSingleChildXElement("caching");
        public XElement CachingProfiles => Caching.GetSingleChildXElement("profiles");
        public XElement HttpLogging => root?.GetSingleChildXElement("httpLogging");
        #endregion

        #region SWS Configuration Section class, constructor, and class methods
        /// <summary>
        /// The base class keeps the root that every property and helper call here starts from.
        /// </summary>
        public SystemWebServerConfig(XElement root) : base(root) { }

        // Nodes with only attributes
        public RegDataDictionary GetHttpProtocolData() {
            return GetAttributeData(HttpProtocol);
        }

        public RegDataDictionary GetClientCacheData() {
            // Client cache settings are attributes of a child of staticContent, so the parent and
            // the child's name are passed instead of a property.
            return GetChildElementAttributeData(StaticContent, "clientCache");
        }

        public RegDataDictionary GetHttpErrorsData() {
            return GetAttributeData(HttpErrors);
        }

        public RegDataDictionary GetDirectoryBrowseData() {
            // No property exists for directoryBrowse, so it is looked up directly under the root.
            return GetChildElementAttributeData(root, "directoryBrowse");
        }

        public RegDataDictionary GetDefaultDocumentData() {
            return GetAttributeData(DefaultDocument);
        }

        public RegDataDictionary GetRequestFilteringData() {
            return GetAttributeData(RequestFiltering);
        }

        public RegDataDictionary GetRequestFilteringFileExtensionsData() {
            return GetAttributeData(RequestFilteringFileExtensions);
        }

        public RegDataDictionary GetRequestFilteringRequestLimitsData() {
            // Attributes of requestLimits itself; its headerLimits child is exposed separately as
            // a table.
            return GetChildElementAttributeData(RequestFiltering, "requestLimits");
        }

        public RegDataDictionary GetRequestFilteringVerbsData() {
            return GetAttributeData(RequestFilteringVerbs);
        }

        public RegDataDictionary GetHandlersData() {
            return GetAttributeData(Handlers);
        }

        public RegDataDictionary GetSecurityAccessData() {
            return GetAttributeData(SecurityAccess);
        }

        public RegDataDictionary GetClientCertificateMappingAuthenticationData() {
            // Authentication schemes other than Windows are read by child name under
            // authentication rather than through their own properties.
            return GetChildElementAttributeData(SecurityAuthentication, "clientCertificateMappingAuthentication");
        }

        public RegDataDictionary GetWindowsAuthenticationData() {
            return GetAttributeData(WindowsAuthentication);
        }

        public RegDataDictionary GetWindowsAuthenticationExtendedProtectionData() {
            return GetAttributeData(WindowsAuthenticationExtendedProtection);
        }

        public RegDataDictionary GetDigestAuthenticationData() {
            return GetChildElementAttributeData(SecurityAuthentication, "digestAuthentication");
        }

        public RegDataDictionary GetBasicAuthenticationData() {
            return GetChildElementAttributeData(SecurityAuthentication, "basicAuthentication");
        }

        public RegDataDictionary GetAnonymousAuthenticationData() {
            return GetChildElementAttributeData(SecurityAuthentication, "anonymousAuthentication");
        }

        public RegDataDictionary GetUrlCompressionData() {
            return GetAttributeData(UrlCompression);
        }

        public RegDataDictionary GetHttpCompressionData() {
            return GetAttributeData(HttpCompression);
        }

        public RegDataDictionary GetCachingnData() {
            return GetAttributeData(Caching);
        }

        public RegDataDictionary GetHttpLoggingData() {
            return GetAttributeData(HttpLogging);
        }
        #endregion


        #region Table Data Methods
        public RegDataDictionaryCollection<IISRecordDictionary> GetCustomHeadersTable() {
            // Custom headers are one level below httpProtocol; the element may be null here and is
            // still handed to GetTableData.
            XElement element = HttpProtocol?.GetSingleChildXElement("customHeaders");
            return GetTableData(element);
        }

        public RegDataDictionaryCollection<IISRecordDictionary> GetMimeTypesTable() {
            // Passes the record element name along with the clear and remove element names to the
            // overload that takes them.
            return GetTableData(StaticContent, "mimeMap", NameRecordElementClear, NameRecordElementRemove);
        }

        public RegDataDictionaryCollection<IISRecordDictionary> GetHttpErrorsTable() {
            return GetTableData(HttpErrors, "error", NameRecordElementClear, NameRecordElementRemove);
        }

        public RegDataDictionaryCollection<IISRecordDictionary> GetDefaultDocumentFilesTable() {
            XElement element = DefaultDocument?.GetSingleChildXElement("files");
            return GetTableData(element);
        }

        public RegDataDictionaryCollection<IISRecordDictionary> GetRequestFilteringFileExtensionsTable() {
            return GetTableData(RequestFilteringFileExtensions);
        }

        public RegDataDictionaryCollection<IISRecordDictionary> GetRequestFilteringVerbsTable() {
            return GetTableData(RequestFilteringVerbs);
        }

        public RegDataDictionaryCollection<IISRecordDictionary> GetRequestFilteringFilteringRulesTable() {
            // Also passes RequestFilteringRulesRecordAction, which fills each record from its
            // filteringRule element.
            return GetTableData(RequestFilteringFilteringRules, "filteringRule", NameRecordElementClear, NameRecordElementRemove, RequestFilteringRulesRecordAction);
        }

        public RegDataDictionaryCollection<IISRecordDictionary> GetRequestFilteringHiddenSegmentsTable() {
            return GetTableData(RequestFilteringHiddenSegments);
        }

        public RegDataDictionaryCollection<IISRecordDictionary> GetRequestFilteringAlwaysAllowedUrlsTable() {
            RegDataDictionaryCollection<IISRecordDictionary> table = GetTableData(RequestFilteringAlwaysAllowedUrls);
            // An empty table is returned as is, so no column is added when the list has no rows.
            if (!table.Any()) { return table; }
            // Marks every row as allowed so it can later sit beside deny rows in the merged URL
            // table.
            table.AddProperty(NameRequestFilteringUrlAllowed, true.ToDisplayString());
            return table;
        }

        public RegDataDictionaryCollection<IISRecordDictionary> GetRequestFilteringDenyUrlSequencesTable() {
            RegDataDictionaryCollection<IISRecordDictionary> table = GetTableData(RequestFilteringDenyUrlSequences);
            if (!table.Any()) { return table; }
            // Deny rows get allowed set to false, and their "sequence" key becomes "url" so both
            // lists use the same key names.
            table.AddProperty(NameRequestFilteringUrlAllowed, false.ToDisplayString());
            table.RenameKey("sequence", NameRequestFilteringUrl);
            return table;
        }

        /// <summary>
        /// Example: allowed url "/b" and deny sequence "/a" end up as two rows ordered "/a"
        /// (allowed false) then "/b" (allowed true).
        /// </summary>
        public RegDataDictionaryCollection<IISRecordDictionary> GetRequestFilteringUrlsTable() {
            RegDataDictionaryCollection<IISRecordDictionary> table = GetRequestFilteringAlwaysAllowedUrlsTable();
            // Deny rows are appended to the table object returned by the allowed method before the
            // combined table is sorted.
            table.AddRange(GetRequestFilteringDenyUrlSequencesTable());
            table.Sort(NameRequestFilteringUrl);
            return table;
        }

        public RegDataDictionaryCollection<IISRecordDictionary> GetRequestFilteringHeaderLimitsTable() {
            return GetTableData(RequestFilteringHeaderLimits);
        }

        public RegDataDictionaryCollection<IISRecordDictionary> GetRequestFilteringAlwaysAllowedQueryStringsTable() {
            RegDataDictionaryCollection<IISRecordDictionary> table = GetTableData(RequestFilteringAlwaysAllowedQueryStrings);
            if (!table.Any()) { return table; }
            // Rows from alwaysAllowedQueryStrings are marked allowed so they line up with deny
            // rows in the merged query string table.
            table.AddProperty(NameRequestQueryStringsAllowed, true.ToDisplayString());
            return table;
        }

        public RegDataDictionaryCollection<IISRecordDictionary> GetRequestFilteringDenyQueryStringSequencesTable() {
            RegDataDictionaryCollection<IISRecordDictionary> table = GetTableData(RequestFilteringDenyQueryStringSequences);
            if (!table.Any()) { return table; }
            // The key constant here holds the same "allowed" text as
            // NameRequestQueryStringsAllowed, so the column matches the allowed rows.
            table.AddProperty(NameRequestFilteringUrlAllowed, false.ToDisplayString());
            // Renaming "sequence" to "queryString" gives deny rows the sort key used by the merged
            // table.
            table.RenameKey("sequence", NameRequestQueryStrings);
            return table;
        }

        public RegDataDictionaryCollection<IISRecordDictionary> GetRequestFilteringQueryStringsTable() {
            // Same merge as the URL table: allowed rows first, deny rows appended, then everything
            // sorted by the query string value.
            RegDataDictionaryCollection<IISRecordDictionary> table = GetRequestFilteringAlwaysAllowedQueryStringsTable();
            table.AddRange(GetRequestFilteringDenyQueryStringSequencesTable());
            table.Sort(NameRequestQueryStrings);
            return table;
        }

        public RegDataDictionaryCollection<IISRecordDictionary> GetHandlersTable() {
            return GetTableData(Handlers);
        }

        public RegDataDictionaryCollection<IISRecordDictionary> GetModulesTable() {
            return GetTableData(Modules);
        }

        public RegDataDictionaryCollection<IISRecordDictionary> GetWindowsAuthenticationProvidersTable() {
            return GetTableData(WindowsAuthenticationProviders);
        }

        public RegDataDictionaryCollection<IISRecordDictionary> GetCachingProfilesTable() {
            return GetTableData(CachingProfiles);
        }
        #endregion

        #region Record Element Delegate Actions
        /// <summary>
        /// Builds one filtering rule record by copying the rule's attributes, joining the values of
        /// its nested add lists, and adding a "scan" entry naming what the rule inspects.
        /// </summary>
        private void RequestFilteringRulesRecordAction(IISRecordDictionary data, XElement element) {
            // With no record or no element there is nothing to fill, so the call does nothing.
            if (data == null || element == null) { return; }

            foreach (var attr in element.Attributes()) {
                string name = attr.Name?.ToString();
                // Attributes without a usable name are skipped so no empty key is added.
                if (string.IsNullOrEmpty(name)) { continue; }
                data.Add(name, attr.Value);
            }

            // A rule with no child elements returns here, so its record gets no joined lists and
            // no "scan" entry.
            if (!element.HasElements) { return; }

            // Local function that adds to the enclosing record; the key is the child element's
            // local name, such as "scanHeaders".
            void SetElementJoinValue(XElement root, string attrName) {
                if (root == null || string.IsNullOrEmpty(attrName)) { return; }

                string name = root.Name?.LocalName;
                var add = root.GetChildXElements(NameRecordElementAdd);
                // Skipped when there are no add entries or the key already exists, so an attribute
                // copied earlier under that name is kept.
                if (add == null || !add.Any() || string.IsNullOrEmpty(name) || data.ContainsKey(name)) { return; }

                // Collects the named attribute from each add entry, leaving out entries that lack
                // it.
                List<string> value = new List<string>();
                foreach (var item in add) {
                    string attrValue = item.GetXAttributeValue(attrName);
                    if (attrValue != null) {
                        value.Add(attrValue);
                    }
                }
                // Stays null when no add entry had the attribute, so the key is still added but
                // with a null value.
                string valueStr = null;
                if (value.Any()) {
                    valueStr = string.Join(", ", value);
                }
                data.Add(name, valueStr);
            }

            // Example: two add entries with requestHeader "Host" and "Referer" give scanHeaders =
            // "Host, Referer".
            SetElementJoinValue(element.GetSingleChildXElement("scanHeaders"), "requestHeader");
            SetElementJoinValue(element.GetSingleChildXElement("appliesTo"), "fileExtension");
            SetElementJoinValue(element.GetSingleChildXElement("denyStrings"), "string");

            // The scanHeaders value comes from the joined header list above; scanUrl and
            // scanQueryString come from the copied attributes and count as false when absent.
            string scanHeaders = data.GetValue("scanHeaders");
            bool scanUrl = data.GetBoolValue("scanUrl", false);
            bool scanQueryString = data.GetBoolValue("scanQueryString", false);

            // Example: scanQueryString true, scanUrl true and a non-empty header list give
            // "QueryString, Url, Headers"; with none of these the summary is an empty string.
            List<string> scanRule = new List<string>();
            if (scanQueryString) {
                scanRule.Add(RequestFilteringScan.QueryString.ToString());
            }
            if (scanUrl) {
                scanRule.Add(RequestFilteringScan.Url.ToString());
            }
            if (!string.IsNullOrEmpty(scanHeaders)) {
                scanRule.Add(RequestFilteringScan.Headers.ToString());
            }
            // The summary is always added once control gets this far, even when it is empty.
            data.Add(NameRequestFilteringRulesScan, string.Join(", ", scanRule));
        }
        #endregion
    }
}
