namespace TorvaTra.RALTALIX
{
    /// <summary>
    /// Values written into the header of raltalix_result.json.
    /// </summary>
    internal static class HeaderInfo
    {
        /// <summary>
        /// The file version of this program.
        /// </summary>
        internal static string AssemblyFileVersion => AssemblyInfoMng.Executing.Version;
    }
}
