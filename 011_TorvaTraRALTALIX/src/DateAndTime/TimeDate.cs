/*
 * Gathers date-and-time display settings at construction: two additional clocks, read from subkeys
 * "1" and "2", and the daylight-saving notification flag. Each AdditionalClocks reads its own
 * subkey and resolves the stored time-zone id to a display name through
 * TimeZoneInformation.FindSystemTimeZone. All values are kept as strings, and those read as flags
 * pass through CollectCommon.FormatBoolString.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using TorvaTra.RALTALIX.Interfaces;
using TorvaTra.RALTALIX.RegistryAccess;
using TorvaTra.RALTALIX.CustomExtensions;

namespace TorvaTra.RALTALIX.DateAndTime
{
    /// <summary>
    /// 日付と時刻の設定
    /// </summary>
    public class TimeDate
    {
        // 追加の時計
        private List<AdditionalClocks> _clocks;
        public List<AdditionalClocks> Clocks { get { return _clocks; } }
        private string _dstNotification;
        public string DstNotification { get { return _dstNotification; } }

        /// <summary>
        /// 追加の時計と夏時間通知の設定を取得する
        /// </summary>
        public TimeDate()
        {
            // The list always holds exactly two entries, in the order "1" then "2", even when a
            // subkey is missing. Such an entry keeps all four of its properties null.
            _clocks = new List<AdditionalClocks>();
            _clocks.Add(new AdditionalClocks("1"));
            _clocks.Add(new AdditionalClocks("2"));

            var timedate = RegDateAndTime.TimeDate;
            // When the group is null, DstNotification stays null rather than being formatted.
            if(timedate != null)
            {
                _dstNotification = CollectCommon.FormatBoolString(timedate.GetValueOrDefault("DstNotification", null));
            }
        }
    }

    /// <summary>
    /// 追加の時計
    /// </summary>
    public class AdditionalClocks
    {
        private string _displayName;
        public string DisplayName { get { return _displayName; } }
        private string _enable;
        public string Enable { get { return _enable; } }
        private string _tzRegKeyName;
        public string TzRegKeyName { get { return _tzRegKeyName; } }
        private string _tzRegDisplayName;
        public string TzRegDisplayName { get { return _tzRegDisplayName; } }

        public AdditionalClocks(string subKey)
        {
            var dict = RegDateAndTime.GetTimeDateAdditionalClocks(subKey);
            // Returning here for a null or empty group leaves every field null, including the
            // display name.
            if (dict == null || dict.Count == 0) { return; }

            // DisplayName and TzRegKeyName are stored as read. TzRegDisplayName is derived from
            // the installed zone list rather than read from the subkey.
            _displayName = dict.GetValueOrDefault("DisplayName", null);
            _enable = CollectCommon.FormatBoolString(dict.GetValueOrDefault("Enable", null));
            _tzRegKeyName = dict.GetValueOrDefault("TzRegKeyName", null);

            // FindSystemTimeZoneById throws if TzRegKeyName is null or no zone has that id. In
            // that case the display name is left null.
            var timeZone = TimeZoneInformation.FindSystemTimeZone(_tzRegKeyName);
            if(timeZone != null)
            {
                _tzRegDisplayName = timeZone.DisplayName;
            }
        }
    }
}
