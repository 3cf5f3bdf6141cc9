/*
 * Reads redirection.config through the WebConfig base and exposes its configurationRedirection
 * element as a path, an enabled flag and a RegDataDictionary of attributes. Each member looks the
 * element up from root again on every access.
 */
using TorvaTra.RALTALIX.CustomExtensions;
using System;
using System.Xml.Linq;

namespace TorvaTra.RALTALIX.IIS
{
    public class RedirectionConfig : WebConfig
    {
        protected override string ConfigFileName => "redirection.config";
        public XElement ConfigurationRedirection => root.GetSingleChildXElement("configurationRedirection");

        public string Path => ConfigurationRedirection.GetXAttributeValue("path");

        public bool Enabled
        {
            // A missing, empty or unparsable "enabled" attribute gives false. Boolean.TryParse
            // ignores case, so "TRUE" gives true while "yes" or "1" give false.
            get
            {
                string enabled = ConfigurationRedirection.GetXAttributeValue("enabled");
                if (string.IsNullOrEmpty(enabled))
                {
                    return false;
                }
                bool result = false;
                if (Boolean.TryParse(enabled, out result))
                {
                    return result;
                }
                else
                {
                    return false;
                }
            }
        }

        public RedirectionConfig(string dir) : base(dir, false)
        {
        }

        public RegDataDictionary GetConfigurationRedirectionData()
        {
            return GetAttributeData(ConfigurationRedirection);
        }
    }
}
