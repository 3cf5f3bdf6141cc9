using System.Xml.Linq;
using CustomExtensions = TorvaTra.RALTALIX.CustomExtensions;

namespace TorvaTra.RALTALIX.IIS
{
    /// <summary>AspNetSchemaConfig</summary>
    public class AspNetSchema : IISSchemaBase
    {
        /// <summary>configファイル名</summary>
        protected override string ConfigFileName => "ASPNET_schema.xml";

        /// <summary>WebAuthentication</summary>
        public XElement WebAuthentication
            => this.GetSectionSchema("system.web/authentication");

        /// <summary>コンストラクタ</summary>
        public AspNetSchema(string dir) : base(dir)
        {
        }

        /// <summary>identity</summary>
        public CustomExtensions.RegDataDictionary GetIdentityData()
            => this.GetSectionSchemaData("system.web/identity");

        /// <summary>authentication</summary>
        public CustomExtensions.RegDataDictionary GetWebAuthenticationData()
            => GetSchemaData(this.WebAuthentication);

        /// <summary>authentication</summary>
        public CustomExtensions.RegDataDictionary GetWebAuthenticationFormsData()
            => GetChildSchemaData(this.WebAuthentication, "forms");
    }
}
