/*
 * Reads IIS configuration from small folders that each test writes under its own temporary
 * directory, using the inline schema and applicationHost.config below. Folder writes the files,
 * and Dispose deletes the whole tree after the test. GetAppPools merges values in three layers:
 * schema defaults, then applicationPoolDefaults, then each pool's own add element. The tests check
 * that merging, including schedule add, remove and clear. They also check redirection to another
 * folder, exceptions for missing or broken files, module lists, override-mode lookup, and schema
 * defaults and flag tables.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TorvaTra.RALTALIX.CustomExtensions;
using TorvaTra.RALTALIX.IIS;
using Xunit;

namespace TorvaTra.RALTALIX.Tests.Collector.IIS
{
    /// <summary>
    /// The config readers IISManager builds on, over small config folders written per test, joined
    /// as IISManager joins them (schema defaults, then applicationPoolDefaults, then each pool).
    /// </summary>
    public class IISConfigReaderTests : IDisposable
    {
        /// <summary>
        /// Schema defaults the tests rely on: queueLength 1000, managedRuntimeVersion v4.0,
        /// identityType ApplicationPoolIdentity, idleTimeout 00:20:00 and periodic restart time
        /// 1.05:00:00. sslFlags has a flag table of None=0, Ssl=8 and SslNegotiateCert=32, and
        /// userName defaults to the empty string.
        /// </summary>
        private const string Schema = @"<configSchema>
  <sectionSchema name='system.applicationHost/applicationPools'>
    <collection addElement='add' defaultElement='applicationPoolDefaults'>
      <attribute name='name' type='string' required='true' />
      <attribute name='queueLength' type='uint' defaultValue='1000' />
      <attribute name='managedRuntimeVersion' type='string' defaultValue='v4.0' />
      <element name='processModel'>
        <attribute name='identityType' type='enum' defaultValue='ApplicationPoolIdentity' />
        <attribute name='idleTimeout' type='timeSpan' defaultValue='00:20:00' />
      </element>
      <element name='recycling'>
        <element name='periodicRestart'>
          <attribute name='time' type='timeSpan' defaultValue='1.05:00:00' />
        </element>
      </element>
    </collection>
  </sectionSchema>
  <sectionSchema name='configurationRedirection'>
    <attribute name='enabled' type='bool' defaultValue='false' />
    <attribute name='path' type='string' />
    <attribute name='userName' type='string' defaultValue='' />
  </sectionSchema>
  <sectionSchema name='system.webServer/security/access'>
    <attribute name='sslFlags' type='flags' defaultValue='None'>
      <flag name='None' value='0' /><flag name='Ssl' value='8' /><flag name='SslNegotiateCert' value='32' />
    </attribute>
  </sectionSchema>
</configSchema>";

        /// <summary>
        /// PoolA overrides queueLength and idleTimeout, removes the inherited 01:00:00 restart and
        /// adds 05:00:00. PoolB clears its schedule and adds 06:00:00. Site1's '/b' application
        /// names no pool, so it falls back to applicationDefaults, which is PoolA. The empty-path
        /// location allows handlers, and the Site1 location denies security/access.
        /// </summary>
        private const string AppHost = @"<configuration>
  <configSections>
    <sectionGroup name='system.webServer'>
      <sectionGroup name='security'><section name='access' overrideModeDefault='Deny' /></sectionGroup>
      <section name='handlers' overrideModeDefault='Deny' />
    </sectionGroup>
  </configSections>
  <system.applicationHost>
    <applicationPools>
      <add name='PoolA' queueLength='2000'>
        <processModel idleTimeout='00:05:00' />
        <recycling><periodicRestart><schedule><remove value='01:00:00' /><add value='05:00:00' /></schedule></periodicRestart></recycling>
      </add>
      <add name='PoolB'>
        <recycling><periodicRestart><schedule><clear /><add value='06:00:00' /></schedule></periodicRestart></recycling>
      </add>
      <applicationPoolDefaults managedRuntimeVersion='v2.0'>
        <processModel identityType='NetworkService' />
        <recycling><periodicRestart><schedule><add value='01:00:00' /><add value='02:00:00' /></schedule></periodicRestart></recycling>
      </applicationPoolDefaults>
    </applicationPools>
    <sites>
      <site name='Site1' id='1'><application path='/' applicationPool='PoolA' /><application path='/b' /></site>
      <applicationDefaults applicationPool='PoolA' />
    </sites>
  </system.applicationHost>
  <location path='' overrideMode='Allow'><system.webServer><handlers /></system.webServer></location>
  <location path='Site1' overrideMode='Deny'><system.webServer><security><access sslFlags='Ssl' /></security></system.webServer></location>
</configuration>";

        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets a fresh temporary root.
        /// </summary>
        private readonly string _dir = Directory.CreateTempSubdirectory("iiscfg").FullName;

        /// <summary>
        /// The delete is recursive, so every folder Folder created goes with it.
        /// </summary>
        public void Dispose() => Directory.Delete(_dir, true);

        /// <summary>
        /// Creates the named subfolder and writes each (file, xml) pair into it. With no pairs it
        /// returns an empty folder, which the missing-file and optional-file cases use.
        /// </summary>
        private string Folder(string name, params (string File, string Xml)[] files)
        {
            string dir = Directory.CreateDirectory(Path.Combine(_dir, name)).FullName;
            foreach (var (file, xml) in files)
            {
                File.WriteAllText(Path.Combine(dir, file), xml);
            }
            return dir;
        }

        /// <summary>As IISManager.GetAppPools: the server defaults first, then each pool on a copy of them.</summary>
        private static List<ApplicationPool> GetAppPools(string schemaDir, string configDir)
        {
            using var schema = new IISSchema(schemaDir);
            using var appHost = new ApplicationHostConfig(configDir);
            // The pool-level defaults start from the schema's pool defaults.
            // applicationPoolDefaults is then layered onto them, so anything it leaves unset keeps
            // the schema value.
            var defaults = new ApplicationPool(new ApplicationPool(schema));
            using (var config = new ApplicationPoolConfig(appHost.ApplicationPoolDefaults))
            {
                defaults.SetConfig(config);
            }
            // The merged defaults go first, so pools[0] is the defaults and pools[1] and pools[2]
            // are PoolA and PoolB in document order.
            var pools = new List<ApplicationPool> { defaults };
            foreach (var element in appHost.GetApplicationPoolsAdds())
            {
                using var config = new ApplicationPoolConfig(element);
                // Each pool starts from the merged defaults, so its own config overrides only the
                // attributes and schedule entries it sets.
                var pool = new ApplicationPool(defaults);
                pool.SetConfig(config);
                // The count is looked up by pool name in the sites section and stored as text.
                pool.ApplicationCount = appHost.GetApplicationsCountOnAppPool(config.Name).ToString();
                pools.Add(pool);
            }
            return pools;
        }

        /// <summary>
        /// Reads the value attribute of each entry, in the order PeriodicRestartScheduleOrderBy
        /// yields them.
        /// </summary>
        private static string[] Schedule(ApplicationPool pool)
            => pool.PeriodicRestartScheduleOrderBy.Select(o => o.GetValue("value")).ToArray();

        [Fact]
        public void AppPools_SchemaDefaultsUnderPoolDefaultsUnderOwnSettings()
        {
            // Both files sit in one folder, so the same path serves as the schema folder and the
            // config folder.
            string dir = Folder("cfg", ("IIS_schema.xml", Schema), ("applicationHost.config", AppHost));

            var pools = GetAppPools(dir, dir);

            var defaults = pools[0];
            // queueLength comes from the schema, since applicationPoolDefaults does not set it.
            // managedRuntimeVersion v2.0 replaces the schema's v4.0.
            Assert.Equal("1000", defaults.General.GetValue("queueLength"));
            Assert.Equal("v2.0", defaults.General.GetValue("managedRuntimeVersion"));
            Assert.Equal("NetworkService", defaults.ProcessModel.GetValue("identityType"));
            Assert.Equal("1.05:00:00", defaults.PeriodicRestart.GetValue("time"));
            var poolA = pools[1];
            Assert.Equal("PoolA", poolA.Name);
            // PoolA's own 2000 wins, while managedRuntimeVersion v2.0 and identity NetworkService
            // come down from applicationPoolDefaults.
            Assert.Equal("2000", poolA.General.GetValue("queueLength"));
            Assert.Equal("v2.0", poolA.General.GetValue("managedRuntimeVersion"));
            Assert.Equal(new[] { "NetworkService", "00:05:00" },
                new[] { poolA.ProcessModel.GetValue("identityType"), poolA.ProcessModel.GetValue("idleTimeout") });
            // One application names PoolA, the other takes it from applicationDefaults.
            Assert.Equal("2", poolA.ApplicationCount);
            // PoolB gets 0 because no application names it, and the applicationDefaults pool is
            // PoolA.
            Assert.Equal("0", pools[2].ApplicationCount);
        }

        [Fact]
        public void AppPoolSchedule_InheritsDefaults_RemoveDropsOne_ClearDropsAll()
        {
            string dir = Folder("cfg", ("IIS_schema.xml", Schema), ("applicationHost.config", AppHost));

            var pools = GetAppPools(dir, dir);

            // The defaults carry both entries from applicationPoolDefaults.
            Assert.Equal(new[] { "01:00:00", "02:00:00" }, Schedule(pools[0]));
            // The pool's own entries come before the inherited ones that remain.
            Assert.Equal(new[] { "05:00:00", "02:00:00" }, Schedule(pools[1]));
            // PoolB's clear drops both inherited entries, leaving only its own 06:00:00.
            Assert.Equal(new[] { "06:00:00" }, Schedule(pools[2]));
            // PoolA's remove is applied rather than kept as an entry, so every remaining record is
            // an add.
            Assert.All(pools[1].PeriodicRestartSchedule, o => Assert.Equal(RecordType.add, o.RecordType));
        }

        [Fact]
        public void Redirection_PointsApplicationHostAtAnotherFolder()
        {
            // The target folder holds only applicationHost.config. The config folder holds the
            // schema and a redirection.config whose path points at the target, and plain holds
            // nothing.
            string target = Folder("shared", ("applicationHost.config", AppHost));
            string config = Folder("config", ("IIS_schema.xml", Schema),
                ("redirection.config", $"<configuration><configurationRedirection enabled='true' path='{target}' /></configuration>"));
            string plain = Folder("plain");

            using var schema = new IISSchema(config);
            using var redirection = new RedirectionConfig(config);
            // Redirection values are layered like pool values: schema defaults first, then the
            // redirection file.
            var data = new RedirectionData(new RedirectionData(schema));
            data.SetConfig(redirection);

            Assert.True(redirection.Enabled);
            var result = data.GetConfigurationRedirection();
            // enabled and path come from the file, while userName falls back to the schema's empty
            // default.
            Assert.Equal(new[] { "true", target, "" },
                new[] { result.GetValue("enabled"), result.GetValue("path"), result.GetValue("userName") });
            // Reading pools from the redirected folder yields PoolA and PoolB; 1 is subtracted for
            // the defaults entry at index 0.
            Assert.Equal(2, GetAppPools(config, redirection.Path).Count - 1);
            // A folder without redirection.config reads as disabled instead of throwing.
            using var none = new RedirectionConfig(plain);
            Assert.False(none.Enabled);
        }

        [Fact]
        public void MissingOrBrokenRequiredFile_ThrowsIISReadConfigException()
        {
            string empty = Folder("empty");
            string broken = Folder("broken", ("applicationHost.config", "<configuration><unclosed></configuration>"));

            // The message names the file that was not found.
            var missing = Assert.Throws<IISReadConfigException>(() => new ApplicationHostConfig(empty));
            Assert.Contains("applicationHost.config", missing.Message);
            // A null folder fails with the same exception type.
            Assert.Throws<IISReadConfigException>(() => new IISSchema(null));
            Assert.Throws<IISReadConfigException>(() => new AdministrationConfig(empty));
            // Malformed XML also surfaces as IISReadConfigException, not as a raw XML exception.
            Assert.Throws<IISReadConfigException>(() => new ApplicationHostConfig(broken));
            // web.config is optional: a folder without one reads as empty.
            using var web = new WebConfig(empty);
            Assert.Null(web.WebServerRoot);
        }

        [Fact]
        public void Administration_SiteModulesAreRootModulesLessRemovesPlusAdds()
        {
            // The root location lists Modules and Ssl. Site1 removes "SSL", adds "modules" in
            // another case, and adds Cgi.
            string dir = Folder("admin", ("administration.config", @"<configuration>
  <moduleProviders><add name='Modules' /><add name='Advanced Logging' /></moduleProviders>
  <location path='.'><modules><add name='Modules' /><add name='Ssl' /></modules></location>
  <location path='Site1'><modules><remove name='SSL' /><add name='modules' /><add name='Cgi' /></modules></location>
</configuration>"));

            using var admin = new AdministrationConfig(dir);

            Assert.Equal(new[] { "Modules", "Ssl" }, admin.GetLocationRootModulesList());
            // Trace: starting from Modules and Ssl, removing SSL drops Ssl despite the case
            // difference. Adding modules matches the existing Modules and keeps its spelling, and
            // adding Cgi appends it, giving Modules, Cgi.
            Assert.Equal(new[] { "Modules", "Cgi" }, admin.GetLocationModulesList("Site1"));
            // A site with no location of its own gets the root list unchanged.
            Assert.Equal(new[] { "Modules", "Ssl" }, admin.GetLocationModulesList("Other"));
            // Providers are returned in document order.
            Assert.Equal(new[] { "Modules", "Advanced Logging" }, admin.GetModuleProviders());
        }

        [Fact]
        public void OverrideMode_SiteLocationThenEmptyPathThenSectionDefault()
        {
            string dir = Folder("cfg", ("applicationHost.config", AppHost));

            using var appHost = new ApplicationHostConfig(dir);

            // Site1's own location covers security/access and sets Deny.
            Assert.Equal("Deny", appHost.GetLocationOverrideMode("Site1", "system.webServer/security/access"));
            // Site1's location has no handlers section, so the lookup falls back to the empty-path
            // location, which allows it.
            Assert.Equal("Allow", appHost.GetLocationOverrideMode("Site1", "system.webServer/handlers"));
            // Site2 has no location, and the empty-path location holds no access section, so the
            // lookup returns null rather than the section default.
            Assert.Null(appHost.GetLocationOverrideMode("Site2", "system.webServer/security/access"));
            // The section default comes from the overrideModeDefault in configSections.
            Assert.Equal("Deny", appHost.GetSectionOverrideModeDefault("system.webServer/security/access"));
            Assert.Null(appHost.GetSectionOverrideModeDefault("system.webServer/security/none"));
        }

        [Fact]
        public void Schemas_GiveDefaultsAndFlagTables()
        {
            // The ASP.NET schema gives mode a default of Windows and gives forms one attribute
            // with a default and one without.
            string dir = Folder("schema", ("IIS_schema.xml", Schema), ("ASPNET_schema.xml", @"<configSchema>
  <sectionSchema name='system.web/authentication'>
    <attribute name='mode' type='enum' defaultValue='Windows' />
    <element name='forms'><attribute name='loginUrl' type='string' defaultValue='login.aspx' /><attribute name='name' type='string' /></element>
  </sectionSchema>
</configSchema>"));

            using var aspNet = new AspNetSchema(dir);
            using var schema = new IISSchema(dir);
            // The stored sslFlags value is a comma list that includes a name, Custom, which is
            // absent from the flag table.
            var access = new RegDataDictionary { { "sslFlags", "Ssl, SslNegotiateCert, Custom" } };

            Assert.Equal("Windows", aspNet.GetWebAuthenticationData().GetValue("mode"));
            var forms = aspNet.GetWebAuthenticationFormsData();
            // forms' name attribute has no defaultValue, so only loginUrl appears.
            Assert.Equal(new[] { "loginUrl" }, forms.Keys);
            // Trace: table flags come first, in table order. None is False because it is not
            // listed, and Ssl and SslNegotiateCert are True. Custom, listed but not in the table,
            // is appended as True.
            Assert.Equal(new[] { "None=False", "Ssl=True", "SslNegotiateCert=True", "Custom=True" },
                IISSchema.GetSecurityAccessFlagsData(access, "sslFlags").Select(o => $"{o.Key}={o.Value}"));
            // The schema has no caching section, so the result is empty rather than null.
            Assert.Empty(schema.GetWebServerCachingData());
        }
    }
}
