/*
 * Reads the time-zone auto-update group from the registry once at construction and exposes its
 * "Start" value, with null as the fallback.
 */
using TorvaTra.RALTALIX.CustomExtensions;
using TorvaTra.RALTALIX.RegistryAccess;

namespace TorvaTra.RALTALIX.DateAndTime
{
    /// <summary>
    /// タイムゾーンの自動更新
    /// </summary>
    public class TZAutoUpdate
    {
        private string _start;
        public string Start { get { return _start; } }

        public TZAutoUpdate()
        {
            var dict = RegDateAndTime.TZAutoUpdate;
            _start = dict.GetValueOrDefault("Start", null);
        }
    }
}
