/*
 * Reads into dictionaries the attributes of one configuration element's authentication child, of
 * that child's forms element, and of its identity child; forms is looked up under authentication,
 * not under the root.
 */
using System.Xml.Linq;
using TorvaTra.RALTALIX.CustomExtensions;


namespace TorvaTra.RALTALIX.IIS
{
  public class SystemWebConfig : IISConfigBase
  {
    public XElement Authentication => root?.GetSingleChildXElement("authentication");

    public SystemWebConfig(XElement root) : base(root)
    {
    }

    #region Method

    public RegDataDictionary GetAuthenticationData()
    {
      return GetAttributeData(Authentication);
    }

    public RegDataDictionary GetIdentityData()
    {
      return GetChildElementAttributeData(root, "identity");
    }

    public RegDataDictionary GetAuthenticationFormsData()
    {
      return GetChildElementAttributeData(Authentication, "forms");
    }

    #endregion
  }
}
