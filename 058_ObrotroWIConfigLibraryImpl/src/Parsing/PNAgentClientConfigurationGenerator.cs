/*
 * Writes the typed settings of a PNAgent client configuration back into its
 * PNAClientConfigurationDocument and returns that document as a string;
 * PNAClientConfiguration.ExportConfiguration calls it. The document it updates is the same
 * Settings object the parser reads, so an export changes it in place rather than building a new
 * one. BuildConfiguration follows the parser section by section: UI, configuration source,
 * requests with refresh policies, connections, desktop integration, shortcut display, reconnect
 * and shortcut removal. Logging, failover, change-password and session values are not written
 * here.
 */
#region Imports

using System;

using Obrotro.WI.ConfigLibraryImpl;
using Obrotro.WI.ConfigLibraryImpl.PNAClient;
using Obrotro.WI.ConfigLibraryImpl.PNAClient.Authentication;
using Obrotro.WI.ConfigLibraryImpl.PNAClient.UI;
using Obrotro.WI.ConfigLibraryImpl.PNAClient.Session;
using Obrotro.WI.ConfigLibraryImpl.Authentication;

using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Authentication.Server;
using Obrotro.WI.Configuration.PNAClient;
using Obrotro.WI.Configuration.PNAClient.Authentication;
using Obrotro.WI.Configuration.PNAClient.Session;
using Obrotro.WI.Configuration.PNAClient.UI;
using Obrotro.WI.Configuration.UI;
using Obrotro.WI.Configuration.Client;

#endregion

namespace Obrotro.WI.ConfigLibraryImpl.Parsing
{
    /// <summary>
    /// This class will generate XML output to summarize a PNAgentConfiguration.
    /// </summary>
    public class PNAgentClientConfigurationGenerator
    {
        /// <summary>
        /// Get our PNAClient configuration
        /// </summary>
        /// <param name="configuration">Our PNA client configuration</param>
        /// <returns>Our PNAClient configuration as a string</returns>
        static public string GetPNAClientConfiguration( IPNAClientConfiguration configuration)
        {
            // Settings is changed in place, and the cast requires the concrete
            // PNAClientConfiguration.
            PNAClientConfigurationDocument configDoc = ((PNAClientConfiguration)configuration).Settings;

            // Build our settings
            BuildConfiguration( configDoc, configuration );

            // return our document string
            return configDoc.ToString();
        }

        #region helper methods

        /// <summary>
        /// Update the document
        /// </summary>
        /// <param name="document">Document to update</param>
        /// <param name="configuration">Configuration object from which to update</param>
        static private void BuildConfiguration( PNAClientConfigurationDocument document, IPNAClientConfiguration configuration)
        {
            PNAClientConfiguration pnaConfig = (PNAClientConfiguration)configuration;

            ConfigurationSource           configSource         = (ConfigurationSource)pnaConfig.ConfigSource;

            Logon                         logonConfig          = (Logon)pnaConfig.LogonConfig;
            UserInterface                 uiConfig             = (UserInterface)pnaConfig.UIConfig;
            ShortcutDisplay               shortcutConfig       = (ShortcutDisplay)pnaConfig.ShortcutDisplayConfig;
            DesktopIntegration            diConfig             = (DesktopIntegration)pnaConfig.DIConfig;
            PNAClient.Session.Session     sessionConfig        = (PNAClient.Session.Session)pnaConfig.SessionConfig;
            Requests                      requestConfig        = (Requests)pnaConfig.RequestConfig;
            Reconnect                     reconnectConfig      = (Reconnect)pnaConfig.ReconnectConfig;
            ShortcutRemoval               shortcutRemovalConfig = (ShortcutRemoval)pnaConfig.ShortcutRemovalConfig;
            Failover                      failoverConfig       = pnaConfig.FailoverConfig as Failover;
            ChangePassword                changePasswordConfig = pnaConfig.ChangePassword as ChangePassword;

            // SITE
            document.SetSite( );

            // UIConfig
            document.UIConfig.SetLogoffControl( uiConfig.LogoffControl );
            // Logoff control and extended UI are copied straight from the user interface settings.
            document.UIConfig.SetExtendedUI( uiConfig.ExtendedUI );
            
            // Configuration Source
            //  Must go before requests since it is included in the XML tree for requests
            if ( configSource.Type == ConfigurationSourceType.RawXML )
            {
                // A RawXML source writes the stored XML text; any other source type writes the
                // address, the custom flag and the custom address instead.
                document.ConfigSource.SetSource( configSource.XML );
            }
            else
            {
                document.ConfigSource.SetSource( configSource.Source.Address,
                                                 configSource.Source.UseCustom,
                                                 configSource.Source.CustomAddress );
            }

            // Requests
            document.Requests.SetConnections( requestConfig.Connections );
            document.Requests.SetRetries( requestConfig.Retries );
            // A zero timeout is written as defaultRequestTimeout, so a site never exports zero;
            // when read back, the parser sees defaultRequestTimeout.
            if( requestConfig.Timeout != 0 )
			{
				document.Requests.SetTimeout( requestConfig.Timeout );
			}
			else
			{
				document.Requests.SetTimeout( defaultRequestTimeout );
			}

            // A simple lambda expression to make our code more readable.  Previously, 
            //  our XML writer set the value from the config only if it was not zero.  We
            //  need to know if the value is not set, yet it should only be written if it
            //  is not zero.  We have created a DefaultValNonZero flag which is not serialized
            //  to our XML stream, but will remember if the value is zero or not.
            Func<IRefreshPolicy, String> FmtRefreshPolicy = (x) => 
            { 
                // The setting is written as text when it is non-zero or DefaultValNonZero is true,
                // otherwise as an empty string. For example, Setting 0 with the flag false gives
                // '', which the parser cannot convert and so replaces with defaultRefresh.
                if ( (x.Setting != 0) || (x.DefaultValNonZero == true) )
                {
                    return x.Setting.ToString(); 
                }
                else
                {
                    return String.Empty;
                }
            };
               
            // Refresh Policy
            document.Requests.Enumeration.Refresh.SetAppDataCacheRefreshPolicy ( FmtRefreshPolicy ( requestConfig.Enumeration.Refresh.AppDataCacheRefreshPolicy ) );
            // Each refresh policy is formatted on its own, so an empty value for one leaves the
            // others unaffected.
            document.Requests.Enumeration.Refresh.SetConnectedRefreshPolicy    ( FmtRefreshPolicy ( requestConfig.Enumeration.Refresh.ConnectedRefreshPolicy    ) );
            document.Requests.Enumeration.Refresh.SetDisconnectedRefreshPolicy ( FmtRefreshPolicy ( requestConfig.Enumeration.Refresh.DisconnectedRefreshPolicy ) );
            document.Requests.Enumeration.Refresh.SetShortcutCacheRefreshPolicy( FmtRefreshPolicy ( requestConfig.Enumeration.Refresh.ShortcutCacheRefreshPolicy) );

            // Internal Connection
            document.ConfigSource.SourceInternalConnection.SetConnectionMode( configSource.Source.InternalConnection.Mode );
            // Mode, prompt and prompt timeout are written for both connections without any check,
            // including a zero timeout.
            document.ConfigSource.SourceInternalConnection.SetPrompt( configSource.Source.InternalConnection.Prompt );
            document.ConfigSource.SourceInternalConnection.SetTimeout( configSource.Source.InternalConnection.PromptTimeout );

            // External Connection
            document.ConfigSource.SourceExternalConnection.SetConnectionMode( configSource.Source.ExternalConnection.Mode );
            document.ConfigSource.SourceExternalConnection.SetPrompt( configSource.Source.ExternalConnection.Prompt );
            document.ConfigSource.SourceExternalConnection.SetTimeout( configSource.Source.ExternalConnection.PromptTimeout );

            // Desktop Integration
            document.DesktopIntegration.SetShortcuts( diConfig.Shortcuts );
            // The parser reads this value back with '0' handled specially and any other text
            // passed to Enum.TryParse.
            document.DesktopIntegration.SetIconRefreshPolicy( diConfig.IconRefreshPolicy );
            document.DesktopIntegration.SetEnableFileTypeAssociation( diConfig.EnableFileTypeAssociation );

            // Shortcut Display
            document.ShortcutConfig.SetShortcutNameFormat(  shortcutConfig.ShortcutNameFormat );
            document.ShortcutConfig.SetShowServer(          shortcutConfig.ShowServer );
            document.ShortcutConfig.SetShowServerHistory(   shortcutConfig.ShowServerHistory );
            // The history count is written as currently held, including a value kept after a
            // failed conversion on import.
            document.ShortcutConfig.SetMaxServerHistCount(  shortcutConfig.MaxServerHistoryCount );

            // Reconnect
            document.UIConfig.ReconnectConfig.SetReconnectAtLogon(     reconnectConfig.ReconnectAtLogon );
            document.UIConfig.ReconnectConfig.SetReconnectAtManualLogon(     reconnectConfig.ReconnectAtManualLogon );
            document.UIConfig.ReconnectConfig.SetDisableReconnectButton( reconnectConfig.DisableReconnectButton );

            // This is the same version test the parser uses: only sites after 4.2 carry
            // application reconnect settings, and the cast relies on the reconnect object
            // implementing that interface.
            bool hasApplicationReconnect = configuration.Version.MajorMinor.GreaterThan( MajorMinorVersion.WI42 );

            if ( hasApplicationReconnect )
            {
                Obrotro.WI.Configuration.PNAClient.UI.IReconnect config = (Obrotro.WI.Configuration.PNAClient.UI.IReconnect)reconnectConfig;
                document.UIConfig.ReconnectConfig.SetApplicationReconnectMode( config.ApplicationReconnectMode );
                document.UIConfig.ReconnectConfig.SetDisableApplicationReconnectButton( config.DisableApplicationReconnectButton );
            }

            // Remove Shortcuts
            document.ShortcutRemovalConfig.SetRemoveSessionIcon( shortcutRemovalConfig.RemoveSessionLaunchIcon );
            // Every removal trigger is written, including those whose parser default is derived
            // from RemoveSessionLaunchIcon.
            document.ShortcutRemovalConfig.SetRemoveSessionOnLogoff( shortcutRemovalConfig.RemoveSessionLaunchIconOn.LogOff );
            document.ShortcutRemovalConfig.SetRemoveSessionOnDisconnect( shortcutRemovalConfig.RemoveSessionLaunchIconOn.Disconnect);
            document.ShortcutRemovalConfig.SetRemoveSessionOnClose( shortcutRemovalConfig.RemoveSessionLaunchIconOn.Close );
            document.ShortcutRemovalConfig.SetRemoveSessionOnError( shortcutRemovalConfig.RemoveSessionLaunchIconOn.Error );
        }
        #endregion
    }
}
