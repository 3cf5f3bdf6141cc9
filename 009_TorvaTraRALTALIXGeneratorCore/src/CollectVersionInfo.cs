namespace TorvaTra.RALTALIX.Generator.Core
{
    /// <summary>
    /// The archive's version.json, written by the collector as {"version":...,"target":...}.
    /// </summary>
    public class CollectVersionInfo
    {
        public string Version { get; set; }

        public string Target { get; set; }
    }

    /// <summary>
    /// The part of raltalix_result.json that tells which system the archive was collected from.
    /// </summary>
    public class ResultHeader
    {
        public string Target { get; set; }
    }
}
