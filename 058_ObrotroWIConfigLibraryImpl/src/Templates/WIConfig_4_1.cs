/*
 * Holds the starter text of a webinterface.conf file for version 4.1 and serves it as one constant
 * string through IConfigurationTemplate. Nothing is computed or stored: the Contents getter
 * returns a verbatim literal, so the result is the same on every call and depends on no input.
 * Inside the text, keys run alphabetically in letter groups separated by blank lines, each paired
 * with a sample or bracketed placeholder value. Every key except PooledSockets=On is prefixed with
 * '#', and the Version line near the end reads 4.1.
 */
namespace Obrotro.WI.ConfigLibraryImpl.Templates
{
    /// <summary>
    /// Provides a configuration file template for
    /// webinterface.conf Version 4.1 
    /// </summary>
    public class WIConfig_4_1 : IConfigurationTemplate
    {
        /// <summary>
        /// The template is exposed only as read-only text, with no setter or parameters. Editing
        /// the literal is the only way to change a default, and such an edit alters the output for
        /// every caller at once.
        /// </summary>
        public string Contents
        {
            // The getter has no branches and no side effects, so it cannot throw. Its literal is a
            // compile-time constant and is interned, so repeated reads share one instance.
            get
            {
                // Because this is a verbatim literal, each source line becomes one text line. The
                // text starts with '#' and ends with a line break after Win32Client=default, and
                // its line endings follow the source file's. Placeholders such as
                // [XML_SERVICE_PORT], [ECS_PROTOCOL] or [server:port,server:port,...] remain
                // literal text, since nothing here fills them in. A double quote inserted anywhere
                // must be doubled to keep the literal valid.
                return @"#
# WebInterface.conf
#

# AdditionalExplicitAuthentication=None
# AddressResolutionType=IPv4-port
# AGEWebServiceUrl=[URL of your Access Gateway Enterprise]
# AllowBandwidthSelection=Off
# AllowCustomizeAppColumns=On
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
# AllowUserPasswordChange=never
# AlternateAddress=Off
# AppColumns=3
# AuthenticationMethods=Explicit
# AutoDeployWebClient=Off
# AutoFallbackToJavaClient=Off


# BrandingColor=#CC0000
# BypassFailedRadiusServerDuration=[Number of seconds (600)]
# BypassFailedSTADuration=[Number of seconds (3600)]


# ClientAddressMap=[clientAddress,AddressType,clientAddress,AddressType,...]
# ClientProxy=[clientAddress,proxyType,proxyAddress,clientAddress,proxyType,proxyAddress,...]
# CompanyHomePage=[URL of your company home page]
# CompanyLogo=../media/obrotro.gif
# CSG_EnableSessionReliability=Off
# CSG_Server=[IP address or FQDN of the Secure Gateway server]
# CSG_ServerPort=[Port of the Secure Gateway server (443)]
# CSG_STA_URL1=[URL for the Secure Ticketing Authority]


# DefaultClient=On
# DefaultWelcomeMessageLocale=[language code]
# DisplayFooter=On
# DisplayHeader=On
# DisplayMainBoxTitleBarBgImage=On
# DuplicateLogInterval=[number of seconds (60)]
# DuplicateLogLimit=10


# EnableKerberosToMPS=Off
# EnableLegacyICAClientSupport=On
# EnableLogoffApplications=On
# EnableRadiusServerLoadBalancing=On
# EnableSTALoadBalancing=On
# EnableVirtualCOMPortEmulation=Off
# EnableWorkspaceControl=On
# ErrorCallbackURL=[URL for processing fatal error messages which replaces the logged out page]


# Farm1=[XML_SERVICE],Name:Farm1,XMLPort:[XML_SERVICE_PORT],Transport:[XML_SERVICE_PROTOCOL],SSLRelayPort:[XML_SERVICE_SSL_PORT],BypassDuration:60,LoadBalance:On,AuthenticationTickets:On,TicketTimeToLive:200,ECSUrl:[ECS_PROTOCOL]://[ECS]:[ECS_PORT]/Obrotro/COrganizerWS/COrganizerWS.soap


# HeadingImage=[URL of your heading image]
# HideDomainField=Off
# HpUxUnixClient=default


# IbmAixClient=default
# IcaWebClient=wficat.cab
# IcaWebClientClassID=238f6f83-b8b4-11cf-8771-00a024541ee3
# IcaWebClientVersion=8,0,24737,0
# IgnoreClientProvidedClientAddress=Off
# InternalServerAddressMap=[normalAddress,translatedAddress,normalAddress,translatedAddress,...]


# JavaClient=default
# JavaClientPackages=ConfigUI,PrinterMapping,SecureICA
# JavaClientRootCertificate=[File name of a private root certificate for Java Client]


# KioskMode=Off


# LaunchClients=Ica-Local,Ica-Java,Ica-Embedded[,Rdp-Embedded]
# LaunchMethod=Ica-Local
# LinuxClient=default
# LoginDomains=[domain1,domain2,...]
# LoginType=default


# MacClient=default
# MainBoxTitleBarBgColor=#C8C8C8
# MainBoxTitleBarBgImage=../media/greygrad.gif
# MainBoxTitleFontColor=#000000
# MessageHeadingBgColor=#DFDFDF
# MessageHeadingFontColor=#000000


# NDSContextLookupLoadbalancing=On
# NDSContextLookupServers=[List of NDS servers, each starting with ldap:// or ldaps://]
# NDSTreeName=[NDS Tree name for NDS logins]


# OtherClient=default
# OverrideClientInstallCaption=[Customized client install caption]


PooledSockets=On


# RadiusRequestTimeout=[Number of seconds (30)]
# RadiusServers=[server:port,server:port,...]
# RdpWebClient=msrdp.cab
# RdpWebClientClassID=7584c670-2274-4efb-b00b-d6aaba6d3850
# RdpWebClientVersion=5,2,3790
# ReconnectAtLogin=DisconnectedAndActive
# ReconnectButton=DisconnectedAndActive
# RequestICAClientSecureChannel=Detect-AnyCiphers
# RestrictDomains=Off
# RetryCount=5


# ScoUnixClient=default
# SearchContextList=[NDS context1,NDS context2,...]
# ServerAddressMap=[normalAddress,translatedAddress,normalAddress,translatedAddress,...]
# SgiUnixClient=default
# ShowClientInstallCaption=Auto
# SolarisUnixClient=default


# Timeout=[Number of seconds (60)]
# TransparentKeyPassthrough=FullScreenOnly
# Tru64Client=default


# UPNSuffixes=[UPN suffix1,UPN suffix2,...]
# UserInterfaceLayout=Auto


# Version=4.1


# WelcomeMessage_<lang-code>=[Customized welcome message in the specified language]
# Win16Client=default
# Win32Client=default
";
            }
        }
    }
}
