using System;
using System.Management.Automation.Runspaces;
using TorvaTra.RALTALIX.CustomExtensions;
using TorvaTra.RALTALIX.Properties;

namespace TorvaTra.RALTALIX.GPO
{
    /// <summary>
    /// A direct xml attribute for Group Policy report class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class GPODirectXmlAttribute : DirectXmlAttribute
    {
        /// <summary>
        /// See <see cref="DirectXmlAttribute.Prefix"/>.
        /// </summary>
        public override string Prefix { get; set; } = "GPOReport";

        /// <summary>
        /// See <see cref="DirectXmlAttribute.Suffix"/>.
        /// </summary>
        public override string Suffix { get; set; } = "Data";
    }
}
