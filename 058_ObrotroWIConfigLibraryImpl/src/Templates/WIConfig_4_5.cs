/*
 * Provides the starter text of a webinterface.conf file for version 4.5 through
 * IConfigurationTemplate, as one unchanging string. The Contents getter returns a verbatim literal
 * and the class holds no state, so output never depends on input or call order. The text opens
 * with a note asking that the file be saved as UTF-8, then lists keys alphabetically in letter
 * groups separated by blank lines. Each key carries a sample or bracketed placeholder value. Every
 * key line, PooledSockets included, begins with '#', and the Version line reads 4.5.
 */
namespace Obrotro.WI.ConfigLibraryImpl.Templates
{
    /// <summary>
    /// Provides a configuration file template for
    /// webinterface.conf Version 4.5.
    /// </summary>
    public class WIConfig_4_5 : IConfigurationTemplate
    {
        /// <summary>
        /// The template is read-only text with no setter, so defaults can only be changed by
        /// editing the literal. Any edit is seen by every caller that reads this template.
        /// </summary>
        public string Contents
        {
            // Returning a constant gives the getter no failure path. The literal is interned, so
            // each call returns the same shared instance.
            get
            {
                // The opening lines ask that the saved file use UTF-8 encoding, so code writing
                // this text to disk should choose that encoding rather than rely on a platform
                // default. As a verbatim literal, the source file's line breaks carry over, and
                // the text ends with a break after Win32Client=Default. Every non-blank line
                // starts with '#', including PooledSockets=On. Names such as
                // FooterText_<lang-code> and WelcomeMessage_<lang-code> keep their angle-bracket
                // part as literal text. Placeholders like [XML_SERVICE], [ECS_PORT] or [Number of
                // minutes (20)] are also returned unchanged. Any double quote added must be
                // doubled.
                return @"#
# WebInterface.conf
# Ensure that this file is saved with UTF-8 encoding
#

# AccountSelfServiceUrl=[URL for account self service]
# AdditionalExplicitAuthentication=None
# AddressResolutionType=IPv4-port
# AGEPromptPassword=Off
# AGEWebServiceUrl=[URL of your Access Gateway Enterprise]
# AllowBandwidthSelection=Off
# AllowCustomizeAppColumns=On
# AllowCustomizeApplicationAccessMethod=Off
# AllowCustomizeAudio=Off
# AllowCustomizeClientPrinterMapping=Off
# AllowCustomizeClients=Off
# AllowCustomizeJavaClientPackages=Off
# AllowCustomizeLayout=Off
# AllowCustomizeLogoff=On
# AllowCustomizeReconnectAtLogin=On
# AllowCustomizeReconnectButton=On
# AllowCustomizeSettings=On
# AllowCustomizeTransparentKeyPassthrough=Off
# AllowCustomizeVirtualCOMPortEmulation=Off
# AllowCustomizeWinColor=Off
# AllowCustomizeWinSize=On
# AllowUserAccountUnlock=Off
# AllowUserPasswordChange=never
# AllowUserPasswordReset=Off
# AlternateAddress=Off
# AppColumns=3
# ApplicationAccessMethods=Remote
# AuthenticationMethods=Explicit
# AutoDeployWebClient=Off
# AutoDeployWebClientPackage=ica32pkg.msi
# AutoFallbackToJavaClient=Off


# BrandingColor=#666699
# BypassFailedRadiusServerDuration=[Number of seconds (600)]
# BypassFailedSTADuration=[Number of seconds (3600)]


# ClientAddressMap=[clientAddress,AddressType,clientAddress,AddressType,...]
# ClientProxy=[clientAddress,proxyType,proxyAddress,clientAddress,proxyType,proxyAddress,...]
# CompanyHomePage=[URL of your company home page]
# CompanyLogo=../media/obrotro.gif
# CredentialFormat=All
# CSG_EnableSessionReliability=Off
# CSG_Server=[IP address or FQDN of the Secure Gateway server]
# CSG_ServerPort=[Port of the Secure Gateway server (443)]
# CSG_STA_URL1=[URL for the Secure Ticketing Authority]


# DefaultApplicationAccessMethod=Remote
# DefaultClient=On
# DefaultCustomTextLocale=[language code]
# DisplayFooter=On
# DisplayHeader=On
# DisplayMainBoxTitleBarBgImage=On
# DisplaySiteLogo=On
# DomainSelection=[Domain1,Domain2,...]
# DuplicateLogInterval=[number of seconds (60)]
# DuplicateLogLimit=10



# EnableFileTypeAssociation=On
# EnableKerberosToMPS=Off
# EnableLegacyICAClientSupport=Off
# EnableLogoffApplications=On
# EnablePassthroughURLs=Off
# EnableRadiusServerLoadBalancing=On
# EnableSTALoadBalancing=On
# EnableVirtualCOMPortEmulation=Off
# EnableWorkspaceControl=On
# ErrorCallbackURL=[URL for processing fatal error messages which replaces the logged out page]


# Farm1=[XML_SERVICE],Name:Farm1,XMLPort:[XML_SERVICE_PORT],Transport:[XML_SERVICE_PROTOCOL],SSLRelayPort:[XML_SERVICE_SSL_PORT],BypassDuration:60,LoadBalance:On,TicketTimeToLive:200,RADETicketTimeToLive:200,ECSUrl:[ECS_PROTOCOL]://[ECS]:[ECS_PORT]/Obrotro/COrganizerWS/COrganizerWS.soap
# FooterText_<lang-code>=[Customized footer text in the specified language]


# HeadingImage=[URL of your heading image]
# HideDomainField=Off
# HpUxUnixClient=Default


# IbmAixClient=Default
# IcaWebClient=icaweb.cab
# IcaWebClientClassID=238f6f83-b8b4-11cf-8771-00a024541ee3
# IcaWebClientVersion=8,0,24737,0
# IgnoreClientProvidedClientAddress=Off
# InternalServerAddressMap=[normalAddress,translatedAddress,normalAddress,translatedAddress,...]


# JavaClientPackages=ConfigUI,PrinterMapping,SecureICA
# JavaClientRootCertificate=[File name of a private root certificate for Java Client]


# KioskMode=Off


# LaunchClients=Ica-Local,Ica-Java,Ica-Embedded[,Rdp-Embedded]
# LaunchMethod=Ica-Local
# LinuxClient=Default
# LoginDomains=[domain1,domain2,...]
# LoginType=Default
# LogoffFederationService=On


# MacClient=Default
# MainBoxTitleBarBgColor=#C8C8C8
# MainBoxTitleBarBgImage=../media/greygrad.gif
# MainBoxTitleFontColor=#000000
# MessageHeadingBgColor=#DFDFDF
# MessageHeadingFontColor=#000000
# MultiFarmAuthenticationMode=All


# NDSContextLookupLoadbalancing=On
# NDSContextLookupServers=[List of NDS servers, each starting with ldap:// or ldaps://]
# NDSTreeName=[NDS Tree name for NDS logins]


# OtherClient=Default
# OverlayAutologonCredsWithTicket=On
# OverrideClientInstallCaption=[Customized client install caption]
# OverrideIcaClientname=On

# PasswordExpiryWarningPeriod=14
# PooledSockets=On

# RADEClientClassID=4384F3C5-4A9E-4E81-9AAE-4251C2813861
# RADEHeartbeatURL=auto
# RadiusRequestTimeout=[Number of seconds (30)]
# RadiusServers=[server:port,server:port,...]
# RdpWebClient=msrdp.cab
# RdpWebClientClassID=7584c670-2274-4efb-b00b-d6aaba6d3850
# RdpWebClientVersion=5,2,3790
# ReconnectAtLogin=DisconnectedAndActive
# ReconnectButton=DisconnectedAndActive
# RequestICAClientSecureChannel=Detect-AnyCiphers
# RequireLaunchReference=Off
# RestrictDomains=Off
# RetryCount=5


# ScoUnixClient=Default
# SearchContextList=[NDS context1,NDS context2,...]
# ServerAddressMap=[normalAddress,translatedAddress,normalAddress,translatedAddress,...]
# SgiUnixClient=Default
# ShowClientInstallCaption=Auto
# ShowPasswordExpiryWarning=Never
# SolarisUnixClient=Default


# Timeout=[Number of seconds (60)]
# TransparentKeyPassthrough=FullScreenOnly
# Tru64Client=Default


# UPNSuffixes=[UPN suffix1,UPN suffix2,...]
# UserInterfaceLayout=Auto


# Version=4.5


# WebSessionTimeout=[Number of minutes (20)]
# WelcomeMessage_<lang-code>=[Customized welcome message in the specified language]
# Win16Client=Default
# Win32Client=Default
";
            }
        }
    }
}
