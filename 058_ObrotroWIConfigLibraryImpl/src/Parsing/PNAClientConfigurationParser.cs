/*
 * Copies a PNAgent client configuration document, already read from XML by
 * PNAClientConfiguration.ImportConfiguration, into the typed settings objects of that
 * configuration. BuildPNAClientConfiguration takes the document from the configuration's Settings
 * and hands both to BuildConfiguration, which reads each section and assigns it to the matching
 * sub-object. Numeric values go through a small wrapper that, on any conversion error, either
 * leaves the old value or applies a default; text codes are mapped to enums by the two private
 * helpers. Some sections depend on the site version or on whether the failover and change-password
 * objects exist, and logging values are written to Logging, not to the configuration.
 */
#region Imports

using System;

using Obrotro.WI.ConfigLibraryImpl;
using Obrotro.WI.ConfigLibraryImpl.PNAClient;
using Obrotro.WI.ConfigLibraryImpl.PNAClient.Authentication;
using Obrotro.WI.ConfigLibraryImpl.PNAClient.UI;
using Obrotro.WI.ConfigLibraryImpl.PNAClient.Session;
using Obrotro.WI.ConfigLibraryImpl.Authentication;
using Obrotro.WI.ConfigLibraryImpl.Authentication.Server;
using Obrotro.WI.ConfigLibraryImpl.UI;

using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.PNAClient;
using Obrotro.WI.Configuration.PNAClient.Authentication;
using Obrotro.WI.Configuration.PNAClient.Session;
using Obrotro.WI.Configuration.PNAClient.UI;
using Obrotro.WI.Configuration.UI;
using Obrotro.WI.Configuration.Authentication.Server;
#endregion

namespace Obrotro.WI.ConfigLibraryImpl.Parsing {
    /// <summary>
    /// This class will build a configuration out of the supplied XML document.
    /// </summary>
    public class PNAClientConfigurationParser
    {
        #region Public Methods
        /// <summary>
        /// Update our PNAClientConfiguration
        /// </summary>
        /// <param name="configuration">The PNAClient configuration to update</param>
        static public void BuildPNAClientConfiguration( IPNAClientConfiguration configuration)
        {
            // The cast needs the concrete PNAClientConfiguration; any other
            // IPNAClientConfiguration implementation ends in an InvalidCastException here.
            PNAClientConfigurationDocument configDoc = ((PNAClientConfiguration)configuration).Settings;

            // Create our config from the XML
            BuildConfiguration( configDoc, configuration );
        }
        #endregion

        #region Helper Methods

        /// <summary>
        /// Update the configuration from the document
        /// </summary>
        /// <param name="document">Our XML document</param>
        /// <param name="configuration">Configuration to update</param>
        static private void BuildConfiguration( PNAClientConfigurationDocument document, IPNAClientConfiguration configuration)
        {
            PNAClientConfiguration        pnaConfig            = (PNAClientConfiguration)configuration;
            MajorMinorVersion             siteVersion          = pnaConfig.Version.MajorMinor;

            PNAClientConfigurationDocument.UIConfig                                      uiConfig            = document.UIConfig;
            PNAClientConfigurationDocument.UIConfig.ClientSettingsConfig                 clientSettingsConfig = document.UIConfig.ClientSettings;
            PNAClientConfigurationDocument.UIConfig.SessionReconnect                     reconnectConfig     = document.UIConfig.ReconnectConfig;

            PNAClientConfigurationDocument.PNAClientRequests.Enumeration                requestConfig       = document.Requests.Enumeration;
            PNAClientConfigurationDocument.PNAClientRequests.Enumeration.ConfigRefresh   refreshConfig       = document.Requests.Enumeration.Refresh;

            // The source object and its internal and external connection settings are updated in
            // place; the connection casts need the ConnectionConfig implementation.
            ConfigurationSource          configSource   = (ConfigurationSource)pnaConfig.ConfigSource;
            RedirectableURL              source         = (RedirectableURL)configSource.Source;
            ConnectionConfig             intConnection  = (ConnectionConfig)configSource.Source.InternalConnection;
            ConnectionConfig             extConnection  = (ConnectionConfig)configSource.Source.ExternalConnection;

            PNAClientConfigurationDocument.PNAClientDesktopIntegration integrationConfig = document.DesktopIntegration;
            
            // Each settings object is fetched once and cast to its concrete type, so the
            // assignments below change the objects the configuration already holds rather than
            // replacing them.
            Logon                          logonConfig      = (Logon)pnaConfig.LogonConfig;
            UserInterface                  uiSettings       = (UserInterface)pnaConfig.UIConfig;
            ShortcutDisplay                shortcutConfig   = (ShortcutDisplay)pnaConfig.ShortcutDisplayConfig;
            DesktopIntegration             diConfig         = (DesktopIntegration)pnaConfig.DIConfig;
            PNAClient.Session.Session      sessionSettings  = (PNAClient.Session.Session)pnaConfig.SessionConfig;
            ConfigurationSource            clientConfig     = (ConfigurationSource)pnaConfig.ConfigSource;
            Requests                       requestSettings  = (Requests)pnaConfig.RequestConfig;
            Enumeration                    enumSettings     = (Enumeration)pnaConfig.RequestConfig.Enumeration;
            Reconnect                      reconnectSettings= (Reconnect)pnaConfig.ReconnectConfig;
            ShortcutRemoval                shortcutRemoval  = (ShortcutRemoval)pnaConfig.ShortcutRemovalConfig;
            // These two use as, not a cast: PNAClientConfiguration.Initialize leaves failover null
            // before 4.5 and change password null before 4.6, and the blocks near the end skip a
            // null.
            Failover                       failoverConfig   = pnaConfig.FailoverConfig as Failover;
            ChangePassword                 changePassword   = pnaConfig.ChangePassword as ChangePassword;

            PNAClientConfigurationDocument.ShortcutConfig  shortcutSettings = document.ShortcutConfig;
            
            #region pnagent 20 config

            // SITE
            bool isLegacy = document.IsLegacy;

            // UI Config
            uiSettings.LogoffControl         = uiConfig.LogoffControl;
            uiSettings.ExtendedUI            = uiConfig.ExtendedUI;
            
            // Configuration Source
            // *this* does not have to be set in order to override the system
            // when a config source object is created, it is inited with the expected
            //  constants... this function tries creating a config source object based on nulls
            //  and no config source being specified by the XML

            try
            {
                // Parse turns the source XML into the string kept as XML; any exception is
                // swallowed, so XML keeps its earlier value, which is the empty string right after
                // construction.
                configSource.XML                 = source.Parse( document.ConfigSource.SourceXML );
            }
            catch (Exception)
            {}

            // Requests

            // We'll use our cool helper function for this
            // Try to set the int, and if it throws, set back to old (specified in constructor)

            Action<Action,Action> setOrDefault = (x,y) => { try { x(); } catch(Exception) { if ( y != null ) { y(); } } };


            // setOrDefault runs the first action and, if it throws, runs the second one when one
            // is given. With null, as here, a bad value such as 'abc' for connections leaves
            // Connections as it was.
            setOrDefault( () => requestSettings.Connections      = Convert.ToInt32( requestConfig.GetConnections()      ),    null ); 
            setOrDefault( () => requestSettings.Retries          = Convert.ToInt32( requestConfig.GetRetries()          ),    null ); 
            // Unlike connections and retries, a timeout that fails to convert is replaced with
            // defaultRequestTimeout, the same value the generator writes for a zero timeout.
            setOrDefault( () => requestSettings.Timeout          = Convert.ToInt32( requestConfig.GetTimeout()          ),    () => requestSettings.Timeout         = defaultRequestTimeout ); 

            //attribute in 4.5
            setOrDefault( () =>
            { 
                //a blank or nonexistant attribute value is ok and will set the value to 0 in all cases
                string refreshElem = refreshConfig.AppDataCacheRefreshPolicy == null ? "" : refreshConfig.AppDataCacheRefreshPolicy;
                // A missing attribute becomes the empty string, which Convert.ToInt32 rejects with
                // a FormatException, so the fallback below sets defaultRefresh.
                enumSettings.Refresh.AppDataCacheRefreshPolicy    = Convert.ToInt32(refreshElem);
            }, 
                () => enumSettings.Refresh.AppDataCacheRefreshPolicy    = defaultRefresh );
            //element in 4.0
            setOrDefault( () => 
            { 
                string refreshElem = refreshConfig.ShortcutCacheRefreshPolicy == null ? "" : refreshConfig.ShortcutCacheRefreshPolicy;
                // ShortcutCacheRefreshPolicy comes from the element form; the same null handling
                // and defaultRefresh fallback apply.
                enumSettings.Refresh.ShortcutCacheRefreshPolicy = Convert.ToInt32(refreshElem);
            }, 
                () => enumSettings.Refresh.ShortcutCacheRefreshPolicy = defaultRefresh);

            // Connected and disconnected refresh policies follow the same pattern, each falling
            // back on its own without affecting the others.
            setOrDefault( () => 
            { 
                string refreshElem = refreshConfig.ConnectedRefreshPolicy == null ? "" : refreshConfig.ConnectedRefreshPolicy;
                enumSettings.Refresh.ConnectedRefreshPolicy  = Convert.ToInt32(refreshElem);
            }, 
                () => enumSettings.Refresh.ConnectedRefreshPolicy = defaultRefresh ); 

            setOrDefault( () => 
            { 
                string refreshElem = refreshConfig.DisconnectedRefreshPolicy == null ? "" : refreshConfig.DisconnectedRefreshPolicy;
                enumSettings.Refresh.DisconnectedRefreshPolicy = Convert.ToInt32(refreshElem);
            }, 
                () => enumSettings.Refresh.DisconnectedRefreshPolicy = defaultRefresh );

            // we need to set the newvalue if we parse any of the values above... andthis is a little ugly
            if (!enumSettings.Refresh.DefaultValNonZero) 
            {
                // Set only when the refresh settings report DefaultValNonZero as false; this
                // method never sets it back to false.
                requestSettings.RefreshNowAlwaysWins = true;
            }
                
            // Internal Connection
            intConnection.Mode           = GetConnectionMode( document.ConfigSource.SourceInternalConnection.ConnectionMode );
            // The mode goes through GetConnectionMode and the prompt is copied as given; only the
            // prompt timeout is converted, and a bad value keeps the previous timeout.
            intConnection.Prompt         = document.ConfigSource.SourceInternalConnection.Prompt;
            setOrDefault( () => intConnection.PromptTimeout  = Convert.ToInt32( document.ConfigSource.SourceInternalConnection.TimeoutXml ),   null );

            // External Connection
            extConnection.Mode           = GetConnectionMode( document.ConfigSource.SourceExternalConnection.ConnectionMode );
            // The external connection is handled exactly like the internal one above.
            extConnection.Prompt         = document.ConfigSource.SourceExternalConnection.Prompt;
            setOrDefault( () => extConnection.PromptTimeout  = Convert.ToInt32( document.ConfigSource.SourceExternalConnection.TimeoutXml ),    null );

            // Desktop Integration
            
            diConfig.Shortcuts                 = GetShortcutOptions( document.DesktopIntegration.ShortcutXml );

            // In the best of all worlds, refreshIcon would be a bool and have to XML set method
            // However, in order to preserve xml backwards compatibility we need to implement it as a string.
            // therefore, map to true if value is non-zero, else false
            Ref<IconRefresh> irefref = new Ref<IconRefresh>(IconRefresh.Always);

            // An icon refresh of '0' is read against the refresh flag: with DefaultValNonZero true
            // it means Never, otherwise Always.
            if (document.DesktopIntegration.RefreshIconXml == "0")
            {
                if (enumSettings.Refresh.DefaultValNonZero)
                {
                    irefref.source = IconRefresh.Never;
                    // A "0" icon refresh also resets the app data cache refresh policy to the default.
                    enumSettings.Refresh.AppDataCacheRefreshPolicy = defaultRefresh;
                }
                else
                {
                    irefref.source = IconRefresh.Always;
                }
            }
            else
            {
                // Any other text goes to Enum.TryParse, which accepts a member name in matching
                // case or a number; for example 'Never' gives Never, while 'never', an empty value
                // or null fails and gives Always. target only receives the parsed value, and
                // source holds the result.
                if (Enum.TryParse(document.DesktopIntegration.RefreshIconXml, out irefref.target))
                {
                    irefref.source = irefref.target;
                }
                else
                {
                    irefref.source = IconRefresh.Always;
                }
            }

            // source is set on every path above, starting from Always.
            diConfig.IconRefreshPolicy = irefref.source;

            // true is passed as GetBool's default for file type association.
            diConfig.EnableFileTypeAssociation = GetBool( "EnableFileTypeAssociation", true, XmlBoolXZero , document.DesktopIntegration.FileAssociationAllowedXml );
            
            // Shortcut Display
            shortcutConfig.ShortcutNameFormat  = GetShortcutDisplayOptions(shortcutSettings.ShortcutNameFormatXml);
            // ShowServer is given a default of false and ShowServerHistory a default of true; the
            // history count keeps its old value if it fails to convert.
            shortcutConfig.ShowServer          = GetBool( "ShowServer",          false, XmlBoolXZero, shortcutSettings.ShowServerXml );
            shortcutConfig.ShowServerHistory   = GetBool( "ShowServerHistory",   true,  XmlBoolXZero, shortcutSettings.ShowServerHistoryXml );
            setOrDefault( () =>  shortcutConfig.MaxServerHistoryCount = Convert.ToInt32( shortcutSettings.MaxServerHistoryCountXml ), null );

            // Reconnect
            reconnectSettings.ReconnectAtLogon          = GetBool( "reconnect at logon",          true, XmlBoolXZero, document.UIConfig.ReconnectConfig.ReconnectAtLogonXml );
            // The default for manual-logon reconnect is taken from the document's
            // AutoReconnectAtGateway client setting rather than from a constant.
            reconnectSettings.ReconnectAtManualLogon    = GetBool( "reconnect at manual logon",   clientSettingsConfig.AutoReconnectAtGateway, XmlBoolXZero, document.UIConfig.ReconnectConfig.ReconnectAtManualLogonXml );
            reconnectSettings.DisableReconnectButton    = GetBool( "disable reconnect button",    false, XmlBoolXZero, document.UIConfig.ReconnectConfig.DisableReconnectButtonXml );

            // Application reconnect settings are read only for versions after 4.2; the generator
            // uses the same test, so import and export skip them together for older sites.
            bool hasApplicationReconnect       = pnaConfig.Version.MajorMinor.GreaterThan( MajorMinorVersion.WI42 );

            if ( hasApplicationReconnect )
            {
                // The reconnect object is reached through the Configuration.PNAClient.UI
                // IReconnect interface, which carries the application reconnect members.
                Obrotro.WI.Configuration.PNAClient.UI.IReconnect rcConfig = (Obrotro.WI.Configuration.PNAClient.UI.IReconnect) configuration.ReconnectConfig;
                // True from the document gives ApplicationReconnectMode.On, and false gives Off.
                rcConfig.ApplicationReconnectMode        = GetBool("reconnect at logon", true, XmlBoolXZero, document.UIConfig.ReconnectConfig.ApplicationReconnectModeXml) ? ApplicationReconnectMode.On : ApplicationReconnectMode.Off;
                rcConfig.DisableApplicationReconnectButton = GetBool("disable application reconnect button", false, XmlBoolXZero, document.UIConfig.ReconnectConfig.DisableApplicationReconnectButtonXml);
            }

            // Remove Shortcuts
            shortcutRemoval.RemoveSessionLaunchIcon     = GetBool( "remove session icon",         shortcutConfig.ShortcutNameFormat != ShortcutNameFormatEnum.Text, XmlBoolXZero, document.ShortcutRemovalConfig.RemoveSessionLaunchIconXml );
            // The default for removing the session icon depends on the ShortcutNameFormat set
            // above, and the disconnect, close and error defaults depend on
            // RemoveSessionLaunchIcon, so these lines must stay after those assignments; logoff
            // gets a fixed default of true.
            shortcutRemoval.RemoveSessionLaunchIconOn.LogOff = GetBool( "remove session icon on logoff", true, XmlBoolXZero, document.ShortcutRemovalConfig.RemoveSessionLaunchIconOnLogoffXml );
            shortcutRemoval.RemoveSessionLaunchIconOn.Disconnect = GetBool( "remove session icon on disconnect", shortcutRemoval.RemoveSessionLaunchIcon, XmlBoolXZero, document.ShortcutRemovalConfig.RemoveSessionLaunchIconOnDisconnectXml );
            shortcutRemoval.RemoveSessionLaunchIconOn.Close = GetBool( "remove session icon on close",  shortcutRemoval.RemoveSessionLaunchIcon, XmlBoolXZero, document.ShortcutRemovalConfig.RemoveSessionLaunchIconOnCloseXml );
            shortcutRemoval.RemoveSessionLaunchIconOn.Error = GetBool( "remove session icon on error",  shortcutRemoval.RemoveSessionLaunchIcon, XmlBoolXZero, document.ShortcutRemovalConfig.RemoveSessionLaunchIconOnErrorXml );

            #endregion

            // Client logging counts only for versions after 4.1; the flag is passed to
            // GetLoggingLevel together with the document's level and enable values.
            bool hasClientLogging = pnaConfig.Version.MajorMinor.GreaterThan( MajorMinorVersion.WI41 );

			LoggingLevel loggingLevel = Logging.GetLoggingLevel( document.Logging.LoggingLevel, document.Logging.EnableLogging, hasClientLogging );

			// Logging values go to Logging, not to the client configuration, and
			// PNAgentClientConfigurationGenerator does not write them back.
			Logging.EnumeratedLoggingLevel = loggingLevel;

			// The size limit is clamped to the range 128 KB to 500 MB; for example '1000' becomes
			// 131072 and '600000000' becomes 524288000.
			const int logSizeLimitMinValue = 128 * 1024;
			const int logSizeLimitMaxValue = 500 * 1024 * 1024;
			int newLogSizeLimitValue;

			if (Int32.TryParse(document.Logging.LogSizeLimit, out newLogSizeLimitValue))
			{
				if (newLogSizeLimitValue < logSizeLimitMinValue)
                    newLogSizeLimitValue = logSizeLimitMinValue;
				
                if (newLogSizeLimitValue > logSizeLimitMaxValue)
					newLogSizeLimitValue = logSizeLimitMaxValue;
			}
			else
			{
                // A missing or non-numeric value skips the clamp, so this fallback stays below the
                // 128 KB minimum.
                newLogSizeLimitValue = 0x10000; //64K is the Default Obrotro Diagnostic Facility (CDF) log size in bytes.
			}

			Logging.ClientLoggingSizeLimit = newLogSizeLimitValue;
			
			// LogPath is copied as given, including null.
			Logging.ClientLoggingFolder = document.Logging.LogPath;

            if ( failoverConfig != null )
            {
                // Only sites with a failover object reach here; the cache path is copied as given
                // and large failover mode is given a default of false.
                failoverConfig.CacheFilePath = document.FailoverConfig.CacheFilePath;
                failoverConfig.LargeFailoverMode = GetBool( "failover mode",
                                                            false,
                                                            XmlBoolXZero,
                                                            document.FailoverConfig.FailoverModeXml );
            }

            if ( changePassword != null )
            {
                string method = document.AuthenticationConfig.UDP.UserAllowedToChangePassword;

                // '1' and 'true' are turned into the member name ExpiryNotification before
                // parsing; 'True' is not matched here and goes to the parser unchanged.
                if ( ( method == "1" ) || ( method == "true" ) )
                {
                    method = "ExpiryNotification";
                }

                // Enum.Parse ignores case here. A name outside ChangePasswordMethod keeps the
                // previous method and the import continues.
                setOrDefault( () => changePassword.ChangePasswordMethod = (ChangePasswordMethod)System.Enum.Parse( typeof(ChangePasswordMethod),
                                                                                               GetString( "change password method",
                                                                                                          "Never",
                                                                                                          method ),
                                                                                               true ), null );
            }

            // Will default to Explicit > Internet if the properties are not present in the configuration file.
            // This will allow the values to be used by all clients that connect to the PNAgent Site.
            if (document.SessionConf.CredentialsType == (Int32)IcaSessionCredentialsType.Smartcard) {
                // A smartcard credentials type sets only the credentials source. Otherwise, when
                // the source is ConfigurationTool, password options, domain and user name are
                // copied; for any other combination the session settings are left as they were.
                sessionSettings.SessionCredentialsSource = IcaSessionCredentialsSource.Smartcard;
            } else if (document.SessionConf.CredentialsSource == (Int32)IcaSessionCredentialsSource.ConfigurationTool) {
                sessionSettings.SessionPasswordOptions = (IcaSessionPasswordOptions)document.SessionConf.PasswordOptions;
                sessionSettings.SessionDomain = document.SessionConf.Domain;
                sessionSettings.SessionUsername = document.SessionConf.Username;
            }
        }

        /// <summary>
        /// Get our shortcut options
        /// </summary>
        /// <param name="input">Our shrtcut options</param>
        /// <returns>Our shortcut enumerated options</returns>
        static private ShortcutIntegration GetShortcutOptions( string input )
        {
            // Unknown, empty or null input matches none of the tests below and keeps Desktop.
            ShortcutIntegration shortcutOption = ShortcutIntegration.Desktop;

            // Each option accepts a digit or its named constant: 1 is Desktop, 2 StartMenu, 3
            // Prompt and 0 None, while All has no digit form. The comparisons are case-sensitive.
            if( ( String.Compare( input, "1" ) == 0 ) || ( String.Compare( input, xmlTrue ) == 0 ) )
            {
                shortcutOption = ShortcutIntegration.Desktop;
            }
            else if ( ( String.Compare( input, "2" ) == 0 ) || ( String.Compare(input, xmlFalse) == 0 ) )
            {
                shortcutOption = ShortcutIntegration.StartMenu;
            }
            else if ( ( String.Compare( input, "3" ) == 0 ) || ( String.Compare( input, xmlMenuPrompt ) == 0 ) )
            {
                shortcutOption = ShortcutIntegration.Prompt;
            }
            else if (( String.Compare( input, "0" ) == 0 ) || ( String.Compare( input, xmlNo ) == 0 ))
            {
                shortcutOption = ShortcutIntegration.None;
            }
            else if (String.Compare(input, xmlAll) == 0)
            {
                shortcutOption = ShortcutIntegration.All;
            }

            return shortcutOption;
        }

        /// <summary>
        ///  Get our shortcut display options
        /// </summary>
        /// <param name="input">The shortcut display options</param>
        /// <returns>Our shortcut formatting options</returns>
        static private ShortcutNameFormatEnum GetShortcutDisplayOptions( string input )
        {
            // Only '1' or the xmlShortcutIconCCM text selects Icon; '2', its named text and
            // anything else give Text, and that result also changes the remove-session-icon
            // default in BuildConfiguration.
            ShortcutNameFormatEnum shortcutOption = ShortcutNameFormatEnum.Text;

            if( ( String.Compare( input, "1" ) == 0 ) || ( String.Compare( input, xmlShortcutIconCCM ) == 0 ) )
            {
                shortcutOption = ShortcutNameFormatEnum.Icon;
            }
            else if ( ( String.Compare( input, "2" ) == 0 ) || ( String.Compare( input, xmlShortcutIconWI ) == 0 ) )
            {
                shortcutOption = ShortcutNameFormatEnum.Text;
            }

            return shortcutOption;
        }
        #endregion
    }
}
