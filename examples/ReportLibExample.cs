/*
 * Prints how Translation turns raw inventory paths and values into display labels and display
 * values, using three table files it loads from the app's Data/translation folder. It then prints
 * the results of three Convert helpers called on fixed strings.
 */
using System;
using System.IO;
using TorvaTra.RALTALIXReportLib;
using TorvaTra.RALTALIXReportLib.Convert;
using Common = TorvaTra.RALTALIXReportLib.Convert.Common;

namespace TorvaTra.RALTALIX.Examples
{
    /// <summary>
    /// 012 ReportLib: Translation on three small JSON tables (labels, value groups, conversion
    /// methods by name), then a few Convert methods called directly.
    /// </summary>
    internal static class ReportLibExample
    {
        public static void Run()
        {
            // AppContext.BaseDirectory is the folder of the running app, not the working
            // directory, so the data files must be copied next to the built assembly.
            var dir = Path.Combine(AppContext.BaseDirectory, "Data", "translation");

            // The file names come from Translation's own constants. Translation is disposed before
            // the Convert calls, which do not use it.
            using (var translation = new Translation(
                Path.Combine(dir, Translation.LabelTranslationsFileName),
                Path.Combine(dir, Translation.ValueTranslationsFileName),
                Path.Combine(dir, Translation.ValueTranslationMapsFileName)))
            {
                Console.WriteLine("Labels:");
                foreach (var xpath in new[] { "Win32_OperatingSystem/Caption", "Win32_LogicalDisk/Disk(2)", "Win32_OperatingSystem/Version" })
                {
                    Console.WriteLine($"  {xpath} -> {translation.GetDisplayLabel(xpath)}");
                }

                Console.WriteLine("Values:");
                // One pair passes a null source to show how GetDisplayValue is called without a
                // value.
                foreach (var (xpath, source) in new[]
                {
                    ("Win32_ComputerSystem/AutomaticManagedPagefile", "true"),
                    ("Win32_ComputerSystem/AutomaticManagedPagefile", null),
                    ("Win32_LogicalDisk/Disk(1)/Size", "536870912000"),
                    ("Win32_Service/Service(3)/DelayedAutoStart", "True"),
                    ("Win32_OperatingSystem/Version", "10.0.20348"),
                })
                {
                    // The printout writes a null source as the word null, so that case stays
                    // visible.
                    Console.WriteLine($"  {xpath} [{source ?? "null"}] -> {translation.GetDisplayValue(xpath, source)}");
                }
            }

            Console.WriteLine("Convert:");
            Console.WriteLine($"  Common.GetDispSizeFromKB(\"2048\") -> {Common.GetDispSizeFromKB("2048")}");
            Console.WriteLine($"  DisplayInterval.Convert(\"1.02:03:04\") -> {DisplayInterval.Convert("1.02:03:04")}");
            Console.WriteLine($"  AccessControl.GetFileSystemRightsString(\"ReadAndExecute, Synchronize\") -> {AccessControl.GetFileSystemRightsString("ReadAndExecute, Synchronize")}");
        }
    }
}
