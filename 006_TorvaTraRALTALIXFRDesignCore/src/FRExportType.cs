namespace TorvaTra.RALTALIX.FRDesignCore
{
    /// <summary>
    /// Report file formats that FRExport writes.
    /// </summary>
    public enum FRExportType
    {
        PDF,
        XLSX,
        DOCX,
        PPTX,
        RTF,
        MHT
    }
}
