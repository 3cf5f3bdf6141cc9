/*
 * Host inventory object built from a document by the base constructor. It then pairs each
 * configured option with its definition by key and stores the pairs in Options.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace TorvaTra.RALTALIX.CollectVMwareModel
{
    public class HostSystem : InventoryObject
    {
        [InventoryProperty("config")]
        public HostConfigInfo Config { get; set; }

        [InventoryProperty("hardware")]
        public HostHardwareInfo Hardware { get; set; }

        [InventoryProperty("summary")]
        public HostListSummary Summary { get; set; }

        public List<HostSystemOption> Options { get; set; }

        public HostSystem() { }

        public HostSystem(XDocument document) : base(document)
        {
            var source = this.Config?.option;
            var defs = this.Config?.optionDef;

            // With no options, Options stays null rather than empty.
            if (source == null || source.Length == 0)
                return;

            var opts = new List<HostSystemOption>();

            foreach (var option in source)
            {
                var key = option.key;
                // Keys match ignoring case, and with duplicate definitions the first one wins.
                // With no match, or no definitions at all, def is null and is still passed on.
                var def = defs?.Where(o => string.Compare(option?.key, o.key, StringComparison.OrdinalIgnoreCase) == 0)?.FirstOrDefault();
                opts.Add(new HostSystemOption(option, def));
            }

            this.Options = opts;
        }
    }
}
