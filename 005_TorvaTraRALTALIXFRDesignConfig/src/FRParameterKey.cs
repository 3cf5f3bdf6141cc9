namespace TorvaTra.RALTALIX.FRDesignConfig
{
    /// <summary>
    /// Names of the report parameters that carry a config.
    /// </summary>
    public enum FRParameterKey
    {
        /// <summary>
        /// A ContentsPageConfig as UTF-8 JSON bytes.
        /// </summary>
        ContentsPageConfig,
    }
}
