using DocumentFormat.OpenXml.Packaging;
using System;
using System.Collections.Generic;
using System.IO.Packaging;

namespace TorvaTra.RALTALIX.FRExcelReport
{
    /// <summary>
    /// Lets a package with malformed relationship targets (such as a broken hyperlink) open. Each
    /// broken relationship is recorded under the part that owns it and given a valid placeholder
    /// target; the subclasses repair the parts once the package has loaded.
    /// </summary>
    internal abstract class OfficeRelationshipErrorHandler : RelationshipErrorHandler
    {
        /// <summary>
        /// Valid target that stands in for a malformed one until the relationship is removed.
        /// </summary>
        public const string PlaceholderUri = "about:blank";

        /// <summary>
        /// The package being opened.
        /// </summary>
        protected readonly OpenXmlPackage _package;

        /// <summary>
        /// Ids of the broken relationships, keyed by the URI of the part that owns them (for
        /// example "/xl/worksheets/sheet1.xml"), compared without case.
        /// </summary>
        protected readonly Dictionary<string, List<string>> _errors = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

        protected OfficeRelationshipErrorHandler(OpenXmlPackage package)
        {
            _package = package;
        }

        public override string Rewrite(Uri partUri, string id, string uri)
        {
            // The SDK passes the URI of the relationship part ("/xl/worksheets/_rels/sheet1.xml.rels");
            // the error is kept under the part that owns it.
            var owner = partUri;
            if (owner != null && PackUriHelper.IsRelationshipPartUri(owner))
            {
                owner = PackUriHelper.GetSourcePartUriFromRelationshipPartUri(owner);
            }
            var key = owner?.OriginalString ?? string.Empty;

            if (!_errors.TryGetValue(key, out var ids))
            {
                ids = new List<string>();
                _errors.Add(key, ids);
            }
            ids.Add(id);

            return PlaceholderUri;
        }
    }
}
