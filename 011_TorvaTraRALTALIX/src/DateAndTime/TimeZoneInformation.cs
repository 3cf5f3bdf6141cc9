/*
 * Reads the current time-zone registry values at construction and fills in more from the system's
 * installed zones. The stored key name is looked up, and when it resolves, the zone's display name
 * and daylight-saving support are taken from it. FindSystemTimeZone is shared with
 * AdditionalClocks, so both turn a null or unknown id into null instead of an exception.
 */
using TorvaTra.RALTALIX.RegistryAccess;
using TorvaTra.RALTALIX.CustomExtensions;

namespace TorvaTra.RALTALIX.DateAndTime
{
    /// <summary>
    /// 時刻とタイムゾーン
    /// </summary>
    public class TimeZoneInformation
    {
        private string _dynamicDaylightTimeDisabled;
        public string DynamicDaylightTimeDisabled { get { return _dynamicDaylightTimeDisabled; } }
        private string _timeZoneKeyName;
        public string TimeZoneKeyName { get { return _timeZoneKeyName; } }
        private string _timeZoneDisplayName;
        public string TimeZoneDisplayName { get { return _timeZoneDisplayName; } }
        private string _supportsDaylightSavingTime;
        public string SupportsDaylightSavingTime { get { return _supportsDaylightSavingTime; } }

        public TimeZoneInformation()
        {
            var dict = RegDateAndTime.TimeZoneInformation;
            _dynamicDaylightTimeDisabled = CollectCommon.FormatBoolString(dict.GetValueOrDefault("DynamicDaylightTimeDisabled", null));
            _timeZoneKeyName = dict.GetValueOrDefault("TimeZoneKeyName", null);

            var timeZone = FindSystemTimeZone(_timeZoneKeyName);
            // An unresolved id leaves both derived properties null, while the two registry values
            // are still kept.
            if (timeZone != null)
            {
                _timeZoneDisplayName = timeZone.DisplayName;
                _supportsDaylightSavingTime = CollectCommon.FormatBoolString(timeZone.SupportsDaylightSavingTime);
            }
        }

        /// <summary>
        /// The installed time zone with this id, or null when the id is null or names no zone
        /// installed here.
        /// </summary>
        internal static System.TimeZoneInfo FindSystemTimeZone(string id)
        {
            // FindSystemTimeZoneById throws ArgumentNullException for null, so null is screened
            // out here. Exceptions other than the two caught below are not handled and reach the
            // caller.
            if (id == null)
            {
                return null;
            }
            try { return System.TimeZoneInfo.FindSystemTimeZoneById(id); }
            catch (System.TimeZoneNotFoundException) { return null; }
            catch (System.InvalidTimeZoneException) { return null; }
        }
    }
}
