/*
 * Turns a ConfigurationDataMap of named string settings into typed WI, PNA and MCM configuration
 * objects. When a value is malformed, the code records it on an ErrorRecorder with its key and
 * line and normally substitutes a default. Each public Build entry point clears the
 * configuration's error log, attaches the settings, runs its site-specific builder and then
 * BuildCommonSettings. Builders choose version-specific branches by testing which configuration
 * interfaces the object implements, or by comparing MajorMinorVersion values. The settings map is
 * shared state: several steps call TryObliterate on keys after reading them, so the call order
 * decides which steps still see a key.
 */
using System;
using System.Net;
using System.Collections;
using System.Collections.Generic;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Routing.Server;
using Obrotro.WI.Configuration.Routing.Client;
using Obrotro.WI.Configuration.UI;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.Configuration.Client;
using Obrotro.WI.Configuration.Logging;
using Obrotro.WI.Configuration.AccountSelfService;
using Obrotro.WI.Configuration.PNAClient.Authentication;
using Obrotro.WI.ConfigLibraryImpl;
using Obrotro.WI.ConfigLibraryImpl.UI;
using Obrotro.WI.ConfigLibraryImpl.Routing;
using Obrotro.WI.ConfigLibraryImpl.Routing.Server;
using Obrotro.WI.ConfigLibraryImpl.Routing.Client;
using Obrotro.WI.ConfigLibraryImpl.Authentication;
using System.Collections.Specialized;

namespace Obrotro.WI.ConfigLibraryImpl.Parsing
{
    public sealed class WIConfigurationParser
    {
        /// <summary>
        /// Holds the distinct trimmed entries of a comma-separated value as keys of a
        /// StringDictionary. StringDictionary lowercases its keys, so lookups and Remove ignore
        /// case; "Remote, remote ,Streaming" gives the two keys remote and streaming. Callers
        /// remove the names they recognise and treat whatever is still in Keys as unrecognised
        /// entries.
        /// </summary>
        private class CSVMap
        {
            /// <summary>
            /// Only key membership matters; every stored value is null.
            /// </summary>
            private StringDictionary dictionary = new StringDictionary();
            public CSVMap(string csvList)
            {
                // A null list leaves the map empty, so every later Remove returns false.
                if (csvList != null)
                {
                    foreach (string authMethod in csvList.Split(','))
                    {
                        string am = authMethod.Trim();
                        // StringDictionary.Add throws on an existing key, so repeated entries are
                        // skipped here instead of being added again.
                        if (!dictionary.ContainsKey(am))
                        {
                            dictionary.Add(am, null);
                        }
                    }
                }
            }
            /// <summary>
            /// Reports whether key was present and removes it in the same call. Each call therefore
            /// both tests whether the name was listed and consumes it, and a second Remove of the
            /// same name returns false.
            /// </summary>
            public bool Remove(string key)
            {
                bool res = dictionary.ContainsKey(key);
                dictionary.Remove(key);
                return res;
            }
            public ICollection Keys
            {
                get { return dictionary.Keys; }
            }
        }
       

        /// <summary>
        /// Private so the class is used only through its static Build methods.
        /// </summary>
        private WIConfigurationParser()
        {
        }

        //Common private methods
        private static ErrorRecorder InitialiseConfigParsing(Configuration cfg,
            ConfigurationDataMap settings)
        {
            // cfg itself serves as the error recorder, so errors recorded by every builder collect
            // on the configuration being built. Clearing the log first keeps errors from an
            // earlier build of the same object from carrying over. The settings are attached
            // before any builder reads them.
            ErrorRecorder errorRecorder = cfg;
            // Ensure we start in a clean state 
            errorRecorder.ClearErrorLog();
            cfg.Settings = settings;
            return errorRecorder;
        }

        //WI Specific code
        public static void BuildWIConfiguration(WIConfiguration cfg,
            ConfigurationDataMap settings)
        {
            // Site-specific settings are read before the common ones. Keep this order, since both
            // steps share one settings map and some builders obliterate keys once they have read
            // them.
            ErrorRecorder errorRecorder = InitialiseConfigParsing(cfg, settings);
            BuildWISettings(cfg, settings, errorRecorder);
            BuildCommonSettings(cfg, settings, errorRecorder);
        }

        //PNAgent specific code
        public static void BuildPNAConfiguration(PNAConfiguration cfg,
            ConfigurationDataMap settings)
        {
            // Same sequence as the WI path. Here the authentication builders are chosen inside
            // BuildPNASettings rather than BuildWISettings.
            ErrorRecorder errorRecorder = InitialiseConfigParsing(cfg, settings);
            BuildPNASettings(cfg, settings, errorRecorder);
            BuildCommonSettings(cfg, settings, errorRecorder);
        }

        // Farm Manager specific code
        public static void BuildMCMConfiguration(MCMConfiguration cfg,
            ConfigurationDataMap settings)
        {
            // MCM configurations get only kiosk mode, branding and UI before the common settings;
            // no authentication is built on this path.
            ErrorRecorder errorRecorder = InitialiseConfigParsing(cfg, settings);
            BuildMCMSettings(cfg, settings, errorRecorder);
            BuildCommonSettings(cfg, settings, errorRecorder);
        }

        /// <summary>
        /// Splits one FarmN value on commas into bare server entries and NAME:value options. Both
        /// output collections are cleared first because BuildFarmConfigs reuses them for every
        /// farm. Option names are upper-cased for case-insensitive lookup, while values keep their
        /// case and are trimmed. Example: "srv1, srv2, Name:Prod, XMLPort:8080" gives servers srv1
        /// and srv2 and options NAME=Prod and XMLPORT=8080.
        /// </summary>
        private static void SplitFarmConfig(string config, ArrayList xmlServices, Hashtable configElements,
            ErrorRecorder errorRecorder, string key, int line)
        {
            xmlServices.Clear();
            configElements.Clear();

            string[] xmlServers = config.Split(',');
            bool firstItemInList = true;
            for (int i = 0; i < xmlServers.Length; i++)
            {
                string cs = xmlServers[i].Trim();
                int sep = cs.IndexOf(':');
                if (sep < 0)
                {
                    // firstItemInList turns false only after an option has been seen, so any
                    // number of bare entries before the first option pass without error. A bare
                    // entry after an option records InvalidLegacyOption but is still added as a
                    // server.
                    if (!firstItemInList)
                    {
                        errorRecorder.RecordWIParseError((int)FarmParseErr.InvalidLegacyOption, key, cs, line);
                    }
                    xmlServices.Add(cs);
                }
                else
                {
                    string keyPart = cs.Substring(0,sep).Trim();
                    //We need to compare keys in upper case as settings are case-insensitive
                    string keyPartUpper = keyPart.ToUpper();
                    // A repeated option name, in any case, records DuplicateOption with the name
                    // as written, and the first value stays in effect.
                    if (configElements.ContainsKey(keyPartUpper))
                    {
                        int errCode = (int)FarmParseErr.DuplicateOption;
                        errorRecorder.RecordWIParseError(errCode, key, keyPart, line);
                    }
                    else
                    {
                        configElements.Add(keyPartUpper, cs.Substring(sep+1).Trim());
                    }
                    firstItemInList = false;
                }
            }
        }
        /// <summary>
        /// Reads Farm1, Farm2 and so on, stopping at the first key that is missing or blank, with
        /// Farm511 as the highest key read. It produces one MPSFarmConfig per key, in key order.
        /// Keys after a gap are never read: Farm1 and Farm3 without Farm2 yield a single farm.
        /// </summary>
        private static void BuildFarmConfigs(Configuration cfg, ConfigurationDataMap settings,
            ErrorRecorder errorRecorder)
        {
            const string farmPrefix = "Farm";
            ArrayList mpsFarmConfigs = new ArrayList();

            ArrayList xmlServices = new ArrayList();
            Hashtable configElements = new Hashtable();

            for (int i = 1; i < 512; i++)
            {
                string farmKey = farmPrefix + i.ToString();
                string config = settings[farmKey];
                if (config == null)
                {
                    break;
                }
                config = config.Trim();
                if (config.Length == 0)
                {
                    break;
                }

                // The key's line is looked up once and reused for every error recorded against
                // this farm.
                int line = settings.GetLineNumber(farmKey);

                SplitFarmConfig(config, xmlServices, configElements, errorRecorder, farmKey, line);

                // A farm with no server entries records MissingEssentialOption. It then falls back
                // to a single localhost server, so the farm still has one connection.
                if (xmlServices.Count == 0)
                {
                    int errCode = (int)FarmParseErr.MissingEssentialOption;
                    errorRecorder.RecordWIParseError(errCode, farmKey, config, settings.GetLineNumber(farmKey));
                    xmlServices.Add("localhost");
                }

                MPSFarmConfig fc = new MPSFarmConfig(cfg);
                string name = (string)configElements["Name".ToUpper()];
                // Without a Name option the error is recorded and the farm takes its key's name
                // instead, e.g. Farm3 for the third key.
                if (name == null)
                {
                    int errCode = 32;
                    errorRecorder.RecordWIParseError(errCode,farmKey, config, line);
                    name = "Farm" + i.ToString(); 
                }
                fc.Name = name;

                // The template collects the port and transport options once, and each server
                // address later gets its own copy. When an option is absent, the template keeps
                // whatever its constructor set. The 80, 443 and HTTP values passed below only
                // apply when a present option fails to parse.
                MPSConnectionConfig template = new MPSConnectionConfig("template");
                string p = ((string)configElements["XMLPort".ToUpper()]);
                if (p != null)
                {
                    int errCode = (int)FarmParseErr.InvalidXMLPort;
                    template.Port = ParseInt(p, farmKey, settings, 80, errCode, errorRecorder);
                }

                p = ((string)configElements["SSLRelayPort".ToUpper()]);
                if (p != null)
                {
                    int errCode = (int)FarmParseErr.InvalidSSLRelayPort;
                    template.SSLRelayPort = ParseInt(p, farmKey, settings, 443, errCode, errorRecorder);
                }

                p = ((string)configElements["Transport".ToUpper()]);
                if (p != null)
                {
                    int errCode = (int)FarmParseErr.InvalidTransport;
                    template.Transport = ParseXMLServiceTransport(p, farmKey, settings,
                        XMLServiceTransport.XMLServiceHTTP, errCode, errorRecorder);
                }
                // BypassDuration is given in minutes and stored in seconds by the baseUnit
                // overload of ParseInt: BypassDuration:10 gives 600, and an absent option gives
                // the 3600 default.
                int bypassErrCode = (int)FarmParseErr.InvalidFailedServerBypassDuration;
                fc.FailedServerBypassDuration = ParseInt((string)configElements["BypassDuration".ToUpper()],
                    farmKey, settings, 3600, 60, bypassErrCode, errorRecorder);

                // Load balance
                int lbErrCode = (int)FarmParseErr.InvalidLoadBalance;
                // LoadBalance and AuthenticationTickets both default to on and accept only On or
                // Off in any case.
                fc.UseLoadBalancing = ParseOnOff((string)configElements["LoadBalance".ToUpper()],
                    farmKey, settings, true, lbErrCode, errorRecorder);

                // ECSUrl
                string str = ((string)configElements["ECSUrl".ToUpper()]);
                // A missing ECSUrl becomes an empty string, never null.
                fc.ECSURL = str == null ? "" : str.Trim();

                int errCode1 = (int)FarmParseErr.InvalidAuthenticationTickets;
                fc.UseAuthenticationTickets = ParseOnOff((string)configElements["AuthenticationTickets".ToUpper()],
                    farmKey, settings, true, errCode1, errorRecorder);

                int errCode2 = (int)FarmParseErr.InvalidTicketTimeToLive;
                // Both ticket lifetimes default to 200 and are stored exactly as parsed, with no
                // unit conversion.
                fc.TicketTimeToLive = ParseInt((string)configElements["TicketTimeToLive".ToUpper()],
                    farmKey, settings, 200, errCode2, errorRecorder);

                int errCode3 = (int)FarmParseErr.InvalidRadeTicketTimeToLive;
                fc.RadeTicketTimeToLive = ParseInt((string)configElements["RADETicketTimeToLive".ToUpper()],
                    farmKey, settings, 200, errCode3, errorRecorder);

                // One connection per server entry, in listed order. Each is built from the
                // template by the copy constructor and then given its own address.
                ArrayList connections = new ArrayList();
                foreach (string xml in xmlServices)
                {
                    MPSConnectionConfig xr = new MPSConnectionConfig(template);
                    xr.Address = xml;
                    connections.Add(xr);
                }
                fc.Connections = connections;

                mpsFarmConfigs.Add(fc);
            }

            // The farm list is replaced as a whole, so farms from an earlier build of the same
            // object do not survive.
            cfg.MPSFarmConfigs = mpsFarmConfigs;
        }
        /// <summary>
        /// Fills the site-wide server communication settings. Each value falls back to its listed
        /// default when its key is absent, and also when the value is not recognised, in which case
        /// an error is recorded as well.
        /// </summary>
        private static void BuildGlobalConfiguration(IGlobalConfiguration cfg,
            ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            // MPS address resolution type
            const string key1 = "AddressResolutionType";
            cfg.MPSAddressResolutionType = ParseAddressResolutionType(key1, settings,
                MPSAddressingType.DNSPort, errorRecorder);

            // Ica client secure channel
            const string key2 = "RequestICAClientSecureChannel";
            cfg.RequestClientSSLMode = ParseSSLConnectionMode(key2, settings,
                SSLConnectionMode.Any, errorRecorder);
            
            // Multiple farm authentication mode
            const string key3 = "MultiFarmAuthenticationMode";
            cfg.MultiFarmAuthenticationMode = ParseMultiFarmAuthMode(key3, settings,
                MultiFarmAuthMode.All, errorRecorder);
            
            // Trust of client supplied addresses
            const string key4 = "IgnoreClientProvidedClientAddress";
            const bool default4 = false;
            // The key names the opposite of the property, so the parsed value is negated. The
            // default is negated too, so an absent key still yields false.
            // IgnoreClientProvidedClientAddress=On gives false and Off gives true.
            cfg.TrustClientSuppliedAddresses = !ParseOnOff(key4, settings, !default4, errorRecorder);

            // MPS connection pooling mode
            const string key5 = "PooledSockets";
            const bool default5 = true;
            cfg.SocketPooling = ParseOnOff(key5, settings, default5, errorRecorder);

            // MPS network timeout
            const string key6 = "Timeout";
            const int default6 = 60;
            // Timeout and RetryCount are plain integers with no unit conversion. A non-numeric
            // value records InvalidInt and keeps 60 or 5.
            cfg.NetworkTimeout =  ParseInt(key6, settings, default6, errorRecorder);
            
            // MPS network retries
            const string key7 = "RetryCount";
            const int default7 = 5;
            cfg.NetworkRetries = ParseInt(key7, settings, default7, errorRecorder);            
        }
        /// <summary>
        /// Builds how client connections are routed. The translation maps and gateway data are
        /// always read; after that, AlternateAddress picks the default route. On selects the
        /// alternate-address route and Off keeps the normal route. Mapped, or any unrecognised
        /// value (after an error), hands control to ClientAddressMap, whose condition/result pairs
        /// set the default and add per-subnet rules.
        /// </summary>
        private static void BuildDMZRoutingPolicy(IConnectionRoutingPolicy crp,
            ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            // mapRoute is created once and shared by the default and by every Translated rule. The
            // ServerAddressMap rules loaded into it therefore apply to all of them.
            IAddressTranslationMap mapRoute = crp.CreateMapRoute();
            SGConnectionData sgData = ((ConnectionRoutingPolicy)crp).SGData;
            ArrayList rules = new ArrayList();

            /*
             * AddressTranslationMap for internal destinations that will be mapped
             * before allowing them to be recasted to a gateway
             */
            BuildAddressTranslationMap(mapRoute, "ServerAddressMap", settings, errorRecorder);
            // The gateway's own translation map and gateway data are loaded before any route is
            // created, whatever AlternateAddress says.
            BuildAddressTranslationMap(sgData.SGMapRoute, "InternalServerAddressMap", settings, errorRecorder);
            BuildSGData(sgData, settings, errorRecorder);

            // AlternateAddress
            int errCode = (int)RoutingAndProxyParamErrorCodes.InvalidAlternateAddress;
            const string key = "AlternateAddress";
            string route = settings[key];
            string ROUTE;
            // A missing AlternateAddress is treated as Off.
            if (route == null)
            {
                ROUTE = "Off".ToUpper();
            }
            else
            {
                ROUTE = route.ToUpper();
            }

            // Set default using AlternateAddress
            crp.Default = crp.CreateSimpleRoute(false);
            if (EqualsInUpper(ROUTE, "On"))
            {
                crp.Default = crp.CreateSimpleRoute(true);
            }
            else if (EqualsInUpper(ROUTE, "Off"))
            {
                ; // Nothing to do here; AlternateAddress=Off uses default Alternate Address
            }
            else
            {
                // Mapped and unrecognised values both fall through to ClientAddressMap, and only
                // the unrecognised ones record InvalidAlternateAddress. A misspelt value therefore
                // still applies the map.
                if (!EqualsInUpper(ROUTE, "Mapped"))
                {
                    errCode = (int)RoutingAndProxyParamErrorCodes.InvalidAlternateAddress;
                    errorRecorder.RecordWIParseError(errCode, key, route, settings.GetLineNumber(key));
                }
                
                // Set rules by ClientAddressMap
                const string key2 = "ClientAddressMap";
                string mapStr = settings[key2];
                // With no map, the policy keeps the normal default and an empty rule list.
                if (mapStr == null)
                {
                    crp.Rules = rules;
                    return;
                }

                mapStr = mapStr.Trim();
                string[] clientAddrMap = mapStr.Split(',');
                
                //Client address is the mask condition while result string is the route
                if (clientAddrMap.Length % 2 != 0)
                {
                    // An odd entry count records MisMatchedClientAddressMap. The loop below stops
                    // at the last full pair, so the trailing condition is dropped: for "*,SG,cond"
                    // one pair is read and cond is ignored.
                    errCode = (int)ClientAddrTranslationParseError.MisMatchedClientAddressMap;
                    errorRecorder.RecordWIParseError(errCode, key2, mapStr,
                        settings.GetLineNumber(key2));
                }

                // Note: Assume the items are in pairs of condition and result
                bool allowGWRouting = false;
                // m is the index of the last full pair's condition. With four entries m is 2, so
                // the pairs read are (0,1) and (2,3).
                for (int i=0, m=clientAddrMap.Length-2; i<=m; i+=2)
                {
                    string condition = clientAddrMap[i].Trim();
                    string resultStr = clientAddrMap[i+1].Trim();
                    string result = resultStr.ToUpper();

                    // Assume that * can only be the first condition
                    if (condition.Equals("*"))
                    {
                        if (EqualsInUpper(result, "Normal"))
                        {
                            crp.Default = crp.CreateSimpleRoute(false);
                        }
                        else if (EqualsInUpper(result, "Alternate"))
                        {
                            crp.Default = crp.CreateSimpleRoute(true);
                        }
                        else if (EqualsInUpper(result, "Translated"))
                        {
                            crp.Default = mapRoute;
                        }
                        else if (EqualsInUpper(result, "SG"))
                        {
                            // The gateway results differ only in their internal route. SG and
                            // SGAlternate reuse the gateway route's simple route with alternate
                            // addressing off or on, and SGTranslated uses its map route. Any
                            // gateway result sets allowGWRouting, so the gateway settings are
                            // checked after the loop.
                            ISGConnectionRoute sgRoute = crp.CreateSGRoute();
                            sgRoute.InternalRoute = sgRoute.SimpleRoute;
                            sgRoute.SimpleRoute.UseAlternateAddress = false;
                            crp.Default = sgRoute;
                            allowGWRouting = true;
                        }
                        else if (EqualsInUpper(result, "SGAlternate"))
                        {
                            ISGConnectionRoute sgRoute = crp.CreateSGRoute();
                            sgRoute.InternalRoute = sgRoute.SimpleRoute;
                            sgRoute.SimpleRoute.UseAlternateAddress = true;
                            crp.Default = sgRoute;
                            allowGWRouting = true;
                        }
                        else if (EqualsInUpper(result, "SGTranslated"))
                        {
                            ISGConnectionRoute sgRoute = crp.CreateSGRoute();
                            sgRoute.InternalRoute = sgRoute.MapRoute;
                            crp.Default = sgRoute;
                            allowGWRouting = true;
                        }
                        else
                        {
                            // An unknown result records InvalidRoutingTypeInAddressMap and falls
                            // back to the normal route, so the default is never left as a failed
                            // value.
                            errCode = (int)RoutingAndProxyParamErrorCodes.InvalidRoutingTypeInAddressMap;
                            errorRecorder.RecordWIParseError(errCode, key2, resultStr,
                                settings.GetLineNumber(key2));
                            crp.Default = crp.CreateSimpleRoute(false);
                        }
                    }
                    else
                    {
                        // Each non-'*' pair builds one rule. The route it gets mirrors the default
                        // cases above.
                        IConnectionRoutingRule rule = null;
                        if (EqualsInUpper(result, "Normal"))
                        {
                            rule = crp.CreateConnectionRoutingRule(crp.CreateSimpleRoute(false));
                        }
                        else if (EqualsInUpper(result, "Alternate"))
                        {
                            rule = crp.CreateConnectionRoutingRule(crp.CreateSimpleRoute(true));
                        }
                        else if (EqualsInUpper(result, "Translated"))
                        {
                            rule = crp.CreateConnectionRoutingRule(mapRoute);
                        }
                        else if (EqualsInUpper(result, "SG"))
                        {
                            ISGConnectionRoute sgRoute = crp.CreateSGRoute();
                            sgRoute.InternalRoute = sgRoute.SimpleRoute; 
                            sgRoute.SimpleRoute.UseAlternateAddress = false;

                            rule = crp.CreateConnectionRoutingRule(sgRoute);
                            allowGWRouting = true;
                        }
                        else if (EqualsInUpper(result, "SGAlternate"))
                        {
                            ISGConnectionRoute sgRoute = crp.CreateSGRoute();
                            sgRoute.InternalRoute = sgRoute.SimpleRoute; 
                            sgRoute.SimpleRoute.UseAlternateAddress = true;

                            rule = crp.CreateConnectionRoutingRule(sgRoute);
                            allowGWRouting = true;
                        }
                        else if (EqualsInUpper(result, "SGTranslated"))
                        {
                            ISGConnectionRoute sgRoute = crp.CreateSGRoute();
                            sgRoute.InternalRoute = sgRoute.MapRoute;

                            rule = crp.CreateConnectionRoutingRule(sgRoute);
                            allowGWRouting = true;
                        }
                        else
                        {
                            errCode = (int)RoutingAndProxyParamErrorCodes.InvalidRoutingTypeInAddressMap;
                            errorRecorder.RecordWIParseError(errCode, key2, resultStr,
                                settings.GetLineNumber(key2));
                            // An unknown result still creates a rule with the normal route, so the
                            // pair is kept if its condition parses.
                            rule = crp.CreateConnectionRoutingRule(crp.CreateSimpleRoute(false));
                        }

                        errCode = (int)RoutingAndProxyParamErrorCodes.InvalidAddressMaskPatternInAddressMap;
                        // The rule is added only when the condition parses into an address and
                        // mask. Otherwise the pair is dropped; any error comes from
                        // ParseAddressMaskCondition.
                        IAddressMaskCondition amp = ParseAddressMaskCondition(condition, key2, settings,
                            errCode, errorRecorder);
                        if (amp != null)
                        {
                            rule.Condition = amp;
                            rules.Add(rule);
                        }
                    }
                }

                // Gateway routing needs a gateway address, port and ticket authorities
                if (allowGWRouting)
                {
                    // All three gateway checks are reported against the ClientAddressMap line,
                    // where gateway routing was requested. They record errors but leave the rules
                    // in place.
                    int gwErrorLine = settings.GetLineNumber(key2);
                    if (sgData.GatewayAddress.Length == 0)
                    {
                        errCode = (int)SGParameterError.UnspecifiedGatewayAddress;
                        errorRecorder.RecordWIParseError(errCode, key2, mapStr, gwErrorLine);
                    }
                    
                    if (sgData.GatewayPort <= 0)
                    {
                        errCode = (int)SGParameterError.MissingGatewayPort;
                        errorRecorder.RecordWIParseError(errCode, key2, mapStr, gwErrorLine);
                    }
                    
                    // STAURLs is only checked for being non-empty, by asking its enumerator for a
                    // first element.
                    if (!(sgData.TicketAuthorities.STAURLs.GetEnumerator().MoveNext()))
                    {
                        errCode = (int)SGParameterError.InvalidStaUrlConfiguration;
                        errorRecorder.RecordWIParseError(errCode, key2, mapStr, gwErrorLine);
                    }
                }
            }

            // Set rules according to the AddressMap in the configuration
            crp.Rules = rules;
        }

        /// <summary>
        /// Parses ClientProxy as triples of client condition, proxy type and proxy address. A '*'
        /// condition sets the default proxy, and every other condition becomes a rule when both the
        /// condition and the proxy specification parse. A missing key leaves an empty rule list and
        /// does not touch the default.
        /// </summary>
        private static void BuildClientProxyPolicy(Configuration config,
            ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            IClientProxyPolicy cpp = config.ClientProxyPolicy;
            const string key = "ClientProxy";
            string proxyMapStr = settings[key];
            
            ArrayList rules = new ArrayList();
            if (proxyMapStr == null)
            {
                cpp.Rules = rules;
                return;
            }
            proxyMapStr = proxyMapStr.Trim();

            string[] clientProxyMap = proxyMapStr.Split(',');

            // Client address is the mask condition. ProxyType, and address, port are parts of the result.
            if (clientProxyMap.Length % 3 != 0)
            {
                // A count that is not a multiple of three records an error. The loop reads only
                // whole triples, so up to two trailing entries are ignored.
                int errCode = 64;
                errorRecorder.RecordWIParseError(errCode, key, proxyMapStr,
                    settings.GetLineNumber(key));
            }

            // Note: Assume the items are in sets of condition, proxy type, and proxy address
            for (int i=0, m=clientProxyMap.Length-3; i<=m; i+=3)
            {
                string condition = clientProxyMap[i].Trim();
                string proxyTypeStr = clientProxyMap[i+1].Trim();
                // The address is kept untrimmed here; BuildProxySpecification trims it before
                // parsing.
                string proxyAddressStr = clientProxyMap[i+2];

                // Create proxy specification
                IProxySpecification ps = null;

                // proxyType starts at the enum's zero value, which is what an unrecognised type
                // name leaves in place after its error.
                ProxyType proxyType = 0;
                int errCode = (int)RoutingAndProxyParamErrorCodes.InvalidProxyTypeInClientProxyPolicy;
                if (proxyTypeStr == null)
                {
                    errorRecorder.RecordWIParseError(errCode, key, "", settings.GetLineNumber(key));
                }
                else
                {
                    string proxyTypeUpper = proxyTypeStr.ToUpper();

                    // Read proxy type, If the type is not valid, use bypass
                    if (EqualsInUpper(proxyTypeUpper, "None"))
                    {
                        proxyType = ProxyType.None;
                    }
                    else if (EqualsInUpper(proxyTypeUpper, "Client"))
                    {
                        proxyType = ProxyType.Client;
                    }
                    else if (EqualsInUpper(proxyTypeUpper, "Socks"))
                    {
                        proxyType = ProxyType.Socks;
                    }
                    else if (EqualsInUpper(proxyTypeUpper, "Secure"))
                    {
                        proxyType = ProxyType.Secure;
                    }
                    else if (EqualsInUpper(proxyTypeUpper, "Auto"))
                    {
                        proxyType = ProxyType.Auto;
                    }
                    else if (EqualsInUpper(proxyTypeUpper, "WpadAuto") && config.Version.MajorMinor.GreaterThanOrEqual(MajorMinorVersion.WI45))
                    {
                        proxyType = ProxyType.WpadAuto;
                    }
                    else
                    {
                        // Reached both for unknown names and for WpadAuto on a configuration older
                        // than version 4.5; proxyType keeps its zero value.
                        errorRecorder.RecordWIParseError(errCode, key,
                            proxyTypeStr, settings.GetLineNumber(key));
                    }
                }

                // Types that need an address reject a '-' address with
                // MissingProxyAddressInClientProxyPolicy and leave ps null. Types that need none
                // ignore the address field entirely.
                if (ProxySpecification.RequiresAddress(proxyType))
                {
                    if (proxyAddressStr.Equals("-"))
                    {
                        errCode = (int)RoutingAndProxyParamErrorCodes.MissingProxyAddressInClientProxyPolicy;
                        errorRecorder.RecordWIParseError(errCode, key, proxyTypeStr,
                            settings.GetLineNumber(key));
                    }
                    else
                    {
                        ps = BuildProxySpecification(cpp, proxyType, proxyAddressStr,
                            errorRecorder, key, settings.GetLineNumber(key));
                    }
                }
                else
                {
                    ps = cpp.CreateProxySpecification(proxyType);
                }

                // Set rules according to the AddressMap in the configuration
                if (condition.Equals("*"))
                {
                    // A '*' entry assigns ps as the default, and a later '*' entry overwrites it.
                    cpp.Default = ps;
                }
                else
                {
                    // Parse condition portion
                    errCode = (int)RoutingAndProxyParamErrorCodes.InvalidAddressMaskPatternInClientProxyPolicy;
                    IAddressMaskCondition amp = ParseAddressMaskCondition(condition, key, settings,
                        errCode, errorRecorder);

                    // A rule needs both parts, so a bad condition or a failed proxy specification
                    // drops the triple once its error has been recorded.
                    if (amp != null && ps != null)
                    {
                        // Add one rule
                        IClientProxyRule cpr = cpp.CreateRule();
                        cpr.Condition = amp;
                        cpr.Result = ps;
                        rules.Add(cpr);
                    }
                }
            }

            cpp.Rules = rules;
        }
        private static void BuildDiagnosticLoggingConfiguration(IDiagnosticLogging cfg,
            ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            // Duplicate log settings
            const string key = "DuplicateLogInterval";
            const string key2 = "DuplicateLogLimit";
            const int defaultInterval = 60;
            const int defaultLimit = 10;
            // Both logging values are plain integers, with no unit conversion applied.
            cfg.DuplicateLogInterval = ParseInt(key, settings, defaultInterval, errorRecorder);
            cfg.DuplicateLogLimit = ParseInt(key2, settings, defaultLimit, errorRecorder);
        }
        private static void BuildApplicationDeploymentConfiguration(IConfiguration config,
            ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            // The order in which these are processed is important.
            // We obliterate settings from V45 that appear in later WI and present them to
            // user through the 46 APIs instead.
                        
            IApplicationDeploymentConfiguration cfg = config.ApplicationDeployment;
            
            // The 4.6 interface is reached by a direct cast once the version check passes. Its
            // DefaultWizardAutoMode supplies the fallback when EnableWizardAutoMode is absent.
            if (config.Version.MajorMinor.GreaterThanOrEqual(MajorMinorVersion.WI46))
            {
                IApplicationDeploymentConfiguration46 adc46 = (IApplicationDeploymentConfiguration46)cfg;
                adc46.EnableWizardAutoMode = 
                    ParseOnOff("EnableWizardAutoMode", settings, adc46.DefaultWizardAutoMode,
                        errorRecorder);
            }
            

            // At version 45, when the site is configured in WI or PNA
            // We need to check the ApplicationAccessMethods setting.
            if (config.Version.MajorMinor.GreaterThanOrEqual(MajorMinorVersion.WI45))
            {
                // Only WI and PNA sites read the access-method keys; other configurations keep
                // whatever the deployment object already holds.
                if(config is IWIConfiguration || config is IPNAConfiguration)                
                {                                        
                    // Process the ApplicationAccessMethods to set the remote and streaming part   
                    string appTypesStr = TrimmedSetting("ApplicationAccessMethods", "Remote", settings);
                    // CSVMap matching ignores case. "Streaming" gives RemoteEnabled false and
                    // StreamingEnabled true, and "Remote,Streaming" enables both.
                    CSVMap appTypesMap = new CSVMap(appTypesStr);

                    // AccessMethod itself is now processed from this setting, rather than from the DefaultAppType setting,
                    // but we still need to munge the access method enabling stuff
                    cfg.RemoteEnabled = appTypesMap.Remove("Remote");
                    cfg.StreamingEnabled = appTypesMap.Remove("Streaming");

                    // At least one access method stays enabled, so a list naming neither method
                    // falls back to remote only.
                    if (!cfg.RemoteEnabled && !cfg.StreamingEnabled)
                    {
                        cfg.RemoteEnabled = true;
                    }

                    const string customizeKey = "AllowCustomizeApplicationAccessMethod";
                    const bool default3 = false;
                    cfg.AllowCustomiseAppType = ParseOnOff(customizeKey, settings, default3, errorRecorder);

                    string accessMethod = TrimmedSetting("DefaultApplicationAccessMethod", settings);
                    // The comparison is exact and case-sensitive after trimming. Only "Remote"
                    // selects Remote; any other value, including an absent key (null), selects
                    // Streaming.
                    cfg.DefaultAppType = ((accessMethod == "Remote") ? ApplicationType.Remote : ApplicationType.Streaming);
                }
            }

            // Each sub-configuration may be null, in which case its keys are not read at all.
            if (cfg.RemoteClientDeploymentConfiguration != null)
            {
                BuildRemoteClientDeploymentConfiguration(config.Version.MajorMinor,
                    cfg.RemoteClientDeploymentConfiguration, settings, errorRecorder);
            }

            if (cfg.StreamingClientDeploymentConfiguration != null)
            {
                // Manual configuration of RADE
                IRADEClient radeClient = cfg.StreamingClientDeploymentConfiguration.RADEClientConfig;
                // The RADE client is always marked as default. Its session URL defaults to auto
                // and its class ID to a fixed built-in value.
                radeClient.Default = true;
                radeClient.HeartbeatURL = TrimmedSetting("RADESessionURL", "auto", settings);
                radeClient.ClassId = TrimmedSetting("RADEClientClassID", "4384F3C5-4A9E-4E81-9AAE-4251C2813861", settings);
            }

            if (cfg.InstallCaptionConfig != null)
            {
                IInstallCaptionConfiguration icCfg = cfg.InstallCaptionConfig;

                // Before 4.6 the default-client caption switch and override text are read. From
                // 4.6 those keys are obliterated instead, so they are not carried into the later
                // configuration.
                if (config.Version.MajorMinor.LessThan(MajorMinorVersion.WI46))
                {
                    // Show Default Client caption on its own and allow override text
                    const string key1 = "DefaultClient";
                    const bool default1 = true;
                    icCfg.ShowDefaultClientCaptionOnly = ParseOnOff(key1, settings,
                        default1, errorRecorder);
                    icCfg.ClientInstallOverrideText = TrimmedSetting("OverrideClientInstallCaption", "", settings);
                }
                else
                {
                    settings.TryObliterate("DefaultClient");
                    settings.TryObliterate("OverrideClientInstallCaption");
                }

                // Show install captions and plug-in check option
                const string key2 = "ShowClientInstallCaption";
                const string default2 = "Auto";
                // The accepted values depend on the version, so the version is passed in; see
                // ParseInstallCaption.
                icCfg.ShowInstallCaption = ParseInstallCaption(key2,
                    config.Version.MajorMinor, settings, default2, errorRecorder);

                // Install captions per client platform
                IMajorMinorVersion version = config.Version.MajorMinor;
                // Each platform has its own caption key and the calls are independent; their order
                // only decides the order in which captions are added.
                AddInstallCaptions(version, icCfg, "Win32Client", settings, ClientPlatform.Win32, errorRecorder);
                AddInstallCaptions(version, icCfg, "Win16Client", settings, ClientPlatform.Win16, errorRecorder);
                AddInstallCaptions(version, icCfg, "SolarisUnixClient", settings, ClientPlatform.SolarisUnix, errorRecorder);
                AddInstallCaptions(version, icCfg, "LinuxClient", settings, ClientPlatform.Linux, errorRecorder);
                AddInstallCaptions(version, icCfg, "Tru64Client", settings, ClientPlatform.Tru64, errorRecorder);
                AddInstallCaptions(version, icCfg, "ScoUnixClient", settings, ClientPlatform.ScoUnix, errorRecorder);
                AddInstallCaptions(version, icCfg, "IbmAixClient", settings, ClientPlatform.IbmAix, errorRecorder);
                AddInstallCaptions(version, icCfg, "HpUxUnixClient", settings, ClientPlatform.HpUx, errorRecorder);
                AddInstallCaptions(version, icCfg, "SgiUnixClient", settings, ClientPlatform.SgiUnix, errorRecorder);
                AddInstallCaptions(version, icCfg, "MacClient", settings, ClientPlatform.Mac, errorRecorder);
                AddInstallCaptions(version, icCfg, "OtherClient", settings, ClientPlatform.Other, errorRecorder);
            }
        }

        /// <summary>
        /// Reads the client connection on/off switches. A missing key takes its default, and a
        /// malformed one records InvalidBoolean and also takes the default. Of the base switches,
        /// only AllowCustomizeWinSize defaults to on.
        /// </summary>
        private static void BuildClientConnectionConfiguration(
            IClientConnectionConfiguration cfg,
            ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            const string key1 = "EnableVirtualCOMPortEmulation";
            const bool default1 = false;
            cfg.VirtualCOMEnabled = ParseOnOff(key1, settings, default1, errorRecorder);

            const string key2 = "AllowBandwidthSelection";
            const bool default2 = false;
            cfg.AllowCustomizeBandwidth = ParseOnOff(key2, settings, default2, errorRecorder);

            const string key3 = "AllowCustomizeAudio";
            const bool default3 = false;
            cfg.AllowCustomizeAudio = ParseOnOff(key3, settings, default3, errorRecorder);

            const string key4 = "AllowCustomizeClientPrinterMapping";
            const bool default4 = false;
            cfg.AllowCustomizePrinterMapping = ParseOnOff(key4, settings, default4, errorRecorder);

            const string key5 = "AllowCustomizeSpecialFolderRedirection";
            const bool default5 = false;
            cfg.AllowCustomizeSpecialFolderRedirection = ParseOnOff(key5, settings, default5, errorRecorder);

            const string key6 = "SpecialFolderRedirection";
            const bool default6 = false;
            cfg.SpecialFolderRedirection = ParseOnOff(key6, settings, default6, errorRecorder);

            const string key7 = "AllowCustomizeVirtualCOMPortEmulation";
            const bool default7 =false;
            cfg.AllowCustomizeVirtualCOM = ParseOnOff(key7, settings, default7, errorRecorder);

            const string key8 = "AllowCustomizeWinColor";
            const bool default8 = false;
            cfg.AllowCustomizeWinColor = ParseOnOff(key8, settings, default8, errorRecorder);

            const string key9 = "AllowCustomizeWinSize";
            const bool default9 = true;
            cfg.AllowCustomizeWinSize = ParseOnOff(key9, settings, default9, errorRecorder);

            const string key10 = "AllowCustomizeTransparentKeyPassthrough";
            const bool default10 = false;
            cfg.AllowCustomizeKeyPassthrough = ParseOnOff(key10, settings, default10, errorRecorder);

            // The three 4.5 switches are read only when the object implements the 4.5 interface;
            // on older objects those keys stay unread.
            if (cfg is IClientConnectionConfiguration45)
            {
                IClientConnectionConfiguration45 c45 = cfg as IClientConnectionConfiguration45;

                const string key11 = "OverlayAutologonCredsWithTicket";
                const bool default11 = true;
                c45.OverlayAutologonCredsWithTicket = ParseOnOff(key11, settings, default11, errorRecorder);

                const string key12 = "OverrideIcaClientname";
                const bool default12 = true;
                c45.OverrideIcaClientname = ParseOnOff(key12, settings, default12, errorRecorder);

                const string key13 = "RequireLaunchReference";
                const bool default13 = false;
                c45.RequireLaunchReference = ParseOnOff(key13, settings, default13, errorRecorder);
            }

            const string key14 = "TransparentKeyPassthrough";
            const KeyboardPassthroughOption default14 = KeyboardPassthroughOption.FullScreenOnly;
            // TransparentKeyPassthrough accepts Local, Remote or FullScreenOnly in any case, and
            // defaults to FullScreenOnly.
            cfg.KeyPassthrough = ParseKeyboardPassthroughOption(key14, settings, default14, errorRecorder);
        }

        /// <summary>
        /// Before 4.6 this reads the embedded-client and launch-method keys. From 4.6 it reads
        /// ICAClientVersion instead and obliterates the older keys. Both paths then read the shared
        /// client settings and finish with LaunchClients, which sets the final Enabled flag of all
        /// four clients.
        /// </summary>
        private static void BuildRemoteClientDeploymentConfiguration(
            IMajorMinorVersion version,
            IRemoteClientDeploymentConfiguration cfg, ConfigurationDataMap settings,
            ErrorRecorder errorRecorder)
        {
            if (version.LessThan(MajorMinorVersion.WI46))
            {
                string key1 = "AutoFallbackToJavaClient";
                const bool default1 = false;
                cfg.AutoFallBackToJavaClient = ParseOnOff(key1, settings,
                    default1, errorRecorder);

                string key2 = "AutoDeployWebClient";
                const bool default2 = false;
                cfg.LocalICAClientConfig.AutoDeployWebClient = ParseOnOff(key2,
                    settings, default2, errorRecorder);

                // Default client
                const string key3 = "LaunchMethod";
                // LaunchMethod marks one client as Default and Enabled. LaunchClients later
                // overwrites Enabled for every client, so only Default survives from here. When
                // the key is absent, this method marks no client as Default.
                string launchMethod = settings[key3];
                if (launchMethod == null)
                {
                    launchMethod = "ICA-Local";
                }
                else
                {
                    launchMethod = launchMethod.Trim();
                    string lm = launchMethod.ToUpper();
                    if (EqualsInUpper(lm, "ICA-Java"))
                    {
                        cfg.JavaClientConfig.Default = true;
                        cfg.JavaClientConfig.Enabled = true;
                    }
                    else if (EqualsInUpper(lm, "ICA-Embedded"))
                    {
                        cfg.ICAWebClientConfig.Default = true;
                        cfg.ICAWebClientConfig.Enabled = true;
                    }
                    else if (EqualsInUpper(lm, "RDP-Embedded"))
                    {
                        cfg.RDPWebClientConfig.Default = true;
                        cfg.RDPWebClientConfig.Enabled = true;
                    }
                    else if (EqualsInUpper(lm, "ICA-Local"))
                    {
                        cfg.LocalICAClientConfig.Default = true;
                        cfg.LocalICAClientConfig.Enabled = true;
                    }
                    else
                    {
                        // Parse error
                        int errCode = (int)LaunchSettingsError.MalformedLaunchMethod;
                        // An unrecognised launch method records MalformedLaunchMethod and makes
                        // the local client the default.
                        errorRecorder.RecordWIParseError(errCode, key3, launchMethod,
                            settings.GetLineNumber(key3));
                        cfg.LocalICAClientConfig.Default = true;
                        cfg.LocalICAClientConfig.Enabled = true;
                    }
                }
                cfg.LocalICAClientConfig.Version = TrimmedSetting(
                    "ICAWebClientVersion", cfg.LocalICAClientConfig.DefaultVersion, settings);
                cfg.ICAWebClientConfig.Filename = TrimmedSetting("IcaWebClient", "icaweb.cab", settings);
            }
            else
            {
                // From 4.6 the local client object is cast to ILocalICAClient46, and its own
                // default version applies when ICAClientVersion is absent.
                ILocalICAClient46 lC = (ILocalICAClient46)cfg.LocalICAClientConfig;
                lC.ClientVersion = TrimmedSetting("ICAClientVersion",
                    lC.DefaultClientVersion, settings);

                // remove all ActiveX settings
                settings.TryObliterate("AutoDeployWebClient");
                settings.TryObliterate("AutoDeployWebClientPackage");
                settings.TryObliterate("AutoFallbackToJavaClient");
                settings.TryObliterate("IcaWebClient");
                settings.TryObliterate("ICAWebClientVersion");
                settings.TryObliterate("LaunchMethod");            
            }

            const string key4 = "EnableLegacyICAClientSupport";
            const bool default4 = false;
            cfg.LegacyClientSupportEnabled = ParseOnOff(key4, settings, default4, errorRecorder);

            const string key5 = "AllowCustomizeClients";
            const bool default5 = false;
            cfg.AllowCustomizeClients = ParseOnOff(key5, settings, default5, errorRecorder);

            // The following settings are not processed for 4.5 - just handled directly

            cfg.ICAWebClientConfig.ClassId = TrimmedSetting("IcaWebClientClassID",
                "238f6f83-b8b4-11cf-8771-00a024541ee3", settings);
            cfg.RDPWebClientConfig.Filename = TrimmedSetting("RdpWebClient", "msrdp.cab", settings);            
            cfg.RDPWebClientConfig.Version = TrimmedSetting("RDPWebClientVersion",
                cfg.RDPWebClientConfig.DefaultVersion, settings);
            cfg.RDPWebClientConfig.ClassId = TrimmedSetting("RdpWebClientClassID", "7584c670-2274-4efb-b00b-d6aaba6d3850", settings);            
            
            // Java client settings are read on both version paths, before LaunchClients decides
            // whether that client is enabled.
            BuildJavaClient(cfg.JavaClientConfig, settings, errorRecorder);

            const string key6 = "LaunchClients";
            const string launchStr = "ICA-Embedded,ICA-Java,ICA-Local";
            // With the default list, ICA-Local, ICA-Java and ICA-Embedded are enabled and
            // RDP-Embedded is disabled. Names match in any case. Each entry left after the four
            // Remove calls records error 9 with its lowercased name; a name listed twice collapses
            // in CSVMap and causes no error.
            string launchList = TrimmedSetting(key6,
                launchStr, settings);
            CSVMap mark = new CSVMap(launchList);
            cfg.LocalICAClientConfig.Enabled = mark.Remove("ICA-Local");
            cfg.JavaClientConfig.Enabled = mark.Remove("ICA-Java");
            cfg.ICAWebClientConfig.Enabled = mark.Remove("ICA-Embedded");
            cfg.RDPWebClientConfig.Enabled = mark.Remove("RDP-Embedded");
            foreach (string p in mark.Keys)
            {
                int errCode = 9;
                errorRecorder.RecordWIParseError(errCode, key6, p, settings.GetLineNumber(key6));
            }

            // Connection settings belong to the remote deployment object, so they are read only
            // when that object exists.
            BuildClientConnectionConfiguration(cfg.ClientConnectionConfiguration,
                settings, errorRecorder);
        }

        /// <summary>
        /// Applies the 4.0 branding first, then the 4.5 and 5.0 layers for objects that implement
        /// them. The 5.0 layer rereads BrandingColor and HeadingImage with its own defaults, so it
        /// must run after the 4.0 layer for its values to win.
        /// </summary>
        private static void BuildBrandingConfiguration(
            IBrandingConfiguration cfg,
            ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            BuildBrandingConfiguration40(cfg, settings, errorRecorder);
            if (cfg is IBrandingConfiguration45)
            {
                BuildBrandingConfiguration45((IBrandingConfiguration45)cfg, settings, errorRecorder);
            }
            if (cfg is IBrandingConfiguration50)
            {
                BuildBrandingConfiguration50((IBrandingConfiguration50)cfg, settings, errorRecorder);
            }
        }

        private static void BuildBrandingConfiguration40(
            IBrandingConfiguration cfg, ConfigurationDataMap settings,
            ErrorRecorder errorRecorder)
        {
            const string key1 = "DisplayMainBoxTitleBarBgImage";
            const bool default1 = true;
            cfg.DisplayBoxTitleBarBgImg = ParseOnOff(key1, settings, default1, errorRecorder);

            const string key3 = "DisplayHeader";
            const bool default3 = true;
            cfg.DisplayHeader = ParseOnOff(key3, settings, default3, errorRecorder);

            const string key4 = "DisplayFooter";
            const bool default4 = true;
            cfg.DisplayFooter = ParseOnOff(key4, settings, default4, errorRecorder);

            // Settings
            cfg.BoxTitleBarBgColor = TrimmedSetting("MainBoxTitleBarBgColor", "#C8C8C8", settings);
            cfg.BoxTitleBarBgImgURL = TrimmedSetting("MainBoxTitleBarBgImage", "../media/greygrad.gif", settings);
            cfg.BoxTitleBarTextColor = TrimmedSetting("MainBoxTitleFontColor", "#000000", settings);
            cfg.HeadingImageURL = TrimmedSetting("HeadingImage", settings);
            cfg.MsgHeadingColor = TrimmedSetting("MessageHeadingBgColor", "#DFDFDF", settings);
            cfg.MsgHeadingTextColor = TrimmedSetting("MessageHeadingFontColor", "#000000", settings);
            cfg.CorpHomePageURL = TrimmedSetting("CompanyHomePage", settings);

            cfg.CorpLogoURL = TrimmedSetting("CompanyLogo", "../media/obrotro.gif", settings);
            cfg.BrandingColor = TrimmedSetting("BrandingColor", "#666699", settings);

            // Custom text is read from inside the 4.0 step, so it runs before the 4.5 and 5.0
            // layers.
            BuildCustomText(cfg, settings, errorRecorder);
        }
        /// <summary>
        /// From 4.5, a single default locale replaces the separate welcome-message and footer
        /// locales. It is taken from DefaultCustomTextLocale, else DefaultWelcomeMessageLocale,
        /// else FooterTextDefaultLocale, and the two older keys are then obliterated. Before 4.5
        /// the two locales are stored separately. The per-locale message lists are read last.
        /// </summary>
        private static void BuildCustomText(IBrandingConfiguration cfg,
            ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            if (cfg is IBrandingConfiguration45)
            {
                IBrandingConfiguration45 bc45 = (IBrandingConfiguration45)cfg;
                ICustomText45 text = bc45.CustomisedText as ICustomText45;
                string key = TrimmedSetting("DefaultCustomTextLocale", settings);
                if (key == null)
                {
                    key = TrimmedSetting("DefaultWelcomeMessageLocale", settings);
                }
                if (key == null)
                {
                    key = TrimmedSetting("FooterTextDefaultLocale", settings);
                }
                // The obliteration comes after the reads above, so the fallback chain still sees
                // the older keys.
                settings.TryObliterate("DefaultWelcomeMessageLocale");
                settings.TryObliterate("FooterTextDefaultLocale");
                text.CustomTextDefaultLocale = key;
            }
            else
            {
                ICustomText text = cfg.CustomisedText;
                text.WelcomeMsgDefaultLocale = TrimmedSetting("DefaultWelcomeMessageLocale", settings);
                text.FooterTextDefaultLocale = TrimmedSetting("FooterTextDefaultLocale", settings);
            }

            if (cfg is IBrandingConfiguration50)
            {
                IBrandingConfiguration50 bc50 = (IBrandingConfiguration50)cfg;
                ICustomText50 text = bc50.CustomisedText as ICustomText50;

                // Each 5.0 list gathers every setting that shares one prefix, keyed by locale.
                text.PreLoginTitleList = BuildCustomTextList(settings, "PreLoginMessageTitle_");
                text.PreLoginMessageList = BuildCustomTextList(settings, "PreLoginMessageText_");
                text.PreLoginButtonList = BuildCustomTextList(settings, "PreLoginMessageButton_");
                
                text.LoginTitleList = BuildCustomTextList(settings, "LoginTitle_");
                text.LoginSysMsgList = BuildCustomTextList(settings, "LoginSysMessage_");
                
                text.AccessPointTitleList = BuildCustomTextList(settings, "AppNavLinkTitle_");
                text.AccessPointSysMsgList = BuildCustomTextList(settings, "AppSysMessage_");
                text.AccessPointWelcomeMsgList = BuildCustomTextList(settings, "AppWelcomeMessage_");
                
                text.MessagesWelcomeMsgList = BuildCustomTextList(settings, "MessagesWelcomeMessage_");
                text.MessagesTitleList = BuildCustomTextList(settings, "MessagesNavLinkTitle_");                             
            }
            
            // The welcome and footer lists are built for every version, after any version-specific
            // lists.
            cfg.CustomisedText.WelcomeMsgList = BuildCustomTextList(settings, "WelcomeMessage_");
            cfg.CustomisedText.FooterTextList = BuildCustomTextList(settings, "FooterText_");
        }
        /// <summary>
        /// Collects every setting whose key starts with prefix into a map from locale to text,
        /// sorted by locale. The locale is whatever follows the prefix: a key made of the prefix
        /// plus two more characters gives those two characters. Keys with nothing after the prefix,
        /// and missing values, are skipped, and the text is trimmed.
        /// </summary>
        private static SortedList<string, string> BuildCustomTextList(ConfigurationDataMap settings, string prefix)
        {
            StringCollection keys = settings.GetKeysStartsWith(prefix.ToUpper());
            SortedList<string, string> list = new SortedList<string, string>();  
            string setting;        
            // Valid keys of the form {prefix}{locale}
            foreach(string key in keys)
            {
                setting = TrimmedSetting(key, settings);

                // Locale is always in format Key_Locale
                string locale = key.Substring(prefix.Length);

                if (locale != null && locale.Length > 0 && setting != null)
                {
                    // SortedList.Add throws on a duplicate key, so each locale suffix may appear
                    // only once among the keys returned for this prefix.
                    list.Add(locale, setting);
                }
            }

            return list;
        }

        /// <summary>
        /// DisplaySiteLogo is the only 4.5-specific branding switch, and the 5.0 UI builder
        /// obliterates it again after this read.
        /// </summary>
        private static void BuildBrandingConfiguration45(
            IBrandingConfiguration45 cfg,
            ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            const string key = "DisplaySiteLogo";
            const bool default1 = true;
            cfg.DisplaySiteLogo = ParseOnOff(key, settings, default1, errorRecorder);
        }     
        
        /// <summary>
        /// Overrides BrandingColor and HeadingImage from the 4.0 layer with 5.0 defaults, then
        /// reads the content and navigation colours and images. CompanyLogo and DisplayFooter are
        /// obliterated at the end, after the 4.0 layer has already applied them.
        /// </summary>
        private static void BuildBrandingConfiguration50(
            IBrandingConfiguration50 cfg,
            ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            //1 Background Color
            cfg.BrandingColor = TrimmedSetting("BrandingColor", "#000000", settings);
            //2 Heading image
            cfg.HeadingImageURL = TrimmedSetting("HeadingImage", "../media/ObrotroLogoHeader.gif", settings);
            cfg.HeadingHomePageURL = TrimmedSetting("HeadingHomePage", settings);
            cfg.CompactHeaderImageURL = TrimmedSetting("CompactHeaderImage", "../media/ObrotroLogo.gif", settings);
            //2 Branding image
            const string key1 = "DisplayBrandingImage";
            const bool default1 = true;
            cfg.DisplayBrandingImage = ParseOnOff(key1, settings, default1, errorRecorder);
            
            cfg.BrandingImageURL = TrimmedSetting("BrandingImage", "../media/HeaderBlack.gif", settings);
            //2 Content background image
            const string key2 = "DisplayContentBgImage";            
            cfg.DisplayContentBgImage = ParseOnOff(key2, settings, true, errorRecorder);
            
            cfg.ContentBgImage = TrimmedSetting("ContentBgImage", "../media/CenterBlueBkg.jpg", settings);
            cfg.ContentBgColor = TrimmedSetting("ContentBgColor", "#003C96", settings);
            cfg.ContentFontColor = TrimmedSetting("ContentFontColor", "#FFFFFF", settings);
            //2 Navigation background image
            cfg.NavCurrentLinkFontColor = TrimmedSetting("NavCurrentLinkFontColor", "#FFFFFF", settings);
            cfg.NavCurrentLinkBgColor = TrimmedSetting("NavCurrentLinkBgColor", "#52ACEE", settings);
            const string key3 = "DisplayNavCurrentLinkBgImage";
            cfg.DisplayNavCurrentLinkBgImage = ParseOnOff(key3, settings, true, errorRecorder);
            
            cfg.NavCurrentLinkBgImageURL = TrimmedSetting("NavCurrentLinkBgImage", "../media/NavCurrentBarLink.gif", settings);
            cfg.NavLinkFontColor = TrimmedSetting("NavLinkFontColor", "#FFFFFF", settings);
            cfg.NavLinkBgColor = TrimmedSetting("NavLinkBgColor", "#3D3D3D", settings);
            const string key4 = "DisplayNavLinkBgImage";
            cfg.DisplayNavLinkBgImage = ParseOnOff(key4, settings, true, errorRecorder);
            
            cfg.NavLinkBgImageURL = TrimmedSetting("NavLinkBgImage", "../media/NavBarLink.gif", settings);

            // Obliterate V45 settings
            settings.TryObliterate("CompanyLogo");
            settings.TryObliterate("DisplayFooter");
        }

        /// <summary>
        /// Reads the shared UI settings, then the app-column settings, then the 5.0 layer. The 5.0
        /// layer obliterates the column keys after they have been read here.
        /// </summary>
        private static void BuildWIUIConfiguration(IWIUIConfiguration cfg,
            ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            BuildUIConfiguration(cfg, settings, errorRecorder);

            const string key1 = "AllowCustomizeAppColumns";
            const bool default1 = true;
            cfg.AllowCustomizeAppColumns = ParseOnOff(key1, settings, default1, errorRecorder);

            const string key2 = "AppColumns";
            const int default2 = 3;
            cfg.NumAppColumns = ParseInt(key2, settings, default2, errorRecorder);

            if (cfg is IWIUIConfiguration50)
            {
                BuildWIUIConfiguration50((IWIUIConfiguration50)cfg, settings, errorRecorder);
            }
        }
        
        /// <summary>
        /// Reads the 5.0 toggles, view styles, tab layout and interface mode, then obliterates keys
        /// from 4.5 that 5.0 no longer uses. Unrecognised view style names become Icons without an
        /// error.
        /// </summary>
        private static void BuildWIUIConfiguration50(IWIUIConfiguration50 cfg,
            ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            cfg.ShowSearch = ParseOnOff("ShowSearch", settings, true, errorRecorder);
            cfg.AllowCustomizeShowSearch = ParseOnOff("AllowCustomizeShowSearch", settings, false, errorRecorder);
            
            cfg.ShowHints = ParseOnOff("ShowHints", settings, true, errorRecorder);
            cfg.AllowCustomizeShowHints = ParseOnOff("AllowCustomizeShowHints", settings, true, errorRecorder);
            
            cfg.PersistFolderLocation = ParseOnOff("PersistFolderLocation", settings, false, errorRecorder);
            cfg.AllowCustomizePersistFolderLocation = ParseOnOff("AllowCustomizePersistFolderLocation", settings, false, errorRecorder);
            
            cfg.ShowRefresh = ParseOnOff("ShowRefresh", settings, false, errorRecorder);
            
            cfg.DefaultViewStyle = ParseViewStyleType(TrimmedSetting("DefaultViewStyle", "Icons", settings));               
            
            string viewStyles = settings["ViewStyles"];
            ArrayList vsList = new ArrayList();
            
            if (viewStyles != null)
            {
                // Each comma entry maps to one style in listed order; repeated names are kept as
                // repeated entries.
                foreach (string viewStyleStr in viewStyles.Split(','))
                {
                    vsList.Add(ParseViewStyleType(viewStyleStr));
                }
            }
            else
            {
                // An absent ViewStyles key offers all five styles.
                vsList.Add(ViewStyleType.Icons);
                vsList.Add(ViewStyleType.Details);
                vsList.Add(ViewStyleType.List);
                vsList.Add(ViewStyleType.Tree);
                vsList.Add(ViewStyleType.Groups);
            }

            cfg.ViewStyles = vsList;

            cfg.DefaultCompactViewStyle = ParseViewStyleType(TrimmedSetting("DefaultCompactViewStyle", "List", settings));               
            
            string compactViewStyles = settings["CompactViewStyles"];
            ArrayList compactVsList = new ArrayList();
            
            if (compactViewStyles != null)
            {
                foreach (string viewStyleStr in compactViewStyles.Split(','))
                {
                    compactVsList.Add(ParseViewStyleType(viewStyleStr));
                }
            }
            else
            {
                // The compact view defaults to offering only Icons and List.
                compactVsList.Add(ViewStyleType.Icons);
                compactVsList.Add(ViewStyleType.List);
            }
            
            cfg.CompactViewStyles = compactVsList;
            
            // tryParseAppTabConfig returns true only for exactly one Applications tab, or for
            // three tabs that include Bookmarks, Desktops and Messages.
            bool defOrLayout = tryParseAppTabConfig(settings, out IList<Obrotro.WI.Configuration.UI.StandardTab> tabList) ;

            // Three AppTab keys that convert to Desktops, Messages and Bookmarks give Multi in
            // that order. A single key converting to Applications gives Unified with the default
            // order, and any two tabs fail the check and also give Unified.
            if ( !defOrLayout || tabList == null || tabList.Count < 1 )
            {
              cfg.TabLayout = TabLayout.Unified;
              cfg.TabOrder = WIUIConfiguration50.defaultTabOrder ;
            }
            else
            {
              if ( tabList.Count == 1 )
              {
                cfg.TabLayout = TabLayout.Unified ;
                cfg.TabOrder = WIUIConfiguration50.defaultTabOrder ;
              }
              else
              {
                cfg.TabLayout = TabLayout.Multi ;
                cfg.TabOrder = tabList ;
              }
            }

            // Only Advanced and Desktops move these two settings off their defaults; every other
            // value, in any case, keeps Normal and Applications.
            cfg.SiteLayoutMode = ParseLayoutMode(TrimmedSetting("UserInterfaceMode", "Simple", settings));
            cfg.SiteBrandingType =
              ParseBrandingType(TrimmedSetting("UserInterfaceBranding", "Applications", settings));

            //Settings obliterated from 4.5
            settings.TryObliterate("AllowCustomizeAppColumns");
            // These keys are obliterated only after BuildBrandingConfiguration40 and
            // BuildWIUIConfiguration have read them, so their values are still applied.
            settings.TryObliterate("AppColumns");
            settings.TryObliterate("MainBoxTitleBarBgColor");
            settings.TryObliterate("MainBoxTitleBarBgImage");
            settings.TryObliterate("MainBoxTitleFontColor");
            settings.TryObliterate("MessageHeadingFontColor");
            settings.TryObliterate("MessageHeadingBgColor");
            settings.TryObliterate("DisplaySiteLogo");
            settings.TryObliterate("DisplayMainBoxTitleBarBgImage");
        }

        /// <summary>
        /// MCM sites read only the shared UI settings, with no WI column or 5.0 settings.
        /// </summary>
        private static void BuildMCMUIConfiguration(IMCMUIConfiguration cfg,
            ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            BuildUIConfiguration(cfg, settings, errorRecorder);
        }



        /// <summary>
        /// UserInterfaceLayout accepts Auto, Compact or Normal in any case. An absent value gives
        /// Auto, and an unrecognised value also gives Auto after recording MalformedUINavigation.
        /// </summary>
        private static void BuildUIConfiguration(IUIConfiguration cfg,
            ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            // AllowCustomizeLayout
            const string key0 = "AllowCustomizeLayout";
            const bool default0 = false;
            cfg.AllowCustomizeLayout = ParseOnOff(key0, settings, default0, errorRecorder);

            // ErrorCallbackURL
            cfg.ErrorCallbackURL = TrimmedSetting("ErrorCallbackURL", "", settings);       

            // Settings
            const string key1 = "UserInterfaceLayout";
            string interfaceTypeStr = settings[key1];
            if (interfaceTypeStr == null)
            {
                cfg.SiteLayout = LayoutType.Auto;
            }
            else
            {
                interfaceTypeStr = interfaceTypeStr.Trim();
                string interfaceType = interfaceTypeStr.ToUpper();
                if (EqualsInUpper(interfaceType, "Auto"))
                {
                    cfg.SiteLayout = LayoutType.Auto;
                }
                else if (EqualsInUpper(interfaceType, "Compact"))
                {
                    cfg.SiteLayout = LayoutType.Compact;
                }
                else if (EqualsInUpper(interfaceType, "Normal"))
                {
                    cfg.SiteLayout = LayoutType.Normal;
                }
                else
                {
                    // Parse error
                    int errCode = (int)UINavigationError.MalformedUINavigation;
                    errorRecorder.RecordWIParseError(errCode, key1, interfaceTypeStr,
                        settings.GetLineNumber(key1));
                    cfg.SiteLayout = LayoutType.Auto;
                }
            }
        }

        private static void BuildWIAuthenticationConfiguration(IAuthenticationConfiguration cfg,
            ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            // Tests the newest interface first, so an object implementing several versions is
            // built by the newest builder only. Each builder calls the older common builders
            // itself.
            if (cfg is IAuthenticationConfiguration50)
            {
                BuildAuthenticationConfiguration50((IAuthenticationConfiguration50)cfg, settings, errorRecorder);
            }
            else if(cfg is IAuthenticationConfiguration45)
            {
                BuildAuthenticationConfiguration45((IAuthenticationConfiguration45)cfg, settings, errorRecorder);
            }   
            else if(cfg is IAuthenticationConfiguration41)
            {
                AuthenticationConfiguration41 auth41Cfg = cfg as AuthenticationConfiguration41;
                BuildAuthenticationConfiguration41(auth41Cfg, settings, errorRecorder); 
            }
            else
            {
                BuildAuthenticationConfiguration40(cfg, settings, errorRecorder);
            }
        }

        /// <summary>
        /// Order matters: the common step reads the two-factor settings that BuildChangePassword
        /// consults, and the enabled-methods step then switches individual methods on.
        /// </summary>
        private static void BuildAuthenticationConfiguration40(IAuthenticationConfiguration cfg,
            ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            // Common settings
            BuildCommonAuthConfig40(cfg, settings, errorRecorder);

            // Change password settings
            BuildChangePassword(cfg, settings, errorRecorder);

            // Settings specific to AuthMethods

            BuildEnabledAuthMethods40(cfg, settings, errorRecorder);
        }

       /// <summary>
       /// Same three steps as the 4.0 builder, using the 4.1 variants that also handle the gateway
       /// authentication point.
       /// </summary>
       private static void BuildAuthenticationConfiguration41(IAuthenticationConfiguration41 cfg,
            ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            BuildCommonAuthConfig41(cfg, settings, errorRecorder);

            // Change password settings
            BuildChangePassword(cfg, settings, errorRecorder);

            // Settings specific to AuthMethods

            BuildEnabledAuthMethods41(cfg, settings, errorRecorder);
        }

       /// <summary>
       /// 4.5 adds explicit-domain options in the common step and federated handling in the methods
       /// step.
       /// </summary>
       private static void BuildAuthenticationConfiguration45(IAuthenticationConfiguration45 cfg,
            ConfigurationDataMap settings, ErrorRecorder errorRecorder)
       {
           BuildCommonAuthConfig45(cfg, settings, errorRecorder);

           // Change password settings
           BuildChangePassword(cfg, settings, errorRecorder);

           BuildEnabledAuthMethods45(cfg, settings, errorRecorder);       
       }        

       /// <summary>
       /// Runs the 4.1 method parsing, then checks the method list for Federated. If Federated is
       /// listed, the point becomes AuthPointADFS when LogoffFederationService is present, carrying
       /// its on/off value, and a third-party point otherwise. If it is not listed, a gateway point
       /// that is not yet the 4.5 kind is rebuilt as AuthPointAG45 with the same service URL.
       /// </summary>
       private static void BuildEnabledAuthMethods45(IAuthenticationConfiguration45 cfg, ConfigurationDataMap settings, ErrorRecorder errorRecorder)
       {            
           BuildEnabledAuthMethods41(cfg, settings, errorRecorder);
           CSVMap authMethodsMap = new CSVMap(GetAuthMethodsString(cfg, settings));
           
           if (authMethodsMap.Remove("Federated"))
           {
               if (TrimmedSetting("LogoffFederationService", settings) != null)
               {
                   bool logoffFederatedService = ParseOnOff("LogoffFederationService", settings, true, errorRecorder);
                   cfg.AuthPoint = new AuthPointADFS(logoffFederatedService);
               }
               else
               {
                   cfg.AuthPoint = new AuthPoint3rdParty();
               }
           }
           else if(cfg.AuthPoint is IAuthPointAG && !(cfg.AuthPoint is IAuthPointAG45))
           {
               cfg.AuthPoint = new AuthPointAG45(((IAuthPointAG)cfg.AuthPoint).AuthServiceURL);
           }
       }

       /// <summary>
       /// Reuses the 4.5 steps, then reads the auto-login switches and lets AuthenticationPoint
       /// replace the point those steps chose. An unrecognised value records error 22 and keeps the
       /// earlier point; an absent key resets to the WI point.
       /// </summary>
       private static void BuildAuthenticationConfiguration50(IAuthenticationConfiguration50 cfg,
            ConfigurationDataMap settings, ErrorRecorder errorRecorder)
       {           
           BuildCommonAuthConfig45(cfg, settings, errorRecorder);

           // Change password settings
           BuildChangePassword(cfg, settings, errorRecorder);

           BuildEnabledAuthMethods45(cfg, settings, errorRecorder);
           
           // AutoLogin and AllowCustomizeAutoLogin are for 5.0 with this new authMethods method
           cfg.AutoLogin = ParseOnOff("AutoLoginDefault", settings, true, errorRecorder);
           cfg.AllowCustomizeAutoLogin = ParseOnOff("AllowCustomizeAutoLogin", settings, true, errorRecorder);

           // Authentication point is for 5.0 with this new authMethods method
           IAuthPoint authPoint = cfg.AuthPoint;

           string authPointStr = TrimmedSetting("AuthenticationPoint", settings);

           if (authPointStr != null)
           {
               if (EqualsIgnoreCase(authPointStr, "WebInterface"))
               {                   
                   authPoint = new AuthPointWI();
               }
               else if (EqualsIgnoreCase(authPointStr, "AccessGateway"))
               {
                   // Switching to AccessGateway keeps the service URL and prompt-password flag
                   // from a gateway point set earlier. Without such a point they stay empty and
                   // off.
                   bool agePromptPassword = false;
                   string ageAuthService = "";
                   // May already be AG, or AG45 (spec also considers V45 on its own to be AG,
                   // though not the same as V46)
                   if (cfg.AuthPoint is IAuthPointAG45)
                   {
                       agePromptPassword = ((IAuthPointAG45)cfg.AuthPoint).PromptPassword;
                   }
                   if (cfg.AuthPoint is IAuthPointAG)
                   {
                       ageAuthService = ((IAuthPointAG)cfg.AuthPoint).AuthServiceURL;
                   }

                   authPoint = new AuthPointAG45(ageAuthService, agePromptPassword);
               }
               else if (EqualsIgnoreCase(authPointStr, "ADFS"))
               {
                   // GlobalLogOff defaults to on when LogoffFederationService is absent.
                   authPoint = new AuthPointADFS();
                   ((IAuthPointADFS)authPoint).GlobalLogOff = 
                       ParseOnOff("LogoffFederationService", settings, true, errorRecorder);
               }
               else if (EqualsIgnoreCase(authPointStr, "3rdParty"))
               {
                   authPoint = new AuthPoint3rdParty();
               }
               else if (EqualsIgnoreCase(authPointStr, "WebServer"))
               {
                   authPoint = new AuthPointWebServer();
               }
               else
               {
                   int errCode = 22;
                   errorRecorder.RecordWIParseError(errCode, "AuthenticationPoint", authPointStr,
                       settings.GetLineNumber("AuthenticationPoint"));
               }
           }           
           else
           {

               // If no setting then default to WI
               authPoint = new AuthPointWI();
           }

           cfg.AuthPoint = authPoint;
       }

        /// <summary>
        /// Reads the settings shared by every 4.x version: Kerberos, two-factor, NDS tree, search
        /// contexts, lookup servers and explicit-domain options. Two-factor is read first because
        /// BuildChangePassword, called later, relies on TwoFactorPasswordIntegration.
        /// </summary>
        private static void BuildCommonAuthConfig40(IAuthenticationConfiguration cfg,
            ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            const string key = "EnableKerberosToMPS";
            cfg.SingleSignOn.UseKerberos = 
                ParseOnOff(key, settings, false, errorRecorder);

            // Before anything else, check for two-factor 
            BuildTwoFactor(cfg, settings, errorRecorder);

            IExplicitNDSAuth explicitNdsAuth = cfg.ExplicitNDS;
            IExplicitUDPAuth explicitUDP = cfg.ExplicitUDP;

            explicitNdsAuth.TreeName = TrimmedSetting("NDSTreeName", "", settings);

            // SearchContextList entries are trimmed and kept in order. An empty entry between two
            // commas is kept as an empty string.
            string contextNames = settings["SearchContextList"];
            ArrayList contextList = new ArrayList();
            if (contextNames != null)
            {
                foreach (string ctx in contextNames.Split(','))
                {
                    contextList.Add(ctx.Trim());
                }
            }
            explicitNdsAuth.ContextList = contextList;

            // ContextLookupServers
            string cslStr = settings["NDSContextLookupServers"];
            ArrayList cslList = new ArrayList();
            if (cslStr != null)
            {
                foreach (string csl in cslStr.Split(','))
                {
                    int protIndex = csl.IndexOf("://");
                    const string key1 = "NDSContextLookupServers";
                    const int errCode = (int)AuthenticationSettingsError.MalformedNDSLookupServerList;
                    if (protIndex < 0)
                    {
                        errorRecorder.RecordWIParseError(errCode, key1, csl,
                            settings.GetLineNumber(key1));
                        break;
                    }

                    string prot = csl.Substring(0, protIndex);
                    string hostAndPort = csl.Substring(protIndex + "://".Length);
                    string PROT = prot.ToUpper();
                    if (!EqualsInUpper(PROT, "ldap") && !EqualsInUpper(PROT, "ldaps"))
                    {
                        errorRecorder.RecordWIParseError(errCode, key1, csl,
                            settings.GetLineNumber(key1)); 
                        break;
                    }

                    // Make sure that the port number is an int
                    int portIndex = hostAndPort.IndexOf(':');
                    // portIndex > 0 means a colon after at least one host character. The parsed
                    // number is discarded; the parse only checks that the port is numeric.
                    if (portIndex > 0)
                    {
                        string port = hostAndPort.Substring(portIndex + 1);
                        try
                        {
                            int portNum = Int32.Parse(port);
                        }
                        catch (System.FormatException)
                        {
                            errorRecorder.RecordWIParseError(errCode, key1, csl,
                                settings.GetLineNumber(key1));                            
                        }
                    }

                    cslList.Add(csl);
                }
            }
            explicitNdsAuth.ContextServerList = cslList;

            const string key2 = "NDSContextLookupLoadbalancing";
            const bool default2 = true;
            explicitNdsAuth.ContextServerLoadBalance =
                ParseOnOff(key2, settings, default2, errorRecorder);

            // Since these three settings are same for all other than NDS, we apply them here...

            const string key4 = "HideDomainField";
            const bool default4 = false;
            explicitUDP.DomainFieldHidden = ParseOnOff(key4, settings, default4, errorRecorder);

            const string key5 = "RestrictDomains";
            const bool default5 = false;
            explicitUDP.DomainsRestricted = ParseOnOff(key5, settings, default5, errorRecorder);

            // LoginDomains and UPNSuffixes become trimmed lists, and an absent key gives an empty
            // list rather than null.
            string domains = settings["LoginDomains"];
            List<string> domainList = new List<string>();
            if (domains != null)
            {
                foreach (string p in domains.Split(','))
                {
                    domainList.Add(p.Trim());
                }
            }
            explicitUDP.Domains = domainList;

            string upns = settings["UPNSuffixes"];
            List<string> upnList = new List<string>();
            if (upns != null)
            {
                foreach (string p in upns.Split(','))
                {
                    upnList.Add(p.Trim());
                }
            }
            explicitUDP.UPNSuffixes = upnList;

        }
       
        /// <summary>
        /// After the 4.0 common settings, a non-empty AGEWebServiceUrl sets a gateway
        /// authentication point. 5.0 objects always get the point; older ones only when the method
        /// list contains AGEPassthrough, matched as a case-sensitive substring.
        /// </summary>
        private static void BuildCommonAuthConfig41(IAuthenticationConfiguration41 cfg,
            ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {

           BuildCommonAuthConfig40(cfg, settings, errorRecorder);
           
            const string key = "AGEWebServiceUrl";
            string ageWebService = TrimmedSetting(key, settings);

            if (!string.IsNullOrEmpty(ageWebService))
            {
                // For 5.0 the new authMethods method is used so always add.
                if (cfg is IAuthenticationConfiguration50)
                {
                    cfg.AuthPoint = new AuthPointAG(ageWebService);
                }
                else
                {
                    // Other cfgs use the authMethods method where AuthPoint only added
                    // if in authMethods
                    string authMethods = GetAuthMethodsString(cfg, settings);
                    if (authMethods.Contains("AGEPassthrough"))
                        cfg.AuthPoint = new AuthPointAG(ageWebService);
                }
            }
        }

        /// <summary>
        /// Runs the 4.1 steps, then the 4.5 explicit-domain settings. Any gateway point is then
        /// upgraded to AuthPointAG45 with the same URL, carrying AGEPromptPassword (default off).
        /// </summary>
        private static void BuildCommonAuthConfig45(IAuthenticationConfiguration45 cfg,
            ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            BuildCommonAuthConfig41(cfg, settings, errorRecorder);
            BuildExplicitUDPAuth45(cfg, settings, errorRecorder);

            if (cfg.AuthPoint is IAuthPointAG)
            {
                string ageAuthService = ((IAuthPointAG)cfg.AuthPoint).AuthServiceURL;

                cfg.AuthPoint = new AuthPointAG45(ageAuthService, ParseOnOff("AGEPromptPassword", settings, false, errorRecorder));
            }
        }

        /// <summary>
        /// AllowUserPasswordChange accepts Always, Expired-Only or Never and defaults to Never.
        /// When two-factor password integration is on, Always is lowered to Expired-Only. This
        /// relies on BuildTwoFactor having already set TwoFactorPasswordIntegration.
        /// </summary>
        private static void BuildChangePassword(IAuthenticationConfiguration cfg,
            ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            // Change password settings are same in all cases
            const string key = "AllowUserPasswordChange";
            const AllowChangePassword default10 = AllowChangePassword.Never;

            IExplicitNDSAuth explicitNdsAuth = cfg.ExplicitNDS;
            explicitNdsAuth.PasswordChangePolicy = ParseAllowChangePassword(key, settings,
                    default10, errorRecorder);

            if (cfg.TwoFactorPasswordIntegration &&
                explicitNdsAuth.PasswordChangePolicy == AllowChangePassword.Always)
            {
                // Ignore change password setting if using change-on-use password
                explicitNdsAuth.PasswordChangePolicy = AllowChangePassword.ExpiredOnly;
            }
        }
        
        /// <summary>
        /// Does nothing unless the explicit-domain object implements IExplicitUDPAuth45. When it
        /// does, reads the credential format, the password-expiry warning mode and period, and the
        /// list of domains shown to the user.
        /// </summary>
        private static void BuildExplicitUDPAuth45(IAuthenticationConfiguration45 cfg,
            ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {

            IExplicitUDPAuth45 uDPAuth45 = cfg.ExplicitUDP as IExplicitUDPAuth45;
            if (uDPAuth45 != null)
            {
                // Credential Format
                const string key1 = "CredentialFormat";
                string credentialFormat = TrimmedSetting(key1, settings);
                CredentialFormat cf = CredentialFormat.All;
                // CredentialFormatPolicy is left unchanged when the key is absent. An unrecognised
                // value records MalformedCredentialFormat and sets All.
                if (credentialFormat != null)
                {
                    if (EqualsIgnoreCase(credentialFormat, "All"))
                    {
                        cf = CredentialFormat.All;
                    }
                    else if (EqualsIgnoreCase(credentialFormat, "UPN"))
                    {
                        cf = CredentialFormat.UPN;
                    }
                    else if (EqualsIgnoreCase(credentialFormat, "DomainUsername"))
                    {
                        cf = CredentialFormat.DomainUsername;
                    }
                    else
                    {
                        const int errCode = (int)AuthenticationSettingsError.MalformedCredentialFormat;
                        errorRecorder.RecordWIParseError(errCode, key1, credentialFormat, settings.GetLineNumber(key1));
                    }
                    uDPAuth45.CredentialFormatPolicy = cf;
                }

                // Password Expiry Warning
                const string key2 = "ShowPasswordExpiryWarning";
                // Unrecognised warning modes fall back to Never without recording an error.
                string pwdExpWarn = TrimmedSetting(key2, "Never", settings);
                ShowPasswordExpiryWarning pwdExpiryWarning = ShowPasswordExpiryWarning.Never;
                if (EqualsIgnoreCase(pwdExpWarn, "Never"))
                {
                    pwdExpiryWarning = ShowPasswordExpiryWarning.Never;
                }
                else if(EqualsIgnoreCase(pwdExpWarn, "WindowsPolicy"))
                {
                    pwdExpiryWarning = ShowPasswordExpiryWarning.WindowsPolicy;
                }
                else if (EqualsIgnoreCase(pwdExpWarn, "Custom"))
                {
                    pwdExpiryWarning = ShowPasswordExpiryWarning.Custom;
                }
                uDPAuth45.PasswordExpiryWarning = pwdExpiryWarning;

                // Password Expiry Days
                const string key3 = "PasswordExpiryWarningPeriod";
                const int default3 = 14;
                int pwdExpDays = ParseInt(key3, settings, default3, errorRecorder);
                // The setter may throw ArgumentException for a value it rejects. In that case the
                // error is recorded and the default of 14 is stored instead.
                try
                {
                    uDPAuth45.PasswordExpiryWarningPeriod = pwdExpDays;
                }
                catch (ArgumentException)
                {
                    const int errCode = (int)AuthenticationSettingsError.MalformedPasswordExpiryWarningPeriod;
                    errorRecorder.RecordWIParseError(errCode, key3, pwdExpDays.ToString(),
                        settings.GetLineNumber(key3));
                    uDPAuth45.PasswordExpiryWarningPeriod = default3;
                }

                // DomainSelection
                const string key4 = "DomainSelection";

                string domainSelections = settings[key4];
                /* Without a domain selection setting, a configuration older than 4.5
                   (or without a version) takes the displayed domains from LoginDomains;
                   LoginDomains itself is hidden unless the domains are restricted.
                */
                if (domainSelections == null)
                {
                    MajorMinorVersion version = null;
                    string _version = settings["Version"];
                    if (_version != null)
                    {
                        version = new MajorMinorVersion(_version);
                    }

                    if (version == null || version.LessThan(MajorMinorVersion.WI45))
                    {
                        // Hide LoginDomains setting unless restricted
                        domainSelections = settings["LoginDomains"];
                        if (domainSelections != null && (!cfg.ExplicitUDP.DomainsRestricted))
                        {
                            settings.TryObliterate("LoginDomains");
                            cfg.ExplicitUDP.Domains = new List<String>();
                        }
                    }
                }

                List<string> domainSelectionList = new List<string>();
                if (domainSelections != null)
                {
                    foreach (string ctx in domainSelections.Split(','))
                    {
                        domainSelectionList.Add(ctx.Trim());
                    }
                }
                uDPAuth45.DisplayDomains = domainSelectionList;
            }
        }

        /// <summary>
        /// For 5.0 objects, WIAuthenticationMethods wins over AuthenticationMethods, and Explicit
        /// is used when neither is present; AuthenticationMethods is obliterated whenever it is
        /// present. Older objects read only AuthenticationMethods, with Explicit as the default.
        /// Several builders call this, so the same keys are read more than once per build.
        /// </summary>
        private static string GetAuthMethodsString(IAuthenticationConfiguration cfg,
                                                   ConfigurationDataMap settings)
        {
            string authMethodsString = "";
            if (cfg is IAuthenticationConfiguration50)
            {
                // Read plural authentication methods first. Will need to read and obliterate the
                // other two keys as well.                
                string authMethodsPlural = TrimmedSetting(
                                                "AuthenticationMethods", (string)null, settings);
                string authMethodsWI = TrimmedSetting(
                                                "WIAuthenticationMethods", (string)null, settings);

                // If neither are present then we can safely default from one method to the other
                authMethodsString = "Explicit";
                if (authMethodsWI != null)
                {
                    authMethodsString = authMethodsWI;
                }
                else if (authMethodsPlural != null)
                {
                    authMethodsString = authMethodsPlural;
                }

                if (authMethodsPlural != null)
                {
                    settings.TryObliterate("AuthenticationMethods", true);
                }
            }
            else
            {
                authMethodsString = TrimmedSetting("AuthenticationMethods", "Explicit", settings);
            }
            return authMethodsString;
        }

        /// <summary>
        /// Switches every method off, then switches on each one named in the list, matched in any
        /// case after trimming. Names that match nothing are skipped without an error. "Explicit,
        /// Anonymous" with LoginType absent enables the explicit-domain method and anonymous
        /// access.
        /// </summary>
        private static void BuildEnabledAuthMethods40(IAuthenticationConfiguration cfg,
            ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            string authMethodsStr = GetAuthMethodsString(cfg, settings);

            cfg.Anonymous.Enabled = false;
            cfg.SmartCard.Enabled = false;
            cfg.SingleSignOn.Enabled = false;
            cfg.SmartCardSingleSignOn.Enabled = false;
            IExplicitNDSAuth explicitNdsAuth = cfg.ExplicitNDS;
            explicitNdsAuth.Enabled = false;
            IExplicitUDPAuth explicitUDP = cfg.ExplicitUDP;
            explicitUDP.Enabled = false;

            foreach (string authType in authMethodsStr.Split(','))
            {
                string part = authType.Trim();
                string upperPart = part.ToUpper();
                
                if (EqualsInUpper(upperPart, "Anonymous"))
                {
                    cfg.Anonymous.Enabled = true;
                }
                else if (EqualsInUpper(upperPart, "Certificate"))
                {
                    cfg.SmartCard.Enabled = true;
                }
                else if (EqualsInUpper(upperPart, "SingleSignOn"))
                {
                    cfg.SingleSignOn.Enabled = true;
                }
                else if (EqualsInUpper(upperPart, "CertificateSingleSignOn"))
                {
                    cfg.SmartCardSingleSignOn.Enabled = true;
                }
                else if (EqualsInUpper(upperPart, "Explicit"))
                {
                    // Explicit is split by LoginType. NDS enables explicit NDS and turns
                    // two-factor integration off. Default, or an unrecognised value after
                    // MismatchedLoginType, enables the explicit-domain method.
                    const string key3 = "LoginType";
                    string loginType = TrimmedSetting(key3, "Default", settings);
                    string upperLoginType = loginType.ToUpper();
                    if (EqualsInUpper(upperLoginType, "NDS"))
                    {
                        explicitNdsAuth.Enabled = true;

                        // Can't use two factor if explicit NDS is on
                        cfg.TwoFactorPasswordIntegration = false;
                    }
                    else if (EqualsInUpper(upperLoginType, "Default"))
                    {
                        explicitUDP.Enabled = true;
                    }
                    else
                    {
                        // Parse error
                        const int errCode = (int)AuthenticationSettingsError.MismatchedLoginType;
                        errorRecorder.RecordWIParseError(errCode, key3, loginType,
                            settings.GetLineNumber("WIAuthenticationMethods"));
                        // Go with default Explicit
                        explicitUDP.Enabled = true;
                    }
                }
                else if (EqualsInUpper(upperPart, "AGEPassthrough"))
                {
                    // AGEPassthrough is accepted only for a 4.1-family object that is not 5.0; 4.0
                    // and 5.0 objects record MalformedAuthenticationMethods. This step only
                    // validates the name; BuildEnabledAuthMethods41 acts on it.
                    IAuthenticationConfiguration41 cfg41 = cfg as IAuthenticationConfiguration41;
                    IAuthenticationConfiguration50 cfg50 = cfg as IAuthenticationConfiguration50;

                    if (cfg41 == null || cfg50 != null)
                    {
                        const int errCode = (int)AuthenticationSettingsError.MalformedAuthenticationMethods;
                        errorRecorder.RecordWIParseError(errCode, "WIAuthenticationMethods", authType.Trim(),
                            settings.GetLineNumber("WIAuthenticationMethods"));
                    }
                }
            }
        }

        /// <summary>
        /// After the 4.0 pass, looks for AGEPassthrough. If the gateway point has a non-empty URL,
        /// every other method is switched off so only gateway pass-through remains. If the URL is
        /// empty, it records error 112 and re-enables the explicit-domain method. Without a gateway
        /// point it creates a default AuthPointAG and keeps scanning.
        /// </summary>
        private static void BuildEnabledAuthMethods41(IAuthenticationConfiguration41 cfg,
            ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            BuildEnabledAuthMethods40(cfg, settings, errorRecorder);
            string authMethodsStr = GetAuthMethodsString(cfg, settings);
            
            if (authMethodsStr != null)
            {
                // Reading authentication point
                foreach (string auth in authMethodsStr.Split(','))
                {
                    if (EqualsIgnoreCase(auth, "AGEPassthrough"))
                    {
                        if (cfg.AuthPoint is IAuthPointAG)
                        {
                            string ageAuthService = ((IAuthPointAG)cfg.AuthPoint).AuthServiceURL;
                            if (ageAuthService.Length > 0)
                            {
                                cfg.Anonymous.Enabled = false;
                                cfg.ExplicitNDS.Enabled = false;
                                cfg.ExplicitUDP.Enabled = false;
                                cfg.SingleSignOn.Enabled = false;
                                cfg.SmartCard.Enabled = false;
                                cfg.SmartCardSingleSignOn.Enabled = false;
                                break;
                            }
                            else
                            {
                                int errCode = 112;
                                errorRecorder.RecordWIParseError(errCode, "WIAuthenticationMethods", auth,
                                    settings.GetLineNumber("WIAuthenticationMethods"));

                                cfg.ExplicitUDP.Enabled = true;
                                break;
                            }
                        }
                        else
                        {
                            cfg.AuthPoint = new AuthPointAG();
                        }
                    }
                }
            }
            return;
        }
        

        /// <summary>
        /// Every switch defaults to on, and both reconnect options default to SameUser, which is
        /// also what the value DisconnectedAndActive selects.
        /// </summary>
        private static void BuildWorkspaceControlConfiguration(IWorkspaceControlConfiguration cfg,
            ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            const string key1 = "EnableWorkspaceControl";
            const bool default1 = true;
            cfg.Enabled = ParseOnOff(key1, settings, default1, errorRecorder);

            const string key2 = "EnableLogoffApplications";
            const bool default2 = true;
            cfg.LogOffAppsEnabled = ParseOnOff(key2, settings, default2, errorRecorder);

            const string key3 = "AllowCustomizeLogoff";
            const bool default3 = true;
            cfg.AllowCustomizeLogOff = ParseOnOff(key3, settings, default3, errorRecorder);

            const string key4 = "AllowCustomizeReconnectAtLogin";
            const bool default4 = true;
            cfg.AllowCustomizeReconnectAtLogin = ParseOnOff(key4,
                settings, default4, errorRecorder);

            const string key5 = "AllowCustomizeReconnectButton";
            const bool default5 = true;
            cfg.AllowCustomizeReconnectButton = ParseOnOff(key5,
                settings, default5, errorRecorder);

            const string key6 = "ReconnectAtLogin";
            const ReconnectOption default6 = ReconnectOption.SameUser;
            cfg.ReconnectAtLogin = ParseReconnectOption(key6, settings,
                default6, errorRecorder);
            
            const string key7 = "ReconnectButton";
            const ReconnectOption default7 = ReconnectOption.SameUser;
            cfg.ReconnectButton = ParseReconnectOption(key7,
                settings, default7, errorRecorder);            
        }
        
        private static void BuildAccountSelfServiceConfiguration(IWIConfiguration cfg,
            ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            // Only 4.5 WI configurations have account self-service settings; older ones leave
            // these keys unread.
            if (cfg is IWIConfiguration45)
            {
                IWIConfiguration45 cfg45 = cfg as IWIConfiguration45;
                IAccountSelfServiceConfiguration account = cfg45.AccountSelfServiceConfiguration;

                const string key1 = "AccountSelfServiceUrl";
                const string default1 = "";
                account.AccountSelfServiceUrl = TrimmedSetting(key1, default1, settings); 

                const string key2 = "AllowUserAccountUnlock";
                const bool default2 = false;
                account.AllowUserAccountUnlock = ParseOnOff(key2,
                    settings, default2, errorRecorder);

                const string key3 = "AllowUserPasswordReset";
                const bool default3 = false;
                account.AllowUserPasswordReset = ParseOnOff(key3,
                    settings, default3, errorRecorder);                 
            }
        }

        /// <summary>
        /// Runs for all three site kinds after their own settings. Global settings come first, then
        /// farms and routing. Application deployment runs last and may obliterate caption and
        /// client keys.
        /// </summary>
        private static void BuildCommonSettings(Configuration cfg,
            ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            BuildGlobalConfiguration(cfg.GlobalConfig, settings, errorRecorder);
            BuildFarmConfigs(cfg, settings, errorRecorder);
            BuildDMZRoutingPolicy(cfg.DMZRoutingPolicy, settings, errorRecorder);
            BuildClientProxyPolicy(cfg, settings, errorRecorder);
            BuildDiagnosticLoggingConfiguration(cfg.DiagnosticLogging, settings, errorRecorder);
            BuildApplicationDeploymentConfiguration(cfg, settings, errorRecorder);            
        }
        /// <summary>
        /// Reads the WI-only switches and the 4.5 web session timeout, then branding, UI,
        /// authentication, workspace control and account self-service. Branding must come before UI
        /// because the 5.0 UI builder obliterates keys that the branding builders read.
        /// </summary>
        private static void BuildWISettings(WIConfiguration cfg,
            ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            // Allow customize settings
            const string key1 = "AllowCustomizeSettings";
            cfg.AllowCustomizeSettings = ParseOnOff(key1, settings, true, errorRecorder);
            const string key10 = "KioskMode";
            cfg.KioskMode = ParseOnOff(key10, settings, false, errorRecorder);
            if (cfg is WIConfiguration45)
            {
                WIConfiguration45 cfg45 = cfg as WIConfiguration45;
                cfg45.EnablePassthroughURLs = ParseOnOff("EnablePassthroughURLs", settings, false, errorRecorder);
                
                string wsts = settings["WebSessionTimeout"];
                const int default1 = 1200;
                const int default2 = 60;
                const int default3 = 1;
                try
                {
                    // WebSessionTimeout is given in minutes and stored in seconds: "30" gives 1800
                    // and an absent key gives 1200. The catch covers a value the property rejects,
                    // recording error code 1 and storing the 1200 default.
                    cfg45.WebSessionTimeout = ParseInt(wsts, "WebSessionTimeout", settings, default1, default2, default3, errorRecorder);
                }
                catch(ArgumentException)
                {
                    errorRecorder.RecordWIParseError(default3, "WebSessionTimeout" , wsts, settings.GetLineNumber("WebSessionTimeout"));
                    cfg45.WebSessionTimeout = default1;
                }
            }

            if (cfg is WIConfiguration50)
            {
                WIConfiguration50 cfg50 = cfg as WIConfiguration50;
                BuildClearTypeRemotingConfiguration(cfg50.ClearTypeRemotingConfiguration, settings, errorRecorder);
            }

            // Branding Configuration
            BuildBrandingConfiguration(cfg.BrandingConfiguration, settings, errorRecorder);
            // UI Configuration
            BuildWIUIConfiguration(cfg.UIConfiguration, settings, errorRecorder);
            // Authentication configuration
            BuildWIAuthenticationConfiguration(cfg.AuthenticationConfiguration, 
                settings, errorRecorder);
            // Workspace control
            BuildWorkspaceControlConfiguration(cfg.WorkspaceControlConfiguration,
                settings, errorRecorder);
            // Account Self-Service Configuration
            BuildAccountSelfServiceConfiguration(cfg, settings, errorRecorder);
        }
        
        /// <summary>
        /// AllowFontSmoothing defaults to on and is shared by the WI and PNA 5.0 paths.
        /// </summary>
        private static void BuildClearTypeRemotingConfiguration(IClearTypeRemotingConfiguration cfg,
            ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            cfg.AllowFontSmoothing = ParseOnOff("AllowFontSmoothing", settings, true, errorRecorder);
        }

        /// <summary>
        /// Reads the PNA-only settings, then builds authentication with the newest matching builder
        /// (there is no 4.1 branch here). The 4.2, 4.6 and 5.0 extras follow as separate checks, so
        /// an object matching several of those types gets each matching block.
        /// </summary>
        private static void BuildPNASettings(PNAConfiguration cfg,
            ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            // Local configuration file check
            const string key1 = "DisablePNAgentLocalConfigCheck";
            cfg.LocalConfigCheckDisabled = ParseOnOff(key1, settings, false, errorRecorder);

            const string key2 = "PNAgentMaxRequestBytes";
            cfg.MaxRequestBytes = ParseInt(key2, settings, 8360, errorRecorder);
            
            // Authentication configuration
            if (cfg.AuthenticationConfiguration is IAuthenticationConfiguration50)
            {
                BuildAuthenticationConfiguration50(
                    (IAuthenticationConfiguration50)cfg.AuthenticationConfiguration, settings, errorRecorder);
            }
            else if (cfg.AuthenticationConfiguration is IAuthenticationConfiguration45)
            {            
                BuildAuthenticationConfiguration45(
                    (IAuthenticationConfiguration45)cfg.AuthenticationConfiguration, settings, errorRecorder);
            }
            else
            {            
                BuildAuthenticationConfiguration40(
                    cfg.AuthenticationConfiguration, settings, errorRecorder);
            }
            

            if (cfg is PNAConfiguration42)
            {
                PNAConfiguration42 cfg42 = cfg as PNAConfiguration42;

                const string key3 = "EnableFileTypeAssociation";
                cfg42.EnableFileTypeAssociation = ParseOnOff(key3, settings,
                    PNAConfiguration42.defaultEnableFileTypeAssociation, errorRecorder);               
            }

            if (cfg is PNAConfiguration46)
            {
                PNAConfiguration46 cfg46 = cfg as PNAConfiguration46;

                const string key4 = "PNAChangePasswordMethod";
                cfg46.ChangePasswordMethod =
                    ParseChangePasswordMethod(key4, settings, ChangePasswordMethod.DirectOnly,
                    errorRecorder);                 
            }


            if (cfg is PNAConfiguration50)
            {
                PNAConfiguration50 cfg50 = cfg as PNAConfiguration50;
                BuildClearTypeRemotingConfiguration(cfg50.ClearTypeRemotingConfiguration, settings, errorRecorder);
            }
        }

        /// <summary>
        /// MCM reads kiosk mode and then branding before UI, the same order the WI path uses.
        /// </summary>
        private static void BuildMCMSettings(MCMConfiguration cfg,
            ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            const string key1 = "KioskMode";
            cfg.KioskMode = ParseOnOff(key1, settings, false, errorRecorder);

            BuildBrandingConfiguration(cfg.BrandingConfiguration, settings, errorRecorder);
            BuildMCMUIConfiguration(cfg.UIConfiguration, settings, errorRecorder);
        }

        /**
         * Utilities
         */
        private static void BuildAddressTranslationMap(IAddressTranslationMap atm,
            string key, ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            // Reads key as from,to pairs: "a:80,b:8080,c,d" gives rules a:80 to b:8080 and c to d,
            // with port 0 where none is given. An odd count records InvalidMap and drops the
            // trailing entry, and a pair is kept only when both sides parse. The rule list is
            // always replaced, so an absent key leaves it empty.
            ArrayList rules = new ArrayList();

            string mapStr = settings[key];
            int line = settings.GetLineNumber(key);
            if (mapStr != null)
            {
                mapStr = mapStr.Trim();
                string[] map = mapStr.Split(',');
                if (map.Length % 2 != 0)
                {
                    errorRecorder.RecordWIParseError((int)RoutingAndProxyParamErrorCodes.InvalidMap,
                        key, mapStr, line);
                }

                for (int i = 0, n = map.Length-2; i <= n ; i+=2)
                {
                    IServiceAddress from = ParseServiceAddress(map[i], errorRecorder, key, line);
                    IServiceAddress to = ParseServiceAddress(map[i+1], errorRecorder, key, line);
                    if (from != null && to != null)
                    {
                        rules.Add(atm.CreateRule(from, to));
                    }
                }
            }

            atm.Rules = rules;
        }
        /// <summary>
        /// Reads the gateway address (empty when absent), the port (default 443) and session
        /// reliability. It then reads the ticket authority URLs CSG_STA_URL1, CSG_STA_URL2 and so
        /// on.
        /// </summary>
        private static void BuildSGData(SGConnectionData sgData, 
            ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {      
            sgData.GatewayAddress = TrimmedSetting("CSG_Server", "", settings);
            
            const string key1 = "CSG_ServerPort";
            sgData.GatewayPort = ParseInt(key1, settings, 443, errorRecorder);

            const string key2 = "CSG_EnableSessionReliability";
            sgData.EnableGatewaySessionReliablility =
                ParseOnOff(key2, settings, false, errorRecorder);

            ISTAGroup staGroup = sgData.TicketAuthorities;
            string key = "CSG_STA_URL";          
            
            // Read all STA URLs
            ArrayList urls = new ArrayList();
            int i = 1;
            // The index counts up from 1 with no upper limit, and the first missing number ends
            // the list, so a gap hides every later URL.
            string url = settings[key + i];
            while(url != null)
            {                
                urls.Add(url.Trim());
                
                i++;
                url = settings[key + i];
            }                              
            staGroup.STAURLs = urls;
            
            const string key5 = "EnableSTALoadBalancing";
            const bool default5 = true;
            staGroup.UseLoadBalancing = ParseOnOff(key5, settings, default5, errorRecorder);
            
            const string key6 = "BypassFailedSTADuration";
            string timeout = settings[key6];
            const int defaultValue = 3600;
            const int baseUnit = 60; // no. of seconds in a minute
            const int errCode = 1;
            // BypassFailedSTADuration is given in minutes and stored in seconds: an absent key
            // gives 3600 and "5" gives 300.
            staGroup.BypassDuration = ParseInt(timeout, key6, settings, defaultValue,
                baseUnit, errCode, errorRecorder);
        }

        /// <summary>
        /// Package flags are set only when JavaClientPackages is present; otherwise they keep their
        /// current values. Names match in any case. The two legacy names are accepted and ignored,
        /// and each other unknown name records MalformedJavaPackagesList.
        /// </summary>
        private static void BuildJavaClient(IJavaClient jc,
            ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            const string key1 = "AllowCustomizeJavaClientPackages";
            const bool default1 = false;
            jc.AllowCustomizeJavaPackages = ParseOnOff(key1, settings, default1,
                errorRecorder);

            const string key2 = "JavaClientRootCertificate";
            jc.RootCertificate = TrimmedSetting(key2, "", settings);

            const string key3 = "JavaClientPackages";
            string packagesStr = settings[key3];
            if (packagesStr != null)
            {
                List<string> enabledPackages = new List<string>();
                foreach (string p in packagesStr.Split(','))
                {
                    string upperPackage = p.Trim().ToUpper();
                    if (EqualsInUpper(upperPackage, "Audio"))
                    {
                        enabledPackages.Add("Audio");
                    }
                    else if (EqualsInUpper(upperPackage, "ClientDriveMapping"))
                    {
                        enabledPackages.Add("ClientDriveMapping");
                    }
                    else if (EqualsInUpper(upperPackage, "ClipBoard"))
                    {
                        enabledPackages.Add("ClipBoard");
                    }
                    else if (EqualsInUpper(upperPackage, "ConfigUI"))
                    {
                        enabledPackages.Add("ConfigUI");
                    }
                    else if (EqualsInUpper(upperPackage, "PrinterMapping"))
                    {
                        enabledPackages.Add("PrinterMapping");
                    }
                    else if (EqualsInUpper(upperPackage, "SecureICA"))
                    {
                        enabledPackages.Add("SecureICA");
                    }
                    else if (EqualsInUpper(upperPackage, "SSL"))
                    {
                        enabledPackages.Add("SSL");
                    }
                    else if (EqualsInUpper(upperPackage, "ZeroLatency"))
                    {
                        enabledPackages.Add("ZeroLatency");
                    }
                    else if (EqualsInUpper(upperPackage, "Thinwire1") || //Backward compatibility
                             EqualsInUpper(upperPackage, "CGP"))            //Backward compatibility
                    {
                        ; //For forward compatibility, ignore this package.
                    }
                    else
                    {
                        // Parse error
                        int errCode = (int)ClientSettingsError.MalformedJavaPackagesList;
                        errorRecorder.RecordWIParseError(errCode, key3, p,
                            settings.GetLineNumber(key3));
                    }
                }

                // Each flag is true only when its package was listed, so listing any package
                // switches off every one left out.
                jc.AudioPackageEnabled = enabledPackages.Contains("Audio");
                jc.ClientDriveMappingPackageEnabled = enabledPackages.Contains("ClientDriveMapping");
                jc.ClipboardPackageEnabled = enabledPackages.Contains("ClipBoard");
                jc.ConfigUIPackageEnabled = enabledPackages.Contains("ConfigUI");
                jc.PrinterMappingPackageEnabled = enabledPackages.Contains("PrinterMapping");
                jc.SecureICAPackageEnabled = enabledPackages.Contains("SecureICA");
                jc.SSLPackageEnabled = enabledPackages.Contains("SSL");
                jc.ZeroLatenceyPackageEnabled = enabledPackages.Contains("ZeroLatency");
            }
        }

        /// <summary>
        /// Reads one platform's captions as comma-separated items joined by '&amp;'; the value
        /// Default, in any case, adds none. Each item is split at its first '&amp;', so "x&amp;y"
        /// becomes InstallCaption("x","y"). An item with no '&amp;', or with '&amp;' first, records
        /// MalformedInstallCaptionString with the whole value. From 4.6, with obliteration enabled,
        /// only the first item is processed.
        /// </summary>
        private static void AddInstallCaptions(IMajorMinorVersion version,
            IInstallCaptionConfiguration cfg, string key, ConfigurationDataMap settings,
            ClientPlatform platform, ErrorRecorder errorRecorder)
        {
            string captions = TrimmedSetting(key, "Default", settings);
            string CAPTIONS = captions.ToUpper();
            if (!EqualsInUpper(CAPTIONS, "Default"))
            {
                foreach (string str in captions.Split(','))
                {
                    int sep = str.IndexOf('&');
                    if (sep > 0)
                    {
                        cfg.AddInstallCaption(platform, 
                            new InstallCaption(str.Substring(0, sep), str.Substring(sep + 1)));                             
                    }
                    else
                    {
                        const int err = (int)ClientSettingsError.MalformedInstallCaptionString;
                        errorRecorder.RecordWIParseError(err, key, captions,
                            settings.GetLineNumber(key));
                    }

                    if (version.GreaterThanOrEqual(MajorMinorVersion.WI46)
                        && settings.ObliterationEnabled)
                    {
                        // We can stop after the first caption since that is all we are 
                        // capable of parsing.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the RADIUS settings, then picks at most one additional explicit authentication
        /// method. The servers are read first because choosing RADIUS needs at least one accepted
        /// server.
        /// </summary>
        private static void BuildTwoFactor(IAuthenticationConfiguration cfg,
            ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            IRADIUSAuth radiusAuth = cfg.ExplicitNDS.RADIUS;
            
            const string key1 = "BypassFailedRadiusServerDuration";
            string radiusTimeout = settings[key1];
            const int radiusTO_default = 3600;
            const int radiusTO_base = 60; // 60 secs = 1 min
            const int radiusTO_err = 1;
            // BypassFailedRadiusServerDuration is given in minutes and stored in seconds, with
            // 3600 as the default.
            radiusAuth.FailedServerDuration = ParseInt(radiusTimeout, key1, settings,
                radiusTO_default, radiusTO_base, radiusTO_err, errorRecorder);

            const string key2 = "EnableRadiusServerLoadBalancing";
            const bool default2 = true;
            radiusAuth.LoadBalancingEnabled = ParseOnOff(key2, settings, default2,
                errorRecorder);

            const string key3 = "RadiusRequestTimeout";
            const int default3 = 30;
            radiusAuth.RequestTimeout = ParseInt(key3, settings, default3,
                errorRecorder);
            
            const string key4 = "RadiusServers";
            string serverStr = settings[key4];
            int farmNum = 0;   // Number of RADIUS servers accepted
            int maxFarms = radiusAuth.MaximumNumberOfRadiusServers;
            if (serverStr != null)
            {
                ArrayList servers = new ArrayList();
                int line = settings.GetLineNumber(key4);

                // Parse RADIUS backup servers
                foreach (string server in serverStr.Split(','))
                {
                    // Once more servers have been accepted than MaximumNumberOfRadiusServers,
                    // TooManyRadiusBackupServers is recorded and the rest of the list is ignored.
                    if (farmNum > maxFarms)
                    {
                        const int err = (int)AuthenticationSettingsError.TooManyRadiusBackupServers;
                        errorRecorder.RecordWIParseError(err, key4, serverStr.Trim(), line);
                        break;
                    }
                    
                    const int err1 = (int)AuthenticationSettingsError.MalformedRadiusBackupServers;
                    // Each server starts at port 1812, which the parser replaces only when the
                    // entry has a port part.
                    int portNum = 1812;
                    string address;
                    ParseServiceAddress(server.Trim(), out address, ref portNum, errorRecorder, key4, line);
                    if (address == null)
                    {
                        errorRecorder.RecordWIParseError(err1, key4, server.Trim(), line);
                    }
                    else
                    {
                        servers.Add(radiusAuth.CreateServiceAddress(address, portNum));
                        farmNum++;
                    }
                }
                radiusAuth.Servers = servers;
            }            

            // For backward compatibility do not set AuthenticationModes
            // here. If they cannot be combined don't throw a fit here, since the configuration
            // UI will handle this as a special case.

            // Two-factor password integration
            const string key5 = "TwoFactorPasswordIntegration";
            const bool default5 = false;
            cfg.TwoFactorPasswordIntegration = ParseOnOff(key5, settings, default5, errorRecorder);

            // Two-factor name integration.
            // This is from 5.0, but doing it here with the other two-factor settings
            // as it makes most sense.	            
            const string key6 = "TwoFactorUseFullyQualifiedUserNames";
            const bool default6 = false;
            cfg.TwoFactorUseFullyQualifiedUserNames = ParseOnOff(key6, settings, default6, errorRecorder);

            const string key7 = "AdditionalExplicitAuthentication";
            string extra = settings[key7];
            // A custom method name is applied whenever its key exists, even if a different method
            // is chosen below.
            if (settings.Contains("CustomAdditionalExplicitAuthenticationName"))
            {
                cfg.ExplicitNDS.CustomTwoFactor.Name = settings["CustomAdditionalExplicitAuthenticationName"];
            }
            // Without AdditionalExplicitAuthentication, two-factor is disabled and nothing else is
            // read.
            if (extra == null)
            {
                cfg.DisableTwoFactor();
                return;
            }

            extra = extra.Trim();
            string EXTRA = extra.ToUpper();
            IExplicitAuth nda = cfg.ExplicitNDS;
            // The first two recognised names each enable their own token method and return
            // straight away.
            if (EqualsInUpper(EXTRA, "SecurID"))
            {
                nda.SecurID.Enabled = true;
                return;
            }
            else if (EqualsInUpper(EXTRA, "SafeWord"))
            {
                nda.SafeWord.Enabled = true;
                return;
            }
            else if (EqualsInUpper(EXTRA, "RADIUS"))
            {
                // RADIUS with no accepted servers records MissingRadiusServers and disables
                // two-factor.
                if (farmNum == 0)
                {
                    // This is a configuration error; default to no integration
                    const int errCode = (int)AuthenticationSettingsError.MissingRadiusServers;
                    errorRecorder.RecordWIParseError(errCode, key7, extra, 
                        settings.GetLineNumber(key7));
                    cfg.DisableTwoFactor();
                    return;
                }
                nda.RADIUS.Enabled = true;
                return;
            }
            else if (extra.Length == 0)
            {
                cfg.DisableTwoFactor();
                return;
            }
            
            // CustomTwoFactor
            nda.CustomTwoFactor.Name = extra;                
            // The name was just set from the value itself, replacing any name taken from
            // CustomAdditionalExplicitAuthenticationName.
            nda.CustomTwoFactor.Enabled = true;
        }
        
        /// <summary>
        /// Accepts an address and a mask separated by '/', each parsed with IPAddress.Parse, and
        /// returns a condition built from both. Null or empty input, a blank half, or an address
        /// IPAddress.Parse rejects records errorCode and returns null. A string with no '/' after
        /// its first character returns null without recording anything. Only the first two
        /// '/'-separated parts are read.
        /// </summary>
        private static IAddressMaskCondition ParseAddressMaskCondition(string str,
            string key, ConfigurationDataMap settings, int errorCode, ErrorRecorder errorRecorder)
        {
            if (str == null)
            {
                errorRecorder.RecordWIParseError(errorCode, key, "",
                    settings.GetLineNumber(key));
                return null;
            }

            if (str.Length == 0)
            {
                errorRecorder.RecordWIParseError(errorCode, key, str,
                    settings.GetLineNumber(key));
                return null;
            }

            IAddressMaskCondition amc;
            if (str.IndexOf('/') > 0)
            {
                string[] ba = str.Split('/');
                ba[0] = ba[0].Trim();
                ba[1] = ba[1].Trim();
                if (ba[0].Length == 0 || ba[1].Length == 0)
                {
                    errorRecorder.RecordWIParseError(errorCode, key, str,
                        settings.GetLineNumber(key));
                    return null;
                }

                try
                {
                    IPAddress ip = IPAddress.Parse(ba[0]);
                    IPAddress mask = IPAddress.Parse(ba[1]);
                    amc = new AddressMaskCondition(ip, mask);
                }
                catch (FormatException)
                {
                    errorRecorder.RecordWIParseError(errorCode, key, str,
                        settings.GetLineNumber(key));
                    amc = null;
                }
                return amc;
            }
            
            return null;
        }
        
        /// <summary>
        /// Maps HTTPS, HTTP or SSL, in any case, to a transport; SSL selects the SSL relay. Null or
        /// any other value records errorCode and returns defaultValue.
        /// </summary>
        private static XMLServiceTransport ParseXMLServiceTransport(string str,
            string key, ConfigurationDataMap settings,
            XMLServiceTransport defaultValue, int errorCode, ErrorRecorder errorRecorder)
        {
            if (str == null)
            {
                errorRecorder.RecordWIParseError(errorCode, key, "", settings.GetLineNumber(key));

                return defaultValue;
            }

            str = str.Trim();
            string upperStr = str.ToUpper();
            if (EqualsInUpper(upperStr, "HTTPS"))
            {
                return XMLServiceTransport.XMLServiceHTTPS;
            }

            if (EqualsInUpper(upperStr, "HTTP"))
            {
                return XMLServiceTransport.XMLServiceHTTP;
            }

            if (EqualsInUpper(upperStr, "SSL"))
            {
                return XMLServiceTransport.XMLServiceSSLRelay;
            }
            
            errorRecorder.RecordWIParseError(errorCode, key, str, settings.GetLineNumber(key));
            return defaultValue;
        }
        
        /// <summary>
        /// Accepts dns, dns-port, ipv4 or ipv4-port in any case. An absent key returns the default
        /// without an error; any other value records MalformedAdressResolutionType.
        /// </summary>
        private static MPSAddressingType ParseAddressResolutionType(string key,
            ConfigurationDataMap settings, MPSAddressingType defaultValue, ErrorRecorder errorRecorder)
        {
            string str = settings[key];
            if (str == null)
            {
                return defaultValue;
            }

            string upperStr = str.Trim().ToUpper();
            if (EqualsInUpper(upperStr, "dns"))
            {
                return MPSAddressingType.DNS;
            }

            if (EqualsInUpper(upperStr, "dns-port"))
            {
                return MPSAddressingType.DNSPort;
            }

            if (EqualsInUpper(upperStr, "ipv4"))
            {
                return MPSAddressingType.IPV4;
            }

            if (EqualsInUpper(upperStr, "ipv4-port"))
            {
                return MPSAddressingType.IPV4Port;
            }

            const int errCode = (int)PresentationServerParameterError.MalformedAdressResolutionType;
            errorRecorder.RecordWIParseError(errCode, key, str, settings.GetLineNumber(key));
            return defaultValue;
        }

        /// <summary>
        /// The setting names differ from the enum: SSL-AnyCiphers maps to On, TLS-GovCiphers to
        /// RequireGovCiphers and Detect-AnyCiphers to Any. Unrecognised values record error 3.
        /// </summary>
        private static SSLConnectionMode ParseSSLConnectionMode(string key,
            ConfigurationDataMap settings, SSLConnectionMode defaultValue, ErrorRecorder errorRecorder)
        {
            string str = settings[key];
            if (str == null)
            {
                return defaultValue;
            }

            str = str.Trim();
            string upperStr = str.ToUpper();
            if (EqualsInUpper(upperStr, "SSL-AnyCiphers"))
            {
                return SSLConnectionMode.On;
            }

            if (EqualsInUpper(upperStr, "TLS-GovCiphers"))
            {
                return SSLConnectionMode.RequireGovCiphers;
            }

            if (EqualsInUpper(upperStr, "Detect-AnyCiphers"))
            {
                return SSLConnectionMode.Any;
            }

            const int errCode = 3;
            errorRecorder.RecordWIParseError(errCode, key, str, settings.GetLineNumber(key));
            return defaultValue;
        }
        
        /// <summary>
        /// Primary maps to PrimaryConfigOnly, and All and Any map to their namesakes.
        /// </summary>
        private static MultiFarmAuthMode ParseMultiFarmAuthMode(string key,
            ConfigurationDataMap settings, MultiFarmAuthMode defaultValue, ErrorRecorder errorRecorder)
        {
            string str = settings[key];
            if (str == null)
            {
                return defaultValue;
            }

            str = str.Trim();
            string upperStr = str.ToUpper();
            if (EqualsInUpper(upperStr, "All"))
            {
                return MultiFarmAuthMode.All;
            }
            else if (EqualsInUpper(upperStr, "Any"))
            {
                return MultiFarmAuthMode.Any;
            }
            else if (EqualsInUpper(upperStr, "Primary"))
            {
                return MultiFarmAuthMode.PrimaryConfigOnly;
            }

            const int errCode = (int)PresentationServerParameterError.MalformedMultiFarmAuthMode;
            errorRecorder.RecordWIParseError(errCode, key, str, settings.GetLineNumber(key));
            return defaultValue;            
        }

        private static KeyboardPassthroughOption ParseKeyboardPassthroughOption(string key,
            ConfigurationDataMap settings, KeyboardPassthroughOption defaultValue, ErrorRecorder errorRecorder)
        {
            // As in the other Parse helpers, an absent key returns the default silently; only a
            // present but unrecognised value is recorded.
            string str = settings[key];
            if (str == null)
            {
                return defaultValue;
            }

            string STR = str.Trim().ToUpper();
            if (EqualsInUpper(STR, "Local"))
            {
                return KeyboardPassthroughOption.Local;
            }

            if (EqualsInUpper(STR, "Remote"))
            {
                return KeyboardPassthroughOption.Remote;
            }

            if (EqualsInUpper(STR, "FullScreenOnly"))
            {
                return KeyboardPassthroughOption.FullScreenOnly;
            }

            const int errCode = (int)ClientConnectionError.MalformedTransparentKeyPassthrough;
            errorRecorder.RecordWIParseError(errCode, key, str, settings.GetLineNumber(key));
            return defaultValue;
        }

        /// <summary>
        /// DisconnectedAndActive maps to SameUser, and None and Disconnected map to their
        /// namesakes.
        /// </summary>
        private static ReconnectOption ParseReconnectOption(string key,
            ConfigurationDataMap settings, ReconnectOption defaultValue, ErrorRecorder errorRecorder)
        {
            string str = settings[key];
            if (str == null)
            {
                return defaultValue;
            }

            str = str.Trim();
            string upperStr = str.ToUpper();
            if (EqualsInUpper(upperStr, "None"))
            {
                return ReconnectOption.None;
            }

            if (EqualsInUpper(upperStr, "Disconnected"))
            {
                return ReconnectOption.Disconnected;
            }

            if (EqualsInUpper(upperStr, "DisconnectedAndActive"))
            {
                return ReconnectOption.SameUser;
            }

            const int errCode = (int)WorkspaceControlError.MalformedReconnectOption;
            errorRecorder.RecordWIParseError(errCode, key, str, settings.GetLineNumber(key));
            return defaultValue;
        }
        private static ChangePasswordMethod ParseChangePasswordMethod(string key,
            ConfigurationDataMap settings, ChangePasswordMethod defaultValue, ErrorRecorder errorRecorder)
        {
            string str = settings[key];
            if (str == null)
            {
                return defaultValue;
            }

            str = str.Trim();
            // Matched with EqualsIgnoreCase, which trims both sides first; unknown values record
            // error 11.
            if (EqualsIgnoreCase(str, "Direct-With-Fallback"))
            {
                return ChangePasswordMethod.DirectWithFallback;
            }

            if (EqualsIgnoreCase(str, "Direct-Only"))
            {
                return ChangePasswordMethod.DirectOnly;
            }

            if (EqualsIgnoreCase(str, "Proxy"))
            {
                return ChangePasswordMethod.Proxy;
            }

            const int errCode = 11;
            errorRecorder.RecordWIParseError(errCode, key, str, settings.GetLineNumber(key));
            return defaultValue;
        }

        private static AllowChangePassword ParseAllowChangePassword(string key,
            ConfigurationDataMap settings, AllowChangePassword defaultValue, ErrorRecorder errorRecorder)
        {
            string str = settings[key];
            if (str == null)
            {
                return defaultValue;
            }

            str = str.Trim();
            if (EqualsIgnoreCase(str, "Always"))
            {
                return AllowChangePassword.Always;
            }

            // Expired-Only, with its hyphen, maps to ExpiredOnly.
            if (EqualsIgnoreCase(str, "Expired-Only"))
            {
                return AllowChangePassword.ExpiredOnly;
            }

            if (EqualsIgnoreCase(str, "Never"))
            {
                return AllowChangePassword.Never;
            }

            const int errCode = ((int)AuthenticationSettingsError.MalformedAllowUserChangePassword);
            errorRecorder.RecordWIParseError(errCode, key, str, settings.GetLineNumber(key));
            return defaultValue;
       }

        /// <summary>
        /// Turns host, host: or host:port into a proxy specification. "proxy:8080" gives host proxy
        /// with port 8080, and "proxy" or "proxy:" give the host only. ":8080" records
        /// InvalidProxyAddressInClientProxyPolicy and returns null. A port that is non-numeric or
        /// not positive fails in ParsePort and also returns null.
        /// </summary>
        private static IProxySpecification BuildProxySpecification(IClientProxyPolicy cpp,
            ProxyType proxyType, string addressStr, ErrorRecorder errorRecorder, string key, int line)
        {
            //Generates error for any condition that parses into a valid address and port
            //Do *not* generate error for valid address and no port
            IProxySpecification ps = null;

            int errCode = (int)RoutingAndProxyParamErrorCodes.InvalidProxyAddressInClientProxyPolicy;
            if (addressStr == null)
            {
                errorRecorder.RecordWIParseError(errCode, key, "", line);
                return null;
            }
            else
            {
                addressStr = addressStr.Trim();
                if (addressStr.Length == 0)
                {
                    errorRecorder.RecordWIParseError(errCode, key, addressStr, line);
                    return null;
                }
            }

            int portIndex = addressStr.IndexOf(':');
            if (portIndex < 0)
            {
                //no port
                ps = cpp.CreateProxySpecification(proxyType, addressStr);
            }
            else if (addressStr.StartsWith(":"))
            {
                //no address
                errorRecorder.RecordWIParseError(errCode, key, addressStr, line);
            }
            else if (addressStr.EndsWith(":"))
            {
                //address, but no port
                ps = cpp.CreateProxySpecification(proxyType, addressStr.Substring(0, addressStr.Length-1));
            }
            else
            {
                int port;
                if (ParsePort(addressStr.Substring(portIndex+1), out port, errorRecorder, errCode, key, line))
                {
                    ps = cpp.CreateProxySpecification(proxyType, addressStr.Substring(0, portIndex), port);
                }
            }

            return ps;
        }

        /// <summary>
        /// Splits host[:port]. host starts empty, and port keeps the caller's value unless a port
        /// part is present. Null or blank input records InvalidMapTargetAddressFormat and returns
        /// false. A trailing ':' keeps the host with no port. For host:port only the text between
        /// the first and second colon is parsed as the port.
        /// </summary>
        private static bool ParseServiceAddress(string str, out string host, ref int port,
            ErrorRecorder errorRecorder, string key, int line)
        {
            host = "";
            if (str == null)
            {
                int errCode = (int)RoutingAndProxyParamErrorCodes.InvalidMapTargetAddressFormat;
                errorRecorder.RecordWIParseError(errCode, key, "", line);
                return false;
            }

            str = str.Trim();
            if (str.Length == 0)
            {
                int errCode = (int)RoutingAndProxyParamErrorCodes.InvalidMapTargetAddressFormat;
                errorRecorder.RecordWIParseError(errCode, key, str, line);
                return false;
            }

            if (str.IndexOf(':') < 0)
            {
                //No port
                host = str;
            }
            else if(str.StartsWith(":"))
            {
                //No host
                host = null;
                // A leading ':' sets host to null, and the result then depends only on ParsePort
                // accepting the string.
                if (!ParsePort(str, out port, errorRecorder, (int)RoutingAndProxyParamErrorCodes.InvalidMapTargetAddressFormat, key, line))
                {
                    return false;
                }
            }
            else if(str.EndsWith(":"))
            {
                //No port
                host = str.Substring(0, str.Length-1);
            }
            else
            {
                //host and port
                string[] addr = str.Split(':');
                host = addr[0].Trim();
                if (!ParsePort(addr[1], out port, errorRecorder, (int)RoutingAndProxyParamErrorCodes.InvalidMapTargetAddressFormat,
                    key, line))
                {
                    return false;
                }
            }

            return true;
        }
        
        /// <summary>
        /// Wraps the out-parameter version with a starting port of 0, so "host" yields
        /// ServiceAddress(host, 0). A failed parse returns null.
        /// </summary>
        private static IServiceAddress ParseServiceAddress(string str, ErrorRecorder errorRecorder,
            string key, int line)
        {
            string host;
            const int defaultPort = 0;
            int port = defaultPort;
            bool parsed = ParseServiceAddress(str, out host, ref port, errorRecorder, key, line);
            if (!parsed)
            {
                return null;
            }

            return new ServiceAddress(host, port);
        }

        /// <summary>
        /// From 4.6 the accepted values are Auto, Quiet and Off; earlier versions accept Auto, On
        /// and Off. The result has fixed casing, so "quiet" gives "Quiet". An absent key returns
        /// defaultValue without an error.
        /// </summary>
        private static string ParseInstallCaption(string key, IMajorMinorVersion version,
            ConfigurationDataMap settings, string defaultValue, ErrorRecorder errorRecorder)
        {
            string str = settings[key];
            if (str == null)
            {
                return defaultValue;
            }

            string upperStr = str.Trim().ToUpper();
            if (version.GreaterThanOrEqual(MajorMinorVersion.WI46))
            {
                if (EqualsInUpper(upperStr, "Auto"))
                {
                    return "Auto";
                }

                if (EqualsInUpper(upperStr, "Quiet"))
                {
                    return "Quiet";
                }

                if (EqualsInUpper(upperStr, "Off"))
                {
                    return "Off";
                }

                const int errCode = (int)LaunchSettingsError.MalformedInstallCaption;
                errorRecorder.RecordWIParseError(errCode, key, str, settings.GetLineNumber(key));
                return defaultValue;
            }
            else
            {
                if (EqualsInUpper(upperStr, "Auto"))
                {
                    return "Auto";
                }

                if (EqualsInUpper(upperStr, "On"))
                {
                    return "On";
                }

                if (EqualsInUpper(upperStr, "Off"))
                {
                    return "Off";
                }

                const int errCode = (int)LaunchSettingsError.MalformedInstallCaption;
                errorRecorder.RecordWIParseError(errCode, key, str, settings.GetLineNumber(key));
                return defaultValue; 
            }
        }

        /// <summary>
        /// Accepts On, Off or Auto in any case; any other present value records MalformedTriState.
        /// </summary>
        private static TriState ParseTriState(string key, ConfigurationDataMap settings,
            TriState defaultValue, ErrorRecorder errorRecorder)
        {
            string str = settings[key];
            if (str == null)
            {
                return defaultValue;
            }

            string upperStr = str.Trim().ToUpper();
            if (EqualsInUpper(upperStr, "On"))
            {
                return TriState.On;
            }

            if (EqualsInUpper(upperStr, "Off"))
            {
                return TriState.Off;
            }

            if (EqualsInUpper(upperStr, "Auto"))
            {
                return TriState.Auto;
            }

            const int errCode = (int)ClientConnectionError.MalformedTriState;
            errorRecorder.RecordWIParseError(errCode, key, str, settings.GetLineNumber(key));
            return defaultValue;
        }

        private static bool ParseOnOff(string key, ConfigurationDataMap settings,
            bool defaultValue, ErrorRecorder errorRecorder)
        {
            //Use most generic error code for OnOff
            const int errorCode = (int)RoutingAndProxyParamErrorCodes.InvalidBoolean;
            // Uses the generic InvalidBoolean code; callers that need a specific code use the
            // other overload directly.
            return ParseOnOff(settings[key], key, settings, defaultValue, errorCode, errorRecorder);
        }

        private static bool ParseOnOff(string setting, string key, ConfigurationDataMap settings,
            bool defaultValue, int errorCode, ErrorRecorder errorRecorder)
        {
            // A null setting returns the default without an error. Only On and Off, in any case,
            // are accepted; anything else records errorCode with the raw value and returns the
            // default.
            if (setting == null)
            {
                return defaultValue;
            }

            string upperSetting = setting.ToUpper();
            if (EqualsInUpper(upperSetting, "On"))
            {
                return true;
            }

            if (EqualsInUpper(upperSetting, "Off"))
            {
                return false;
            }
            
            errorRecorder.RecordWIParseError(errorCode, key, setting, settings.GetLineNumber(key));
            return defaultValue;
        }

        private static int ParseInt(string key, ConfigurationDataMap settings,
            int defaultValue, ErrorRecorder errorRecorder)
        {
            const int errorCode = (int)RoutingAndProxyParamErrorCodes.InvalidInt;
            // Overloads that take a key look its value up first; this one reports failures as
            // InvalidInt.
            return ParseInt(settings[key], key, settings,
                defaultValue, errorCode, errorRecorder);
        }

        private static int ParseInt(string key, ConfigurationDataMap settings,
            int defaultValue, int errorCode, ErrorRecorder errorRecorder)
        {
            return ParseInt(settings[key], key, settings,
                defaultValue, errorCode, errorRecorder);
        }

        /// <summary>
        /// Parses the trimmed text with Int32.Parse. Null returns the default without an error, and
        /// a FormatException records errorCode and also returns the default. The recorded value is
        /// settings[key], not str, so for a farm option it is the whole FarmN value.
        /// </summary>
        private static int ParseInt(string str, string key, ConfigurationDataMap settings,
            int defaultValue, int errorCode, ErrorRecorder errorRecorder)
        {
            int num = defaultValue;
            if (str != null)
            {
                try
                {
                    num = Int32.Parse(str.Trim());
                }
                catch (FormatException)
                {
                    errorRecorder.RecordWIParseError(errorCode, key,  settings[key],
                        settings.GetLineNumber(key));
                }
            }

            return num;
        }

        private static int ParseInt(string str, string key, ConfigurationDataMap settings,
            int defaultValue, int baseUnit, int errorCode, ErrorRecorder errorRecorder)
        {
            // Works in counts of baseUnit: the default is divided by baseUnit to get the fallback
            // count, and the parsed count is multiplied back. With default 3600 and baseUnit 60,
            // an absent key gives 60×60 = 3600 and "10" gives 600.
            int defOrds = defaultValue/baseUnit;
            int maxOrds = Int32.MaxValue/baseUnit;
            int orps = ParseInt(str, key, settings, defOrds, errorCode, errorRecorder);
            // A count above Int32.MaxValue/baseUnit (35791394 when baseUnit is 60) would overflow
            // the multiplication, so it records errorCode and returns defaultValue.
            if (orps > maxOrds) {
                errorRecorder.RecordWIParseError(errorCode, key, str, settings.GetLineNumber(key));
                return defaultValue;
            }
            return orps * baseUnit;
        }

        /**
         * We have the luxury of two different error codes, as port can be an unspecified component
         * of some things
         */
        private static bool ParsePort(string str, out int port,
            ErrorRecorder errorRecorder, int errorCode, string key, int line)
        {
            // port is 0 whenever parsing fails, and success needs a positive integer. Zero,
            // negative or non-numeric text records errorCode; null returns false without an error.
            port = 0;
            bool success = false;
            if (str != null)
            {
                try
                {
                    port = System.Int32.Parse(str.Trim());
                    if (port <= 0)
                    {
                        errorRecorder.RecordWIParseError(errorCode, key, str, line);
                    }
                    else
                    {
                        success = true;
                    }
                }
                catch (FormatException)
                {
                    errorRecorder.RecordWIParseError(errorCode, key, str, line);
                }
            }
            return success;
        }

        private static ViewStyleType ParseViewStyleType(string viewStyle)
        {
            // Unknown names, including empty ones, give Icons.
            string viewStyleUpper = viewStyle.Trim().ToUpper();

            // Use icon if cannot determine which icon type
            ViewStyleType viewStyleType = ViewStyleType.Icons;

            if (EqualsInUpper(viewStyleUpper, "Icons"))
            {
                viewStyleType = ViewStyleType.Icons;
            }
            else if (EqualsInUpper(viewStyleUpper, "Details"))
            {
                viewStyleType = ViewStyleType.Details;
            }
            else if (EqualsInUpper(viewStyleUpper, "List"))
            {
                viewStyleType = ViewStyleType.List;
            }
            else if (EqualsInUpper(viewStyleUpper, "Tree"))
            {
                viewStyleType = ViewStyleType.Tree;
            }
            else if (EqualsInUpper(viewStyleUpper, "Groups"))
            {
                viewStyleType = ViewStyleType.Groups;
            }

            return viewStyleType;
        }

        private static LayoutMode ParseLayoutMode(string layoutMode)
        {
            // Only Advanced, in any case, gives LayoutMode.Advanced; every other value gives
            // Normal.
            string mode = layoutMode.Trim().ToUpper();

            LayoutMode lm = LayoutMode.Normal;
            
            if (EqualsInUpper(mode, "Advanced"))
            {
                lm = LayoutMode.Advanced;
            }
            
            return lm;
        }
        
        private static BrandingType ParseBrandingType(string brandingTypeStr)
        {
            // Only Desktops, in any case, changes the result; every other value gives
            // Applications.
            string brandingType = brandingTypeStr.Trim().ToUpper();
            BrandingType result = BrandingType.Applications;

            if (EqualsInUpper(brandingType, "Desktops"))
            {
                result = BrandingType.Desktops;            
            }

            return result;
        }

        /// <summary>
        /// Collects AppTab1 to AppTab3 in order, skipping null or empty values, and converts each
        /// through UIParseUtils. Returns true only for the two accepted shapes: a single
        /// Applications tab, or exactly three tabs including Bookmarks, Desktops and Messages.
        /// tabList is filled either way, so the caller must check the result before using it.
        /// </summary>
        private static bool tryParseAppTabConfig(
          ConfigurationDataMap settings,
          out IList<Obrotro.WI.Configuration.UI.StandardTab> tabList )
        {
            tabList = new List<Obrotro.WI.Configuration.UI.StandardTab>();

            for ( int tabIndex = 1; tabIndex <= 3; ++tabIndex )
            {
                string tabKey = "AppTab" + tabIndex ;
                
                string tabSetting = settings[ tabKey ];

                if ( !string.IsNullOrEmpty( tabSetting) )
                {
                    tabSetting = tabSetting.Trim();

                    Obrotro.WI.Configuration.UI.StandardTab tab = 
                      UIParseUtils.confKeyToStandardTab( tabSetting );

                    tabList.Add( tab ) ;
                }
            }

            bool defactoryOrLayout = false ;

            if ( tabList.Count == 1 && tabList[0] ==  Obrotro.WI.Configuration.UI.StandardTab.Applications )
            {
              defactoryOrLayout = true ;
            }
            else if ( tabList.Count == 3 && tabList.Contains(Obrotro.WI.Configuration.UI.StandardTab.Bookmarks) &&
              tabList.Contains(Obrotro.WI.Configuration.UI.StandardTab.Desktops) && tabList.Contains(Obrotro.WI.Configuration.UI.StandardTab.Messages) )
            {
              defactoryOrLayout = true ;
            }

            return defactoryOrLayout ;

        }
        
        //When the setting doesn't exist, return null.
        private static string TrimmedSetting(string name, ConfigurationDataMap settings)
        {
            // An empty setting stays empty rather than becoming null, which is why callers such as
            // BuildCommonAuthConfig41 test with IsNullOrEmpty.
            string res = settings[name];
            if(res != null)
            {
                res = res.Trim();
            }
            return res;
        }

        private static string TrimmedSetting(string name, string defaultValue, ConfigurationDataMap settings)
        {
            // The default is returned as given; only a value read from the settings is trimmed.
            string res = settings[name];
            if (res == null)
            {
                res = defaultValue;
            }
            else
            {
                res = res.Trim();
            }
            return res;
        }

        private static bool EqualsIgnoreCase(string a, string b)
        {
            // Trims both sides and compares with String.Compare ignoring case, so " Direct-Only"
            // matches "direct-only".
            return String.Compare(a.Trim(), b.Trim(), true) == 0;
        }
        /*
         * Assumes b is the result of ToUpper()...
         */
        private static bool EqualsInUpper(string a, string b)
        {
            // Plain equality against b upper-cased: EqualsInUpper("ON", "On") is true but
            // EqualsInUpper("on", "On") is false, which is why callers upper-case a before
            // calling.
            return a.Equals(b.ToUpper());
        }
        
        
    }
}
