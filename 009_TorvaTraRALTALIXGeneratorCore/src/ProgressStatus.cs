namespace TorvaTra.RALTALIX.Generator.Core
{
    /// <summary>
    /// Kind of a progress message; the desktop shows Info in black and every other status in red.
    /// </summary>
    public enum ProgressStatus
    {
        Info,
        Error,
        Success,
        Fail,
    }
}
