/*
 * Declares the shared building blocks of client configuration. These are the IUserSettable
 * wrappers that pair a value with Modifiable and ForceDefault flags, the URL types, the refresh
 * policy and the request set. IRequests holds one IRequest per server call, and only the
 * enumeration request adds a refresh policy. Each request's Server address is redirectable and
 * user-settable, while its smartcard and integrated addresses are plain IURL.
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
using Obrotro.WI.Configuration.PNAClient.Authentication;
using Obrotro.WI.Configuration.PNAClient.Session;
using Obrotro.WI.Configuration.PNAClient.UI;
using Obrotro.WI.Configuration.Routing.Client;
using Obrotro.WI.Configuration.Routing.Server;
using Obrotro.WI.Configuration.UI;

namespace Obrotro.WI.Configuration.PNAClient
{
    public interface IConfigurationSource
    {
        IRedirectableURL Source { get; }
        IRefreshPolicy Refresh { get; }
    }

    public interface IEnumerationRequest : IRequest
    {
        IRefreshPolicy Refresh { get; }
    }

    public interface IFailover
    {
        /// <summary>
        /// MaximumNumOfPaths is read-only, while BackupPaths can be replaced as a whole. This
        /// contract itself does not tie the two together.
        /// </summary>
        StringCollection BackupPaths { get; set; }
        int MaximumNumOfPaths { get; }
    }

    /// <summary>
    /// Modifiable here is a plain flag, not an IUserSettable, so polling has no ForceDefault.
    /// </summary>
    public interface IPolling
    {
        bool Enabled { get; set; }
        int Period { get; set; }
        bool Modifiable { get; set; }
    }

    /// <summary>
    /// Differs from IURL only by the IUserSettable flags and RedirectNow. Because it does not
    /// extend IURL, an IURL cannot stand in where a redirectable URL is expected.
    /// </summary>
    public interface IRedirectableURL : IUserSettable
    {
        bool IsRelative { get; }
        bool RedirectNow { get; set; }
        string FullUrl { get; set; }
        string FileName { get; set; }
    }

    public interface IRefreshPolicy
    {
        IUserSettableBoolean OnApplicationLaunch { get; }
        IUserSettableBoolean OnApplicationEnumeration { get; }
        IPolling Poll { get; }
    }

    public interface IRequest
    {
        IRedirectableURL Server { get; }
        IURL SmartcardServer { get; }
        IURL IntegratedServer { get; }
    }

    public interface IRequests
    {
        IRequest Resource { get; }
        IEnumerationRequest Enumeration { get; }
        IRequest Reconnect { get; }
        IRequest ChangePassword { get; }
    }

    public interface IURL
    {
        bool IsRelative { get; }
        string FullUrl { get; set; }
        string FileName { get; set; }
    }

    public interface IUserSettable
    {
        bool Modifiable { get; set; }
        bool ForceDefault { get; set; }
    }

    public interface IUserSettableBoolean : IUserSettable
    {
        bool Value { get; set; }
    }

    public interface IUserSettableString : IUserSettable
    {
        string Value { get; set; }
    }
}
