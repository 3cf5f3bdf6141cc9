using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace TorvaTra.RALTALIX.FRDesignConfig
{
    /// <summary>
    /// Base of the export settings of a design. Settings left null keep the exporter's default.
    /// </summary>
    [DataContract]
    public class PageSettingsConfig : IFRConfig
    {
        /// <summary>
        /// Copies every setting that is set (not null) in config onto the setting of the same name
        /// here. A null config changes nothing.
        /// </summary>
        /// <param name="config">Settings that take precedence</param>
        public void Overwrite(IFRConfig config)
        {
            if (config == null)
            {
                return;
            }

            foreach (var source in config.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(o => o.CanRead))
            {
                var target = GetType().GetProperty(source.Name, BindingFlags.Public | BindingFlags.Instance);
                if (target == null || !target.CanWrite || !target.PropertyType.IsAssignableFrom(source.PropertyType))
                {
                    continue;
                }

                var value = source.GetValue(config);
                if (value != null)
                {
                    target.SetValue(this, value);
                }
            }
        }
    }
}
