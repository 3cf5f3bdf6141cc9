/*
 * Builds a Datastore and a HostSystem from two saved XML property documents in the app's Data
 * folder. It prints which datastore info parts are present, then the host's unused physical NICs
 * for each switch or port group, then the host's option rows.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using TorvaTra.RALTALIX.CollectVMwareModel;

namespace TorvaTra.RALTALIX.Examples
{
    /// <summary>
    /// 003 CollectVMwareModel: a Datastore and a HostSystem read from retrieved vim25 properties,
    /// with the host's unused physical NICs and its option rows printed.
    /// </summary>
    internal static class VMwareExample
    {
        public static void Run()
        {
            var dataDir = Path.Combine(AppContext.BaseDirectory, "Data");

            var datastore = new Datastore(XDocument.Load(Path.Combine(dataDir, "vim25-datastore.xml")));
            // The null-conditional reads keep the line printing when a part is missing. An absent
            // info part prints an empty type name, and absent host mounts print 0.
            Console.WriteLine($"Datastore info: {datastore.BaseInfo?.GetType().Name}, VMFS: {datastore.VmfsInfo != null}, NAS: {datastore.NasInfo != null}, host mounts: {datastore.Hosts?.DatastoreHostMount?.Length ?? 0}");

            var host = new HostSystem(XDocument.Load(Path.Combine(dataDir, "vim25-hostsystem.xml")));

            Console.WriteLine("Unused physical NICs (switch or port group: NICs):");
            foreach (var unused in host.Config.network.VSwitchUnusedPnics)
            {
                // A group with no Pnics list prints its key with nothing after the colon.
                Console.WriteLine($"  {unused.Key}: {string.Join(", ", unused.Pnics?.Select(o => o.StringValue) ?? Enumerable.Empty<string>())}");
            }

            Console.WriteLine("Options (key = value | label | summary):");
            foreach (var option in host.Options)
            {
                Console.WriteLine($"  {option.Key} = {option.Value} | {option.Label} | {option.Summary}");
            }
        }
    }
}
