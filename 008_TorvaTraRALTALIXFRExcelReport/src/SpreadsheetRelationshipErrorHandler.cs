/*
 * Cleans worksheet parts after the spreadsheet package loads, using the broken relationships the
 * base handler collected in _errors. Each entry pairs a part URI with relationship ids. The
 * matching worksheet part is found by case-insensitive URI. For each id the reference relationship
 * is deleted and any hyperlink element pointing to that id is removed. A hyperlinks container left
 * without children is then dropped. Nothing happens when there are no recorded errors.
 */
using DocumentFormat.OpenXml.Packaging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TorvaTra.RALTALIX.FRExcelReport
{
    internal class SpreadsheetRelationshipErrorHandler : OfficeRelationshipErrorHandler
    {
        public SpreadsheetRelationshipErrorHandler(SpreadsheetDocument package) : base(package)
        {
        }
        public override void OnPackageLoaded()
        {
            if (_package is null || _errors is null || _errors.Any() != true)
            {
                return;
            }

            var spreadSheetDocument = (SpreadsheetDocument)_package;
            var wsParts = spreadSheetDocument.WorkbookPart.WorksheetParts;

            if(wsParts == null )
            {
                return;
            }

            foreach (var error in _errors)
            {
                var uri = error.Key;
                var relationshipIds = error.Value;

                // An entry whose URI matches no worksheet part is skipped.
                var part = wsParts.Where(o => string.Compare(o.Uri.OriginalString,uri,StringComparison.OrdinalIgnoreCase)==0).FirstOrDefault();
                if(part is not null)
                {
                    var hyperlinks = part.Worksheet.Descendants<DocumentFormat.OpenXml.Spreadsheet.Hyperlinks>().FirstOrDefault();
                    // A sheet without a hyperlinks node has only the relationship references to
                    // delete.
                    var hyperlinkElements = hyperlinks?.Cast<DocumentFormat.OpenXml.Spreadsheet.Hyperlink>() ?? Enumerable.Empty<DocumentFormat.OpenXml.Spreadsheet.Hyperlink>();
                    // Relationship deletion and hyperlink removal use the same id, so a hyperlink
                    // cannot be left pointing at a relationship that no longer exists.
                    foreach (string id in relationshipIds)
                    {
                        // Deletes the relationship reference
                        part.DeleteReferenceRelationship(id);

                        // delete the hyperlink element
                        var hyperlink = hyperlinkElements.Where(o => string.Compare(o.Id?.Value,id,StringComparison.OrdinalIgnoreCase)==0).FirstOrDefault();
                        if(hyperlink is not null)
                        {
                            hyperlink.Remove();
                        }
                    }

                    // delete empty hyperlinks node
                    if(hyperlinks is not null && hyperlinks.HasChildren == false)
                    {
                        hyperlinks.Remove();
                    }
                }
            }
        }
    }
}
