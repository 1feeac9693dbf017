/*
 * Declares the contract for client proxy policy. The policy is a factory that builds proxy
 * specifications and rules, and it holds a default specification and a list of rules. Each rule
 * pairs an address-mask condition from the server routing namespace with a resulting
 * specification.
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
using Obrotro.WI.Configuration.PNAClient.Authentication;
using Obrotro.WI.Configuration.PNAClient.Session;
using Obrotro.WI.Configuration.PNAClient.UI;
using Obrotro.WI.Configuration.Routing.Server;
using Obrotro.WI.Configuration.UI;

namespace Obrotro.WI.Configuration.Routing.Client
{
    public interface IClientProxyPolicy
    {
        IProxySpecification CreateProxySpecification(ProxyType type);
        IProxySpecification CreateProxySpecification(ProxyType type, string host);
        IProxySpecification CreateProxySpecification(ProxyType type, string host, int port);
        IProxySpecification Default { get; set; }
        IClientProxyRule CreateRule();
        /// <summary>
        /// Rules is untyped and replaced as a whole. CreateRule only builds a rule, and nothing in
        /// this contract adds that rule to Rules.
        /// </summary>
        System.Collections.IEnumerable Rules { get; set; }
    }

    public interface IClientProxyRule
    {
        IAddressMaskCondition CreateMaskCondition(string subnet, string mask);
        IAddressMaskCondition CreateMaskCondition(IPAddress subnet, IPAddress mask);
        IAddressMaskCondition Condition { get; set; }
        IProxySpecification CreateProxySpecification(ProxyType type);
        IProxySpecification Result { get; set; }
    }

    /// <summary>
    /// Type is get-only, so a specification's proxy type is fixed when a Create method builds it;
    /// only Address can change afterwards.
    /// </summary>
    public interface IProxySpecification
    {
        ProxyType Type { get; }
        IServiceAddress CreateServiceAddress(string host);
        IServiceAddress CreateServiceAddress(string host, int port);
        IServiceAddress Address { get; set; }
    }

    public enum ProxyType
    {
        None,
        Auto,
        Client,
        Socks,
        Secure,
        WpadAuto,
        // The implementation names the secure proxy Https as well, and the console's proxy dialog
        // calls the SOCKS proxy HTTP: the two proxies that have an address and port.
        Https = Secure,
        /// <summary>
        /// Parsing HTTP therefore gives Socks (3), and parsing Https gives Secure (4).
        /// </summary>
        HTTP = Socks
    }
}
