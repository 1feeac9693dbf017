/*
 * Declares the contracts for the authentication part of a configuration; nothing here has
 * behaviour of its own. IAuthenticationConfiguration gathers one object per sign-in method, each
 * an IAuthMethod with an Enabled switch, plus the two-factor methods, which form a separate
 * ITwoFactorAuthMethod hierarchy. The numbered interfaces extend their base with further members,
 * so code holding the base type has to test for or cast to the extension. Empty interfaces mark a
 * kind by their type alone. The enums give several names to one value, so aliases compare equal
 * and parse to the same member.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Net;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.AccountSelfService;
using Obrotro.WI.Configuration.Client;
using Obrotro.WI.Configuration.Logging;
using Obrotro.WI.Configuration.PNAClient;
using Obrotro.WI.Configuration.PNAClient.Authentication;
using Obrotro.WI.Configuration.PNAClient.Session;
using Obrotro.WI.Configuration.PNAClient.UI;
using Obrotro.WI.Configuration.Routing.Client;
using Obrotro.WI.Configuration.Routing.Server;
using Obrotro.WI.Configuration.UI;

namespace Obrotro.WI.Configuration.Authentication
{
    public interface IAGEPassthruAuth : IAuthMethod
    {
        string ServiceURL { get; set; }
    }

    public interface IAGEPassthruAuth45 : IAGEPassthruAuth
    {
        bool PromptPassword { get; set; }
    }

    public interface IAnonymousAuth : IAuthMethod
    {
    }

    /// <summary>
    /// The two-factor getters and DisableTwoFactor appear again on IExplicitAuth; these interfaces
    /// don't say whether the two sets are the same objects.
    /// </summary>
    public interface IAuthenticationConfiguration
    {
        IRADIUSAuth RADIUS { get; }
        ISafeWordAuth SafeWord { get; }
        ISecurIDAuth SecurID { get; }
        ICustomTwoFactorAuth CustomTwoFactor { get; }
        void DisableTwoFactor();
        bool TwoFactorPasswordIntegration { get; set; }
        bool TwoFactorUseFullyQualifiedUserNames { get; set; }
        IAnonymousAuth Anonymous { get; }
        ISmartCardAuth SmartCard { get; }
        ISingleSignOnAuth SingleSignOn { get; }
        ISmartCardSingleSignOnAuth SmartCardSingleSignOn { get; }
        IExplicitNDSAuth ExplicitNDS { get; }
        IExplicitUDPAuth ExplicitUDP { get; }
        int TicketTimeToLive { get; set; }
        AllowChangePassword PasswordChangePolicy { get; set; }
    }

    public interface IAuthenticationConfiguration41 : IAuthenticationConfiguration
    {
        /// <summary>
        /// Holds one of the IAuthPoint kinds declared below; the base interface has no members, so
        /// the kind is known only from the runtime type.
        /// </summary>
        IAuthPoint AuthPoint { get; set; }
    }

    public interface IAuthenticationConfiguration45 : IAuthenticationConfiguration41
    {
    }

    public interface IAuthenticationConfiguration50 : IAuthenticationConfiguration45
    {
        bool AutoLogin { get; set; }
        bool AllowCustomizeAutoLogin { get; set; }
    }

    /// <summary>
    /// The two-factor interfaces don't derive from this one, so a RADIUS object has no
    /// UpdateFromClients and can't be passed where an IAuthMethod is expected.
    /// </summary>
    public interface IAuthMethod
    {
        bool Enabled { get; set; }
        bool UpdateFromClients(IEnumerable configurations, Obrotro.WI.Configuration.IPNAConfiguration owner);
    }

    public interface IAuthPoint
    {
    }

    public interface IAuthPoint3rdParty : IAuthPoint
    {
    }

    public interface IAuthPointADFS : IAuthPoint
    {
        string ServiceURL { get; set; }
        string ReturnURL { get; set; }
        string CookiePath { get; set; }
        bool GlobalLogOff { get; set; }
    }

    public interface IAuthPointAG : IAuthPoint
    {
        string AuthServiceURL { get; set; }
    }

    public interface IAuthPointAG45 : IAuthPointAG
    {
        bool PromptPassword { get; set; }
    }

    public interface IAuthPointWebServer : IAuthPoint
    {
    }

    public interface IAuthPointWI : IAuthPoint
    {
    }

    public interface ICustomTwoFactorAuth : ITwoFactorAuthMethod
    {
        string Name { get; set; }
        /// <summary>
        /// new hides the inherited Enabled, so a class may implement the two separately, and a
        /// caller then gets whichever one belongs to the interface type it holds.
        /// </summary>
        new bool Enabled { get; set; }
    }

    public interface IExplicitAuth : IAuthMethod
    {
        IRADIUSAuth RADIUS { get; }
        ISafeWordAuth SafeWord { get; }
        ISecurIDAuth SecurID { get; }
        ICustomTwoFactorAuth CustomTwoFactor { get; }
        void DisableTwoFactor();
        AllowChangePassword PasswordChangePolicy { get; set; }
    }

    public interface IExplicitNDSAuth : IExplicitAuth
    {
        string TreeName { get; set; }
        /// <summary>
        /// These lists are non-generic IEnumerable, so the element type isn't fixed here and each
        /// item needs a cast.
        /// </summary>
        IEnumerable ContextList { get; set; }
        IEnumerable ContextServerList { get; set; }
        bool ContextServerLoadBalance { get; set; }
    }

    public interface IExplicitUDPAuth : IExplicitAuth
    {
        bool DomainFieldHidden { get; set; }
        bool DomainsRestricted { get; set; }
        List<string> Domains { get; set; }
        List<string> UPNSuffixes { get; set; }
    }

    public interface IExplicitUDPAuth45 : IExplicitUDPAuth
    {
        CredentialFormat CredentialFormatPolicy { get; set; }
        ShowPasswordExpiryWarning PasswordExpiryWarning { get; set; }
        int PasswordExpiryWarningPeriod { get; set; }
        /// <summary>
        /// Both bounds are read-only, so they come from the implementation and can't be changed
        /// through this interface.
        /// </summary>
        int MaximumPasswordExpiryWarningPeriod { get; }
        int MinimumPasswordExpiryWarningPeriod { get; }
        List<string> DisplayDomains { get; set; }
    }

    public interface IIntegratedAuth : IAuthMethod
    {
    }

    public interface IRADIUSAuth : ITwoFactorAuthMethod
    {
        int FailedServerDuration { get; set; }
        bool LoadBalancingEnabled { get; set; }
        int RequestTimeout { get; set; }
        /// <summary>
        /// The overload without a port leaves the port choice to the implementation.
        /// </summary>
        IServiceAddress CreateServiceAddress(String host);
        IServiceAddress CreateServiceAddress(String host, int port);
        /// <summary>
        /// A read-only limit whose value comes from the implementation.
        /// </summary>
        int MaximumNumberOfRadiusServers { get; }
        IEnumerable Servers { get; set; }
        void AddServer(IServiceAddress s);
    }

    public interface ISafeWordAuth : ITwoFactorAuthMethod
    {
    }

    public interface ISecurIDAuth : ITwoFactorAuthMethod
    {
    }

    public interface ISingleSignOnAuth : IIntegratedAuth
    {
        bool UseKerberos { get; set; }
    }

    public interface ISmartCardAuth : IAuthMethod
    {
    }

    public interface ISmartCardSingleSignOnAuth : IIntegratedAuth
    {
    }

    /// <summary>
    /// Enabled is declared here rather than inherited because this hierarchy stands apart from
    /// IAuthMethod.
    /// </summary>
    public interface ITwoFactorAuthMethod
    {
        bool Enabled { get; set; }
        bool PasswordIntegration { get; set; }
        bool UseFullyQualifiedUserNames { get; set; }
    }

    /// <summary>
    /// Members without an initializer number from 0 in order: Never 0, Always 1, ExpiredOnly 2,
    /// Disabled 3, Enabled 4, OnlyForExpiredPasswords 5. AlwaysChange, Expired and No reuse 1, 2
    /// and 0, and default(AllowChangePassword) is Never.
    /// </summary>
    public enum AllowChangePassword
    {
        Never,
        Always,
        ExpiredOnly,
        Disabled,
        Enabled,
        OnlyForExpiredPasswords,
        /// <summary>
        /// An alias is the same value: No == Never is true, a switch can't have both as cases, and
        /// ToString may print either name.
        /// </summary>
        AlwaysChange = Always,
        Expired = ExpiredOnly,
        No = Never
    }

    /// <summary>
    /// The credential format control's three choices, under their fullest names; 058 reads and writes
    /// them as All, DomainUsername and UPN, the Domains and UPN Suffixes dialogs read Domain_User and
    /// UPN, the JSP page DomainAll, DomainUpn (its domain user name description) and Upn, the
    /// Authentication Type page of the first version MSADAndUPN (domain user name only) and MSAD (UPN only).
    /// </summary>
    public enum CredentialFormat
    {
        /// <summary>
        /// CredentialFormat_UPN is value 0 and so the default of an unset field; it is a separate
        /// value from UPNOnly (3), which UPN, Upn and MSAD alias.
        /// </summary>
        CredentialFormat_UPN,
        DomainAndUPN,
        DomainAndUsernameOnly,
        UPNOnly,
        DomainFirst,
        Undefined,
        Default,
        NoCredentialFormat,
        // Sign-in with a smart card, which the self-service page offers no password reset for.
        SmartCard,
        /// <summary>
        /// All aliases come after the distinct members, which keep the values 0 to 8; inserting a
        /// distinct member above others would renumber those that follow it.
        /// </summary>
        All = DomainAndUPN,
        DomainAll = DomainAndUPN,
        // A site older than 4.5 has no credential format policy and takes every format.
        Classic = DomainAndUPN,
        DomainUsername = DomainAndUsernameOnly,
        Domain_User = DomainAndUsernameOnly,
        DomainUpn = DomainAndUsernameOnly,
        MSADAndUPN = DomainAndUsernameOnly,
        UPN = UPNOnly,
        Upn = UPNOnly,
        MSAD = UPNOnly
    }

    /// <summary>
    /// 106's names for the three settings that 058 writes: Off is Never, PresentationServer is
    /// WindowsPolicy, WIAttribute is Custom.
    /// </summary>
    public enum ShowPasswordExpiryWarning
    {
        /// <summary>
        /// ShowPasswordExpiry_After14Days is value 0 and so the default; Never is 1, WindowsPolicy
        /// 2 and Custom 3, and Off, PresentationServer and WIAttribute share those three values.
        /// </summary>
        ShowPasswordExpiry_After14Days,
        Never,
        WindowsPolicy,
        Custom,
        Off = Never,
        PresentationServer = WindowsPolicy,
        WIAttribute = Custom
    }

    /// <summary>
    /// On is value 0, so an unset TriState reads as On.
    /// </summary>
    public enum TriState
    {
        On,
        Off,
        Auto
    }
}
