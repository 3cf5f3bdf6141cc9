/*
 * Extends Win32QuickFixEngineering with display, program, parent, version, publisher, install and
 * uninstall details, held as settable properties with no logic of their own.
 */
namespace TorvaTra.RALTALIX.SystemInfo
{
	using System;
	using TorvaTra.RALTALIX.WMI;

	public class UninstallAnUpdate : Win32QuickFixEngineering
	{
		public string DisplayName { get; set; }
		public string ProgramName { get; set; }
		public string ParentName { get; set; }
		public string DisplayVersion { get; set; }
		public string Publisher { get; set; }
		public string InstallDate { get; set; }
		public string Uninstallable { get; set; }
		public string InstallClient { get; set; }
		public DateTime? InstallDateDateTime { get; set; }
	}
}
