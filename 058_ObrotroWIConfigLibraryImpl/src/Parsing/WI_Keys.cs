/*
 * Declares the configuration key names and their allowed value texts as constants, then builds the
 * default object model for a PNA client configuration. The constants class is never instantiated;
 * other code reads its fields to look up or compare settings. In the second namespace, Requests
 * and ConfigurationSource each take a PNAClientConfiguration and pass it down to RedirectableURL
 * and URL objects. Requests then sets default file names and refresh settings, and
 * ConfigurationSource sets its own refresh defaults. Getters hand back the same inner objects they
 * hold, so callers change defaults by setting members on what a getter returns rather than by
 * replacing objects.
 */
namespace Obrotro.WI.ConfigLibraryImpl.Parsing
{
    #region Using directives

    using System;
    
    #endregion  

    #region WI_Keys class

    /// <summary>
    /// Every member is a public const, so code reads values as WI_Keys.Name. Const values are
    /// copied into calling code when it compiles, so after a value changes here the callers must be
    /// rebuilt before they see it.
    /// </summary>
    public class WI_Keys
    {
        #region Misc Keys

        /// <summary>
        /// Each constant's value is the literal key text, which can differ from the field name. For
        /// example, ConfKey_AuthPoint holds AuthenticationPoint, so search by value, not by field
        /// name.
        /// </summary>
        public const string ConfKey_AutoLoginDefault                = "AutoLoginDefault";
        public const string ConfKey_AllowCustomizeAutoLogin         = "AllowCustomizeAutoLogin";
        public const string ConfKey_AllowFontSmoothing              = "AllowFontSmoothing";
        public const string ConfKey_AuthPoint                       = "AuthenticationPoint";
        public const string ConfKey_WIAuthenticationMethods         = "WIAuthenticationMethods";
        public const string ConfKey_CustomAdditionalExplicitAuthenticationName = "CustomAdditionalExplicitAuthenticationName";
        public const string ConfKey_EnableWizardAutoMode            = "EnableWizardAutoMode";
        public const string ConfKey_RadeClientVersion               = "RadeClientVersion";
        public const string ConfKey_IcaClientVersion                = "ICAClientVersion";
		public const string ConfKey_PNAChangePasswordMethod			= "PNAChangePasswordMethod";
        public const string ConfKey_AccountSelfServiceUrl           = "AccountSelfServiceUrl";
        public const string ConfKey_AGEPromptPassword               = "AGEPromptPassword";
		public const string ConfKey_AllowUserAccountUnlock			= "AllowUserAccountUnlock";
		public const string ConfKey_AllowUserPasswordReset			= "AllowUserPasswordReset";	
        public const string ConfKey_CredentialFormat                = "CredentialFormat";
        public const string ConfKey_DefaultCustomTextLocale         = "DefaultCustomTextLocale";
        public const string ConfKey_DisplaySiteLogo                 = "DisplaySiteLogo";
        public const string ConfKey_DomainSelection                 = "DomainSelection";
        public const string ConfKey_PasswordExpiryWarningPeriod     = "PasswordExpiryWarningPeriod";
        public const string ConfKey_ShowPasswordExpiryWarning       = "ShowPasswordExpiryWarning";	
		public const string ConfKey_WebSessionTimeout				= "WebSessionTimeout";
        public const string ConfKey_EnableFileTypeAssociation       = "EnableFileTypeAssociation";
        public const string ConfKey_AGEWebServiceUrl                = "AGEWebServiceUrl";

        public const string ConfKey_RetryCount                      = "RetryCount";
        public const string ConfKey_Timeout                         = "Timeout";
        public const string ConfKey_Version                         = "Version";
        public const string ConfKey_PooledSockets                   = "PooledSockets";

        #endregion

        #region General Keys

        public const string ConfKey_AllowCustomizeWinSize           = "AllowCustomizeWinSize";
        public const string ConfKey_AllowCustomizeWinColor          = "AllowCustomizeWinColor";
        public const string ConfKey_AllowCustomizeAudio             = "AllowCustomizeAudio";
        public const string ConfKey_AuthenticationMethods           = "AuthenticationMethods";
        public const string ConfKey_LoginDomains                    = "LoginDomains";
        public const string ConfKey_UPNSuffixes                     = "UPNSuffixes";
        public const string ConfKey_HideDomainField                 = "HideDomainField";
        public const string ConfKey_RestrictDomains                 = "RestrictDomains";
        public const string ConfKey_EnableKerberosToMPS             = "EnableKerberosToMPS";
        public const string ConfKey_AddressResolutionType           = "AddressResolutionType";
        public const string ConfKey_AllowCustomizeEncryption        = "AllowCustomizeEncryption";
        public const string ConfKey_AllowCustomizeSettings          = "AllowCustomizeSettings";
        public const string ConfKey_OverrideClientInstallCaption   = "OverrideClientInstallCaption";

        #endregion

        #region Client Keys

        public const string ConfKey_DefaultClient                   = "DefaultClient";
        /// <summary>
        /// The DefaultXxxClient fields drop the Default part in their values;
        /// ConfKey_DefaultWin32Client holds Win32Client.
        /// </summary>
        public const string ConfKey_DefaultWin32Client              = "Win32Client";
        public const string ConfKey_DefaultWin16Client              = "Win16Client";
        public const string ConfKey_DefaultSolarisUnixClient        = "SolarisUnixClient";
        public const string ConfKey_DefaultLinuxClient              = "LinuxClient";
        public const string ConfKey_DefaultTru64Client              = "Tru64Client";
        public const string ConfKey_DefaultScoUnixClient            = "ScoUnixClient";
        public const string ConfKey_DefaultIbmAixClient             = "IbmAixClient";
        public const string ConfKey_DefaultHpUxUnixClient           = "HpUxUnixClient";
        public const string ConfKey_DefaultSgiUnixClient            = "SgiUnixClient";
        public const string ConfKey_DefaultMacClient                = "MacClient";
        public const string ConfKey_DefaultOtherClient              = "OtherClient";

        #endregion

        #region Address Resolution keys

        public const string ConfKey_LoginType                       = "LoginType";
        public const string ConfKey_NDSTreeName                     = "NDSTreeName";
        public const string ConfKey_NDSContextLookupServers         = "NDSContextLookupServers";
        public const string ConfKey_NDSContextLookupLoadbalancing   = "NDSContextLookupLoadbalancing";
        public const string ConfKey_TwoFactorPasswordIntegration    = "TwoFactorPasswordIntegration";
        public const string ConfKey_TwoFactorUseFullyQualifiedUserNames = "TwoFactorUseFullyQualifiedUserNames";
        public const string ConfKey_SearchContextList               = "SearchContextList";
        public const string ConfKey_DuplicateLogInterval            = "DuplicateLogInterval";
        public const string ConfKey_DuplicateLogLimit               = "DuplicateLogLimit";
        public const string ConfKey_ClientAddressMap                = "ClientAddressMap";
        public const string ConfKey_ServerAddressMap                = "ServerAddressMap";
        public const string ConfKey_InternalServerAddressMap		= "InternalServerAddressMap";
        public const string ConfKey_AlternateAddress                = "AlternateAddress";
        public const string ConfKey_ClientProxy                     = "ClientProxy";

        /// <summary>
        /// These are values for the ClientProxy key rather than key names. ClientProxyKey_Socks is
        /// SOCKS in upper case while the SOCKS constant further down is Socks, so an ordinal
        /// comparison treats them as different strings.
        /// </summary>
        public const string ClientProxyKey_Auto                     = "Auto";
        public const string ClientProxyKey_Client                   = "Client";
        public const string ClientProxyKey_None                     = "None";
        public const string ClientProxyKey_Socks                    = "SOCKS";
        public const string ClientProxyKey_Secure                   = "Secure";

        #endregion

        #region Client Launcher Keys

        /// <summary>
        /// Client launcher key names. The version and class ID keys come in ICA and RDP pairs.
        /// </summary>
        public const string ConfKey_AutoDeployWebClient             = "AutoDeployWebClient";
        public const string ConfKey_AutoDeployWebClientPackage      = "AutoDeployWebClientPackage";
        public const string ConfKey_IcaWebClientVersion             = "ICAWebClientVersion";
        public const string ConfKey_RdpWebClientVersion             = "RDPWebClientVersion";
        public const string ConfKey_IcaWebClientClassID             = "IcaWebClientClassID";
        public const string ConfKey_RdpWebClientClassID             = "RdpWebClientClassID";
        public const string ConfKey_RdpWebClient                    = "RdpWebClient";
        public const string ConfKey_IcaWebClient                    = "IcaWebClient";

        #endregion

        #region CSG relevant keys

        /// <summary>
        /// Key names only; the three RequestICAClientSecureChannel_ constants below hold value
        /// texts.
        /// </summary>
        public const string ConfKey_EnableServerLoadBalancing       = "EnableServerLoadBalancing";
        public const string ConfKey_EnableSTALoadBalancing          = "EnableSTALoadBalancing";
        public const string ConfKey_BypassFailedSTADuration         = "BypassFailedSTADuration";
        public const string ConfKey_IgnoreClientProvidedClientAddress = "IgnoreClientProvidedClientAddress";
        public const string ConfKey_ShowClientInstallCaption        = "ShowClientInstallCaption";
        public const string ConfKey_RequestICAClientSecureChannel   = "RequestICAClientSecureChannel";

        /// <summary>
        /// These hold the same text as TLS_GOVCIPHERS, SSL_ANYCIPHERS and DETECT_ANYCIPHERS below,
        /// so either set of names matches the same setting text.
        /// </summary>
        public const string RequestICAClientSecureChannel_TLS       = "TLS-GovCiphers";
        public const string RequestICAClientSecureChannel_SSL       = "SSL-AnyCiphers";
        public const string RequestICAClientSecureChannel_Detect    = "Detect-AnyCiphers";

        #endregion

        #region Client Selection Keys

        public const string ConfKey_LaunchMethod                    = "LaunchMethod";
        public const string ConfKey_LaunchClients                   = "LaunchClients";

        /// <summary>
        /// Value texts identical to ICA_LOCAL, ICA_EMBEDDED, ICA_JAVA and RDP_EMBEDDED further
        /// down.
        /// </summary>
        public const string LaunchClients_ICALocal                  = "ICA-Local";
        public const string LaunchClients_ICAEmbedded               = "ICA-Embedded";
        public const string LaunchClients_ICAJava                   = "ICA-Java";
        public const string LaunchClients_RDPEmbedded               = "RDP-Embedded";

        public const string ConfKey_AllowCustomizeClients           = "AllowCustomizeClients";

        #endregion

        #region Java Client Keys

        public const string ConfKey_JavaClientPackages                      = "JavaClientPackages";
        /// <summary>
        /// Value texts for JavaClientPackages. Most equal a later constant, such as PRINTER_MAPPING
        /// or SECURE_ICA. JavaClientPackages_Clipboard is Clipboard while CLIPBOARD is ClipBoard,
        /// and the two differ under a case-sensitive comparison.
        /// </summary>
        public const string JavaClientPackages_Seamless                     = "Seamless";
        public const string JavaClientPackages_PrinterMapping               = "PrinterMapping";
        public const string JavaClientPackages_CryptoJ                      = "CryptoJ";
        public const string JavaClientPackages_SSL                          = "SSL";
        public const string JavaClientPackages_Audio                        = "Audio";
        public const string JavaClientPackages_ClientDriveMapping           = "ClientDriveMapping";
        public const string JavaClientPackages_Clipboard                    = "Clipboard";
        public const string JavaClientPackages_SecureICA                    = "SecureICA";
        public const string JavaClientPackages_ZeroLatency                  = "ZeroLatency";

        public const string ConfKey_AllowCustomizeJavaClientPackages        = "AllowCustomizeJavaClientPackages";
        public const string ConfKey_JavaClientRootCertificate               = "JavaClientRootCertificate";

        #endregion

        #region Feature keys

        public const string ConfKey_AllowUserPasswordChange                 = "AllowUserPasswordChange";
        public const string ConfKey_DisablePNAgentLocalConfigCheck          = "DisablePNAgentLocalConfigCheck";
        public const string ConfKey_PNAgentMaxRequestBytes                  = "PNAgentMaxRequestBytes";
        public const string ConfKey_AdditionalExplicitAuthentication        = "AdditionalExplicitAuthentication";
        public const string ConfKey_EnableLegacyICAClientSupport            = "EnableLegacyICAClientSupport";

        #endregion

        #region BehavioralControl keys

        public const string ConfKey_EnableWorkspaceControl                  = "EnableWorkspaceControl";
        public const string ConfKey_ReconnectAtLogin                        = "ReconnectAtLogin";
        public const string ConfKey_AllowCustomizeReconnectAtLogin          = "AllowCustomizeReconnectAtLogin";
        public const string ConfKey_ReconnectButton                         = "ReconnectButton";
        public const string ConfKey_AllowCustomizeReconnectButton           = "AllowCustomizeReconnectButton";
        public const string ConfKey_EnableLogoffApplications                = "EnableLogoffApplications";
        public const string ConfKey_AllowCustomizeLogoff                    = "AllowCustomizeLogoff";
        /// <summary>
        /// The field names are shortened here; the key texts are EnableVirtualCOMPortEmulation and
        /// TransparentKeyPassthrough.
        /// </summary>
        public const string ConfKey_EnableVirtualCOM                        = "EnableVirtualCOMPortEmulation";
        public const string ConfKey_KeyPassthrough                          = "TransparentKeyPassthrough";
        public const string ConfKey_OverlayAutologonCredsWithTicket         = "OverlayAutologonCredsWithTicket";
        public const string ConfKey_OverrideIcaClientname                   = "OverrideIcaClientname";
        public const string ConfKey_RequireLaunchReference                  = "RequireLaunchReference";
        public const string ConfKey_ErrorCallbackURL                        = "ErrorCallbackURL";

        #endregion

        #region Site Style sheet keys

        /// <summary>
        /// The field name says SiteLayout but the key text is UserInterfaceLayout.
        /// ConfKey_SiteLayoutMode below likewise holds UserInterfaceMode.
        /// </summary>
        public const string ConfKey_SiteLayout                              = "UserInterfaceLayout";           
        public const string ConfKey_AppColumns                              = "AppColumns";
        public const string ConfKey_DisplayMainBoxTitleBarBgImage           = "DisplayMainBoxTitleBarBgImage";
        public const string ConfKey_MainBoxTitleBarBgImg                    = "MainBoxTitleBarBgImage";
        public const string ConfKey_MainBoxTitleBarBgColor                  = "MainBoxTitleBarBgColor";
        public const string ConfKey_MainBoxTitleFontColor                   = "MainBoxTitleFontColor";
        public const string ConfKey_MsgHeadBgColor                          = "MessageHeadingBgColor";
        public const string ConfKey_MessageHeadingFontColor                 = "MessageHeadingFontColor";
        public const string ConfKey_BrandingColor                           = "BrandingColor";
        public const string ConfKey_CompanyHomePage                         = "CompanyHomePage";
       
        public const string ConfKey_CompanyLogo                             = "CompanyLogo";
        public const string ConfKey_DisplayHeader                           = "DisplayHeader";
        public const string ConfKey_DisplayFooter                           = "DisplayFooter";
        public const string ConfKey_FooterTextDefaultLocale                 = "FooterTextDefaultLocale";
        public const string ConfKey_HeadingImage                            = "HeadingImage";        
        public const string ConfKey_CompactHeaderImage                      = "CompactHeaderImage";
        public const string ConfKey_DefaultWelcomeMessageLocale             = "DefaultWelcomeMessageLocale";        
        /// <summary>
        /// These are prefixes, not whole keys. The value ends in an underscore, so a suffix
        /// appended directly forms the full key, e.g. FooterText_ + X gives FooterText_X.
        /// </summary>
        public const string ConfKey_FooterTextPrefix                        = "FooterText_";        
        public const string ConfKey_WelcomeMessagePrefix                    = "WelcomeMessage_";        

        #endregion

        #region Site.WI Keys

        public const string ConfKey_AutoFallbackToJavaClient                = "AutoFallbackToJavaClient";        
        public const string ConfKey_AllowBandwidthSelection                 = "AllowBandwidthSelection";
        /// <summary>
        /// Several Site.WI values are longer than their field names.
        /// ConfKey_AllowCustomizePrinterMapping holds AllowCustomizeClientPrinterMapping, and
        /// ConfKey_AllowCustomizeVirtualCOM holds AllowCustomizeVirtualCOMPortEmulation.
        /// </summary>
        public const string ConfKey_AllowCustomizePrinterMapping            = "AllowCustomizeClientPrinterMapping";
        public const string ConfKey_AllowCustomizeSpecialFolderRedirection  = "AllowCustomizeSpecialFolderRedirection";
        public const string ConfKey_SpecialFolderRedirection                = "SpecialFolderRedirection";
        public const string ConfKey_AllowCustomizeVirtualCOM                = "AllowCustomizeVirtualCOMPortEmulation";
        public const string ConfKey_AllowCustomizeKeyPassthrough            = "AllowCustomizeTransparentKeyPassthrough";
        public const string ConfKey_AllowCustomizeLayout                    = "AllowCustomizeLayout";
        public const string ConfKey_AllowCustomizeAppColumns                = "AllowCustomizeAppColumns";
        public const string ConfKey_KioskMode                               = "KioskMode";

        #endregion

        #region RADIUS keys

        public const string ConfKey_EnablePassthroughURLs                   = "EnablePassthroughURLs";
        public const string ConfKey_RadiusServers                           = "RadiusServers";
        /// <summary>
        /// Holds only the name of the key, not a secret value.
        /// </summary>
        public const string ConfKey_RadiusSecret                            = "RadiusSecret";
        public const string ConfKey_RadiusRequestTimeout                    = "RadiusRequestTimeout";
        /// <summary>
        /// The key text is EnableRadiusServerLoadBalancing, longer than the field name.
        /// </summary>
        public const string ConfKey_RadiusLoadBalancing                     = "EnableRadiusServerLoadBalancing";
        public const string ConfKey_BypassFailedRadiusServerDuration        = "BypassFailedRadiusServerDuration";

        #endregion

        #region CSG keys

        /// <summary>
        /// Unlike most keys, these have an underscore inside their text, e.g. CSG_ServerPort.
        /// </summary>
        public const string ConfKey_CSG_Server                              = "CSG_Server";
        public const string ConfKey_CSG_ServerPort                          = "CSG_ServerPort";
        public const string ConfKey_CSG_EnableSessionReliability            = "CSG_EnableSessionReliability";
        public const string ConfKey_CSG_STA_URL                             = "CSG_STA_URL";

        #endregion

        #region Farm keys

        public const string ConfKey_Farm                        = "Farm";
        /// <summary>
        /// This is one of two int constants in the class, with TAB_MAXNO. It is a plain number, not
        /// a key name, and the class only declares it.
        /// </summary>
        public const int Farm_MaxNo                             = 512;
        public const string ConfKey_MultiFarmAuthenticationMode = "MultiFarmAuthenticationMode";

        #endregion

        #region Plug-in keys

        /// <summary>
        /// Field names use App where the key text spells out Application, e.g.
        /// ApplicationAccessMethods.
        /// </summary>
        public const string ConfKey_AppAccessMethod                         = "ApplicationAccessMethods";
        public const string ConfKey_DefaultAppAccessMethod                  = "DefaultApplicationAccessMethod";
        public const string ConfKey_AllowCustomizeAppAccessMethod           = "AllowCustomizeApplicationAccessMethod";
        public const string ConfKey_RADESessionURL                          = "RADESessionURL";
        public const string ConfKey_RADEClientClassID                       = "RADEClientClassID";

        #endregion

        #region Auth Point keys

        public const string ConfKey_LogoffFederationService                 = "LogoffFederationService";

        #endregion

        #region Auth Point constants

        /// <summary>
        /// Plain value texts, not key names. AP_3RDPARTY can start with a digit only in its value,
        /// because a C# identifier cannot begin with one.
        /// </summary>
        public const string AP_WI                                           = "WebInterface";
        public const string AP_AG                                           = "AccessGateway";
        public const string AP_ADFS                                         = "ADFS";
        public const string AP_3RDPARTY                                     = "3rdParty";
        public const string AP_WEBSERVER                                    = "WebServer";

        #endregion

        #region Simple layout keys

        public const string ConfKey_ShowSearch                              = "ShowSearch";
        public const string ConfKey_AllowCustomizeShowSearch                = "AllowCustomizeShowSearch";
        public const string ConfKey_DefaultViewStyle                        = "DefaultViewStyle";
        public const string ConfKey_DefaultCompactViewStyle                 = "DefaultCompactViewStyle";
        public const string ConfKey_ViewStyles                              = "ViewStyles";
        public const string ConfKey_CompactViewStyles                       = "CompactViewStyles";
        public const string ConfKey_ShowRefresh                             = "ShowRefresh";
        public const string ConfKey_ShowHints                               = "ShowHints";
        public const string ConfKey_AllowCustomizeShowHints                 = "AllowCustomizeShowHints";
        public const string ConfKey_PersistFolderLocation                   = "PersistFolderLocation";
        public const string ConfKey_AllowCustomizePersistFolderLocation     = "AllowCustomizePersistFolderLocation";
        /// <summary>
        /// More prefixes ending in an underscore, used the same way as FooterText_.
        /// </summary>
        public const string ConfKey_AppWelcomeMessagePrefix                 = "AppWelcomeMessage_";   
        public const string ConfKey_AppSysMessagePrefix                     = "AppSysMessage_";
        /// <summary>
        /// Unlike the other prefixes, AppTab has no trailing underscore, so a suffix is joined
        /// straight on: AppTab + X gives AppTabX.
        /// </summary>
        public const string ConfKey_AppTabPrefix                            = "AppTab";
        public const string ConfKey_AppNavLinkTitlePrefix                   = "AppNavLinkTitle_";
        public const string ConfKey_MessagesWelcomeMessagePrefix            = "MessagesWelcomeMessage_";        
        public const string ConfKey_MessagesNavLinkTitlePrefix              = "MessagesNavLinkTitle_";
        public const string ConfKey_PreLoginMessageTitlePrefix              = "PreLoginMessageTitle_";
        public const string ConfKey_PreLoginMessageTextPrefix               = "PreLoginMessageText_";
        public const string ConfKey_PreLoginMessageButtonPrefix             = "PreLoginMessageButton_";
        public const string ConfKey_LoginTitlePrefix                        = "LoginTitle_";
        public const string ConfKey_LoginSysMessagePrefix                   = "LoginSysMessage_";

        #endregion

        #region Advanced layout keys

        public const string ConfKey_DisplayBrandingImage                            = "DisplayBrandingImage";
        public const string ConfKey_DisplayContentBgImage                           = "DisplayContentBgImage";
        public const string ConfKey_HeadingHomePage                                 = "HeadingHomePage";
        public const string ConfKey_ContentBgColor                                  = "ContentBgColor";
        public const string ConfKey_ContentFontColor                                = "ContentFontColor";
        public const string ConfKey_ContentBgImage                                  = "ContentBgImage";        
        public const string ConfKey_BrandingImage                                   = "BrandingImage";        
        public const string ConfKey_NavCurrentLinkFontColor                         = "NavCurrentLinkFontColor";
        public const string ConfKey_NavCurrentLinkBgColor                           = "NavCurrentLinkBgColor";
        public const string ConfKey_DisplayNavCurrentLinkBgImage                    = "DisplayNavCurrentLinkBgImage";
        public const string ConfKey_NavCurrentLinkBgImage                           = "NavCurrentLinkBgImage";
        public const string ConfKey_NavLinkFontColor                                = "NavLinkFontColor";
        public const string ConfKey_NavLinkBgColor                                  = "NavLinkBgColor";
        public const string ConfKey_DisplayNavLinkBgImage                           = "DisplayNavLinkBgImage";
        public const string ConfKey_NavLinkBgImage                                  = "NavLinkBgImage";    

        #endregion

        #region Other constants
        public const string ConfKey_SiteLayoutMode							= "UserInterfaceMode";
		public const string ConfKey_UserInterfaceBranding					= "UserInterfaceBranding";

        // view style
        public const string ICONS                                   = "Icons";
        public const string DETAILS                                 = "Details";
        public const string LIST                                    = "List";
        public const string TREE                                    = "Tree";
        public const string GROUPS                                  = "Groups";

        // tab types
        public const string TAB_APPS                                = "Applications";
        /// <summary>
        /// TAB_APPS has the same text as APPLICATIONS_BRANDING, and TAB_DESKTOPS the same as
        /// DESKTOPS_BRANDING. Using both of a pair as case labels in one switch is a compile error
        /// for duplicate labels.
        /// </summary>
        public const string TAB_DESKTOPS                            = "Desktops";
        public const string TAB_CONTENT                             = "Content";
        public const string TAB_ALLRESOURCES                        = "AllResources";
        /// <summary>
        /// An int count among string constants; the class only declares it.
        /// </summary>
        public const int TAB_MAXNO                                  = 3;

        // simple, advanced layout
        public const string ADVANCED_LAYOUT                         = "Advanced";
        public const string SIMPLE_LAYOUT                           = "Simple";

        // Branding types
        public const string APPLICATIONS_BRANDING                   = "Applications";
        public const string DESKTOPS_BRANDING                       = "Desktops";
                                                                    
        /// <summary>
        /// The hyphens are part of these values, so Direct-Only does not match DirectOnly.
        /// </summary>
        public const string DIRECT_ONLY                             = "Direct-Only";
        public const string DIRECT_WITH_FALLBACK                    = "Direct-With-Fallback";
        public const string PROXY                                   = "Proxy"; 

        public const string AGE_PASSTHRU                            = "AGEPassthrough";
        public const string ALL                                     = "All";
        public const string ALTERNATE                               = "Alternate";
        public const string ALWAYS                                  = "Always";

        public const string ANONYMOUS                               = "Anonymous";

        public const string ANY                                     = "Any";
        public const string APP_REMOTE                              = "Remote";
        public const string APP_STREAM                              = "Streaming";
        public const string AUDIO                                   = "Audio";

        public const string AUTHENTICATION_TICKETS_SUBKEY           = "AuthenticationTickets";

        public const string AUTO                                    = "Auto";
        public const string UPN                                     = "UPN";
        public const string DOMAIN_USERNAME                         = "DomainUsername";

        public const string BYPASS_DURATION_SUBKEY                  = "BypassDuration";

        public const string CERTIFICATE                             = "Certificate";
        public const string CERTIFICATE_SINGLE_SIGN_ON              = "CertificateSingleSignOn";
        public const string CGP                                     = "CGP";
        public const string CLIENT                                  = "Client";
        public const string CLIENT_DRIVE_MAPPING                    = "ClientDriveMapping";
        public const string CLIPBOARD                               = "ClipBoard";
        public const string COMPACT                                 = "Compact";
        public const string CONFIG_UI                               = "ConfigUI";
        public const string CUSTOM                                  = "Custom";
        public const string DETECT_ANYCIPHERS                       = "Detect-AnyCiphers";
        public const string DEFAULT                                 = "Default";
        public const string DISCONNECTED                            = "Disconnected";
        public const string DISCONNECTED_AND_ACTIVE                 = "DisconnectedAndActive";
        /// <summary>
        /// These address type texts are lower case, like ipv4, ipv4-port, ldap and ldaps below.
        /// Most other constants here are mixed case, so casing matters under an ordinal comparison.
        /// </summary>
        public const string DNS                                     = "dns";
        public const string DNS_PORT                                = "dns-port";

        public const string ECS_URL_SUBKEY                          = "ECSUrl";

        public const string EXPIRED_ONLY                            = "Expired-Only";
        public const string EXPLICIT                                = "Explicit";
        public const string FEDERATED                               = "Federated";
        public const string FULL_SCREEN_ONLY                        = "FullScreenOnly";

        public const string PROTOCOL_ADDRESS_SEPERATOR              = "://";
        public const string HTTP                                    = "HTTP";
        public const string HTTPS                                   = "HTTPS";

        public const string LDAP                                    = "ldap";
        public const string LDAPS                                   = "ldaps";

        public const string ICA_EMBEDDED                            = "ICA-Embedded";
        public const string ICA_JAVA                                = "ICA-Java";
        public const string ICA_LOCAL                               = "ICA-Local";

        public const string IPv4                                    = "ipv4";
        public const string IPv4_PORT                               = "ipv4-port";

        public const string LOAD_BALANCE_SUBKEY                     = "LoadBalance";
        public const string LOCAL                                   = "Local";
        public const string MAPPED                                  = "Mapped";

        public const string NAME_SUBKEY                             = "Name";
        public const string NDS                                     = "NDS";
        public const string NEVER                                   = "Never";
        public const string NONE                                    = "None";

        public const string NORMAL                                  = "Normal";
        public const string OFF                                     = "Off";
        public const string ON                                      = "On";
        public const string PRIMARY                                 = "Primary";
        public const string PRINTER_MAPPING                         = "PrinterMapping";

        public const string RADE_TICKET_TIME_TO_LIVE_SUBKEY         = "RADETicketTimeToLive";
        public const string QUIET                                   = "Quiet";
        public const string RADIUS                                  = "RADIUS";
        public const string RDP_EMBEDDED                            = "RDP-Embedded";
        public const string REMOTE                                  = "Remote";
        public const string SAFEWORD                                = "SafeWord";

        public const string SECURE_ICA                              = "SecureICA";
        public const string SECURID                                 = "SecurID";
        public const string SECURE                                  = "Secure";
        public const string SG                                      = "SG";
        public const string SG_ALTERNATE                            = "SGAlternate";
        public const string SG_TRANSLATED                           = "SGTranslated";
        public const string SINGLE_SIGN_ON                          = "SingleSignOn";
        public const string SOCKS                                   = "Socks";
        /// <summary>
        /// SSL and SSL_RELAY hold the same text, so code cannot tell them apart by value.
        /// </summary>
        public const string SSL                                     = "SSL";
        public const string SSL_RELAY                               = "SSL";

        public const string SSL_RELAY_PORT_SUBKEY                   = "SSLRelayPort";
        public const string SSL_ANYCIPHERS                          = "SSL-AnyCiphers";
        public const string TICKET_TIME_TO_LIVE_SUBKEY              = "TicketTimeToLive";

        public const string TLS_GOVCIPHERS                          = "TLS-GovCiphers";
        public const string THINWIRE1                               = "Thinwire1";
        public const string TRANSLATED                              = "Translated";
        public const string TRANSPORT_SUBKEY                        = "Transport";
        public const string WINDOWS_POLICY                          = "WindowsPolicy";
        public const string WPAD_AUTO                               = "WpadAuto";
        public const string XML_PORT_SUBKEY                         = "XMLPort";
        public const string ZEROLATENCY                             = "ZeroLatency";
        
        #endregion

        /// <summary>
        /// Private, so no outside code can create an instance, and the class serves purely as a
        /// holder of names.
        /// </summary>
        private WI_Keys()
        {
        }
    }

    #endregion
}

namespace Obrotro.WI.ConfigLibraryImpl.PNAClient
{
	#region using directives

	using System;
	using Obrotro.WI.Configuration.PNAClient;
	using System.Collections.Specialized;

	#endregion

	/// <summary>
	/// Builds a configuration source from a PNAClientConfiguration: a redirectable URL plus a
	/// refresh policy whose defaults are set in the constructor. The getters return these same
	/// objects, so callers adjust settings in place.
	/// </summary>
	public class ConfigurationSource : IConfigurationSource
	{
        private RedirectableURL     source;
        private RefreshPolicy       refresh;

		/// <summary>
		/// config is not stored; it is only passed to RedirectableURL, and no file name is assigned
		/// here.
		/// </summary>
		public ConfigurationSource(PNAClientConfiguration config)
		{
            source = new RedirectableURL(config);
            refresh = new RefreshPolicy();

            // Defaults are no refresh on enumeration, refresh on launch, and polling off. Every
            // entry is marked Modifiable with ForceDefault false.
            refresh.OnApplicationEnumeration.Value = false;
            refresh.OnApplicationEnumeration.Modifiable = true;
            refresh.OnApplicationEnumeration.ForceDefault = false;

            refresh.OnApplicationLaunch.Value = true;
            refresh.OnApplicationLaunch.Modifiable = true;
            refresh.OnApplicationLaunch.ForceDefault = false;

            refresh.Poll.Enabled = false;
            refresh.Poll.Modifiable = true;
            // The period is set to 8 even though polling is disabled. Turning Enabled on later
            // therefore polls with period 8 unless Period is also changed.
            refresh.Poll.Period = 8;
		}

		public IRedirectableURL Source
		{
			get{ return source; }
		}

		public IRefreshPolicy Refresh
		{
			get{ return refresh; }
		}
	}

	/// <summary>
	/// Groups three endpoints built from the same configuration root: a redirectable server URL and
	/// two plain URLs. The plain URLs differ only in the bool passed to the URL constructor, true
	/// for the smartcard one and false for the integrated one.
	/// </summary>
	public class Request : IRequest 
	{
		private RedirectableURL     server;
		private URL                 smartcardServer;
		private URL                 integratedServer;

		/// <summary>
		/// configRoot is not kept; it is handed to each URL object built here.
		/// </summary>
		public Request(PNAClientConfiguration configRoot)
		{
		    // RedirectableURL also builds its inner URL with false, so Server and IntegratedServer
		    // each hold their own separate URL object made the same way.
		    server = new RedirectableURL(configRoot);
		    smartcardServer = new URL(configRoot, true);
		    integratedServer = new URL(configRoot, false);
		}

		public IRedirectableURL Server
		{
			get{ return server; }
		}

		public IURL SmartcardServer
		{
			get{ return smartcardServer; }
		}

		public IURL IntegratedServer
		{
			get{ return integratedServer; }
		}
	}

	/// <summary>
	/// Adds a refresh policy to a Request. The policy starts with its sub-objects' initial values;
	/// Requests fills in the enumeration defaults after construction.
	/// </summary>
	public class EnumerationRequest : Request, IEnumerationRequest
	{
        private RefreshPolicy refresh;
		    
		/// <summary>
		/// The base constructor runs first, so the three URLs exist before the refresh policy is
		/// created.
		/// </summary>
		public EnumerationRequest(PNAClientConfiguration configRoot) : base(configRoot)
        {
            refresh = new RefreshPolicy();
		}

		public IRefreshPolicy Refresh
		{
			get{ return refresh; }
		}
	}

	/// <summary>
	/// Keeps a capped list of trimmed, non-blank backup paths.
	/// </summary>
	public class Failover : IFailover
	{
		/// <summary>
		/// This limit is applied by the BackupPaths setter and exposed through MaximumNumOfPaths.
		/// </summary>
		private const int   c_MaximumNumOfPaths = 5;
		private StringCollection    backupPaths;

		public Failover()
		{
		    backupPaths = new StringCollection();
		}

		/// <summary>
		/// The getter returns the live collection, so entries added through it are neither trimmed
		/// nor capped. The limit and trimming apply only when a whole collection is assigned.
		/// </summary>
		public StringCollection BackupPaths
		{
			get
			{
				return backupPaths;
			}
			set
			{
				// Clearing first makes assignment a replacement. If value is the same collection
				// the getter returned, it is emptied here before being read, so the result is
				// empty.
				backupPaths.Clear();
				// The cap counts input entries, not kept ones. With inputs a, blank, ' b ', c, d,
				// e, f, only the first five are examined, the blank is dropped, and the result is
				// a, b, c, d. A null value throws here on Count.
				int n = Math.Min(value.Count, MaximumNumOfPaths);

				for(int i=0; i<n; i++)
				{
					// Whitespace-only entries are skipped; a null entry would throw on Trim.
					if (value[i].Trim().Length > 0)
					{
						backupPaths.Add(value[i].Trim());
					}
				}
			}
		}

		/// <summary>
		/// Returns the constant, so it is 5 for every instance and cannot be changed.
		/// </summary>
		public int MaximumNumOfPaths
		{
			get{ return c_MaximumNumOfPaths; }
		}		
	}

	/// <summary>
	/// A plain holder of polling settings. Before any setter runs, Enabled and Modifiable are false
	/// and Period is 0.
	/// </summary>
	public class Polling : IPolling
	{
		private bool        enabled;
		private int         period;
		private bool        modifiable;

		
		public Polling()
		{
		}

		public bool Enabled
		{
			get{ return enabled; }
			set{ enabled = value; }
		}
		
		/// <summary>
		/// Stored as given with no range check; ConfigurationSource sets 8 and Requests sets 6.
		/// </summary>
		public int Period
		{
			get{ return period; }
			set{ period = value; }
		}

		public bool Modifiable
		{
			get{ return modifiable; }
			set{ modifiable = value; }
		}
	}

    /// <summary>
    /// Abstract base that supplies the Modifiable and ForceDefault flags to RedirectableURL; both
    /// are false until set.
    /// </summary>
    public abstract class UserSettable : IUserSettable
    {
        private bool modifiable;
 		private bool forceDefault;

        /// <summary>
        /// Protected, so only derived classes can construct it.
        /// </summary>
        protected UserSettable()
        {
        }

        public bool Modifiable
        {
            get{ return modifiable; }
            set{ modifiable = value; }
        }

        public bool ForceDefault
        {
            get{ return forceDefault; }
            set{ forceDefault = value; }
        }
    }

    /// <summary>
    /// Wraps a URL built with false as its second argument and forwards IsRelative, FullUrl,
    /// FileName and SetRelativeProtocol to it. It adds the RedirectNow flag and the inherited
    /// UserSettable flags.
    /// </summary>
    public class RedirectableURL : UserSettable, IRedirectableURL
    {
        private URL     url;
        /// <summary>
        /// With no access modifier this field is private by C# default, and it starts false.
        /// </summary>
        bool            redirectNow;

        public RedirectableURL(PNAClientConfiguration configurationRoot)
        {
            url = new URL(configurationRoot, false);
        }

        /// <summary>
        /// Internal, so only code in the same assembly can call it; it passes useHTTPS straight to
        /// the wrapped URL.
        /// </summary>
        internal void SetRelativeProtocol(bool useHTTPS)
        {
            url.SetRelativeProtocol(useHTTPS);
        }

        public bool IsRelative
        {
            get { return url.IsRelative; }
        }

        public bool RedirectNow
        {
            get { return redirectNow; }
            set { redirectNow = value; }
        }

        /// <summary>
        /// Reads and writes go straight to the wrapped URL, so this object keeps no copy of the
        /// address.
        /// </summary>
        public string FullUrl
        {
            get { return url.FullUrl; }
            set { url.FullUrl = value; }
        }

        public string FileName
        {
            get { return url.FileName; }
            set { url.FileName = value; }
        }
    }

    /// <summary>
    /// Combines two user-settable booleans and a polling block, all created in the constructor.
    /// There are only getters, so these three objects last for the policy's lifetime and are
    /// configured by setting their members.
    /// </summary>
    public class RefreshPolicy : IRefreshPolicy
    {
        private UserSettableBoolean onApplicationLaunch;
        private UserSettableBoolean onApplicationEnumeration;
		private Polling poll;

        public RefreshPolicy()
        {
            onApplicationLaunch = new UserSettableBoolean();
            onApplicationEnumeration = new UserSettableBoolean();
            poll = new Polling();
        }

        public IUserSettableBoolean OnApplicationLaunch
        {
            get { return onApplicationLaunch; }
        }

        public IUserSettableBoolean OnApplicationEnumeration
        {
            get { return onApplicationEnumeration; }
        }

        public IPolling Poll
        {
            get { return poll; }
        }
    }

	/// <summary>
	/// Builds the four request kinds from one configuration root and sets their default file names,
	/// user-settable flags and the enumeration refresh policy.
	/// </summary>
	public class Requests : IRequests
	{
        private Request resource;
        private EnumerationRequest enumeration;
        private Request reconnect;
		private Request changePassword;
		
		public Requests(PNAClientConfiguration rootConfig)
        {
            // Each request builds its own URL objects from rootConfig, so no URL object is shared
            // between requests.
            enumeration = new EnumerationRequest(rootConfig);
            resource = new Request(rootConfig);
            reconnect = new Request(rootConfig);
			changePassword = new Request(rootConfig);

            enumeration.Server.Modifiable = true;
            enumeration.Server.ForceDefault = false;
            // File names keep the literal [FILE_FORMAT] token; this class does not replace it. The
            // first three requests use plain, smartcard_ and integrated_ forms of one base name.
            enumeration.Server.FileName = "enum.[FILE_FORMAT]";
            enumeration.SmartcardServer.FileName = "smartcard_enum.[FILE_FORMAT]";
            enumeration.IntegratedServer.FileName = "integrated_enum.[FILE_FORMAT]";

            resource.Server.Modifiable = true;
            resource.Server.ForceDefault = false;
            resource.Server.FileName = "launch.[FILE_FORMAT]";
            resource.SmartcardServer.FileName = "smartcard_launch.[FILE_FORMAT]";
            resource.IntegratedServer.FileName = "integrated_launch.[FILE_FORMAT]";

            reconnect.Server.Modifiable = true;
            reconnect.Server.ForceDefault = false;
            reconnect.Server.FileName = "reconnect.[FILE_FORMAT]";
            reconnect.SmartcardServer.FileName = "smartcard_reconnect.[FILE_FORMAT]";
            reconnect.IntegratedServer.FileName = "integrated_reconnect.[FILE_FORMAT]";

			changePassword.Server.Modifiable = true;
			changePassword.Server.ForceDefault = false;
			changePassword.Server.FileName = "change_password.[FILE_FORMAT]";
			// Unlike the other requests, these two names come from fields of defFilenames rather
			// than from literals written here.
			changePassword.SmartcardServer.FileName = defFilenames.smartcardChangePasswordFile;
			changePassword.IntegratedServer.FileName = defFilenames.integratedChangePasswordFile;

            // Only the enumeration request has a refresh policy. Its launch and enumeration
            // defaults match ConfigurationSource, but polling is on here with period 6, where
            // ConfigurationSource leaves it off with 8.
            enumeration.Refresh.OnApplicationEnumeration.Value = false;
            enumeration.Refresh.OnApplicationEnumeration.Modifiable = true;
            enumeration.Refresh.OnApplicationEnumeration.ForceDefault = false;

		    enumeration.Refresh.OnApplicationLaunch.Value = true;
            enumeration.Refresh.OnApplicationLaunch.Modifiable = true;
            enumeration.Refresh.OnApplicationLaunch.ForceDefault = false;

            enumeration.Refresh.Poll.Enabled = true;
            enumeration.Refresh.Poll.Modifiable = true;
            enumeration.Refresh.Poll.Period = 6;
		}

		/// <summary>
		/// Each getter exposes a concrete object through its interface and returns the same
		/// instance on every call.
		/// </summary>
		public IRequest Resource
		{
			get{ return resource; }
		}

		public IEnumerationRequest Enumeration
		{
			get{ return enumeration; }
		}

        public IRequest Reconnect
        {
            get{ return reconnect; }
        }

		public IRequest ChangePassword
		{
			get{ return changePassword; }
		}
    }
}
