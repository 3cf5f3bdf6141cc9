/*
 * Holds the effective settings of one IIS site, built in layers over the same dictionaries. The
 * schema constructor fills them with the schema's site, application and virtual-directory
 * defaults. SetApplicationHostConfig merges applicationHost-level defaults into the root
 * application and virtual directory, and SetSiteConfig merges in the site's own values and
 * bindings; the order of these calls decides which value is left for a key. The copy constructor
 * takes clones of another instance, and ComparisonByOrder sorts instances by site id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorvaTra.RALTALIX.CustomExtensions;


namespace TorvaTra.RALTALIX.IIS
{
  public class SiteSettingData : IISElementBase
  {
    public string SiteId { set; get; }

    public RegDataDictionary General { get { return _general; } }
    public RegDataDictionaryCollection<IISRecordDictionary> Bindings { get { return _bindings; } }

    /// <summary>
    /// Builds a new list on every read, sorted by each record's Order; Bindings itself keeps its
    /// own order.
    /// </summary>
    public IReadOnlyList<IISRecordDictionary> BindingsOrderBy => Bindings.OrderBy(o => o.Order).ToList();

    public string StringBindings
    {
      get
      {
        // Returns null rather than an empty string when there are no bindings; otherwise two
        // records give, for example, "http:*:80:, https:*:443:".
        if (!Bindings.Any())
          return null;

        var list = new List<string>();

        foreach (var record in Bindings)
        {
          var protocol = record.GetValue("protocol");
          var information = record.GetValue("bindingInformation");
          list.Add(protocol + ":" + information);
        }

        return string.Join(", ", list);
      }
    }

    public RegDataDictionary Limits { get { return _limits; } }
    public RegDataDictionary TraceFailedRequestsLogging { get { return _traceFailedRequestsLogging; } }
    public RegDataDictionary Hsts { get { return _hsts; } }

    public RegDataDictionary RootApplication { get { return _rootApplication; } }
    public RegDataDictionary RootVirtualDirectory { get { return _rootVirtualDirectory; } }

    /// <summary>
    /// These start empty, so every property is non-null even when the schema or the copy source is
    /// null.
    /// </summary>
    RegDataDictionary _general = new RegDataDictionary();
    RegDataDictionaryCollection<IISRecordDictionary> _bindings = new RegDataDictionaryCollection<IISRecordDictionary>();
    RegDataDictionary _limits = new RegDataDictionary();
    RegDataDictionary _traceFailedRequestsLogging = new RegDataDictionary();
    RegDataDictionary _hsts = new RegDataDictionary();
    RegDataDictionary _rootApplication = new RegDataDictionary();
    RegDataDictionary _rootVirtualDirectory = new RegDataDictionary();


    public SiteSettingData(SiteSettingData source)
    {
      SetCopyData(source);
    }

    public SiteSettingData(IISSchema schema)
    {
      if (schema == null)
        return;

      _general = schema.GetSiteCollectionDefaultsData();
      _limits = schema.GetSiteCollectionDefaultsLimitsData();
      _traceFailedRequestsLogging = schema.GetSiteCollectionDefaultsTraceFailedRequestsLoggingData();
      _hsts = schema.GetSiteCollectionDefaultsHstsData();
      _rootApplication = schema.GetSiteCollectionApplicationDefaultsData();
      _rootVirtualDirectory = schema.GetVirtualDirectoryDefaultsData();
    }
    
    public void SetSiteConfig(SiteConfig config)
    {
      if (config == null)
        return;

      SiteId = config.SiteId;

      _general.AddRangeOverwrite(config.GetGeneralData());
      _limits.AddRangeOverwrite(config.GetLimitsData());
      _traceFailedRequestsLogging.AddRangeOverwrite(config.GetTraceFailedRequestsLoggingData());
      _hsts.AddRangeOverwrite(config.GetHstsData());
      // The bindings go through the table merge with the field passed by ref, so the merge can
      // replace _bindings with a new collection.
      OverwrieInheritanceTable(ref _bindings, config.GetBindingsTable(), true);

      _rootApplication.AddRangeOverwrite(config.GetRootApplicationData());
      _rootVirtualDirectory.AddRangeOverwrite(config.GetRootVirtualDirectoryData());
    }

    public void SetApplicationHostConfig(ApplicationHostConfig config)
    {
      if (config == null)
        return;

      _rootApplication.AddRangeOverwrite(config.GetApplicationDefaultsData());
      _rootVirtualDirectory.AddRangeOverwrite(config.GetVirtualDirectoryDefaultsData());
    }
    
    void SetCopyData(SiteSettingData data)
    {
      if (data == null)
        return;

      SiteId = data.SiteId;

      _general = data.General.Clone();
      _limits = data.Limits.Clone();
      _traceFailedRequestsLogging = data.TraceFailedRequestsLogging.Clone();
      _hsts = data.Hsts.Clone();
      _bindings = data.Bindings.Clone();

      _rootApplication = data.RootApplication.Clone();
      _rootVirtualDirectory = data.RootVirtualDirectory.Clone();
    }

    /// <summary>
    /// Puts null instances first, then instances with a null or empty SiteId. Otherwise it compares
    /// ids numerically when both parse as long, so "2" sorts before "10"; if either id does not
    /// parse, it falls back to ordinal string order, where "10" precedes "2".
    /// </summary>
    public static readonly Comparison<SiteSettingData> ComparisonByOrder = (src, cmp) =>
    {
      if (src == null)
      {
        if (cmp == null)
          return 0;
        return -1;
      }
      if (cmp == null)
        return 1;

      var srcId = src.SiteId;
      var cmpId = cmp.SiteId;

      if (string.IsNullOrEmpty(srcId))
      {
        if (string.IsNullOrEmpty(cmpId))
          return 0;
        return -1;
      }
      if (string.IsNullOrEmpty(cmpId))
        return 1;

      if (long.TryParse(srcId, out var srcLong) && long.TryParse(cmpId, out var cmpLong))
      {
        if (srcLong < cmpLong)
          return -1;
        else if (srcLong > cmpLong)
          return 1;

        return 0;
      }

      return string.Compare(srcId, cmpId, StringComparison.Ordinal);
    };
  }
}
