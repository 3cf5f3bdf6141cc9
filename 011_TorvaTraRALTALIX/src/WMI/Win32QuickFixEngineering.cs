/*
 * Holds three strings, HotfixId, Description and Caption; the empty constructor leaves each null
 * and runs no query.
 */
using System.Management;

namespace TorvaTra.RALTALIX.WMI
{
    public class Win32QuickFixEngineering
    {
        public string HotfixId { get; set; }
        public string Description { get; set; }
        public string Caption { get; set; }

        public Win32QuickFixEngineering()
        { }
    }
}
