using System.Runtime.Serialization;

namespace TorvaTra.RALTALIX.Generator.Core.Options
{
    /// <summary>
    /// Settings of an Office option file. Path is not read from the config file; the generator
    /// sets it to the option file of the run.
    /// </summary>
    [DataContract]
    public class OfficeOptionConfig
    {
        public string Path { get; set; }
    }
}
