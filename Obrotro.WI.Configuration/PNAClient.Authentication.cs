/*
 * Declares the contract for client logon settings. ILogon groups one object per logon method, and
 * every method object shares ILogonMethod's Enabled and DefaultMethod flags. Prompt and single
 * sign-on extend IBasicLogon and so also carry the NDS tree settings, while the smartcard methods
 * do not. The enums supply the values these settings take.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Net;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.AccountSelfService;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.Configuration.Client;
using Obrotro.WI.Configuration.Logging;
using Obrotro.WI.Configuration.PNAClient;
using Obrotro.WI.Configuration.PNAClient.Session;
using Obrotro.WI.Configuration.PNAClient.UI;
using Obrotro.WI.Configuration.Routing.Client;
using Obrotro.WI.Configuration.Routing.Server;
using Obrotro.WI.Configuration.UI;

namespace Obrotro.WI.Configuration.PNAClient.Authentication
{
    /// <summary>
    /// Adds no members, so anonymous logon is set only through Enabled and DefaultMethod.
    /// </summary>
    public interface IAnonymousLogon : ILogonMethod
    {
    }

    public interface IBasicLogon : ILogonMethod
    {
        bool SupportNDS { get; set; }
        string NDSDefaultTree { get; set; }
    }

    public interface IChangePassword
    {
        AllowChangePassword AllowChangePassword { get; set; }
        ChangePasswordMethod ChangePasswordMethod { get; set; }
    }

    /// <summary>
    /// The method objects are get-only, so a caller changes a method by setting properties on the
    /// object returned, not by replacing it.
    /// </summary>
    public interface ILogon
    {
        bool Modifiable { get; set; }
        IAnonymousLogon Anonymous { get; }
        IPromptLogon Prompt { get; }
        ISingleSignOnLogon SingleSignOn { get; }
        ISmartcardPromptLogon SmartcardPrompt { get; }
        ISmartcardSingleSignOn SmartcardSingleSignOn { get; }
    }

    public interface ILogonMethod
    {
        bool Enabled { get; set; }
        bool DefaultMethod { get; set; }
    }

    public interface IPromptLogon : IBasicLogon
    {
        bool EnableSavePassword { get; set; }
    }

    public interface ISingleSignOnLogon : IBasicLogon
    {
        bool EnforceKerberos { get; set; }
        SSOnCredentialType CredentialType { get; set; }
    }

    public interface ISmartcardPromptLogon : ILogonMethod
    {
        bool CaptureSmartcardPin { get; set; }
        bool EnableAutoLogon { get; set; }
        SmartcardRemovalOptions OnRemove { get; set; }
    }

    public interface ISmartcardSingleSignOn : ILogonMethod
    {
        bool EnforceKerberos { get; set; }
    }

    public enum ChangePasswordMethod
    {
        ExpiryNotification,
        Proxy,
        DirectWithFallback,
        DirectOnly,
        /// <summary>
        /// Aliases share values: parsing Direct_With_Fallback gives DirectWithFallback (2), and
        /// parsing Direct gives DirectOnly (3). A shared value therefore has more than one name
        /// when it is formatted.
        /// </summary>
        Direct_With_Fallback = DirectWithFallback,
        Direct = DirectOnly
    }

    public enum SmartcardRemovalOptions
    {
        Logoff,
        Disconnect,
        LogoffOnly,
        DisconnectAll,
        DisconectSession,
        LogOffAndCloseSession
    }

    public enum SSOnCredentialType
    {
        NTLM,
        NT,
        UsernameAndPassword,
        Prompt,
        NTPasswordHash,
        Interactive
    }
}
