/*
 * Reports server-certificate details: whether the IIS auto-rebind scheduled task file exists, and
 * one dictionary per certificate in the local machine's My or WebHosting store. The constructor
 * runs the task check once, and GetData returns its result. The two list methods share
 * GetLocalMachineCertList, which opens the store read-only, copies five fields per certificate,
 * reduces Subject and Issuer to their CN value and sorts the result by friendly name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using TorvaTra.RALTALIX.CustomExtensions;


namespace TorvaTra.RALTALIX.IIS
{
  public class ServerCertificate
  {
    const string PathTaskAutoCertRebind = @"Tasks\Microsoft\Windows\CertificateServicesClient\IIS-AutoCertRebind";

    public string AutoCertRebind { get; set; }

    internal ServerCertificate()
    {
      // The task is detected by its definition file under the system directory's Tasks folder, not
      // through a Task Scheduler call.
      var filePath = Path.Combine(Environment.SystemDirectory, PathTaskAutoCertRebind);
      AutoCertRebind = File.Exists(filePath).ToDisplayString();
    }

    public RegDataDictionary GetData()
    {
      var dictionary = new RegDataDictionary();

      dictionary.Add(nameof(AutoCertRebind), AutoCertRebind);

      return dictionary;
    }

    public IReadOnlyList<RegDataDictionary> GetLocalmachineMyCertList()
    {
      return GetLocalMachineCertList("My");
    }

    public IReadOnlyList<RegDataDictionary> GetLocalmachineWebHostingCertList()
    {
      return GetLocalMachineCertList("WebHosting");
    }

    private RegDataDictionaryCollection<RegDataDictionary> GetLocalMachineCertList(string storeName)
    {
      var collection = new RegDataDictionaryCollection<RegDataDictionary>();

      if (string.IsNullOrEmpty(storeName))
        return collection;

      var store = new X509Store(storeName, StoreLocation.LocalMachine);

      if (store == null)
        return collection;

      store.Open(OpenFlags.ReadOnly);

      foreach (var cert in store.Certificates)
      {
        var dictionary = new RegDataDictionary();

        dictionary.Add(nameof(cert.FriendlyName), cert.FriendlyName);
        dictionary.Add(nameof(cert.Subject), GetCNString(cert.Subject));
        dictionary.Add(nameof(cert.Issuer), GetCNString(cert.Issuer));
        // The "/" in this format is replaced by the current culture's date separator.
        dictionary.Add(nameof(cert.NotAfter), cert.NotAfter.ToString("yyyy/MM/dd HH:mm:ss"));
        dictionary.Add(nameof(cert.Thumbprint), cert.Thumbprint);

        collection.Add(dictionary);
      }

      store.Close();

      collection.Sort("FriendlyName");

      return collection;
    }

    private static Regex regexCn = new Regex(@"CN=(.+?)(?=,\ |$)", RegexOptions.IgnoreCase);
    private string GetCNString(string source)
    {
      var match = regexCn.Match(source);

      if (!match.Success)
        return source;

      return match.Groups[1].Value;
    }
  }
}
