/*
 * Opens a Word package from a file path or a memory stream, turning open failures into
 * OfficeReportException, and applies report settings to it. Each public constructor first puts a
 * relationship error handler factory into ReportOpenSettings. By default that factory builds a
 * handler which, after the package loads, deletes the reference relationships recorded in _errors
 * and removes hyperlinks that use those ids. SetReportConfig runs the base settings and custom
 * properties first. For a WordReportConfig only, it then resizes pages in every section and may
 * switch on hiding of spelling errors.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using TorvaTra.RALTALIX.FRDesignConfig;
using TorvaTra.RALTALIX.FRExcelReport.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace TorvaTra.RALTALIX.FRExcelReport
{
    /// <summary>
    /// Cleans up after relationship errors recorded in _errors while the package loads. Each entry
    /// maps a part URI to the relationship ids found in that part.
    /// </summary>
    internal class WordprocessingRelationshipErrorHandler : OfficeRelationshipErrorHandler
    {
        public WordprocessingRelationshipErrorHandler(WordprocessingDocument package) :base(package)
        {

        }
        public override void OnPackageLoaded()
        {
            // Nothing to clean when no package is set or no errors were recorded.
            if (_package == null || _errors == null || !_errors.Any())
            {
                return;
            }
            MainDocumentPart mainPart =  ((WordprocessingDocument)this._package).MainDocumentPart.Document.MainDocumentPart;
            if (mainPart == null)
            {
                return;
            }
            Body body = mainPart.Document.Body;
            if (body == null)
            {
                return;
            }
            // The whole cleanup is skipped when the main body has no hyperlinks, even though the
            // loop below searches every part in the package.
            var lstHyperlink = body.Descendants<Hyperlink>();
            if (lstHyperlink == null || !lstHyperlink.Any())
            {
                return;
            }
            foreach(var kv in _errors)
            {
                var partUri = kv.Key;
                // Parts are matched by URI text, ignoring case; URIs that match no part are
                // skipped.
                var part = _package.GetAllParts().FirstOrDefault(p => string.Equals(p.Uri.ToString(), partUri, StringComparison.OrdinalIgnoreCase));
                if (part == null)
                {
                    continue;
                }
                // A part without a root element yields no hyperlinks, so only its relationships
                // are deleted.
                var partHyperlinks = part.RootElement?.Descendants<Hyperlink>() ?? Enumerable.Empty<Hyperlink>();
                foreach(var id in kv.Value)
                {
                    // The relationship is deleted first; then only the first hyperlink whose Id
                    // matches, ignoring case, is removed.
                    part.DeleteReferenceRelationship(id);
                    var hyperlink = partHyperlinks.Where(o => string.Compare(o.Id?.Value, id, StringComparison.OrdinalIgnoreCase) == 0).FirstOrDefault();
                    if (hyperlink != null)
                    {
                        hyperlink.Remove();
                    }
                }
            }
        }

    }

    public class WordReportBook : OfficeReportDocument
    {
        /// <summary>
        /// Hides the base Document with a typed view of the same package object.
        /// </summary>
        private new WordprocessingDocument Document => (WordprocessingDocument)_document;

        public WordReportBook(string path, bool isEditable):this(path, isEditable, null)
        {
            
        }

        /// <summary>Function to create OpenXmlPackage.RelationshipErrorHandler. Default value WordprocessingRelationshipErrorHandler() </summary>
        public WordReportBook(string path, bool isEditable, Func<OpenXmlPackage, RelationshipErrorHandler> relationshipErrorHandlerFunc)
        {
            // The path must name an existing file before any open is attempted.
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                throw new OfficeReportException(Resources.Msg_Err_ReadTargetWordFileFailed + " (" + path + ")");
            }
            // Set before Open because ReportOpenSettings is passed into it; a null function falls
            // back to the Word handler above.
            ReportOpenSettings.RelationshipErrorHandlerFactory = relationshipErrorHandlerFunc ?? (o => new WordprocessingRelationshipErrorHandler((WordprocessingDocument)o));
            try
            {
                _document = WordprocessingDocument.Open(path, isEditable, ReportOpenSettings);
            }
            catch (OpenXmlPackageException exc)
            {
                // Package format errors are reported as a read failure, with the path and the
                // library message appended; any other error is reported as unexpected.
                throw new OfficeReportException(Resources.Msg_Err_ReadTargetWordFileFailed + " (" + path + ")" + "\r\n" + exc.Message);
            }
            catch (Exception exc)
            {
                throw new OfficeReportException(Resources.Msg_Err_UnexpectedErrorOccurred + " (" + path + ")" + "\r\n" + exc.Message);
            }
        }
        /// <summary>give a MemoryStream parameter . Exp: MemoryStream ms = new MemoryStream()  </summary>
        public WordReportBook(MemoryStream ms,bool isEditable) : this(ms, isEditable,null)
        {
            
        }

        /// <summary>give a MemoryStream parameter . Exp: MemoryStream ms = new MemoryStream(), and Function to create OpenXmlPackage.RelationshipErrorHandler. Default value WordprocessingRelationshipErrorHandler() </summary>
        public WordReportBook(MemoryStream ms, bool isEditable, Func<OpenXmlPackage, RelationshipErrorHandler> relationshipErrorHandlerFunc)
        {
            if (ms == null)
            {
                // A null stream fails with the unexpected-error message, or an empty text if that
                // resource is null.
                throw new OfficeReportException(Resources.Msg_Err_UnexpectedErrorOccurred??"");
            }
            // Rewinds the stream so Open reads from the start, for example right after the caller
            // has written into it.
            ms.Position = 0;
            ReportOpenSettings.RelationshipErrorHandlerFactory =relationshipErrorHandlerFunc ?? (o => new WordprocessingRelationshipErrorHandler((WordprocessingDocument)o));
            try
            {
                _document = WordprocessingDocument.Open(ms, isEditable, ReportOpenSettings);
            }
            catch (OpenXmlPackageException exc)
            {
                throw new OfficeReportException(Resources.Msg_Err_ReadTargetWordFileFailed  + "\r\n" + exc.Message);
            }
            catch (Exception exc)
            {
                throw new OfficeReportException(Resources.Msg_Err_UnexpectedErrorOccurred + "\r\n" + exc.Message);
            }
        }

        private WordReportBook(OpenXmlPackage document):base(document)
        {
        }

        public override OfficeReportDocument Clone()
        {
            // Wraps a clone of the package through the private constructor, which hands it to the
            // base class.
            return new WordReportBook(_document.Clone());
        }

        /// <summary>
        /// Intentionally empty for Word, so link targets have no effect on custom properties here.
        /// </summary>
        protected override void SetLinkTargetToCustomDocumentProperty(DocumentFormat.OpenXml.CustomProperties.CustomDocumentProperty property, string linkTarget, ref string text)
        {
        }
        public override void SetReportConfig(OfficeReportConfig config)
        {
            base.SetReportConfig(config);
            SetCustomProperties(config);
            // A config of any other type stops after the base settings and custom properties.
            if (!(config is WordReportConfig))
            {
                return;
            }
            var _config = (WordReportConfig)config;
            SetPrintSize(_config.PrintSizeWidth, _config.PrintSizeHeight);
            if (_config.HideSpellingErrors != null)
            {
                // Passing true adds the setting; false is ignored, so an existing setting is never
                // removed.
                SetHideSpellingErrors(_config.HideSpellingErrors??false);
            }
        }
        private void SetPrintSize(uint? width, uint? height)
        {
           
            // With both sizes null no section is touched.
            if (width == null && height == null)
            {
                return;
            }
            var lstProperties = Document.MainDocumentPart?.Document?.Descendants<SectionProperties>();
            if (lstProperties == null || !lstProperties.Any()) 
            { 
                return; 
            }
            foreach (var property in lstProperties)
            {
                // Only the first PageSize of each section is changed, and sections without one are
                // skipped. For example, width 12240 with height null sets Width to 12240 and
                // leaves Height as it was.
                var sizePage = property.Descendants<PageSize>().FirstOrDefault();
                if (sizePage != null)
                {
                    if (width != null)
                    {
                        sizePage.Width = width.Value;
                    }
                    if (height != null)
                    {
                        sizePage.Height = height.Value;
                    }
                }
            }
        }
        public void SetHideSpellingErrors(bool hide)
        {
            // False returns at once and does not clear a setting already present.
            if (!hide)
            {
                return;
            }
            var settings = Document.MainDocumentPart?.DocumentSettingsPart?.Settings;
            if (settings == null)
            {
                return;
            }
            // An existing element is kept; a new one is added only when it is absent.
            if (settings.HideSpellingErrors == null)
            {
                settings.HideSpellingErrors = new HideSpellingErrors();
            }
        }
    }
}
