/*
 * Declares Windows Update settings as string properties. Attributes tie each property to registry
 * value names under up to three root keys, selected by RootId, and to an XML element name and
 * order. Some getters reformat the raw stored string on every read, while setters store it
 * unchanged. The constructor is empty, so any loading comes from the base class constructor.
 */
#region using

using System;

using Microsoft.Win32;

using TorvaTra.RALTALIX.Properties;
using TorvaTra.RALTALIX.Util;
using TorvaTra.RALTALIX.RegistryAccess;

#endregion

namespace TorvaTra.RALTALIX.SystemInfo
{
    /// <summary>
    /// RootId links each RegistryValue attribute below to one of these three keys. A property may
    /// name a value under several roots or under just one.
    /// </summary>
    [RootRegistryKey(RootId = 0, TargetKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\PolicyManager\default\Update")]
    [RootRegistryKey(RootId = 1, TargetKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion")]
    [RootRegistryKey(RootId = 2, TargetKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\WindowsUpdate")]
    [DirectXml(WithoutRootNode = true)]
    public class WindowsUpdate : RegDirectXml
    {
        #region WU Settings

        /// <summary>
        /// Name is a path relative to its root key, so "SmartActiveHoursState\Value" reaches
        /// through a subkey.
        /// </summary>
        [RegistryValue(RootId = 0, Name = @"SmartActiveHoursState\Value")]
        [RegistryValue(RootId = 1, Name = @"UpdatePlatform\UX\Configurations\SmartActiveHoursState")]
        [RegistryValue(RootId = 2, Name = @"UX\Settings\SmartActiveHoursState")]
        [DirectXmlProperty(order: 1, ElementName = "WUSmartActiveHoursState")]
        public string SmartActiveHoursState { get; set; }

        /// <summary>
        /// Holds the raw hour string. The getter converts it on each read, so setting "9" reads
        /// back as "9:00".
        /// </summary>
        private string _activeHoursStart;

        [RegistryValue(RootId = 0, Name = @"ActiveHoursStart\Value")]
        [RegistryValue(RootId = 2, Name = @"UX\Settings\ActiveHoursStart")]
        [DirectXmlProperty(order: 2, ElementName = "WUActiveHoursStart")]
        public string ActiveHoursStart
        {
            get { return ConvertTimeFormatFromHourFunc(_activeHoursStart); }
            set { _activeHoursStart = value; }
        }

        /// <summary>
        /// Same raw-store, convert-on-read pattern as ActiveHoursStart.
        /// </summary>
        private string _activeHoursEnd;

        [RegistryValue(RootId = 0, Name = @"ActiveHoursEnd\Value")]
        [RegistryValue(RootId = 2, Name = @"UX\Settings\ActiveHoursEnd")]
        [DirectXmlProperty(order: 3, ElementName = "WUActiveHoursEnd")]
        public string ActiveHoursEnd
        {
            get { return ConvertTimeFormatFromHourFunc(_activeHoursEnd); }
            set { _activeHoursEnd = value; }
        }

        /// <summary>
        /// Found only under root 1, so the other two keys are never consulted for it.
        /// </summary>
        [RegistryValue(RootId = 1, Name = @"WindowsUpdate\Services\7971f918-a847-4430-9279-4a52d1efe18d\RegisteredWithAU")]
        [DirectXmlProperty(4, ElementName = "WURegisteredWithAU")]
        public string RegisteredWithAU { get; set; }

        [RegistryValue(RootId = 0, Name = @"DeferUpgrade\Value")]
        [RegistryValue(RootId = 2, Name = @"UX\Settings\DeferUpgrade")]
        [DirectXmlProperty(5, ElementName = "WUDeferUpgrade")]
        public string DeferUpgrade { get; set; }

        [RegistryValue(RootId = 0, Name = @"AllowAutoWindowsUpdateDownloadOverMeteredNetwork\Value")]
        [RegistryValue(RootId = 2, Name = @"UX\Settings\AllowAutoWindowsUpdateDownloadOverMeteredNetwork")]
        [DirectXmlProperty(6, ElementName = "WUAllowAutoWindowsUpdateDownloadOverMeteredNetwork")]
        public string AllowAutoWindowsUpdateDownloadOverMeteredNetwork { get; set; }
     
        [RegistryValue(RootId = 0, Name = @"IsExpedited\Value")]
        [RegistryValue(RootId = 2, Name = @"UX\Settings\IsExpedited")]
        [DirectXmlProperty(7, ElementName = "WUIsExpedited")]
        public string IsExpedited { get; set; }

        /// <summary>
        /// The raw value is kept here. CollectCommon.FormatBoolString is applied on each read.
        /// </summary>
        private string _restartNotificationsAllowed2;

        [RegistryValue(RootId = 0, Name = @"RestartNotificationsAllowed2\Value")]
        [RegistryValue(RootId = 2, Name = @"UX\Settings\RestartNotificationsAllowed2")]
        [DirectXmlProperty(8, ElementName = "WURestartNotificationsAllowed2")]
        public string RestartNotificationsAllowed2
        {
            get { return CollectCommon.FormatBoolString(_restartNotificationsAllowed2); }
            set { _restartNotificationsAllowed2 = value; }
        }

        private string _pauseFeatureUpdates;

        #region PauseUpdatesExpiryTime

        /// <summary>
        /// Found only under root 2. The raw string is converted by CollectCommon.ConvertLocalDate
        /// on each read.
        /// </summary>
        private string _pauseUpdatesExpiryTime;

        [RegistryValue(RootId = 2, Name = @"UX\Settings\PauseUpdatesExpiryTime")]
        [DirectXmlProperty(10, ElementName = "WUPauseUpdatesExpiryTime")]
        public string PauseUpdatesExpiryTime
        {
            get { return CollectCommon.ConvertLocalDate(_pauseUpdatesExpiryTime); }
            set { _pauseUpdatesExpiryTime = value; }
        }
        #endregion

        #region Deferral Settings

        /// <summary>
        /// The order arguments on DirectXmlProperty set the element sequence in the XML output.
        /// These three deferral settings follow at 11 to 13.
        /// </summary>
        [RegistryValue(RootId = 0, Name = @"BranchReadinessLevel\Value")]
        [RegistryValue(RootId = 2, Name = @"UX\Settings\BranchReadinessLevel")]
        [DirectXmlProperty(11, ElementName = "WUBranchReadinessLevel")]
        public string BranchReadinessLevel { get; set; }

        [RegistryValue(RootId = 0, Name = @"DeferFeatureUpdatesPeriodInDays\Value")]
        [RegistryValue(RootId = 2, Name = @"UX\Settings\DeferFeatureUpdatesPeriodInDays")]
        [DirectXmlProperty(12, ElementName = "WUDeferFeatureUpdatesPeriodInDays")]
        public string DeferFeatureUpdatesPeriodInDays { get; set; }

        [RegistryValue(RootId = 0, Name = @"DeferQualityUpdatesPeriodInDays\Value")]
        [RegistryValue(RootId = 2, Name = @"UX\Settings\DeferQualityUpdatesPeriodInDays")]
        [DirectXmlProperty(13, ElementName = "WUDeferQualityUpdatesPeriodInDays")]
        public string DeferQualityUpdatesPeriodInDays { get; set; }

        #endregion

        #endregion

        #region constructor

        public WindowsUpdate()
        {
        }

        #endregion

        /// <summary>
        /// Null returns null, and non-integer text comes back unchanged, so an already formatted
        /// "9:00" survives a second pass. An integer is read as hours, so "8" gives "8:00" and "17"
        /// gives "17:00". The "h" specifier prints only the hours component and drops whole days,
        /// so "25" gives "1:00". A value too large for TimeSpan makes the constructor throw.
        /// </summary>
        public static string ConvertTimeFormatFromHourFunc(string hour)
        {
            if (hour == null) { return null; }

            if (!int.TryParse(hour, out var hourValue))
            {
                return hour;
            }

            TimeSpan timeSpan = new TimeSpan(hourValue, 0, 0)   ;
            return timeSpan.ToString(@"h\:mm");
        }

        /// <summary>
        /// Builds a new instance on each call; nothing is cached.
        /// </summary>
        public static WindowsUpdate GetData()
        {
            return new WindowsUpdate();
        }
    }
}
