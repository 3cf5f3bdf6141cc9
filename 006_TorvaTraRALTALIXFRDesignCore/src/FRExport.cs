/*
 * Builds one FastReport export filter for a chosen output format and uses it to write a prepared
 * report to a file path. The constructor selects and configures the filter once, layering
 * format-specific settings over a clone of the design configuration's defaults. Execute reuses
 * that filter. For XLSX and DOCX, Execute exports into memory, reopens the result as an Office
 * document, applies stored Open XML settings and saves it; other formats export straight to the
 * path. Dispose releases the filter and clears the Export property.
 */
using FastReport.Export;
using FastReport.Export.Mht;
using FastReport.Export.OoXML;
using FastReport.Export.Pdf;
using FastReport.Export.RichText;
using TorvaTra.RALTALIX.FRDesignConfig;
using TorvaTra.RALTALIX.FRDesignCore.Exceptions;
using TorvaTra.RALTALIX.FRDesignCore.Properties;
using TorvaTra.RALTALIX.FRExcelReport;
using System;
using System.Collections.Generic;
using System.IO;

namespace TorvaTra.RALTALIX.FRDesignCore
{
    public class FRExport : IDisposable
    {
        /// <summary>
        /// Fixed at construction, so the branch taken in Execute always matches the filter built by
        /// CreateExport.
        /// </summary>
        private FRExportType _exportType;

        /// <summary>
        /// Set by CreateExport only for XLSX, PPTX and DOCX, and null when no design configuration
        /// is given; Execute applies it to XLSX and DOCX output only when it is not null.
        /// </summary>
        private OfficeReportConfig _officeReportConfig = default;

        private bool disposedValue;

        public ExportBase Export { get; private set; }
        public FRExportType Type
        {
            get { return _exportType; }
        }

        public FRExport(FRExportType type, DesignConfig designConfig)
        {
            _exportType = type;
            this.CreateExport(type, designConfig);
        }

        public void Execute(FastReport.Report report, string path, IDictionary<string, string> sheetNames)
        {
            // Exports into a memory stream, builds an Office document from that stream, applies
            // the config and saves to path. The document is created and disposed inside the
            // stream's using block, so the stream outlives the document.
            void saveAction(Func<MemoryStream, OfficeReportDocument> createDocumentFunc)
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    ms.Position = 0;
                    report.Export(Export, ms);

                    using (var doc = createDocumentFunc(ms))
                    {
                        if (_officeReportConfig != null) doc.SetReportConfig(_officeReportConfig);
                        doc.Save(path);
                    }

                    ms.Close();
                }
            }

            // These checks run before any export, because the local function above is only
            // declared, not called.
            if (report == null) throw new CreateReportException(Resources.Msg_Err_UnexpectedErrorOccurred);
            if (String.IsNullOrEmpty(path)) throw new CreateReportException(Resources.Msg_Err_OutputPathIsNullOrEmpty);

            switch (_exportType)
            {
                case FRExportType.XLSX:
                    saveAction(ms => new ExcelReportBook(ms, true));
                    break;
                case FRExportType.DOCX:
                    saveAction(ms => new WordReportBook(ms, true));
                    break;
                // MHT, PPTX, RTF and PDF skip the in-memory step and write directly to path.
                default:
                    report.Export(Export, path);
                    break;
            }
        }
        /// <summary>
        /// Returns false and leaves type null for a null, empty or unknown string. Names match
        /// without regard to case, and Enum.TryParse also accepts a numeric string, even one with
        /// no matching member.
        /// </summary>
        public bool TryParseRowHeightType(string str, out Word2007Export.RowHeightType? type)
        {
            type = default;
            if (string.IsNullOrEmpty(str)) return false;
            if (!Enum.TryParse<Word2007Export.RowHeightType>(str, true, out var _type)) return false;
            type = _type;
            return true;
        }

        private void CreateExport(FRExportType exportType, DesignConfig designConfig)
        {
            // The defaults are cloned so the Overwrite calls below do not change the shared
            // settings held by designConfig. Without a configuration, a new settings object is
            // used instead.
            var settings = (ReportSettingsConfig)designConfig?.DefaultReportSettings?.Clone() ?? new ReportSettingsConfig();

            switch (exportType)
            {
                case FRExportType.MHT:
                    var eMht = new MHTExport();
                    if (settings.Wysiwyg.HasValue) eMht.Wysiwyg = settings.Wysiwyg.Value;
                    Export = eMht;
                    break;
                case FRExportType.XLSX:
                    var eXls = new Excel2007Export();
                    // XLSX-specific values are layered over the defaults before any option is
                    // read, so they take precedence.
                    settings.Overwrite(designConfig?.ReportSettingsForXlsx);
                    if (settings.Wysiwyg.HasValue) eXls.Wysiwyg = settings.Wysiwyg.Value;
                    if (settings.Pagebreak.HasValue) eXls.PageBreaks = settings.Pagebreak.Value;
                    if (settings.SeamlessTable.HasValue) eXls.Seamless = settings.SeamlessTable.Value;
                    if (settings.PrintOptimized.HasValue) eXls.PrintOptimized = settings.PrintOptimized.Value;
                    // Always set, whatever the settings say.
                    eXls.PrintFit = Excel2007Export.PrintFitMode.FitAllColumsOnOnePage;
                    Export = eXls;
                    _officeReportConfig = designConfig?.GetOpenXmlSettingsForXlsx();
                    break;
                case FRExportType.PPTX:
                    Export = new PowerPoint2007Export();
                    _officeReportConfig = designConfig?.DefaultOpenXmlSettings;
                    break;
                case FRExportType.DOCX:
                    var eDocx = new Word2007Export();
                    settings.Overwrite(designConfig?.ReportSettingsForDocx);
                    if (settings.Wysiwyg.HasValue) eDocx.Wysiwyg = settings.Wysiwyg.Value;
                    if (settings.PrintOptimized.HasValue) eDocx.PrintOptimized = settings.PrintOptimized.Value;
                    Word2007Export.RowHeightType? rht;
                    // If the string is missing or cannot be parsed, RowHeight keeps the filter's
                    // own default.
                    if (TryParseRowHeightType(settings.RowHeightTypeStr, out rht)) eDocx.RowHeight = rht.Value;
                    Export = eDocx;
                    _officeReportConfig = designConfig?.GetOpenXmlSettingsForDocx();
                    break;
                case FRExportType.RTF:
                    var eRtf = new RTFExport();
                    if (settings.Wysiwyg.HasValue) eRtf.Wysiwyg = settings.Wysiwyg.Value;
                    if (settings.Pagebreak.HasValue) eRtf.PageBreaks = settings.Pagebreak.Value;
                    Export = eRtf;
                    break;
                // Any other type, PDF included, gets a PDF filter with no settings applied.
                default:
                    Export = new PDFExport();
                    break;
            }

            //不展示报告生成进度提示窗口
            Export.ShowProgress = false;
        }

        #region Dispose
        protected virtual void Dispose(bool disposing)
        {
            // The flag ensures Export.Dispose runs only once, so a second Dispose call never
            // reaches the null Export.
            if (!disposedValue)
            {
                if (disposing)
                {
                    // 释放托管资源
                    Export.Dispose();
                    this.Export = null;
                }

                disposedValue = true;
            }
        }
        public void Dispose()
        {
            // 不要更改此代码。请将清理代码放入“Dispose(bool disposing)”方法中
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
