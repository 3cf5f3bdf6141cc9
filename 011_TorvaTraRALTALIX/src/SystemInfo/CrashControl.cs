/*
 * Reads the crash-dump settings under the CrashControl key of HKEY_LOCAL_MACHINE once, in the
 * constructor, into string properties. It also derives one combined WriteDebuggingInformation
 * value from CrashDumpEnabled and FilterPages. A later change in the registry is not reflected in
 * an existing instance.
 */
#region using

using System.Collections.Generic;
using Microsoft.Win32;
using System.Xml.Serialization;

using TorvaTra.RALTALIX.Util;
using TorvaTra.RALTALIX.CustomExtensions;
using TorvaTra.RALTALIX.RegistryAccess;

#endregion

namespace TorvaTra.RALTALIX.SystemInfo
{
    public class CrashControl
    {
        /// <summary>
        /// Relative to HKEY_LOCAL_MACHINE; RegCommon.GetHKLMKeyValue is given only this subkey
        /// path.
        /// </summary>
        private const string PathCrashControl = @"SYSTEM\CurrentControlSet\Control\CrashControl";

        //--LogEvent
        public string LogEvent { get; set; }

        public string AutoReboot { get; set; }

        //--Type
        public string CrashDumpEnabled { get; set; }

        public string FilterPages { get; set; }

        public string WriteDebuggingInformation { get; set; } //--CrashDumpEnabled / FilterPages

        public string DumpFile { get; set; }

        
        public string MinidumpDir { get; set; }

        //--DumpFiles AlwaysKeepMemoryDump Overwrite 
        public string Overwrite { get; set; }

        public string AlwaysKeepMemoryDump { get; set; }

        public CrashControl()
        {
            // A single read supplies all the values below, each looked up by its registry value
            // name.
            var contentsKey = RegCommon.GetHKLMKeyValue(PathCrashControl);
            LogEvent = contentsKey.GetValueOrDefault("LogEvent");
            AutoReboot = contentsKey.GetValueOrDefault("AutoReboot");

            CrashDumpEnabled = contentsKey.GetValueOrDefault("CrashDumpEnabled");
            FilterPages = contentsKey.GetValueOrDefault("FilterPages");
            DumpFile = contentsKey.GetValueOrDefault("DumpFile");
            MinidumpDir = contentsKey.GetValueOrDefault("MinidumpDir");
            Overwrite = contentsKey.GetValueOrDefault("Overwrite");
            AlwaysKeepMemoryDump = contentsKey.GetValueOrDefault("AlwaysKeepMemoryDump");

            // This is an ordinal string match, so only exactly "1" selects the combined form. For
            // example, CrashDumpEnabled "1" with FilterPages "1" gives "1-1", while "7" is copied
            // through as "7". A null CrashDumpEnabled gives null.
            if (CrashDumpEnabled == "1")
            {
                WriteDebuggingInformation = $"{CrashDumpEnabled}-{FilterPages}";
            }
            else
            {
                WriteDebuggingInformation = CrashDumpEnabled;
            }
        }


    }
}
