/*
 * Declares the account self-service settings: the self-service URL and two independent switches,
 * one letting users unlock their own accounts and one letting them reset their own passwords.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Net;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.Configuration.Client;
using Obrotro.WI.Configuration.Logging;
using Obrotro.WI.Configuration.PNAClient;
using Obrotro.WI.Configuration.PNAClient.Authentication;
using Obrotro.WI.Configuration.PNAClient.Session;
using Obrotro.WI.Configuration.PNAClient.UI;
using Obrotro.WI.Configuration.Routing.Client;
using Obrotro.WI.Configuration.Routing.Server;
using Obrotro.WI.Configuration.UI;

namespace Obrotro.WI.Configuration.AccountSelfService
{
    public interface IAccountSelfServiceConfiguration
    {
        /// <summary>
        /// A plain string, so the interface imposes no URL format and any check falls to the
        /// implementation.
        /// </summary>
        string AccountSelfServiceUrl { get; set; }
        bool AllowUserAccountUnlock { get; set; }
        bool AllowUserPasswordReset { get; set; }
    }
}
