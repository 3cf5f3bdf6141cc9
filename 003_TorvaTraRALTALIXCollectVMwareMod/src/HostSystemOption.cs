namespace TorvaTra.RALTALIX.CollectVMwareModel
{
    /// <summary>
    /// One advanced option of a host joined with its definition; the definition members stay null without one.
    /// </summary>
    public class HostSystemOption
    {
        public string Key { get; set; }
        public string Value { get; set; }
        public string Label { get; set; }
        public string Summary { get; set; }

        public HostSystemOption() { }

        public HostSystemOption(OptionValue option, OptionDef def)
        {
            this.Key = option?.key;
            this.Value = option?.StringValue;
            this.Label = def?.label;
            this.Summary = def?.summary;
        }
    }
}
