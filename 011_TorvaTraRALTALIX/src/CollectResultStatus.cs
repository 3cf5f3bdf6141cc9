namespace TorvaTra.RALTALIX
{
    /// <summary>
    /// Status of one collection sequence, written as a number into raltalix_result.json.
    /// </summary>
    public enum CollectResultStatus
    {
        /// <summary>The sequence ran.</summary>
        Success = 0,
        /// <summary>The sequence failed.</summary>
        Error = 1,
        /// <summary>The sequence was skipped, for example because a module or feature is not installed.</summary>
        CanSkipError = 2,
    }
}
