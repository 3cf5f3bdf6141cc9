/*
 * Wraps one site element of the IIS configuration and reads its attributes, and those of its
 * limits, trace-failed-requests-logging, HSTS, logFile and bindings children, into dictionaries.
 * The root application is the application child with path "/", and the root virtual directory is
 * the "/" virtualDirectory inside it. Each accessor yields null as soon as any step of that chain
 * is missing.
 */
using System.Xml.Linq;
using TorvaTra.RALTALIX.CustomExtensions;


namespace TorvaTra.RALTALIX.IIS
{
  public class SiteConfig : IISConfigBase
  {
    public string SiteId => root?.GetXAttributeValue("id");

    public string Name => root?.GetXAttributeValue("name");

    public XElement RootApplication => root?.GetSingleChildXElement("application", "path", "/");
    public XElement RootVirtualDirectory => RootApplication?.GetSingleChildXElement("virtualDirectory", "path", "/");

    public string PhysicalPath => RootVirtualDirectory?.GetXAttributeValue("physicalPath");

    public SiteConfig(XElement root) : base(root)
    {
    }


    public RegDataDictionary GetGeneralData()
    {
      return GetAttributeData(root);
    }

    public RegDataDictionary GetLimitsData()
    {
      return GetChildElementAttributeData(root, "limits");
    }

    public RegDataDictionary GetTraceFailedRequestsLoggingData()
    {
      return GetChildElementAttributeData(root, "traceFailedRequestsLogging");
    }

    public RegDataDictionary GetHstsData()
    {
      return GetChildElementAttributeData(root, "hsts");
    }

    public RegDataDictionary GetRootApplicationData()
    {
      return GetAttributeData(RootApplication);
    }

    public RegDataDictionary GetRootVirtualDirectoryData()
    {
      return GetAttributeData(RootVirtualDirectory);
    }
    
    public RegDataDictionaryCollection<IISRecordDictionary> GetBindingsTable()
    {
      // Each binding child of the bindings element becomes one record of the table.
      var element = root?.GetSingleChildXElement("bindings");

      return IISConfigBase.GetTableData(element, "binding", NameRecordElementClear, null);
    }

    public RegDataDictionary GetLogFileData()
    {
      return GetChildElementAttributeData(root, "logFile");
    }
  }
}
