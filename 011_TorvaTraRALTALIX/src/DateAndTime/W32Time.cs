/*
 * Takes a snapshot of the Windows Time service configuration from the registry into read-only
 * string properties during construction. The constructor runs four readers in turn: the Config
 * group, Parameters, the NtpClient provider and the NtpServer provider. Each reader fetches one
 * group through RegDateAndTime and returns early if that group is null, leaving only its own
 * fields null. The readers write separate fields, so their order does not change the result.
 * Values stay as the raw strings returned, except the two provider Enabled flags, which go through
 * CollectCommon.FormatBoolString.
 */
using System;
using System.Collections.Generic;
using TorvaTra.RALTALIX.CollectSequence;
using TorvaTra.RALTALIX.Interfaces;
using TorvaTra.RALTALIX.RegistryAccess;
using TorvaTra.RALTALIX.CustomExtensions;

namespace TorvaTra.RALTALIX.DateAndTime
{
    /// <summary>
    /// レジストリ：HKLM\System\CurrentControlSet\Services\W32Time
    /// </summary>
    public class W32Time
    {
        // W32TimeConfig
        private string _frequencyCorrectRate;
        /// <summary>
        /// This block and the TimeProvider block below are both filled by SetConfig from one Config
        /// dictionary, so they are present or absent together.
        /// </summary>
        public string FrequencyCorrectRate { get { return _frequencyCorrectRate; } }
        private string _holdPeriod;
        public string HoldPeriod { get { return _holdPeriod; } }
        private string _largePhaseOffset;
        public string LargePhaseOffset { get { return _largePhaseOffset; } }
        private string _maxAllowedPhaseOffset;
        public string MaxAllowedPhaseOffset { get { return _maxAllowedPhaseOffset; } }
        private string _maxNegPhaseCorrection;
        public string MaxNegPhaseCorrection { get { return _maxNegPhaseCorrection; } }
        private string _maxPosPhaseCorrection;
        public string MaxPosPhaseCorrection { get { return _maxPosPhaseCorrection; } }
        private string _phaseCorrectRate;
        public string PhaseCorrectRate { get { return _phaseCorrectRate; } }
        private string _pollAdjustFactor;
        public string PollAdjustFactor { get { return _pollAdjustFactor; } }
        private string _spikeWatchPeriod;
        public string SpikeWatchPeriod { get { return _spikeWatchPeriod; } }
        private string _updateInterval;
        public string UpdateInterval { get { return _updateInterval; } }
        // TimeProvider
        private string _announceFlags;
        public string AnnounceFlags { get { return _announceFlags; } }
        private string _eventLogFlags;
        /// <summary>
        /// Holds the Config group's EventLogFlags. The NtpClient value of the same name is kept
        /// apart in EventLogFlagsNtpClient.
        /// </summary>
        public string EventLogFlags { get { return _eventLogFlags; } }
        private string _localClockDispersion;
        public string LocalClockDispersion { get { return _localClockDispersion; } }
        private string _maxPollInterval;
        public string MaxPollInterval { get { return _maxPollInterval; } }
        private string _minPollInterval;
        public string MinPollInterval { get { return _minPollInterval; } }
        /// <summary>
        /// Unlike its neighbours, this is an auto-property with a public setter, so a caller can
        /// overwrite the registry value after construction. SetConfig assigns it through that
        /// setter.
        /// </summary>
        public string ClockHoldoverPeriod { get; set; }
        private string _requireSecureTimeSyncRequests;
        public string RequireSecureTimeSyncRequests { get { return _requireSecureTimeSyncRequests; } }
        private string _utilizeSslTimeData;
        public string UtilizeSslTimeData { get { return _utilizeSslTimeData; } }
        /// <summary>
        /// Like ClockHoldoverPeriod, this has a public setter and no backing field of its own.
        /// </summary>
        public string ClockAdjustmentAuditLimit { get; set; }
        private string _chainEntryTimeout;
        public string ChainEntryTimeout { get { return _chainEntryTimeout; } }
        private string _chainMaxEntries;
        public string ChainMaxEntries { get { return _chainMaxEntries; } }
        private string _chainMaxHostEntries;
        public string ChainMaxHostEntries { get { return _chainMaxHostEntries; } }
        private string _chainDisable;
        public string ChainDisable { get { return _chainDisable; } }
        private string _chainLoggingRate;
        public string ChainLoggingRate { get { return _chainLoggingRate; } }
        // Parameters
        private string _type;
        /// <summary>
        /// Exposes the Parameters group's value named "Type". The property name differs from the
        /// registry name, so search for "Type" when tracing it.
        /// </summary>
        public string SyncType { get { return _type; } }
        private string _ntpServer;
        /// <summary>
        /// Returned exactly as read, with no splitting or parsing.
        /// </summary>
        public string NtpServer { get { return _ntpServer; } }
        // NTPClient
        private string _crossSiteSyncFlags;
        public string CrossSiteSyncFlags { get { return _crossSiteSyncFlags; } }
        private string _resolvePeerBackoffMinutes;
        public string ResolvePeerBackoffMinutes { get { return _resolvePeerBackoffMinutes; } }
        private string _resolvePeerBackoffMaxTimes;
        public string ResolvePeerBackoffMaxTimes { get { return _resolvePeerBackoffMaxTimes; } }
        private string _specialPollInterval;
        public string SpecialPollInterval { get { return _specialPollInterval; } }
        private string _eventLogFlagsNtpClient;
        public string EventLogFlagsNtpClient { get { return _eventLogFlagsNtpClient; } }
        private string _ntpClientEnabled;
        /// <summary>
        /// Only this NtpClient value is passed through FormatBoolString; the other five stay as
        /// read.
        /// </summary>
        public string NtpClientEnabled { get { return _ntpClientEnabled; } }
        // NTPServer
        private string _ntpServerEnabled;
        /// <summary>
        /// The only value taken from the NtpServer group.
        /// </summary>
        public string NtpServerEnabled { get { return _ntpServerEnabled; } }

        /// <summary>
        /// W32Timeの設定値を取得する
        /// </summary>
        public W32Time()
        {
            // W32TimeConfig/TimeProviders
            SetConfig();
            // W32TimeParametes
            SetParameters();
            // NtpClient
            SetNtpClient();
            // NtpServer
            SetNtpServer();
        }

        /// <summary>
        /// W32TimeConfigの値を取得する
        /// </summary>
        private void SetConfig()
        {
            // A null Config group leaves every field of both the W32TimeConfig and the
            // TimeProvider blocks null, including the two settable properties.
            var config = RegDateAndTime.GetW32TimeConfigData();
            // Returning early instead of reading from a null group lets the constructor go on to
            // the remaining readers. One missing group therefore does not empty the others.
            if (config == null) { return; }

            // Each line copies one value by its registry name, passing null as the fallback to
            // GetValueOrDefault.
            _frequencyCorrectRate = config.GetValueOrDefault("FrequencyCorrectRate", null);
            _holdPeriod = config.GetValueOrDefault("HoldPeriod", null);
            _largePhaseOffset = config.GetValueOrDefault("LargePhaseOffset", null);
            _maxAllowedPhaseOffset = config.GetValueOrDefault("MaxAllowedPhaseOffset", null);
            _maxNegPhaseCorrection = config.GetValueOrDefault("MaxNegPhaseCorrection", null);
            _maxPosPhaseCorrection = config.GetValueOrDefault("MaxPosPhaseCorrection", null);
            _phaseCorrectRate = config.GetValueOrDefault("PhaseCorrectRate", null);
            _pollAdjustFactor = config.GetValueOrDefault("PollAdjustFactor", null);
            _spikeWatchPeriod = config.GetValueOrDefault("SpikeWatchPeriod", null);
            _updateInterval = config.GetValueOrDefault("UpdateInterval", null);

            _announceFlags = config.GetValueOrDefault("AnnounceFlags", null);
            _eventLogFlags = config.GetValueOrDefault("EventLogFlags", null);
            _localClockDispersion = config.GetValueOrDefault("LocalClockDispersion", null);
            _maxPollInterval = config.GetValueOrDefault("MaxPollInterval", null);
            _minPollInterval = config.GetValueOrDefault("MinPollInterval", null);
            ClockHoldoverPeriod = config.GetValueOrDefault("ClockHoldoverPeriod", null);
            _requireSecureTimeSyncRequests = config.GetValueOrDefault("RequireSecureTimeSyncRequests", null);
            _utilizeSslTimeData = config.GetValueOrDefault("UtilizeSslTimeData", null);
            ClockAdjustmentAuditLimit = config.GetValueOrDefault("ClockAdjustmentAuditLimit", null);
            _chainEntryTimeout = config.GetValueOrDefault("ChainEntryTimeout", null);
            _chainMaxEntries = config.GetValueOrDefault("ChainMaxEntries", null);
            _chainMaxHostEntries = config.GetValueOrDefault("ChainMaxHostEntries", null);
            _chainDisable = config.GetValueOrDefault("ChainDisable", null);
            _chainLoggingRate = config.GetValueOrDefault("ChainLoggingRate", null);
        }

        /// <summary>
        /// W32TimeParametersの値を取得する
        /// </summary>
        private void SetParameters()
        {
            // A null Parameters group leaves SyncType and NtpServer null.
            var para = RegDateAndTime.GetW32TimeParametersData();
            if (para == null) { return; }

            _type = para.GetValueOrDefault("Type", null);
            _ntpServer = para.GetValueOrDefault("NtpServer", null);
        }

        /// <summary>
        /// Reads the NtpClient provider group. A null group leaves all six of its fields null.
        /// </summary>
        private void SetNtpClient()
        {
            var client = RegDateAndTime.GetW32TimeNtpClient();
            if (client == null) { return; }

            _crossSiteSyncFlags = client.GetValueOrDefault("CrossSiteSyncFlags", null);
            _resolvePeerBackoffMinutes = client.GetValueOrDefault("ResolvePeerBackoffMinutes", null);
            _resolvePeerBackoffMaxTimes = client.GetValueOrDefault("ResolvePeerBackoffMaxTimes", null);
            _specialPollInterval = client.GetValueOrDefault("SpecialPollInterval", null);
            // Stored in its own field because the Config group also has an EventLogFlags value,
            // which is kept in _eventLogFlags. Sharing one field would let this reader overwrite
            // that value.
            _eventLogFlagsNtpClient = client.GetValueOrDefault("EventLogFlags", null);
            _ntpClientEnabled = CollectCommon.FormatBoolString(client.GetValueOrDefault("Enabled", null));
        }

        /// <summary>
        /// Reads only the Enabled value of the NtpServer provider. A null group leaves
        /// NtpServerEnabled null.
        /// </summary>
        private void SetNtpServer()
        {
            var server = RegDateAndTime.GetW32TimeNtpServer();
            if (server == null) { return; }
            _ntpServerEnabled = CollectCommon.FormatBoolString(server.GetValueOrDefault("Enabled", null));
        }
    }
}
