namespace TorvaTra.RALTALIX.IIS
{
    /// <summary>
    /// Delegation state of a feature as IIS Manager shows it. The names are written to the output
    /// and read back by the report's conversion.
    /// </summary>
    public enum FeatureDelegation
    {
        None,
        Read,
        ReadWrite,
        ConfigurationRead,
        ConfigurationReadWrite,
        Unknown
    }

    /// <summary>
    /// Kind of a collection record in a config file; the names are those of the elements.
    /// </summary>
    public enum RecordType
    {
        none,
        add,
        clear,
        remove
    }

    /// <summary>
    /// Whether a collection record is set at this level or inherited from a parent level.
    /// </summary>
    public enum EntryType
    {
        Local,
        Inheritance
    }
}
