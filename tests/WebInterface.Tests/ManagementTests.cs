/*
 * Exercises site and group management against a ConfigurationManagerClass service created in each
 * test. Sites are registered in it with a version and five named values. Farm opens a config admin
 * on that service and populates a RemoteSiteManager, so a second call sees the groups and
 * configurations stored by the first. The upgrade and broken-group tests register such a manager
 * with SiteManagerFactory under a host name and populate the WIManagement singleton from it, so
 * they share state for the whole process. The other tests check the code mappings, the translation
 * of COM errors, the site tool command lines and creating a local 5.0 site.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Obrotro.WI.ConfigLibraryImpl;
using Obrotro.WI.ConfigLibraryImpl.Authentication;
using Obrotro.WI.ConfigLibraryImpl.Management;
using Obrotro.WI.ConfigLibraryImpl.Management.Local;
using Obrotro.WI.ConfigLibraryImpl.Management.Local.Manager;
using Obrotro.WI.ConfigLibraryImpl.Management.Remote;
using Obrotro.WI.ConfigMgr;
using Obrotro.WI.ConfigMgrSvr;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Routing.Server;
using Obrotro.WI.Management;
using Obrotro.WI.Management.Provider;
using Xunit;
using IConfiguration = Obrotro.WI.Configuration.IConfiguration;

namespace WebInterface.Tests
{
    /// <summary>The web interface 5.0 that a user installs: its registry key names the site tool beside the tests.</summary>
    public class Installed50SiteManager : LocalSiteManager50
    {
        /// <summary>
        /// Replaces the registry read. The tool path becomes sitemgr.exe in the test base
        /// directory, the tool class is a fixed name, and any other value reads as absent (null).
        /// </summary>
        protected override string GetRegistryEntry(string path, string valueName)
        {
            if (valueName == "Site Tool Path") return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sitemgr.exe");
            return valueName == "Site Tool Class" ? "com.obrotro.wi.install.SiteMgr" : null;
        }
    }

    public class WebInterfaceManagementTests
    {
        /// <summary>
        /// The value names in the order the registration arrays give their values: site type code,
        /// technology code, login URL, update URL and sign-in point.
        /// </summary>
        private static readonly string[] RegistrationNames = { "type", "technology", "loginurl", "updateurl", "authenticationpoint" };

        private static RemoteSiteManager Farm(ConfigurationManagerClass service)
        {
            object admin = null;
            // CreateConfigAdmin fills admin through its ref parameter and returns a status, which
            // is checked before the cast.
            Assert.Equal(StatusCode.SUCCESS, service.CreateConfigAdmin(ref admin));
            IConfigAdmin configAdmin = (IConfigAdmin)admin;
            // Built from a host name, the admin and the farm's unique id. Populate then reads back
            // what the service holds, so each manager reflects every earlier registration and
            // save.
            RemoteSiteManager manager = new RemoteSiteManager("farmhost", configAdmin, configAdmin.FarmUniqueId);
            manager.Populate();
            return manager;
        }

        private static RemoteSiteProvider Site(RemoteSiteManager manager, string componentId)
        {
            // Single fails the test when the id matches no site or more than one.
            return manager.Sites.Cast<RemoteSiteProvider>().Single(s => s.ComponentId == componentId);
        }

        [Fact]
        public void RemoteSiteIsReadFromItsRegistrationAndItsGroupTakesItsConfiguration()
        {
            ConfigurationManagerClass service = new ConfigurationManagerClass();
            // The codes "pna" and "aspx" must read back as SiteType.PNA and SiteTechnology.ASP,
            // and "webinterface" as an AuthPointWI.
            service.RegisterComponent("site1", "4.6.0.0", RegistrationNames, new[] { "pna", "aspx", "http://h/login", "http://h/update", "webinterface" });
            RemoteSiteProvider site = Site(Farm(service), "site1");

            Assert.Equal(SiteType.PNA, site.WISiteType);
            Assert.Equal(SiteTechnology.ASP, site.Technology);
            Assert.IsType<AuthPointWI>(site.AuthPoint);
            Assert.Equal("http://h/login", site.LoginURL);

            IConfiguration config = site.CreateConfiguration();
            // A marker value that is saved here and then read back through the stored group of a
            // newly populated manager.
            config.GlobalConfig.NetworkTimeout = 77;
            site.SaveSiteConfiguration();
            IGroupProvider group = site.CreateGroup("Farm group");
            group.AddSite(site);

            // A second manager over the same service shows that the group and its configuration
            // were stored, not only held in the first manager.
            RemoteSiteManager reread = Farm(service);
            IGroupProvider storedGroup = reread.Groups.Cast<IGroupProvider>().Single();
            Assert.Equal(SiteType.PNA, storedGroup.WISiteType);
            Assert.Equal(SiteTechnology.ASP, storedGroup.Technology);
            Assert.Equal(77, storedGroup.SiteConfiguration.GlobalConfig.NetworkTimeout);
            Assert.Equal("site1", ((RemoteSiteProvider)storedGroup.SiteProviders.Single()).ComponentId);
            // Once the site is in a group it can no longer be grouped.
            Assert.False(Site(reread, "site1").CanBeGrouped);
        }

        [Fact]
        public void SitesGroupOnlyWithTheSameTypeVersionAndSignInPoint()
        {
            ConfigurationManagerClass service = new ConfigurationManagerClass();
            service.RegisterComponent("a", "4.6.0.0", RegistrationNames, new[] { "wi", "aspx", "", "", "webinterface" });
            service.RegisterComponent("b", "4.6.1.0", RegistrationNames, new[] { "wi", "aspx", "", "", "webinterface" });
            service.RegisterComponent("c", "4.6.0.0", RegistrationNames, new[] { "wi", "aspx", "", "", "accessgateway" });
            service.RegisterComponent("d", "4.5.0.0", RegistrationNames, new[] { "wi", "aspx", "", "", "webinterface" });
            service.RegisterComponent("e", "4.6.0.0", RegistrationNames, new[] { "mcm", "aspx", "", "", "webinterface" });
            RemoteSiteManager farm = Farm(service);

            Assert.True(Site(farm, "a").CanBeGroupedWith(Site(farm, "b")));
            Assert.False(Site(farm, "a").CanBeGroupedWith(Site(farm, "c")));
            Assert.False(Site(farm, "a").CanBeGroupedWith(Site(farm, "d")));
            Assert.False(Site(farm, "a").CanBeGroupedWith(Site(farm, "e")));
        }

        [Fact]
        public void GroupIsBrokenWhenItsSitesDifferInVersion()
        {
            ConfigurationManagerClass service = new ConfigurationManagerClass();
            foreach (string[] site in new[] { new[] { "a1", "4.6.0.0" }, new[] { "a2", "4.6.0.0" }, new[] { "b1", "4.6.0.0" }, new[] { "b2", "4.5.0.0" } })
                service.RegisterComponent(site[0], site[1], RegistrationNames, new[] { "wi", "aspx", "", "", "webinterface" });
            RemoteSiteManager farm = Farm(service);
            foreach (string[] members in new[] { new[] { "a1", "a2" }, new[] { "b1", "b2" } })
            {
                IGroupProvider group = Site(farm, members[0]).CreateGroup("group " + members[0]);
                foreach (string member in members)
                {
                    Site(farm, member).CreateConfiguration();
                    group.AddSite(Site(farm, member));
                }
            }
            object admin = null;
            service.CreateConfigAdmin(ref admin);
            // Registered under the host name that PopulateFrom is given below, so population reads
            // this service's farm.
            SiteManagerFactory.Instance().AddRemoteTestManager(new RemoteSiteManager("groups-host", (IConfigAdmin)admin, ((IConfigAdmin)admin).FarmUniqueId));

            // The returned map must not hold this host: the mixed versions appear as the group's
            // state, not as a problem with the host.
            Assert.False(WIManagement.GetInstance().PopulateFrom(new[] { "groups-host" }).ContainsKey("groups-host"));

            IConfigurableGroup[] groups = WIManagement.GetInstance().Groups.ToArray();
            // Groups are found by display name, which here is the name given to CreateGroup.
            Assert.Equal(State.VALID, groups.Single(g => g.CompoundDisplayName == "group a1").State);
            Assert.Equal(State.BROKEN, groups.Single(g => g.CompoundDisplayName == "group b1").State);
        }

        [Fact]
        public void SiteTypeAndTechnologyCodesMapBothWaysAndUnknownCodesAreBad()
        {
            Assert.Equal("mcm", SiteTypeStrings.ToString(SiteType.MCM));
            Assert.Equal(SiteType.PNA, SiteTypeStrings.FromString("PNA"));
            // A null code gives Unknown and an unrecognised one such as "nfuse" gives Bad. FromInt
            // likewise gives Unknown for 0 and Bad for 99.
            Assert.Equal(SiteType.Unknown, SiteTypeStrings.FromString(null));
            Assert.Equal(SiteType.Bad, SiteTypeStrings.FromString("nfuse"));
            Assert.Equal(SiteType.WI, SiteTypeStrings.FromInt((int)SiteType.WI));
            Assert.Equal(SiteType.Unknown, SiteTypeStrings.FromInt(0));
            Assert.Equal(SiteType.Bad, SiteTypeStrings.FromInt(99));

            Assert.Equal(SiteTechnology.ASP, SiteTechnologyStrings.FromString("aspx"));
            // Only "aspx" maps to ASP. Wing has no string form, and FromInt treats its number as
            // Bad.
            Assert.Equal(SiteTechnology.Bad, SiteTechnologyStrings.FromString("asp"));
            Assert.Null(SiteTechnologyStrings.ToString(SiteTechnology.Wing));
            Assert.Equal(SiteTechnology.Bad, SiteTechnologyStrings.FromInt((int)SiteTechnology.Wing));
        }

        [Fact]
        public void ConfigurationServiceErrorsBecomeTheirManagedExceptions()
        {
            // Two service error codes have their own managed exception types. A code without one
            // falls back to ConfigurationManagerException, carrying ConfigMgrError as its
            // ErrorCode.
            Assert.IsType<StaleDataException>(ExceptionHelper.HRESULT2Exception(new COMException("gone", unchecked((int)0x80040202))));
            Assert.IsType<IMAAccessException>(ExceptionHelper.HRESULT2Exception(new COMException("ima", unchecked((int)0x80040201))));
            ConfigurationObjectException other = (ConfigurationObjectException)ExceptionHelper.HRESULT2Exception(new COMException("other", unchecked((int)0x80040206)));
            Assert.IsType<ConfigurationManagerException>(other);
            Assert.Equal(Obrotro.WI.ConfigLibraryImpl.Management.HRESULTErrorCode.ConfigMgrError, other.ErrorCode);
        }

        [Fact]
        public void SiteManagerCommandLineNamesEveryConfigurationHost()
        {
            // The hosts are joined by ';' and followed by port, protocol and SSL port as named
            // settings. The older format gives each host ':port' and joins them with ','.
            Assert.Equal("a;b,ConfigPort=8080,ConfigProtocol=HTTPS,ConfigSSLPort=443",
                ConfigurationSource.formatSiteMgrCmdLineStr(new[] { "a", "b" }, 8080, XMLServiceTransport.HTTPS, 443));
            Assert.Equal("a:80,b:80", ConfigurationSource.formatPreVer45SiteMgrCmdLineStr(new[] { "a", "b" }, 80));
        }

        [Fact]
        public void A50SiteBesideIts45SiteIsAnUpgradeButNotBesideIts40Site()
        {
            ConfigurationManagerClass service = new ConfigurationManagerClass();
            // Each component id is registered twice, at an older version and at 5.0. The 5.0
            // registration beside a 4.5 one counts as an upgrade, beside a 4.0 one as unsupported.
            foreach (string[] site in new[] { new[] { "from45", "4.5.0.0" }, new[] { "from45", "5.0.0.0" }, new[] { "from40", "4.0.0.0" }, new[] { "from40", "5.0.0.0" } })
                service.RegisterComponent(site[0], site[1], RegistrationNames, new[] { "wi", "aspx", "", "", "webinterface" });
            object admin = null;
            service.CreateConfigAdmin(ref admin);
            SiteManagerFactory.Instance().AddRemoteTestManager(new RemoteSiteManager("upgrade-host", (IConfigAdmin)admin, ((IConfigAdmin)admin).FarmUniqueId));

            WIManagement.GetInstance().PopulateFrom(new[] { "upgrade-host" });

            IConfigurableSite[] sites = WIManagement.GetInstance().AllSites.ToArray();
            // Single requires AllSites to hold one site per component id, even though each id was
            // registered twice.
            Assert.Equal(State.UpgradedSite, sites.Single(s => s.ComponentId == "from45").State);
            Assert.Equal(State.UnsupportedVersion, sites.Single(s => s.ComponentId == "from40").State);
        }

        [Fact]
        public void On50ALocalWebInterfaceSiteWithoutAnApplyChangesURLCanBeCreated()
        {
            // The new site wizard sends no apply-changes URL from 5.0 on.
            WIManagement.GetInstance().DeploymentManager.AddLocalManager(new Installed50SiteManager());
            // With the 5.0 local manager added above, Valid must hold with only type, local
            // source, web site and path set.
            SiteCreationInfo site = new SiteCreationInfo();
            site.Type = SiteType.WebInterface;
            site.ConfigSource = new ConfigurationSource { Local = true };
            site.WebSite = new IISSite(1, "Default Web Site");
            site.Path = "/Obrotro/XenApp/";
            Assert.True(site.Valid);
        }
    }
}
