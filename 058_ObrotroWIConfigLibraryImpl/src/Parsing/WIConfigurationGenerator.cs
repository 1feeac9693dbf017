/*
 * Flattens an in-memory configuration object graph into the key/value entries of a
 * ConfigurationDataMap and hands back that map's Config text. Each of the three public entry
 * points writes its product-specific keys first and then the shared keys through
 * SaveCommonSettings, and every step writes into the same map the configuration object exposes as
 * Settings. Values are mostly rendered as "On"/"Off" flags, comma-joined lists or fixed enum
 * strings. Where a value is absent or empty the key is usually removed, so an entry left from an
 * earlier state does not survive. Many sections branch on the configuration version or on whether
 * an object implements a later interface, and enum values with no mapping raise
 * ConfigurationException.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Net.Sockets;

using Obrotro.WI.ConfigLibraryImpl.Client;
using Obrotro.WI.ConfigLibraryImpl.Routing.Server;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.Configuration.Client;
using Obrotro.WI.Configuration.Routing.Client;
using Obrotro.WI.Configuration.Routing.Server;
using Obrotro.WI.Configuration.Logging;
using Obrotro.WI.ConfigLibraryImpl.Routing.Client;
using Obrotro.WI.Configuration.UI;
using Obrotro.WI.ConfigLibraryImpl.UI;


namespace Obrotro.WI.ConfigLibraryImpl.Parsing {
    /// <summary>
    /// Every member is static and works only on the configuration and settings map passed in, so
    /// the class keeps no state between calls and the private constructor below leaves nothing to
    /// instantiate.
    /// </summary>
    public sealed class WIConfigurationGenerator {

        // Prevent construction
        private WIConfigurationGenerator() {
        }

        /// <summary>
        /// Writes the WI-specific keys and then the shared keys into cfg.Settings, then reads back
        /// settings.Config; any key that neither step sets or removes keeps the value it already
        /// had in the map.
        /// </summary>
        public static String GetWIConfiguration(WIConfiguration cfg) {
            // The map belongs to the configuration object, so the calls below change cfg.Settings
            // in place rather than a separate copy.
            ConfigurationDataMap settings = cfg.Settings;

            SaveWISettings(cfg, settings);
            SaveCommonSettings(cfg, settings);

            return settings.Config;
        }

        /// <summary>
        /// Same two-step pattern as the WI variant: PNA keys first, then the shared keys, then the
        /// map's Config text is returned.
        /// </summary>
        public static String GetPNAConfiguration(PNAConfiguration cfg) {
            ConfigurationDataMap settings = cfg.Settings;

            SavePNASettings(cfg, settings);
            SaveCommonSettings(cfg, settings);

            return settings.Config;
        }

        /// <summary>
        /// Same two-step pattern for MCM; SaveFarmConfigs checks for IMCMConfiguration to leave out
        /// the RADE ticket lifetime for this kind of configuration.
        /// </summary>
        public static String GetMCMConfiguration(MCMConfiguration cfg) {
            ConfigurationDataMap settings = cfg.Settings;

            SaveMCMSettings(cfg, settings);
            SaveCommonSettings(cfg, settings);

            return settings.Config;
        }

        /// <summary>
        /// Writes one key per farm, Farm1, Farm2 and so on in the order of cfg.MPSFarmConfigs, each
        /// holding a comma-joined list that starts with the farm's connection addresses and
        /// continues with "Name:value" style attributes. Afterwards, higher-numbered Farm keys left
        /// from a longer earlier list are deleted.
        /// </summary>
        private static void SaveFarmConfigs(Configuration cfg, ConfigurationDataMap settings) {
            const string farmKeyBase = "Farm";
            int farmNum = 1;

            // farmNum is the 1-based key suffix; it advances once per farm, so the Nth farm in the
            // list always lands in key FarmN.
            foreach (MPSFarmConfig farmCfg in cfg.MPSFarmConfigs) {
                IMPSConnectionConfig conf = null;
                ArrayList attr = new ArrayList();
                // Every connection address goes into the list, but conf ends up as the last
                // connection only, and its port, transport and SSL relay port are written for the
                // whole farm. The code below dereferences conf, so each farm needs at least one
                // connection.
                foreach (IMPSConnectionConfig xmlS in farmCfg.Connections) {
                    attr.Add(xmlS.Address);
                    conf = xmlS;
                }

                const int SECONDS_IN_MINUTE = 60;
                // Converts seconds to whole minutes, rounding up: 90 seconds gives (90 + 59) / 60
                // = 2, 60 gives 119 / 60 = 1, and 0 stays 0.
                int bypassMins = (farmCfg.FailedServerBypassDuration + (SECONDS_IN_MINUTE - 1)) / SECONDS_IN_MINUTE;

                String ecsUrl = farmCfg.ECSURL;
                attr.Add("Name:" + farmCfg.Name);
                attr.Add("XMLPort:" + conf.Port);
                attr.Add("Transport:" + XMLServiceTransportString(conf.Transport));
                attr.Add("SSLRelayPort:" + conf.SSLRelayPort);
                attr.Add("BypassDuration:" + bypassMins);
                attr.Add("LoadBalance:" + OnOffString(farmCfg.UseLoadBalancing));
                // ECSUrl is added only when the farm has a non-empty value; null and "" both leave
                // the attribute out of the list entirely.
                if (ecsUrl != null && ecsUrl.Length > 0) {
                    attr.Add("ECSUrl:" + farmCfg.ECSURL);
                }

                // Versions below WI45 get the AuthenticationTickets flag; from WI45 on this
                // attribute is not written and RADETicketTimeToLive may be added instead.
                if (cfg.Version.MajorMinor.LessThan(MajorMinorVersion.WI45)) {
                    attr.Add("AuthenticationTickets:" + OnOffString(farmCfg.UseAuthenticationTickets));
                }

                attr.Add("TicketTimeToLive:" + farmCfg.TicketTimeToLive);

                // The RADE ticket lifetime is added only for WI45 or later and only when the
                // configuration is not an IMCMConfiguration.
                if (cfg.Version.MajorMinor.GreaterThanOrEqual(MajorMinorVersion.WI45)
                    && !(cfg is IMCMConfiguration)) {
                    attr.Add("RADETicketTimeToLive:" + farmCfg.RadeTicketTimeToLive);
                }

                // String.Join needs a string array, so the untyped ArrayList is converted with
                // ToArray(typeof(string)); a farm with addresses a and b then reads
                // "a,b,Name:...,XMLPort:...,Transport:..." and so on.
                settings[farmKeyBase + farmNum] = String.Join(",", (String[])attr.ToArray(typeof(string)));

                farmNum++;
            }

            // Deletes stale keys from a longer earlier farm list: with Farm1 to Farm4 present and
            // two farms now saved, Farm3 and Farm4 are removed and the loop stops at the first
            // absent key, Farm5. A key after a gap, such as Farm6 with Farm5 missing, is not
            // reached.
            String nextFarmKey = farmKeyBase + farmNum;
            while (settings.Contains(nextFarmKey)) {
                settings.Remove(nextFarmKey);
                farmNum++;
                nextFarmKey = farmKeyBase + farmNum;
            }
        }

        /// <summary>
        /// Writes the global network and addressing keys; every key here is always assigned, none
        /// is removed.
        /// </summary>
        private static void SaveGlobalConfiguration(IGlobalConfiguration cfg, ConfigurationDataMap settings) {
            settings["AddressResolutionType"] = AddressResolutionTypeString(cfg.MPSAddressResolutionType);
            settings["RequestICAClientSecureChannel"] = SSLConnectionModeString(cfg.RequestClientSSLMode);
            settings["MultiFarmAuthenticationMode"] = MultiFarmAuthModeString(cfg.MultiFarmAuthenticationMode);
            // The stored flag is the inverse of the model property: trusting client-supplied
            // addresses writes "Off", not trusting them writes "On".
            settings["IgnoreClientProvidedClientAddress"] = OnOffString(!cfg.TrustClientSuppliedAddresses);
            settings["PooledSockets"] = OnOffString(cfg.SocketPooling);
            settings["Timeout"] = cfg.NetworkTimeout.ToString();
            settings["RetryCount"] = cfg.NetworkRetries.ToString();
        }

        /// <summary>
        /// Writes the DMZ routing section: the server and internal address translation maps, the
        /// secure gateway address and port, the numbered ticket authority URLs, and the client
        /// address remapping list. SGData is read through a cast to the concrete
        /// ConnectionRoutingPolicy class, so any other IConnectionRoutingPolicy implementation
        /// fails the cast here.
        /// </summary>
        private static void SaveDMZRoutingPolicy(IConnectionRoutingPolicy crp, ConfigurationDataMap settings) {

            // The policy builds the translation map that becomes ServerAddressMap;
            // SaveAddressTranslationMapString removes that key when the map has no rules.
            IAddressTranslationMap atm = crp.CreateMapRoute();
            SGConnectionData sg = ((ConnectionRoutingPolicy)crp).SGData;

            // Alternate routing

            SaveAddressTranslationMapString("ServerAddressMap", atm, settings);

            // Gateway Configuration

            SaveAddressTranslationMapString("InternalServerAddressMap", sg.SGMapRoute, settings);
            // A null or empty gateway address removes CSG_Server, while the port and
            // session-reliability keys below are written in every case.
            if (sg.GatewayAddress == null || sg.GatewayAddress.Length == 0) {
                settings.Remove("CSG_Server");
            }
            else {
                settings["CSG_Server"] = sg.GatewayAddress;
            }
            // GatewayPort is written as its plain ToString() form even when no gateway address is
            // set.
            settings["CSG_ServerPort"] = sg.GatewayPort.ToString();

            settings["CSG_EnableSessionReliability"] = OnOffString(sg.EnableGatewaySessionReliablility);

            // STA Configuration

            ISTAGroup sta = sg.TicketAuthorities;
            String stuKeyBase = "CSG_STA_URL";

            int staNum = 1;
            // Ticket authority URLs are numbered from 1 in enumeration order, giving CSG_STA_URL1,
            // CSG_STA_URL2 and so on.
            foreach (String url in sta.STAURLs) {
                settings[stuKeyBase + staNum] = url;
                staNum++;
            }
            // Same stale-key cleanup as for farms: numbered CSG_STA_URL keys beyond the current
            // list are removed until the first missing number is reached.
            String TicketKeyNext = stuKeyBase + staNum;
            while (settings.Contains(TicketKeyNext)) {
                settings.Remove(TicketKeyNext);
                staNum++;
                TicketKeyNext = stuKeyBase + staNum;
            }
            settings["EnableSTALoadBalancing"] = OnOffString(sta.UseLoadBalancing);

            int SECONDS_IN_MINUTE = 60;
            // Seconds rounded up to whole minutes, so a 150-second bypass duration becomes (150 +
            // 59) / 60 = 3.
            int staBypassMin = (sta.BypassDuration + (SECONDS_IN_MINUTE - 1)) / SECONDS_IN_MINUTE;
            settings["BypassFailedSTADuration"] = staBypassMin.ToString();

            // Client Address Remapping

            ArrayList map = new ArrayList();
            foreach (ConnectionRoutingRule cra in crp.Rules) {
                AddDMZRoutingPolicyRoute(cra.Condition, cra.Result, map, settings);
            }

            // Passing a null condition makes AddDMZRoutingPolicyRoute write "*", so the default
            // route always comes last in ClientAddressMap.
            AddDMZRoutingPolicyRoute(null, crp.Default, map, settings);

            if (map.Count == 0) {
                settings.Remove("ClientAddressMap");
            } else {
                // The flat list alternates condition and route kind, so readers of
                // ClientAddressMap must take the entries in pairs.
                String server_mapping = String.Join(",", (String[])map.ToArray(typeof(string)));
                settings["ClientAddressMap"] = server_mapping;
            }

            // Preferred Server Address

            settings["AlternateAddress"] = "Mapped";
        }

        /// <summary>
        /// Appends exactly two entries to parts: the condition ("*" for null, otherwise
        /// "subnet/mask") followed by a route keyword. The settings map is only passed through to
        /// SGRouteString. An unrecognised route type throws ConfigurationException after the
        /// condition entry has already been appended.
        /// </summary>
        private static void AddDMZRoutingPolicyRoute(IAddressMaskCondition condition, IConnectionRoute route, ArrayList parts, ConfigurationDataMap settings) {

            // Add address condition
            if (condition == null)
                parts.Add("*");
            else
                parts.Add(AddressConditionString(condition));

            // A simple route becomes "Alternate" or "Normal" depending on its UseAlternateAddress
            // flag.
            if (route is SimpleConnectionRoute) {
                SimpleConnectionRoute sr = (SimpleConnectionRoute)route;
                parts.Add(sr.UseAlternateAddress ? "Alternate" : "Normal");
            }
            else if (route is AddressTranslationMap) {
                parts.Add("Translated");
            }
            else if (route is SGConnectionRoute) {
                // Gateway routes are rendered by SGRouteString as "SG", "SGAlternate" or
                // "SGTranslated" according to the route nested inside them.
                parts.Add(SGRouteString((SGConnectionRoute)route, settings));
            }
            else {
                throw new ConfigurationException("Unexpected connection route type: " + route.GetType());
            }
        }

        private static void SaveClientProxyPolicy(Configuration config, ConfigurationDataMap settings) {

            IClientProxyPolicy cfg = config.ClientProxyPolicy;

            ArrayList attrs = new ArrayList();
            foreach (ClientProxyRule rule in cfg.Rules) {
                IAddressMaskCondition condition = rule.Condition;
                // Rule results are cast to the concrete ProxySpecification; any other result type
                // fails the cast.
                ProxySpecification proxySpec = (ProxySpecification)rule.Result;
                // The comparison uses ProxySpecification.Equals against the default, so a rule
                // only appears in the output when it would change the outcome.
                if (!proxySpec.Equals(cfg.Default)) {
                    attrs.Add(AddressConditionString(condition));
                    ProxyType pt = proxySpec.Type;
                    // ProxyTypeString takes the version because WpadAuto is accepted only from
                    // WI45 on; below that it throws ConfigurationException.
                    attrs.Add(ProxyTypeString(pt, config.Version));
                    // Only proxy types for which RequiresAddress is true write a host entry; the
                    // others write "-" so each triple keeps three fields.
                    if (ProxySpecification.RequiresAddress(pt)) {
                        attrs.Add(ServiceAddressString((ServiceAddress)proxySpec.Address));
                    } else {
                        attrs.Add("-");
                    }
                }
            }

            // The default triple is appended after all rules in every case, so the list always
            // ends with "*".
            ProxyType dpt = cfg.Default.Type;
            attrs.Add("*");
            attrs.Add(ProxyTypeString(dpt, config.Version));
            if (ProxySpecification.RequiresAddress(dpt)) {
                attrs.Add(ServiceAddressString((ServiceAddress)cfg.Default.Address));
            } else {
                attrs.Add("-");
            }

            if (attrs.Count == 0) {
                settings.Remove("ClientProxy");
            } else {
                settings["ClientProxy"] = String.Join(",", (String[])attrs.ToArray(typeof(string)));
            }
        }

        /// <summary>
        /// Both values are written with plain ToString(), with no unit conversion.
        /// </summary>
        private static void SaveDiagnosticLoggingConfiguration(IDiagnosticLogging cfg, ConfigurationDataMap settings) {
            settings["DuplicateLogInterval"] = cfg.DuplicateLogInterval.ToString();
            settings["DuplicateLogLimit"] = cfg.DuplicateLogLimit.ToString();
        }

        /// <summary>
        /// Writes the client connection keys, gated in two ways: the 45 keys depend on whether the
        /// object implements IClientConnectionConfiguration45, while the folder-redirection keys
        /// depend on the version argument. Gated keys that are not written keep any earlier value
        /// in the map.
        /// </summary>
        private static void SaveClientConnectionConfiguration(IMajorMinorVersion version, IClientConnectionConfiguration cfg, ConfigurationDataMap settings) {
            settings["EnableVirtualCOMPortEmulation"] = OnOffString(cfg.VirtualCOMEnabled);

            settings["AllowBandwidthSelection"] = OnOffString(cfg.AllowCustomizeBandwidth);
            settings["AllowCustomizeAudio"] = OnOffString(cfg.AllowCustomizeAudio);
            settings["AllowCustomizeClientPrinterMapping"] = OnOffString(cfg.AllowCustomizePrinterMapping);
            settings["AllowCustomizeVirtualCOMPortEmulation"] = OnOffString(cfg.AllowCustomizeVirtualCOM);
            settings["AllowCustomizeWinColor"] = OnOffString(cfg.AllowCustomizeWinColor);
            settings["AllowCustomizeWinSize"] = OnOffString(cfg.AllowCustomizeWinSize);
            settings["AllowCustomizeTransparentKeyPassthrough"] = OnOffString(cfg.AllowCustomizeKeyPassthrough);

            settings["TransparentKeyPassthrough"] = KeyboardPassthroughOptionString(cfg.KeyPassthrough);

            // The as-cast yields null when the object lacks the 45 interface, which skips the
            // three keys below without an exception.
            IClientConnectionConfiguration45 cfg45 = cfg as IClientConnectionConfiguration45;

            if (cfg45 != null) {
                settings["OverlayAutologonCredsWithTicket"] = OnOffString(cfg45.OverlayAutologonCredsWithTicket);
                settings["OverrideIcaClientname"] = OnOffString(cfg45.OverrideIcaClientname);
                settings["RequireLaunchReference"] = OnOffString(cfg45.RequireLaunchReference);
            }

            // Checks the version passed in, not the object's type, so a WI50 version requires cfg
            // to provide meaningful folder-redirection values.
            if (version.GreaterThanOrEqual(MajorMinorVersion.WI50)) {
                settings["AllowCustomizeSpecialFolderRedirection"] = OnOffString(cfg.AllowCustomizeSpecialFolderRedirection);
                settings["SpecialFolderRedirection"] = OnOffString(cfg.SpecialFolderRedirection);
            }
        }

        /// <summary>
        /// From WI45 on, writes the application access method keys; then writes the remote client,
        /// streaming client and install caption sections, each only when its sub-configuration is
        /// non-null.
        /// </summary>
        private static void SaveApplicationDeploymentConfiguration(IConfiguration config, ConfigurationDataMap settings) {
            IApplicationDeploymentConfiguration cfg = config.ApplicationDeployment;

            if (config.Version.MajorMinor.GreaterThanOrEqual(MajorMinorVersion.WI45)) {
                // Builds the access-method list by hand: both enabled gives "Remote,Streaming",
                // one gives just that name, and neither gives "", which is still written rather
                // than removed.
                String appAccessMethods = "";
                if (cfg.RemoteEnabled) {
                    appAccessMethods += "Remote";
                    if (cfg.StreamingEnabled)
                        appAccessMethods += ",";
                }
                if (cfg.StreamingEnabled)
                    appAccessMethods += "Streaming";

                settings["ApplicationAccessMethods"] = appAccessMethods;

                settings["AllowCustomizeApplicationAccessMethod"] = OnOffString(cfg.AllowCustomiseAppType);

                // The default access method is Streaming only when streaming is enabled and either
                // chosen as default or remote is disabled. With both enabled and Remote chosen the
                // result is "Remote"; with remote disabled and streaming enabled it is "Streaming"
                // whatever DefaultAppType says; with neither enabled it falls back to "Remote".
                ApplicationType appAccessMethod = ApplicationType.Undefined;
                if (cfg.StreamingEnabled) {
                    if (cfg.DefaultAppType == ApplicationType.Streaming || !cfg.RemoteEnabled) {
                        appAccessMethod = ApplicationType.Streaming;
                    }
                }

                settings["DefaultApplicationAccessMethod"] = appAccessMethod == ApplicationType.Streaming ? "Streaming" : "Remote";

                if (config.Version.MajorMinor.GreaterThanOrEqual(MajorMinorVersion.WI46)) {
                    // At WI46 or later the deployment object must be the concrete
                    // ApplicationDeploymentConfiguration46, otherwise the cast throws.
                    ApplicationDeploymentConfiguration46 cfg46 = (ApplicationDeploymentConfiguration46)cfg;
                    settings["EnableWizardAutoMode"] = OnOffString(cfg46.EnableWizardAutoMode);
                }
            }

            if (cfg.RemoteClientDeploymentConfiguration != null) {
                SaveRemoteClientDeploymentConfiguration(config.Version.MajorMinor, cfg.RemoteClientDeploymentConfiguration, settings);
            }

            if (cfg.StreamingClientDeploymentConfiguration != null) {

                // The streaming section writes the RADE client's heartbeat URL and class id; at
                // WI46 or later the client must also implement IRADEClient46 for the version key.
                IRADEClient radeCfg = cfg.StreamingClientDeploymentConfiguration.RADEClientConfig;

                settings["RADESessionURL"] = radeCfg.HeartbeatURL;
                settings["RADEClientClassID"] = radeCfg.ClassId;

                if (config.Version.MajorMinor.GreaterThanOrEqual(MajorMinorVersion.WI46)) {
                    IRADEClient46 radeCfg46 = (IRADEClient46)radeCfg;
                    settings["RadeClientVersion"] = radeCfg46.Version;
                }
            }

            if (cfg.InstallCaptionConfig != null) {
                IInstallCaptionConfiguration cap = cfg.InstallCaptionConfig;
                // Below WI46 the default-client flag and override caption are written, the caption
                // being removed when empty; from WI46 on both keys are left untouched.
                if (config.Version.MajorMinor.LessThan(MajorMinorVersion.WI46)) {
                    settings["DefaultClient"] = OnOffString(cap.ShowDefaultClientCaptionOnly);

                    if (cap.ClientInstallOverrideText == null || cap.ClientInstallOverrideText.Length == 0) {
                        settings.Remove("OverrideClientInstallCaption");
                    } else {
                        settings["OverrideClientInstallCaption"] = cap.ClientInstallOverrideText;
                    }
                }

                // Each platform key gets GetInstallCaptions' result, which is "Default" when the
                // platform has no captions, so every platform key is always present once install
                // captions are configured.
                settings["ShowClientInstallCaption"] = cap.ShowInstallCaption;
                settings["Win32Client"] = GetInstallCaptions(cap, ClientPlatform.Win32);
                settings["Win16Client"] = GetInstallCaptions(cap, ClientPlatform.Win16);
                settings["SolarisUnixClient"] = GetInstallCaptions(cap, ClientPlatform.SolarisUnix);
                settings["LinuxClient"] = GetInstallCaptions(cap, ClientPlatform.Linux);
                settings["Tru64Client"] = GetInstallCaptions(cap, ClientPlatform.Tru64);
                settings["ScoUnixClient"] = GetInstallCaptions(cap, ClientPlatform.ScoUnix);
                settings["IbmAixClient"] = GetInstallCaptions(cap, ClientPlatform.IbmAix);
                settings["HpUxUnixClient"] = GetInstallCaptions(cap, ClientPlatform.HpUxUnix);
                settings["SgiUnixClient"] = GetInstallCaptions(cap, ClientPlatform.SgiUnix);
                settings["MacClient"] = GetInstallCaptions(cap, ClientPlatform.Mac);
                settings["OtherClient"] = GetInstallCaptions(cap, ClientPlatform.Other);
            }
        }

        /// <summary>
        /// Writes the remote client keys: Java client settings, web and local client file names,
        /// versions and class ids, the enabled launch clients and the default launch method, then
        /// the nested client connection settings. Below WI46 and from WI46 on, different
        /// local-client keys are written, and the keys of the other range are left as they were.
        /// </summary>
        private static void SaveRemoteClientDeploymentConfiguration(IMajorMinorVersion cfgVersion, IRemoteClientDeploymentConfiguration cfg, ConfigurationDataMap settings) {

            IICAWebClient ica = cfg.ICAWebClientConfig;
            IRDPWebClient rdp = cfg.RDPWebClientConfig;
            ILocalICAClient local = cfg.LocalICAClientConfig;

            // The Java client is cast to the concrete JavaClient class that SaveJavaClient
            // expects.
            SaveJavaClient((JavaClient)cfg.JavaClientConfig, settings);

            if (cfgVersion.LessThan(MajorMinorVersion.WI46)) {
                settings["AutoFallbackToJavaClient"] = OnOffString(cfg.AutoFallBackToJavaClient);

                settings["IcaWebClient"] = ica.Filename;
                settings["AutoDeployWebClient"] = OnOffString(local.AutoDeployWebClient);
                settings["ICAWebClientVersion"] = local.Version;
            } else {
                // From WI46 on the local client must implement ILocalICAClient46, whose
                // ClientVersion replaces the older ICAWebClientVersion key.
                ILocalICAClient46 local46 = (ILocalICAClient46)local;
                settings["ICAClientVersion"] = local46.ClientVersion;
            }

            settings["EnableLegacyICAClientSupport"] = OnOffString(cfg.LegacyClientSupportEnabled);
            settings["AllowCustomizeClients"] = OnOffString(cfg.AllowCustomizeClients);
            settings["AllowCustomizeJavaClientPackages"] = OnOffString(cfg.JavaClientConfig.AllowCustomizeJavaPackages);

            settings["IcaWebClientClassID"] = ica.ClassId;

            settings["RdpWebClient"] = rdp.Filename;
            settings["RDPWebClientVersion"] = rdp.Version;
            settings["RdpWebClientClassID"] = rdp.ClassId;

            // LaunchClients lists enabled clients in a fixed order: ICA-Local, ICA-Embedded,
            // ICA-Java, RDP-Embedded. Below WI46, each client marked Default overwrites
            // LaunchMethod, so when several are marked the last one in this order wins; when none
            // is marked, LaunchMethod keeps its earlier value.
            ArrayList clients = new ArrayList();
            if (cfg.LocalICAClientConfig.Enabled) {
                clients.Add("ICA-Local");
                if (cfgVersion.LessThan(MajorMinorVersion.WI46) && cfg.LocalICAClientConfig.Default) {
                    settings["LaunchMethod"] = "ICA-Local";
                }
            }

            if (cfg.ICAWebClientConfig.Enabled) {
                clients.Add("ICA-Embedded");
                if (cfgVersion.LessThan(MajorMinorVersion.WI46) && cfg.ICAWebClientConfig.Default) {
                    settings["LaunchMethod"] = "ICA-Embedded";
                }
            }

            if (cfg.JavaClientConfig.Enabled) {
                clients.Add("ICA-Java");
                if (cfgVersion.LessThan(MajorMinorVersion.WI46) && cfg.JavaClientConfig.Default) {
                    settings["LaunchMethod"] = "ICA-Java";
                }
            }

            if (cfg.RDPWebClientConfig.Enabled) {
                clients.Add("RDP-Embedded");
                if (cfgVersion.LessThan(MajorMinorVersion.WI46) && cfg.RDPWebClientConfig.Default) {
                    settings["LaunchMethod"] = "RDP-Embedded";
                }
            }

            // With no client enabled the LaunchClients key is removed rather than written as an
            // empty string.
            if (clients.Count == 0) {
                settings.Remove("LaunchClients");
            } else {
                settings["LaunchClients"] = String.Join(",", (String[])clients.ToArray(typeof(string)));
            }

            // The nested client connection settings receive the same version, which gates their
            // WI50-only keys.
            SaveClientConnectionConfiguration(cfgVersion, cfg.ClientConnectionConfiguration, settings);
        }

        /// <summary>
        /// Writes the shared branding keys, then one of two branches: IBrandingConfiguration50
        /// objects go to SaveBrandingConfiguration50, all others get the older footer, logo and
        /// title-bar keys plus DisplaySiteLogo when they implement IBrandingConfiguration45. Keys
        /// written only by the branch not taken are neither set nor removed. Custom text is saved
        /// last for every object.
        /// </summary>
        private static void SaveBrandingConfiguration(IBrandingConfiguration cfg, ConfigurationDataMap settings) {
            settings["DisplayHeader"] = OnOffString(cfg.DisplayHeader);
            // The false flag means a null or empty URL or colour removes the key instead of
            // storing an empty value.
            SaveOptionalSetting("HeadingImage", cfg.HeadingImageURL, settings, false);
            SaveOptionalSetting("CompanyHomePage", cfg.CorpHomePageURL, settings, false);
            SaveOptionalSetting("BrandingColor", cfg.BrandingColor, settings, false);

            // The 50 interface is tested first, so an object implementing it never reaches the
            // older branch even if it also implements IBrandingConfiguration45.
            if (cfg is IBrandingConfiguration50) {
                IBrandingConfiguration50 cfg50 = (IBrandingConfiguration50)cfg;
                SaveBrandingConfiguration50(cfg50, settings);
            } else {
                if (cfg is IBrandingConfiguration45) {
                    IBrandingConfiguration45 cfg45 = (IBrandingConfiguration45)cfg;
                    settings["DisplaySiteLogo"] = OnOffString(cfg45.DisplaySiteLogo);
                }
                settings["DisplayFooter"] = OnOffString(cfg.DisplayFooter);
                settings["DisplayMainBoxTitleBarBgImage"] = OnOffString(cfg.DisplayBoxTitleBarBgImg);

                SaveOptionalSetting("CompanyLogo", cfg.CorpLogoURL, settings, false);
                SaveOptionalSetting("MainBoxTitleBarBgColor", cfg.BoxTitleBarBgColor, settings, false);
                SaveOptionalSetting("MainBoxTitleBarBgImage", cfg.BoxTitleBarBgImgURL, settings, false);
                SaveOptionalSetting("MainBoxTitleFontColor", cfg.BoxTitleBarTextColor, settings, false);
                SaveOptionalSetting("MessageHeadingBgColor", cfg.MsgHeadingColor, settings, false);
                SaveOptionalSetting("MessageHeadingFontColor", cfg.MsgHeadingTextColor, settings, false);
            }

            SaveCustomText(cfg.CustomisedText, settings);
        }

        /// <summary>
        /// Writes the newer branding keys; the Display flags are always written as On/Off, while
        /// each URL or colour is removed when null or empty.
        /// </summary>
        private static void SaveBrandingConfiguration50(IBrandingConfiguration50 cfg50, ConfigurationDataMap settings) {
            SaveOptionalSetting("HeadingHomePage", cfg50.HeadingHomePageURL, settings, false);
            settings["DisplayBrandingImage"] = OnOffString(cfg50.DisplayBrandingImage);
            SaveOptionalSetting("BrandingImage", cfg50.BrandingImageURL, settings, false);
            SaveOptionalSetting("CompactHeaderImage", cfg50.CompactHeaderImageURL, settings, false);
            settings["DisplayContentBgImage"] = OnOffString(cfg50.DisplayContentBgImage);
            SaveOptionalSetting("ContentBgImage", cfg50.ContentBgImage, settings, false);
            SaveOptionalSetting("ContentBgColor", cfg50.ContentBgColor, settings, false);
            SaveOptionalSetting("ContentFontColor", cfg50.ContentFontColor, settings, false);
            SaveOptionalSetting("NavCurrentLinkFontColor", cfg50.NavCurrentLinkFontColor, settings, false);
            SaveOptionalSetting("NavCurrentLinkBgColor", cfg50.NavCurrentLinkBgColor, settings, false);
            settings["DisplayNavCurrentLinkBgImage"] = OnOffString(cfg50.DisplayNavCurrentLinkBgImage);
            SaveOptionalSetting("NavCurrentLinkBgImage", cfg50.NavCurrentLinkBgImageURL, settings, false);
            SaveOptionalSetting("NavLinkFontColor", cfg50.NavLinkFontColor, settings, false);
            SaveOptionalSetting("NavLinkBgColor", cfg50.NavLinkBgColor, settings, false);
            settings["DisplayNavLinkBgImage"] = OnOffString(cfg50.DisplayNavLinkBgImage);
            SaveOptionalSetting("NavLinkBgImage", cfg50.NavLinkBgImageURL, settings, false);
        }

        private static void SaveClearTypeRemotingConfiguration(IClearTypeRemotingConfiguration cfg, ConfigurationDataMap settings) {
            settings["AllowFontSmoothing"] = OnOffString(cfg.AllowFontSmoothing);
        }

        /// <summary>
        /// An ICustomText45 object stores one default-locale key, any other stores separate welcome
        /// and footer default-locale keys. ICustomText50 objects also get the per-page message
        /// lists, and every object gets the welcome and footer lists.
        /// </summary>
        private static void SaveCustomText(ICustomText cfg, ConfigurationDataMap settings) {
            if (cfg is ICustomText45) {
                ICustomText45 cfg45 = (ICustomText45)cfg;
                SaveOptionalSetting("DefaultCustomTextLocale", cfg45.CustomTextDefaultLocale, settings, false);
            } else {
                SaveOptionalSetting("DefaultWelcomeMessageLocale", cfg.WelcomeMsgDefaultLocale, settings, false);
                SaveOptionalSetting("FooterTextDefaultLocale", cfg.FooterTextDefaultLocale, settings, false);
            }

            if (cfg is ICustomText50) {
                ICustomText50 cfg50 = (ICustomText50)cfg;

                SaveCustomTextList(cfg50.PreLoginTitleList, "PreLoginMessageTitle_", settings);
                SaveCustomTextList(cfg50.PreLoginMessageList, "PreLoginMessageText_", settings);
                SaveCustomTextList(cfg50.PreLoginButtonList, "PreLoginMessageButton_", settings);

                SaveCustomTextList(cfg50.LoginTitleList, "LoginTitle_", settings);
                SaveCustomTextList(cfg50.LoginSysMsgList, "LoginSysMessage_", settings);

                SaveCustomTextList(cfg50.AccessPointTitleList, "AppNavLinkTitle_", settings);
                SaveCustomTextList(cfg50.AccessPointSysMsgList, "AppSysMessage_", settings);
                SaveCustomTextList(cfg50.AccessPointWelcomeMsgList, "AppWelcomeMessage_", settings);

                SaveCustomTextList(cfg50.MessagesWelcomeMsgList, "MessagesWelcomeMessage_", settings);
                SaveCustomTextList(cfg50.MessagesTitleList, "MessagesNavLinkTitle_", settings);
            }

            SaveCustomTextList(cfg.WelcomeMsgList, "WelcomeMessage_", settings);
            SaveCustomTextList(cfg.FooterTextList, "FooterText_", settings);
        }

        /// <summary>
        /// Each locale's text is stored under the prefix plus the locale name, so "WelcomeMessage_"
        /// with locales "de" and "en" yields WelcomeMessage_de and WelcomeMessage_en. All keys
        /// already starting with the prefix are removed first, so locales dropped from the list
        /// disappear from the map.
        /// </summary>
        private static void SaveCustomTextList(SortedList<String,String> customTextList, String prefix, ConfigurationDataMap settings) {

            StringCollection keysToRemove = settings.GetKeysStartsWith(prefix);
            foreach (String key in keysToRemove) {
                settings.Remove(key);
            }

            // Empty strings are accepted here (last argument true), so a locale whose text is ""
            // keeps its key with an empty value; only a null text removes it.
            foreach (String locale in customTextList.Keys) {
                SaveOptionalSetting(prefix + locale, customTextList[locale], settings, true);
            }
        }

        /// <summary>
        /// Writes the shared UI keys first, then either the WI50 keys for search, hints, view
        /// styles, folder persistence, tabs and site mode, or, for older objects, the application
        /// column keys.
        /// </summary>
        private static void SaveWIUIConfiguration(IWIUIConfiguration cfg, ConfigurationDataMap settings) {
            SaveUIConfiguration(cfg, settings);

            if (cfg is IWIUIConfiguration50) {
                IWIUIConfiguration50 cfg50 = (IWIUIConfiguration50)cfg;

                settings["ShowSearch"] = OnOffString(cfg50.ShowSearch);
                settings["AllowCustomizeShowSearch"] = OnOffString(cfg50.AllowCustomizeShowSearch);
                OnOffString(cfg50.ShowHints);
                settings["ShowHints"] = OnOffString(cfg50.ShowHints);
                settings["AllowCustomizeShowHints"] = OnOffString(cfg50.AllowCustomizeShowHints);
                settings["ShowRefresh"] = OnOffString(cfg50.ShowRefresh);
                settings["DefaultViewStyle"] = ViewStyleString(cfg50.DefaultViewStyle);
                // View styles are joined in the order the configuration lists them; the compact
                // list below is built the same way in a fresh ArrayList.
                ArrayList viewStyles = new ArrayList();
                foreach (ViewStyleType viewStyleItem in cfg50.ViewStyles) {
                    viewStyles.Add(ViewStyleString(viewStyleItem));
                }
                settings["ViewStyles"] = String.Join(",", (string[])viewStyles.ToArray(typeof(string)));

                settings["DefaultCompactViewStyle"] = ViewStyleString(cfg50.DefaultCompactViewStyle);
                viewStyles = new ArrayList();
                foreach (ViewStyleType viewStyleItem in cfg50.CompactViewStyles) {
                    viewStyles.Add(ViewStyleString(viewStyleItem));
                }
                settings["CompactViewStyles"] = String.Join(",", (string[])viewStyles.ToArray(typeof(string)));

                settings["PersistFolderLocation"] = OnOffString(cfg50.PersistFolderLocation);
                settings["AllowCustomizePersistFolderLocation"] = OnOffString(cfg50.AllowCustomizePersistFolderLocation);

                // All AppTab keys are removed before writing, so a shorter tab list leaves no old
                // AppTabN behind: with AppTab1 to AppTab4 present and AllResources chosen, only
                // AppTab1 remains.
                StringCollection keysToRemove = settings.GetKeysStartsWith("AppTab");
                foreach (String key in keysToRemove) {
                    settings.Remove(key);
                }

                if (cfg50.TabLayout == TabLayout.AllResources) {
                    settings["AppTab1"] = "AllResources";
                }
                else {
                    IList<StandardTab> tabs = cfg50.TabOrder;
                    // Tab keys are 1-based while the list is 0-based, so tabs[0] goes to AppTab1
                    // and the last tab to AppTab{Count}.
                    for (int i = 1; i <= tabs.Count; i++) {
                        settings["AppTab" + i] = UIParseUtils.standardTabToConfKey(tabs[i-1]);
                    }
                }

                // Both values use the enum's ToString(), so the stored text is the enum member
                // name.
                settings["UserInterfaceMode"] = cfg50.SiteLayoutMode.ToString();
                settings["UserInterfaceBranding"] = cfg50.SiteBrandingType.ToString();
            }
            else {
                settings["AllowCustomizeAppColumns"] = OnOffString(cfg.AllowCustomizeAppColumns);
                settings["AppColumns"] = cfg.NumAppColumns.ToString();
            }
        }

        private static void SaveMCMUIConfiguration(MCMUIConfiguration cfg, ConfigurationDataMap settings) {
            SaveUIConfiguration(cfg, settings);
        }

        /// <summary>
        /// Shared by the WI and MCM UI savers; the error callback URL is removed when null or
        /// empty.
        /// </summary>
        private static void SaveUIConfiguration(IUIConfiguration cfg, ConfigurationDataMap settings) {
            settings["AllowCustomizeLayout"] = OnOffString(cfg.AllowCustomizeLayout);
            settings["UserInterfaceLayout"] = LayoutTypeString(cfg.SiteLayout);
            SaveOptionalSetting("ErrorCallbackURL", cfg.ErrorCallbackURL, settings, false);
        }


        /// <summary>
        /// Dispatches to the most specific saver the object supports, testing 50, then 45, then 41,
        /// and falling back to the 40 saver. Each newer saver builds on the older one, so the more
        /// specific check must come first.
        /// </summary>
        private static void SaveWIAuthenticationConfiguration(IAuthenticationConfiguration cfg, ConfigurationDataMap settings) {
            if (cfg is IAuthenticationConfiguration50) {
                SaveAuthenticationConfiguration50((IAuthenticationConfiguration50)cfg, settings);
            }
            else if (cfg is IAuthenticationConfiguration45) {
                SaveAuthenticationConfiguration45((IAuthenticationConfiguration45)cfg, settings);
            }
            else if (cfg is IAuthenticationConfiguration41) {
                SaveAuthenticationConfiguration41((IAuthenticationConfiguration41)cfg, settings);
            }
            else {
                SaveAuthenticationConfiguration40(cfg, settings);
            }
        }

        /// <summary>
        /// Saves the base authentication settings and then the method list, which DoSaveAuthMethods
        /// turns into "Explicit" when no method is enabled.
        /// </summary>
        private static void SaveAuthenticationConfiguration40(IAuthenticationConfiguration cfg, ConfigurationDataMap settings) {
            SaveCommonAuthConfig40(cfg, settings);

            List<String> auths = new List<String>();
            AddEnabledAuthMethods40(cfg, auths);

            SaveAuthMethods(auths, settings);
        }

        private static void SaveAuthenticationConfiguration41(IAuthenticationConfiguration41 cfg, ConfigurationDataMap settings) {
            SaveCommonAuthConfig41(cfg, settings);

            List<String> auths = new List<String>();
            AddEnabledAuthMethods41(cfg, auths);
            SaveAuthMethods(auths, settings);
        }

        /// <summary>
        /// The 45 saver also runs for 50 objects; in that case the method list is stored under
        /// WIAuthenticationMethods, otherwise under AuthenticationMethods.
        /// </summary>
        private static void SaveAuthenticationConfiguration45(IAuthenticationConfiguration45 cfg, ConfigurationDataMap settings) {
            SaveCommonAuthConfig45(cfg, settings);

            List<String> auths = new List<String>();
            AddEnabledAuthMethods45(cfg, auths);

            if (cfg is IAuthenticationConfiguration50) {
                SaveAuthMethods50(cfg, auths, settings);
            }
            else {
                SaveAuthMethods(auths, settings);
            }
        }

        /// <summary>
        /// Runs the full 45 save first and then adds the auto-login flags and AuthenticationPoint.
        /// An AccessGateway point must also implement IAuthPointAG45 for the cast below. A point of
        /// none of the five tested types leaves AuthenticationPoint unchanged.
        /// </summary>
        private static void SaveAuthenticationConfiguration50(IAuthenticationConfiguration50 cfg, ConfigurationDataMap settings) {
            SaveAuthenticationConfiguration45(cfg, settings);
            settings["AllowCustomizeAutoLogin"] = OnOffString(cfg.AllowCustomizeAutoLogin);
            settings["AutoLoginDefault"] = OnOffString(cfg.AutoLogin);

            if (cfg.AuthPoint is IAuthPointWI) {
                settings["AuthenticationPoint"] = "WebInterface";
            }
            else if (cfg.AuthPoint is IAuthPointAG) {
                settings["AuthenticationPoint"] = "AccessGateway";
                IAuthPointAG45 ag45 = (IAuthPointAG45)cfg.AuthPoint;
                settings["AGEPromptPassword"] = OnOffString(ag45.PromptPassword);
                settings["AGEWebServiceUrl"] = ag45.AuthServiceURL;
            }
            else if (cfg.AuthPoint is IAuthPointADFS) {
                IAuthPointADFS adfs = (IAuthPointADFS)cfg.AuthPoint;
                settings["AuthenticationPoint"] = "ADFS";
                settings["LogoffFederationService"] = OnOffString(adfs.GlobalLogOff);
            }
            else if (cfg.AuthPoint is IAuthPoint3rdParty) {
                settings["AuthenticationPoint"] = "3rdParty";
            }
            else if (cfg.AuthPoint is IAuthPointWebServer) {
                settings["AuthenticationPoint"] = "WebServer";
            }
        }

        /// <summary>
        /// Writes the explicit UDP and NDS settings, the two-factor settings, the Kerberos flag,
        /// the NDS login type and the password-change policy. LoginType is "NDS" when NDS explicit
        /// login is enabled and removed otherwise; DoSaveAuthMethods may remove it again when no
        /// method is enabled.
        /// </summary>
        private static void SaveCommonAuthConfig40(IAuthenticationConfiguration cfg, ConfigurationDataMap settings) {
            SaveExplicitUDPAuthSettings(cfg.ExplicitUDP, settings);

            SaveExplicitNDSAuthSettings(cfg.ExplicitNDS, settings);

            // The two-factor settings are read from the NDS explicit configuration object passed
            // here.
            SaveTwoFactor(cfg.ExplicitNDS, settings);

            settings["TwoFactorPasswordIntegration"] = OnOffString(cfg.TwoFactorPasswordIntegration);
            settings["TwoFactorUseFullyQualifiedUserNames"] = OnOffString(cfg.TwoFactorUseFullyQualifiedUserNames);

            settings["EnableKerberosToMPS"] = OnOffString(cfg.SingleSignOn.UseKerberos);

            if (cfg.ExplicitNDS.Enabled) {
                settings["LoginType"] = "NDS";
            } else {
                settings.Remove("LoginType");
            }

            settings["AllowUserPasswordChange"] = AllowChangePasswordString(cfg.ExplicitNDS.PasswordChangePolicy);
        }

        /// <summary>
        /// Adds the AccessGateway web service URL on top of the 40 settings when the auth point is
        /// an IAuthPointAG.
        /// </summary>
        private static void SaveCommonAuthConfig41(IAuthenticationConfiguration41 cfg, ConfigurationDataMap settings) {
            SaveCommonAuthConfig40(cfg, settings);

            if (cfg.AuthPoint is IAuthPointAG) {
                settings["AGEWebServiceUrl"] = ((IAuthPointAG)cfg.AuthPoint).AuthServiceURL;
            }
        }

        /// <summary>
        /// Adds the 45 UDP settings and the AccessGateway password-prompt and federation log-off
        /// flags on top of the 41 settings.
        /// </summary>
        private static void SaveCommonAuthConfig45(IAuthenticationConfiguration45 cfg, ConfigurationDataMap settings) {
            SaveCommonAuthConfig41(cfg, settings);

            SaveExplicitUDPAuth45(cfg, settings);

            if (cfg.AuthPoint is IAuthPointAG45) {
                IAuthPointAG45 ag45 = (IAuthPointAG45)cfg.AuthPoint;
                settings["AGEPromptPassword"] = OnOffString(ag45.PromptPassword);
            }

            if (cfg.AuthPoint is IAuthPointADFS) {
                IAuthPointADFS adfs = (IAuthPointADFS)cfg.AuthPoint;
                settings["LogoffFederationService"] = OnOffString(adfs.GlobalLogOff);
            }
        }

        /// <summary>
        /// Writes nothing unless the UDP settings implement IExplicitUDPAuth45. CredentialFormat
        /// becomes "UPN" or "DomainUsername" for those policies and "All" for any other, and
        /// DomainSelection is removed when no display domains are configured.
        /// </summary>
        private static void SaveExplicitUDPAuth45(IAuthenticationConfiguration45 cfg, ConfigurationDataMap settings) {

            if (cfg.ExplicitUDP is IExplicitUDPAuth45) {
                IExplicitUDPAuth45 cfg45 = (IExplicitUDPAuth45)cfg.ExplicitUDP;
                String credentialFormat = "All";
                if (cfg45.CredentialFormatPolicy == CredentialFormat.UPN) {
                    credentialFormat = "UPN";
                }
                else if (cfg45.CredentialFormatPolicy == CredentialFormat.DomainUsername) {
                    credentialFormat = "DomainUsername";
                }

                settings["CredentialFormat"] = credentialFormat;
                settings["ShowPasswordExpiryWarning"] = PasswordExpiryWarningString(cfg45.PasswordExpiryWarning);
                settings["PasswordExpiryWarningPeriod"] = cfg45.PasswordExpiryWarningPeriod.ToString();
                if (cfg45.DisplayDomains.Count > 0) {
                    settings["DomainSelection"] = String.Join(",", cfg45.DisplayDomains.ToArray());
                }
                else {
                    settings.Remove("DomainSelection");
                }
            }
        }

        /// <summary>
        /// Appends enabled methods in a fixed order; NDS and UDP explicit login together add a
        /// single "Explicit" entry.
        /// </summary>
        private static void AddEnabledAuthMethods40(IAuthenticationConfiguration cfg, IList auths) {
            if (cfg.Anonymous.Enabled) {
                auths.Add("Anonymous");
            }

            if (cfg.ExplicitNDS.Enabled || cfg.ExplicitUDP.Enabled) {
                auths.Add("Explicit");
            }

            if (cfg.SmartCardSingleSignOn.Enabled) {
                auths.Add("CertificateSingleSignOn");
            }

            if (cfg.SmartCard.Enabled) {
                auths.Add("Certificate");
            }

            if (cfg.SingleSignOn.Enabled) {
                auths.Add("SingleSignOn");
            }
        }

        /// <summary>
        /// With an AccessGateway auth point the list built so far is discarded and replaced by the
        /// single entry AGEPassthrough.
        /// </summary>
        private static void AddEnabledAuthMethods41(IAuthenticationConfiguration41 cfg, IList auths) {
            AddEnabledAuthMethods40(cfg, auths);

            if (cfg.AuthPoint is IAuthPointAG) {
                auths.Clear();
                auths.Add("AGEPassthrough");
            } else {
                auths.Remove("AGEPassthrough");
            }
        }

        /// <summary>
        /// Runs after the 41 step, so an ADFS auth point replaces whatever that step produced with
        /// the single entry Federated.
        /// </summary>
        private static void AddEnabledAuthMethods45(IAuthenticationConfiguration45 cfg, IList auths) {
            AddEnabledAuthMethods41(cfg, auths);

            if (cfg.AuthPoint is IAuthPointADFS) {
                auths.Clear();
                auths.Add("Federated");
            }
        }

        private static void SaveAuthMethods(List<String> auths, ConfigurationDataMap settings) {
            DoSaveAuthMethods("AuthenticationMethods", auths, settings);
        }

        /// <summary>
        /// Only a WebInterface auth point keeps its list; any other point passes an empty list,
        /// which DoSaveAuthMethods stores as "Explicit" while also removing LoginType.
        /// </summary>
        private static void SaveAuthMethods50(IAuthenticationConfiguration45 cfg, List<String> auths, ConfigurationDataMap settings) {
            if (cfg.AuthPoint is IAuthPointWI) {
                DoSaveAuthMethods("WIAuthenticationMethods", auths, settings);
            }
            else {
                DoSaveAuthMethods("WIAuthenticationMethods", new List<String>(), settings);
            }
        }

        /// <summary>
        /// An empty list is changed in place to hold "Explicit" and LoginType is removed; otherwise
        /// the entries are comma-joined, so ["Anonymous","SingleSignOn"] becomes
        /// "Anonymous,SingleSignOn".
        /// </summary>
        private static void DoSaveAuthMethods(String authMethodsName, List<String> auths, ConfigurationDataMap settings) {
            if (auths.Count == 0) {
                auths.Add("Explicit");
                settings.Remove("LoginType");
            }

            settings[authMethodsName] = String.Join(",", auths.ToArray());
        }

        /// <summary>
        /// All workspace control keys are always written; the reconnect options go through
        /// ReconnectOptionString, which throws on unknown values.
        /// </summary>
        private static void SaveWorkspaceControlConfiguration(IWorkspaceControlConfiguration cfg, ConfigurationDataMap settings) {
            settings["EnableWorkspaceControl"] = OnOffString(cfg.Enabled);
            settings["EnableLogoffApplications"] = OnOffString (cfg.LogOffAppsEnabled);
            settings["AllowCustomizeLogoff"] = OnOffString(cfg.AllowCustomizeLogOff);
            settings["AllowCustomizeReconnectAtLogin"] = OnOffString(cfg.AllowCustomizeReconnectAtLogin);
            settings["AllowCustomizeReconnectButton"] = OnOffString(cfg.AllowCustomizeReconnectButton);

            settings["ReconnectAtLogin"] = ReconnectOptionString(cfg.ReconnectAtLogin);
            settings["ReconnectButton"] = ReconnectOptionString(cfg.ReconnectButton);
        }

        /// <summary>
        /// Writes the self-service URL and the unlock and reset flags only for IWIConfiguration45
        /// objects; for others these keys keep any earlier value.
        /// </summary>
        private static void SaveAccountSelfServiceConfiguration(IWIConfiguration cfg, ConfigurationDataMap settings) {

            IWIConfiguration45 cfg45 = cfg as IWIConfiguration45;
            if (cfg45 != null) {
                WI.Configuration.AccountSelfService.IAccountSelfServiceConfiguration accountSelfServiceCfg = cfg45.AccountSelfServiceConfiguration;

                settings["AccountSelfServiceUrl"] = accountSelfServiceCfg.AccountSelfServiceUrl;
                settings["AllowUserAccountUnlock"] = OnOffString(accountSelfServiceCfg.AllowUserAccountUnlock);
                settings["AllowUserPasswordReset"] = OnOffString(accountSelfServiceCfg.AllowUserPasswordReset);
            }
        }

        /// <summary>
        /// Writes the keys shared by all three products in a fixed order: global settings, farms,
        /// DMZ routing, client proxy, diagnostic logging and application deployment.
        /// </summary>
        public static void SaveCommonSettings(Configuration cfg, ConfigurationDataMap settings) {
            SaveGlobalConfiguration(cfg.GlobalConfig, settings);
            SaveFarmConfigs(cfg, settings);
            SaveDMZRoutingPolicy(cfg.DMZRoutingPolicy, settings);
            SaveClientProxyPolicy(cfg, settings);
            SaveDiagnosticLoggingConfiguration(cfg.DiagnosticLogging, settings);
            SaveApplicationDeploymentConfiguration(cfg, settings);
        }

        /// <summary>
        /// Writes the WI-only keys; the 45 and 50 sections are chosen by as-casts to the concrete
        /// WIConfiguration45 and WIConfiguration50 classes, then branding, UI, authentication,
        /// workspace control and self-service follow for every WI object.
        /// </summary>
        public static void SaveWISettings(WIConfiguration cfg, ConfigurationDataMap settings) {
            settings["AllowCustomizeSettings"] = OnOffString(cfg.AllowCustomizeSettings);
            settings["KioskMode"] = OnOffString(cfg.KioskMode);

            WIConfiguration45 cfg45 = cfg as WIConfiguration45;
            if (cfg45 != null) {
                settings["EnablePassthroughURLs"] = OnOffString(cfg45.EnablePassthroughURLs);

                const int SECONDS_IN_MINUTE = 60;
                // The web session timeout is held in seconds and stored in minutes, rounded up:
                // 1800 seconds gives 1859 / 60 = 30, and 1801 gives 1860 / 60 = 31.
                int mins = (cfg45.WebSessionTimeout + (SECONDS_IN_MINUTE - 1)) / SECONDS_IN_MINUTE;
                settings["WebSessionTimeout"] = mins.ToString();
            }

            WIConfiguration50 cfg50 = cfg as WIConfiguration50;
            if (cfg50 != null) {
                SaveClearTypeRemotingConfiguration(cfg50.ClearTypeRemotingConfiguration, settings);
            }

            SaveBrandingConfiguration(cfg.BrandingConfiguration, settings);
            SaveWIUIConfiguration(cfg.UIConfiguration, settings);
            SaveWIAuthenticationConfiguration(cfg.AuthenticationConfiguration, settings);
            SaveWorkspaceControlConfiguration(cfg.WorkspaceControlConfiguration, settings);
            SaveAccountSelfServiceConfiguration(cfg, settings);
        }

        /// <summary>
        /// Writes the PNA-only keys, then the authentication settings through the 50, 45 or 40
        /// saver, then the 42, 46 and 50 extras. The three extra checks are independent, so an
        /// object matching several types gets every matching section.
        /// </summary>
        static void SavePNASettings(PNAConfiguration cfg, ConfigurationDataMap settings) {
            settings["DisablePNAgentLocalConfigCheck"] = OnOffString(cfg.LocalConfigCheckDisabled);
            settings["PNAgentMaxRequestBytes"] = cfg.MaxRequestBytes.ToString();

            // == SAME AS WI == START
            if (cfg.AuthenticationConfiguration is IAuthenticationConfiguration50) {
                SaveAuthenticationConfiguration50((IAuthenticationConfiguration50)cfg.AuthenticationConfiguration, settings);
            }
            else if (cfg.AuthenticationConfiguration is IAuthenticationConfiguration45) {
                SaveAuthenticationConfiguration45((IAuthenticationConfiguration45)cfg.AuthenticationConfiguration, settings);
            }
            else {
                SaveAuthenticationConfiguration40(cfg.AuthenticationConfiguration, settings);
            }
            // == SAME AS WI == END

            PNAConfiguration42 cfg42 = cfg as PNAConfiguration42;
            if (cfg42 != null) {
                SavePNASettings42(cfg42, settings);
            }

            PNAConfiguration46 cfg46 = cfg as PNAConfiguration46;
            if (cfg46 != null) {
                SavePNASettings46(cfg46, settings);
            }

            PNAConfiguration50 cfg50 = cfg as PNAConfiguration50;
            if (cfg50 != null) {
                SavePNASettings50(cfg50, settings);
            }
        }

        private static void SavePNASettings42(PNAConfiguration42 cfg, ConfigurationDataMap settings) {
            settings["EnableFileTypeAssociation"] = OnOffString(cfg.EnableFileTypeAssociation);
        }

        /// <summary>
        /// Maps the change-password method to "Proxy" or "Direct-With-Fallback", using
        /// "Direct-Only" for any other value.
        /// </summary>
        private static void SavePNASettings46(PNAConfiguration46 cfg, ConfigurationDataMap settings) {
            String changePasswordMethod = "Direct-Only";
            if (cfg.ChangePasswordMethod == Obrotro.WI.Configuration.PNAClient.Authentication.ChangePasswordMethod.Proxy) {
                changePasswordMethod = "Proxy";
            }
            else if (cfg.ChangePasswordMethod == Obrotro.WI.Configuration.PNAClient.Authentication.ChangePasswordMethod.DirectWithFallback) {
                changePasswordMethod = "Direct-With-Fallback";
            }
            settings["PNAChangePasswordMethod"] = changePasswordMethod;
        }

        private static void SavePNASettings50(PNAConfiguration50 cfg50, ConfigurationDataMap settings) {
            SaveClearTypeRemotingConfiguration(cfg50.ClearTypeRemotingConfiguration, settings);
        }

        /// <summary>
        /// The UI configuration is cast to the concrete MCMUIConfiguration before the shared UI
        /// keys are written.
        /// </summary>
        static void SaveMCMSettings(MCMConfiguration cfg, ConfigurationDataMap settings) {
            settings["KioskMode"] = OnOffString(cfg.KioskMode);
            SaveBrandingConfiguration(cfg.BrandingConfiguration, settings);
            SaveMCMUIConfiguration((MCMUIConfiguration)cfg.UIConfiguration, settings);
        }

        /// <summary>
        /// Chooses the keyword from the type of the gateway's internal route, but reads the
        /// alternate-address flag from sgRoute.SimpleRoute. An internal route of any other type
        /// throws ConfigurationException.
        /// </summary>
        private static String SGRouteString(SGConnectionRoute sgRoute, ConfigurationDataMap settings) {
            IConnectionRoute internalRoute = sgRoute.InternalRoute;
            if (internalRoute is SimpleConnectionRoute) {
                ISimpleConnectionRoute sr = sgRoute.SimpleRoute;
                if (sr.UseAlternateAddress) {
                    return "SGAlternate";
                }
                else {
                    return "SG";
                }
            }
            else if (internalRoute is AddressTranslationMap) {
                return "SGTranslated";
            }
            throw new ConfigurationException("Unexpected connectionRoute type: " + internalRoute.GetType());
        }

        /// <summary>
        /// The root certificate key is removed when empty. Packages are listed in a fixed order
        /// with the key names spelled as written here; with none enabled JavaClientPackages is
        /// still written, as an empty string.
        /// </summary>
        private static void SaveJavaClient(JavaClient jc, ConfigurationDataMap settings) {
            if (jc.RootCertificate == null || jc.RootCertificate.Length == 0) {
                settings.Remove("JavaClientRootCertificate");
            }
            else {
                settings["JavaClientRootCertificate"] = jc.RootCertificate;
            }

            ArrayList packages = new ArrayList();

            if (jc.AudioPackageEnabled)
                packages.Add("Audio");

            if (jc.ClientDriveMappingPackageEnabled)
                packages.Add("ClientDriveMapping");

            if (jc.ClipboardPackageEnabled)
                packages.Add("ClipBoard");

            if (jc.ConfigUIPackageEnabled)
                packages.Add("ConfigUI");

            if (jc.PrinterMappingPackageEnabled)
                packages.Add("PrinterMapping");

            if (jc.SecureICAPackageEnabled)
                packages.Add("SecureICA");

            if (jc.SSLPackageEnabled)
                packages.Add("SSL");

            if (jc.ZeroLatenceyPackageEnabled)
                packages.Add("ZeroLatency");

            settings["JavaClientPackages"] = String.Join(",", (string[])packages.ToArray(typeof(string)));
        }

        /// <summary>
        /// Returns "Default" when the platform has no captions, whether the call returns null or an
        /// empty sequence; otherwise each caption becomes "caption&amp;link", so two captions give
        /// "c1&amp;l1,c2&amp;l2".
        /// </summary>
        private static String GetInstallCaptions (IInstallCaptionConfiguration cfg, ClientPlatform platform) {
            String caption = "Default";
            IEnumerable captions = cfg.GetInstallCaptions(platform);
            if (captions != null) {
                ArrayList captionList = new ArrayList();
                foreach (InstallCaption cap in captions) {
                    captionList.Add(InstallCaptionString(cap));
                }

                if (captionList.Count > 0) {
                    caption = String.Join(",", (String[])captionList.ToArray(typeof(String)));
                }
            }
            return caption;
        }

        /// <summary>
        /// Chooses one two-factor method by priority, RADIUS, then SafeWord, then SecurID, then the
        /// custom method's name, and removes the key when none is enabled. The custom method's name
        /// is stored whenever it is non-empty, even if that method is not enabled. RADIUS bypass,
        /// load-balancing, timeout and server keys are written in every case.
        /// </summary>
        static void SaveTwoFactor(IExplicitAuth auth, ConfigurationDataMap settings) {
            String twoFactor = null;

            if (auth.RADIUS.Enabled) {
                twoFactor = "RADIUS";
            }
            else if (auth.SafeWord.Enabled) {
                twoFactor = "SafeWord";
            }
            else if (auth.SecurID.Enabled) {
                twoFactor = "SecurID";
            }
            else if (auth.CustomTwoFactor.Enabled) {
                twoFactor = auth.CustomTwoFactor.Name;
            }

            if (twoFactor == null) {
                settings.Remove("AdditionalExplicitAuthentication");
            }
            else {
                settings["AdditionalExplicitAuthentication"] = twoFactor;
            }

            if (!String.IsNullOrEmpty(auth.CustomTwoFactor.Name)) {
                settings["CustomAdditionalExplicitAuthenticationName"] = auth.CustomTwoFactor.Name;
            }

            const int SECONDS_IN_MINUTE = 60;

            IRADIUSAuth radius = auth.RADIUS;
            // Failed-server duration rounded up from seconds to minutes, e.g. 61 seconds gives (61
            // + 59) / 60 = 2.
            int radBypassMin = (radius.FailedServerDuration + (SECONDS_IN_MINUTE - 1)) / SECONDS_IN_MINUTE;
            settings["BypassFailedRadiusServerDuration"] = radBypassMin.ToString();
            settings["EnableRadiusServerLoadBalancing"] = OnOffString(radius.LoadBalancingEnabled);
            settings["RadiusRequestTimeout"] = radius.RequestTimeout.ToString();

            ArrayList servers = new ArrayList();
            foreach (ServiceAddress address in radius.Servers) {
                // A server on port 1812 is rewritten with port 0, which makes ServiceAddressString
                // emit the host alone; host r1 on port 2000 is stored as "r1:2000" but on port
                // 1812 as "r1".
                if (address.Port == 1812) {
                    servers.Add(ServiceAddressString(new ServiceAddress(address.Host, 0)));
                }
                else {
                    servers.Add(ServiceAddressString(address));
                }

            }
            if (servers.Count > 0) {
                settings["RadiusServers"] = String.Join(",", (String[])servers.ToArray(typeof(string)));
            } else {
                settings.Remove("RadiusServers");
            }
        }

        /// <summary>
        /// The tree name is removed when empty; the context and lookup-server sequences are copied
        /// into lists so their count decides between a comma-joined value and removing the key.
        /// </summary>
        static void SaveExplicitNDSAuthSettings(IExplicitNDSAuth nds, ConfigurationDataMap settings) {
            if (nds.TreeName == null || nds.TreeName.Length == 0) {
                settings.Remove("NDSTreeName");
            }
            else {
                settings["NDSTreeName"] = nds.TreeName;
            }

            ArrayList cs = new ArrayList();
            foreach (String c in nds.ContextList) {
                cs.Add(c);
            }

            if (cs.Count > 0) {
                settings["SearchContextList"] = String.Join(",", (String[])cs.ToArray(typeof(string)));
            } else {
                settings.Remove("SearchContextList");
            }

            ArrayList ss = new ArrayList();
            foreach (String s in nds.ContextServerList) {
                ss.Add(s);
            }

            if (ss.Count > 0) {
                settings["NDSContextLookupServers"] = String.Join(",", (String[])ss.ToArray(typeof(string)));
            } else {
                settings.Remove("NDSContextLookupServers");
            }

            settings["NDSContextLookupLoadbalancing"] = OnOffString(nds.ContextServerLoadBalance);
        }

        /// <summary>
        /// Both flags are always written, while the domain and UPN suffix lists are comma-joined
        /// when non-empty and removed when empty.
        /// </summary>
        static void SaveExplicitUDPAuthSettings(IExplicitUDPAuth udp, ConfigurationDataMap settings) {
            settings["HideDomainField"] = OnOffString(udp.DomainFieldHidden);
            settings["RestrictDomains"] = OnOffString(udp.DomainsRestricted);
            if (udp.Domains.Count > 0) {
                settings["LoginDomains"] = String.Join(",", udp.Domains.ToArray());
            } else {
                settings.Remove("LoginDomains");
            }

            if (udp.UPNSuffixes.Count > 0) {
                settings["UPNSuffixes"] = String.Join(",", udp.UPNSuffixes.ToArray());
            } else {
                settings.Remove("UPNSuffixes");
            }
        }

        /// <summary>
        /// Null always removes the key; "" removes it only when acceptEmptyValue is false and is
        /// stored as an empty value when it is true; any other string is stored as given.
        /// </summary>
        static void SaveOptionalSetting(String settingKey, String settingValue, ConfigurationDataMap settings, Boolean acceptEmptyValue) {

            Boolean removeSetting = (settingValue == null || ((settingValue.Length == 0) && !acceptEmptyValue));

            if (removeSetting) {
                settings.Remove(settingKey);
            }
            else {
                settings[settingKey] = settingValue;
            }
        }

        /// <summary>
        /// Renders a condition as "subnet/mask" using each value's ToString(); a SocketException
        /// raised while doing so is turned into ConfigurationException.
        /// </summary>
        private static String AddressConditionString(IAddressMaskCondition condition) {
            try {
                String subnetStr = condition.Subnet.ToString();
                String maskStr = condition.Mask.ToString();
                return subnetStr + "/" + maskStr;
            } catch (SocketException) {
                throw new ConfigurationException("Could not resolve address condition");
            }
        }

        /// <summary>
        /// Writes each rule as an internal, external pair in one flat list,
        /// "&lt;internal&gt;,&lt;external&gt;,&lt;internal&gt;,&lt;external&gt;", and removes the
        /// key when the map has no rules. Both addresses must be ServiceAddress instances for the
        /// casts to succeed.
        /// </summary>
        static void SaveAddressTranslationMapString(String name, IAddressTranslationMap atm, ConfigurationDataMap settings) {

            ArrayList list = new ArrayList();
            foreach (IAddressTranslationRule atr in atm.Rules) {
                list.Add(ServiceAddressString((ServiceAddress)atr.InternalAddress));
                list.Add(ServiceAddressString((ServiceAddress)atr.ExternalAddress));
            }

            if (list.Count > 0) {
                settings[name] = String.Join(",", (String[])list.ToArray(typeof(string)));
            }
            else {
                settings.Remove(name);
            }
        }

        /// <summary>
        /// Maps each transport to its upper-case name; any other enum value throws
        /// ConfigurationException.
        /// </summary>
        static String XMLServiceTransportString(XMLServiceTransport xst) {
            switch (xst) {
                case XMLServiceTransport.HTTP : {
                    return "HTTP";
                } 
                case XMLServiceTransport.HTTPS : {
                    return "HTTPS";
                }
                case XMLServiceTransport.SSL : {
                    return "SSL";
                }
                default: {
                    throw new ConfigurationException("Unknown Xml service transport: " + xst);
                }
            }
        }

        /// <summary>
        /// DNS and IP addressing map to "dns" and "ipv4", with a "-port" suffix for the port
        /// variants; unknown values throw.
        /// </summary>
        static String AddressResolutionTypeString(WI.Configuration.MPSAddressingType mat) {
            switch (mat) {
                case (WI.Configuration.MPSAddressingType.DNS) : {
                                 return "dns";
                                                      } 
                case (WI.Configuration.MPSAddressingType.DNSPort) : {
                                 return "dns-port";
                                                            }
                case (WI.Configuration.MPSAddressingType.IP) : {
                                 return "ipv4";
                                                        }
                case (WI.Configuration.MPSAddressingType.IPPort) : {
                                 return "ipv4-port";
                                                            }
                default : {
                    throw new ConfigurationException("Unknown MPS addressing type: " + mat);
                          }
            }
        }

        /// <summary>
        /// Each of the three SSL modes has a fixed key value; any other value throws.
        /// </summary>
        static String SSLConnectionModeString(WI.Configuration.SSLConnectionMode scm) {
            switch (scm) {
                case (WI.Configuration.SSLConnectionMode.SSLAll) : {
                                     return "SSL-AnyCiphers";
                                                               } 
                case (WI.Configuration.SSLConnectionMode.TLSGov) : {
                                     return "TLS-GovCiphers";
                                                               }
                case (WI.Configuration.SSLConnectionMode.DetectAll) : {
                                     return "Detect-AnyCiphers";
                                                                 }
                default : {
                    throw new ConfigurationException("Unknown SSL connection mode: " + scm);
                          }
            }
        }

        static String MultiFarmAuthModeString(MultiFarmAuthMode mfam) {
            switch (mfam) {
                case (MultiFarmAuthMode.All) : {
                                 return "All";
                                              } 
                case (MultiFarmAuthMode.Primary) : {
                                 return "Primary";
                                                  }
                case (MultiFarmAuthMode.Any) : {
                                 return "Any";
                                               }
                default : {
                    throw new ConfigurationException("Unknown multi farm authenticatiom mode: " + mfam);
                          }
            }
        }

        /// <summary>
        /// Most proxy types map to their own name. WpadAuto is accepted only at WI45 or later, and
        /// below that it throws the same exception as an unknown type.
        /// </summary>
        static String ProxyTypeString(Obrotro.WI.Configuration.Routing.Client.ProxyType pt, IVersion version) {
            switch (pt) {
                case (Obrotro.WI.Configuration.Routing.Client.ProxyType.None) : {
                                 return "None";
                                 }
                case (Obrotro.WI.Configuration.Routing.Client.ProxyType.Auto) : {
                                 return "Auto";
                                 }
                case (Obrotro.WI.Configuration.Routing.Client.ProxyType.Client) : {
                                 return "Client";
                                 }
                case (Obrotro.WI.Configuration.Routing.Client.ProxyType.Socks) : {
                                 return "Socks";
                                 }
                case (Obrotro.WI.Configuration.Routing.Client.ProxyType.Secure) : {
                                 return "Secure";
                                 }
                case (Obrotro.WI.Configuration.Routing.Client.ProxyType.WpadAuto) : {
                    if (version.MajorMinor.GreaterThanOrEqual(MajorMinorVersion.WI45)) {
                        return "WpadAuto";
                    } else {
                        throw new ConfigurationException("Unknown proxy type: " + pt);
                    }
                }
                default : {
                    throw new ConfigurationException("Unknown proxy type: " + pt);
                    }
            }
        }

        static String KeyboardPassthroughOptionString(Obrotro.WI.Configuration.Client.KeyboardPassthroughOption kpo) {
            switch (kpo) {
                case (Obrotro.WI.Configuration.Client.KeyboardPassthroughOption.Local) : {
                    return "Local";
                                 }
                case (Obrotro.WI.Configuration.Client.KeyboardPassthroughOption.Remote) : {
                    return "Remote";
                                 }
                case (Obrotro.WI.Configuration.Client.KeyboardPassthroughOption.FullScreenOnly) : {
                    return "FullScreenOnly";
                                 }
                default: {
                    throw new ConfigurationException("Unexpected key passthrough: " + kpo);
                    }
            }
        }
    
        /// <summary>
        /// The caption and its link are joined with "&amp;" and never escaped.
        /// </summary>
        static String InstallCaptionString(InstallCaption ic) {
            return ic.Caption + "&" + ic.Link;
        }

        static String ReconnectOptionString(ReconnectOption ro) {
            switch (ro) {
                case (ReconnectOption.DisconnectedOnly): {
                    return "Disconnected";
                }
                case (ReconnectOption.DisconnectedAndActive): {
                    return "DisconnectedAndActive";
                }
                case (ReconnectOption.None): {
                    return "None";
                }
                default: {
                    throw new ConfigurationException("Unknown reconnect value: " + ro);
                }
            }
        }

        static String LayoutTypeString(LayoutType lt) {
            switch (lt) {
                case (LayoutType.Auto): {
                    return "Auto";
                }
                case (LayoutType.Normal): {
                    return "Normal";
                }
                case (LayoutType.Compact): {
                    return "Compact";
                }
                default: {
                    throw new ConfigurationException("Unknown layout type: " + lt);
                }
            }
        }
        static String AllowChangePasswordString(WI.Configuration.Authentication.AllowChangePassword acp) {
            switch (acp) {
                case (WI.Configuration.Authentication.AllowChangePassword.Always): {
                    return "Always";
                }
                case (WI.Configuration.Authentication.AllowChangePassword.Never): {
                    return "Never";
                }
                case (WI.Configuration.Authentication.AllowChangePassword.ExpiredOnly): {
                    return "Expired-Only";
                }
                default: {
                    throw new ConfigurationException("Unknown AllowChangePassword: " + acp);
                }
            }
        }

        /// <summary>
        /// The initial "Never" is replaced in each handled case and any other value throws, so the
        /// return value always comes from one of the three cases.
        /// </summary>
        static String PasswordExpiryWarningString(WI.Configuration.Authentication.ShowPasswordExpiryWarning pwdWarning) {
            String cfgString = "Never";
            switch (pwdWarning) {
                case (WI.Configuration.Authentication.ShowPasswordExpiryWarning.Never): {
                    cfgString = "Never";
                    break;
                }
                case (WI.Configuration.Authentication.ShowPasswordExpiryWarning.WindowsPolicy): {
                    cfgString = "WindowsPolicy";
                    break;
                }
                case (WI.Configuration.Authentication.ShowPasswordExpiryWarning.Custom): {
                    cfgString = "Custom";
                    break;
                }
                default: {
                    throw new ConfigurationException("Unknown ShowPasswordExpiryWarning: " + pwdWarning);
                }
            }
            return cfgString;
        }

        /// <summary>
        /// Host null with port 0 throws; host null with a port gives ":port"; a host with port 0
        /// gives the host alone; otherwise "host:port". Port 0 therefore means no port is written.
        /// </summary>
        static String ServiceAddressString(ServiceAddress sa) {
            if (sa.Host == null) {
                if (sa.Port == 0) {
                    throw new ConfigurationException("Service address has no host or port");
                } else {
                    return ":" + sa.Port;
                }
            } else {
                if (sa.Port == 0) {
                    return sa.Host;
                } else {
                    return sa.Host + ":" + sa.Port;
                }
            }
        }

        /// <summary>
        /// Maps On, Off and Auto to their names; any other value throws ConfigurationException.
        /// </summary>
        private static String TriStateString(TriState ts) {
            switch (ts) {
                case (TriState.On): {
                    return "On";
                }
                case (TriState.Off): {
                    return "Off";
                }
                case (TriState.Auto): {
                    return "Auto";
                }
                default: {
                    throw new ConfigurationException("Unknown TriState value:" + ts);
                }
            }
        }

        /// <summary>
        /// Every boolean key in the map is written through this pair of strings, "On" and "Off".
        /// </summary>
        private static String OnOffString(bool onOffValue) {

            if (onOffValue) {
                return "On";
            } else {
                return "Off";
            }
        }

        /// <summary>
        /// Compares with Equals against each of the five known styles in turn; any other value
        /// leaves the result null.
        /// </summary>
        static String ViewStyleString(ViewStyleType viewStyle) {
            String viewStyleStr = null;
            if (viewStyle.Equals(ViewStyleType.Icons)) {
                viewStyleStr = "Icons";
            }
            else if (viewStyle.Equals(ViewStyleType.Details)) {
                viewStyleStr = "Details";
            }
            else if (viewStyle.Equals(ViewStyleType.List)) {
                viewStyleStr = "List";
            }
            else if (viewStyle.Equals(ViewStyleType.Tree)) {
                viewStyleStr = "Tree";
            }
            else if (viewStyle.Equals(ViewStyleType.Groups)) {
                viewStyleStr = "Groups";
            }
            return viewStyleStr;
        }
    }
}
