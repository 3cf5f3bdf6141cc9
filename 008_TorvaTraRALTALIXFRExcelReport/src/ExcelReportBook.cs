/*
 * Wraps an Open XML spreadsheet package, opened from a file path or a memory stream, and runs
 * report operations on its workbook. These include finding sheets by name, sheet id or position,
 * reading and writing defined names, renaming sheets, and setting grid lines, page margins and the
 * selected tab. SetReportConfig applies them in a fixed order: base settings, sheet renames,
 * defined names, custom properties, then grid lines. Sheet-scoped defined names are matched by the
 * sheet's zero-based position in Sheets, and GetLocalSheetIdByName caches that position the first
 * time it is asked. Save selects the first sheet's tab before handing off to the base save.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.CustomProperties;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using TorvaTra.RALTALIX.FRDesignConfig;
using TorvaTra.RALTALIX.FRExcelReport.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace TorvaTra.RALTALIX.FRExcelReport;

public class ExcelReportBook : OfficeReportDocument
{
    /// <summary>
    /// Maps sheet name to zero-based position in Sheets. It is filled lazily by
    /// GetLocalSheetIdByName and uses the default case-sensitive comparer, unlike the
    /// case-insensitive sheet lookups elsewhere.
    /// </summary>
    private Dictionary<string, uint> _localSheetIdDictionary;

    private SpreadsheetDocument Document => (SpreadsheetDocument)_document;

    internal Workbook ExcelReportWorkbook => Document.WorkbookPart.Workbook;

    internal Sheets ExcelReportSheets => ExcelReportWorkbook.Sheets;

    /// <summary>
    /// Returns the first shared string table part, or null when the workbook has none.
    /// </summary>
    internal SharedStringTablePart ExcelReportStringTable => Document.WorkbookPart.GetPartsOfType<SharedStringTablePart>()?.FirstOrDefault();

    internal WorkbookStylesPart ExcelReportStylesPart => Document.WorkbookPart.WorkbookStylesPart;

    internal NumberingFormats ExcelReportNumberingFormats => Document.WorkbookPart.WorkbookStylesPart.Stylesheet.NumberingFormats;

    public ExcelReportBook(string path, bool isEditable)
        : this(path, isEditable, null)
    {
    }

    /// <summary>
    /// Group 1 is everything before the first '!' and group 2 is a cell reference with optional '$'
    /// marks. For example, "Data!$B$3" gives "Data" and "$B$3". The pattern is anchored only at the
    /// start, so for "Data!$B$3:$C$4" only the first cell is captured.
    /// </summary>
    private readonly Regex CellAddressRegex = new Regex("^([^!]+)!(\\$*[a-zA-Z]+\\$*\\d+)", RegexOptions.IgnoreCase);

    public ExcelReportBook(string path, bool isEditable, Func<OpenXmlPackage, RelationshipErrorHandler> relationshipErrorHandlerFunc)
    {
        // The path must be non-empty and name an existing file; otherwise the path is appended to
        // the error message.
        if (string.IsNullOrEmpty(path) || !File.Exists(path))
        {
            throw new OfficeReportException(Resources.Msg_Err_ReadTargetExcelFileFailed + " (" + path + ")");
        }
        // The handler factory goes on the shared open settings before Open so the package uses it.
        // By default it wraps the package in a SpreadsheetRelationshipErrorHandler.
        ReportOpenSettings.RelationshipErrorHandlerFactory = relationshipErrorHandlerFunc ?? (o => new SpreadsheetRelationshipErrorHandler((SpreadsheetDocument)o));
        try
        {
            // Package format errors are reported as a read failure and anything else as an
            // unexpected error; both carry the path and the inner message.
            _document = SpreadsheetDocument.Open(path, isEditable, ReportOpenSettings);
        }
        catch (OpenXmlPackageException ex)
        {
            throw new OfficeReportException(Resources.Msg_Err_ReadTargetExcelFileFailed + " (" + path + ")\r\n" + ex.Message);
        }
        catch (Exception ex)
        {
            throw new OfficeReportException(Resources.Msg_Err_UnexpectedErrorOccurred + " (" + path + ")\r\n" + ex.Message);
        }
    }

    public ExcelReportBook(MemoryStream ms, bool isEditable)
        : this(ms, isEditable, null)
    {
    }

    public ExcelReportBook(MemoryStream ms, bool isEditable, Func<OpenXmlPackage, RelationshipErrorHandler> relationshipErrorHandlerFunc)
    {
        if (ms == null)
        {
            throw new OfficeReportException(Resources.Msg_Err_UnexpectedErrorOccurred ?? "");
        }
        // Rewinds the stream so the package is read from its start, even if the caller has just
        // written to it.
        ms.Position = 0L;
        ReportOpenSettings.RelationshipErrorHandlerFactory = relationshipErrorHandlerFunc ?? (o => new SpreadsheetRelationshipErrorHandler((SpreadsheetDocument)o));
        try
        {
            _document = SpreadsheetDocument.Open(ms, isEditable, ReportOpenSettings);
        }
        catch (OpenXmlPackageException ex)
        {
            throw new OfficeReportException(Resources.Msg_Err_ReadTargetExcelFileFailed + "\r\n" + ex.Message);
        }
        catch (Exception ex)
        {
            throw new OfficeReportException(Resources.Msg_Err_UnexpectedErrorOccurred + "\r\n" + ex.Message);
        }
    }

    /// <summary>
    /// Used only by Clone to wrap a package that is already open.
    /// </summary>
    private ExcelReportBook(OpenXmlPackage document)
        : base(document)
    {
    }

    public override OfficeReportDocument Clone()
    {
        // The new wrapper starts with an empty position cache because the field is not carried
        // over.
        return new ExcelReportBook(_document.Clone());
    }

    protected override void SetLinkTargetToCustomDocumentProperty(CustomDocumentProperty property, string linkTarget, ref string text)
    {
        // The link target is set only when the name exists and TryGetValueByDefinedName resolves
        // it to a cell on a sheet. That call also updates text with the cell's value.
        if (!string.IsNullOrEmpty(linkTarget) && HasDefinedName(linkTarget) && TryGetValueByDefinedName(linkTarget, ref text))
        {
            property.LinkTarget = linkTarget;
        }
    }

    public void ShowAllSheetsGridLines(bool visible)
    {
        foreach (WorksheetPart worksheetPart in Document.WorkbookPart.WorksheetParts)
        {
            // Worksheets without SheetViews are skipped; every view in a worksheet gets the same
            // flag.
            foreach (OpenXmlElement sheetView in worksheetPart.Worksheet.SheetViews ?? Enumerable.Empty<OpenXmlElement>())
            {
                ((SheetView)sheetView).ShowGridLines = visible;
            }
        }
    }

    public void OptimizePageMargins()
    {
        // Margins are in inches: 0.25 on the sides and 0.38 at top and bottom. Header and footer
        // margins are not set here.
        OptimizePageMargins(0.25, 0.38, 0.25, 0.38);
    }

    public void OptimizePageMargins(DoubleValue right, DoubleValue top, DoubleValue left, DoubleValue bottom)
    {
        foreach (WorksheetPart worksheetPart in Document.WorkbookPart.WorksheetParts)
        {
            // Existing margins are reused. When none exist, a new element is appended as the
            // worksheet's last child.
            PageMargins pageMargins = worksheetPart.Worksheet.Descendants<PageMargins>().FirstOrDefault();
            if (pageMargins == null)
            {
                pageMargins = new PageMargins();
                worksheetPart.Worksheet.AppendChild<PageMargins>(pageMargins);
            }
            pageMargins.Right = right;
            pageMargins.Top = top;
            pageMargins.Left = left;
            pageMargins.Bottom = bottom;
        }
    }

    public void ActiveFirstTab()
    {
        // First throws when the workbook has no sheets.
        Sheet sheet = ExcelReportWorkbook.Sheets.Cast<Sheet>().First();
        ActiveTabBySheet(sheet);
    }

    public void ActiveTabBySheet(Sheet sheet)
    {
        if (sheet == null)
        {
            return;
        }
        Workbook workbook = Document.WorkbookPart.Workbook;
        // Without a WorkbookView, neither the active tab nor any tab selection is changed.
        WorkbookView workbookView = workbook.Descendants<WorkbookView>().FirstOrDefault();
        if (workbookView == null)
        {
            return;
        }
        List<Sheet> list = workbook.Descendants<Sheet>().ToList();
        // ActiveTab is the zero-based index among Sheet elements, found by reference. A Sheet not
        // taken from this workbook gives -1, and Convert.ToUInt32 then throws OverflowException.
        int value = list.IndexOf(sheet);
        workbookView.ActiveTab = Convert.ToUInt32(value);
        // Only the first SheetView of each worksheet is updated. The worksheet whose relationship
        // id equals the sheet's Id is selected and all others are cleared, so one tab ends up
        // selected.
        foreach (WorksheetPart worksheetPart in Document.WorkbookPart.WorksheetParts)
        {
            SheetView sheetView = worksheetPart.Worksheet.SheetViews?.Cast<SheetView>().FirstOrDefault();
            if (sheetView != null)
            {
                if (Document.WorkbookPart.GetIdOfPart(worksheetPart) == (string)sheet.Id)
                {
                    sheetView.TabSelected = true;
                }
                else
                {
                    sheetView.TabSelected = false;
                }
            }
        }
    }

    public string GetSheetNameById(UInt32Value sheetId)
    {
        if (sheetId == null)
        {
            return null;
        }
        Sheet sheet = GetSheetById(sheetId);
        if (sheet == null)
        {
            return null;
        }
        // Matches on the sheetId attribute, not on the sheet's position.
        return ((OpenXmlComparableSimpleReference<string>)sheet.Name).Value;
    }

    public ExcelReportSheet GetExcelReportSheet(string sheetName)
    {
        if (string.IsNullOrEmpty(sheetName))
        {
            return null;
        }
        // Does not check that the sheet exists; it only builds the wrapper.
        return new ExcelReportSheet(this, sheetName);
    }

    public DefinedName GetDefinedName(string name, UInt32Value sheetId)
    {
        if (ExcelReportWorkbook.DefinedNames == null)
        {
            return null;
        }
        // The name matches case-insensitively, and the scope must match too. A sheet-scoped name
        // matches only the LocalSheetId passed in, and null looks for a name without a
        // LocalSheetId.
        return (from DefinedName o in ExcelReportWorkbook.DefinedNames
                where string.Compare(((OpenXmlComparableSimpleReference<string>)o.Name).Value, name, StringComparison.OrdinalIgnoreCase) == 0 && o.LocalSheetId == sheetId
                select o).FirstOrDefault();
    }

    public Dictionary<string, string> GetDefinedNamesData()
    {
        return GetDefinedNamesFilterData(null);
    }

    public Dictionary<string, string> GetDefinedNamesData(string sheetName)
    {
        Regex regex = null;
        if (!string.IsNullOrEmpty(sheetName))
        {
            // Matches defined names whose text starts with this sheet's reference; "Sheet1"
            // matches "Sheet1!$A$1" and also "Sheet1!$A$1:$B$2".
            regex = new Regex("^" + Regex.Escape(sheetName + "!") + "([$a-zA-Z]+[$0-9]+)", RegexOptions.IgnoreCase);
        }
        return GetDefinedNamesFilterData(regex);
    }

    public Dictionary<string, string> GetDefinedNamesFilterData(Regex regex)
    {
        // Keys ignore case, so when the same name appears more than once, for example scoped to
        // different sheets, the first one wins. Entries without a name are skipped, and values are
        // the raw formula text.
        Dictionary<string, string> dictionary = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        if (ExcelReportWorkbook.DefinedNames == null)
        {
            return dictionary;
        }
        foreach (OpenXmlElement item in ExcelReportWorkbook.DefinedNames)
        {
            string text = ((DefinedName)item).Text;
            if (regex == null || regex.Match(text).Success)
            {
                string value = ((DefinedName)item).Name.Value;
                if (!string.IsNullOrEmpty(value) && !dictionary.ContainsKey(value))
                {
                    dictionary.Add(value, text);
                }
            }
        }
        return dictionary;
    }

    public bool SetSheetName(string currentName, string name)
    {
        // Refuses a target name that any sheet already has, ignoring case. This includes renaming
        // "sales" to "Sales", because the lookup finds the sheet being renamed.
        if (GetSheet(name) != null)
        {
            return false;
        }
        Sheet sheet = GetSheet(currentName);
        if (sheet == null)
        {
            return false;
        }
        ((OpenXmlComparableSimpleReference<string>)sheet.Name).Value = name;
        return true;
    }

    public WorksheetPart GetWorksheetPart(string name)
    {
        Sheet sheet = GetSheet(name);
        if (sheet == null)
        {
            return null;
        }
        // The sheet's Id is a relationship id from the workbook part to its worksheet part.
        return GetWorksheetPartByRelationshipId(((OpenXmlComparableSimpleReference<string>)sheet.Id)?.Value);
    }

    public WorksheetPart GetWorksheetPartByRelationshipId(string relationshipId)
    {
        if (string.IsNullOrEmpty(relationshipId))
        {
            return null;
        }
        OpenXmlPart partById = Document.WorkbookPart.GetPartById(relationshipId);
        if (partById == null)
        {
            return null;
        }
        // Throws InvalidCastException if the related part is not a worksheet part.
        return (WorksheetPart)partById;
    }

    public Sheet GetSheet(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }
        foreach (Sheet sheet in ExcelReportWorkbook.Sheets.Cast<Sheet>())
        {
            if (string.Compare(((OpenXmlComparableSimpleReference<string>)sheet.Name).Value, name, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return sheet;
            }
        }
        return null;
    }

    public Sheet GetSheetById(UInt32Value sheetId)
    {
        if (sheetId == null)
        {
            return null;
        }
        foreach (Sheet sheet in ExcelReportWorkbook.Sheets.Cast<Sheet>())
        {
            // Compares the sheetId attribute values, returning the first sheet that matches.
            if (!(sheet.SheetId != sheetId))
            {
                return sheet;
            }
        }
        return null;
    }

    public UInt32Value GetLocalSheetIdByName(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }
        // The cache is built once, from the sheet order at that time. Sheets "A", "B" and "C" map
        // to 0, 1 and 2, matching the LocalSheetId numbering of defined names.
        Dictionary<string, uint> localSheetIdDictionary = _localSheetIdDictionary;
        if (localSheetIdDictionary == null)
        {
            localSheetIdDictionary = (_localSheetIdDictionary = new Dictionary<string, uint>());
            uint sheetPosition = 0u;
            foreach (Sheet item in ExcelReportWorkbook.Sheets.Cast<Sheet>())
            {
                localSheetIdDictionary.Add(item.Name, sheetPosition);
                sheetPosition++;
            }
        }
        if (localSheetIdDictionary.ContainsKey(name))
        {
            return localSheetIdDictionary[name];
        }
        return null;
    }

    public override void SetReportConfig(OfficeReportConfig config)
    {
        base.SetReportConfig(config);
        // Other config types get only the base handling.
        if (config is ExcelReportConfig)
        {
            ExcelReportConfig excelReportConfig = (ExcelReportConfig)config;
            // Sheet renames run before defined names are resolved by sheet name.
            ChangeSheetNames(excelReportConfig.ConvertSheetNames);
            SetDefinedNames(excelReportConfig);
            SetCustomProperties(config);
            // A null setting leaves each sheet's grid lines as they are.
            bool? showGridLines = excelReportConfig.ShowGridLines;
            if (showGridLines.HasValue)
            {
                ShowAllSheetsGridLines(showGridLines.Value);
            }
        }
    }

    public override void Save(string path)
    {
        // Selects the first tab so the saved workbook opens on it.
        ActiveFirstTab();
        base.Save(path);
    }

    public bool HasSheet(string name)
    {
        foreach (Sheet sheet in ExcelReportWorkbook.Sheets.Cast<Sheet>())
        {
            if (string.Compare(((OpenXmlComparableSimpleReference<string>)sheet.Name).Value, name, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return true;
            }
        }
        return false;
    }

    public bool TryGetValueByDefinedName(string name, ref string value)
    {
        if (Document.WorkbookPart.Workbook.DefinedNames == null)
        {
            return false;
        }
        foreach (OpenXmlElement item in Document.WorkbookPart.Workbook.DefinedNames)
        {
            // Scans in document order and returns on the first matching name that resolves to a
            // sheet. Matching names with empty text or text that is not a sheet!cell reference are
            // skipped, and the scan goes on.
            if (string.Compare(((DefinedName)item).Name, name, StringComparison.OrdinalIgnoreCase) == 0)
            {
                string text = ((DefinedName)item).Text;
                if (!string.IsNullOrEmpty(text))
                {
                    Match match = CellAddressRegex.Match(text);
                    if (match.Success)
                    {
                        string sheetName = match.Groups[1].Value;
                        string cellAddress = match.Groups[2].Value;
                        // Drops absolute markers, so "$B$3" becomes "B3".
                        cellAddress = cellAddress.Replace("$", string.Empty);
                        ExcelReportSheet excelReportSheet = GetExcelReportSheet(sheetName);
                        if (excelReportSheet != null)
                        {
                            // value is overwritten only on this path; on false it keeps the
                            // caller's value.
                            value = excelReportSheet.GetCellValue(cellAddress);
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }

    public bool HasDefinedName(string name)
    {
        if (Document.WorkbookPart.Workbook.DefinedNames == null)
        {
            return false;
        }
        foreach (OpenXmlElement item in Document.WorkbookPart.Workbook.DefinedNames)
        {
            if (string.Compare(((DefinedName)item).Name, name, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return true;
            }
        }
        return false;
    }

    public void ChangeSheetNames(IDictionary<string, string> sheetNames)
    {
        if (sheetNames == null)
        {
            return;
        }
        foreach (KeyValuePair<string, string> sheetName in sheetNames)
        {
            string key = sheetName.Key;
            // Surrounding double quotes are trimmed, so "\"Sales\"" becomes Sales. A rename that
            // SetSheetName refuses is ignored.
            string value = sheetName.Value?.Trim('"');
            if (!string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(value))
            {
                SetSheetName(key, value);
            }
        }
    }

    private void SetDefinedNames(ExcelReportConfig config)
    {
        if (config == null)
        {
            return;
        }
        List<DefinedNameConfig> definedNames = config.DefinedNames;
        if (definedNames == null || !definedNames.Any())
        {
            return;
        }
        // The DefinedNames element is created only when there are names to apply.
        if (ExcelReportWorkbook.DefinedNames == null)
        {
            ExcelReportWorkbook.DefinedNames = new DefinedNames();
        }
        foreach (DefinedNameConfig item in definedNames)
        {
            string name = item.Name;
            string sheetName = item.SheetName;
            string text = item.Text;
            UInt32Value val = null;
            // The sheet name becomes its zero-based position. An unknown sheet throws, and items
            // already applied stay in the workbook.
            if (!string.IsNullOrEmpty(sheetName))
            {
                val = GetLocalSheetIdByName(sheetName);
                if (val == null)
                {
                    throw new OfficeReportException(Resources.Msg_Err_TargetExcelSheetNotFound + " (" + sheetName + ")");
                }
            }
            // A name with the same scope has its text replaced; otherwise a new entry is appended,
            // with LocalSheetId set only when scoped to a sheet.
            DefinedName definedName = GetDefinedName(name, val);
            if (definedName != null)
            {
                definedName.Text = text;
                continue;
            }
            definedName = new DefinedName
            {
                Name = name,
                Text = text
            };
            if (val != null)
            {
                definedName.LocalSheetId = val;
            }
            ExcelReportWorkbook.DefinedNames.Append(definedName);
        }
    }
}
