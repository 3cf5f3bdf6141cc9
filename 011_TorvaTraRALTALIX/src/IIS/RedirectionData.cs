/*
 * Keeps the configurationRedirection settings as one dictionary. It is filled from the schema's
 * section defaults or copied from another instance. SetConfig then overlays values from a
 * RedirectionConfig, overwriting matching keys and keeping the rest.
 */
using TorvaTra.RALTALIX.CustomExtensions;

namespace TorvaTra.RALTALIX.IIS
{
    /// <summary>
    /// Configuration Redirection
    /// </summary>
    public class RedirectionData : IISElementBase
    {
        /// <summary>
        /// Starts empty so SetConfig still works on an instance built with a null schema.
        /// </summary>
        private RegDataDictionary _configurationRedirection = new RegDataDictionary();

        public RedirectionData(RedirectionData source)
        {
            SetCopyData(source);
        }

        public RedirectionData(IISSchema schema)
        {
            if (schema == null)
            {
                // A null schema leaves the empty dictionary in place.
                return;
            }

            //config
            _configurationRedirection = schema.GetConfigurationRedirectionData();
        }

        public RegDataDictionary GetConfigurationRedirection()
        {
            if (_configurationRedirection == null)
            {
                return new RegDataDictionary();
            }

            // Callers get a new dictionary built from the stored one rather than the field itself.
            return new RegDataDictionary(_configurationRedirection);
        }

        /// <summary>
        /// Configuration redirection data.
        /// </summary>
        public void SetConfig(RedirectionConfig config)
        {
            // A null config changes nothing. Otherwise keys from the config replace matching
            // schema defaults, and defaults without a config value remain.
            if (config == null)
            {
                return;
            }

            //config
            _configurationRedirection.AddRangeOverwrite(config.GetConfigurationRedirectionData());
        }

        public void SetCopyData(RedirectionData data)
        {
            if (data == null)
            {
                return;
            }

            //config
            _configurationRedirection = data.GetConfigurationRedirection();
        }
    }
}
