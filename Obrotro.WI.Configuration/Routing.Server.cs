/*
 * Declares the contract for server-side connection routing and farm connection settings.
 * IConnectionRoutingPolicy builds the three route kinds (simple, SG and address map) and holds a
 * default route plus rules, each pairing an address-mask condition with a route. An SG route nests
 * its own simple and map routes and names another route as its internal route, so routes can form
 * a tree. IMPSFarmConfig holds farm-wide options and builds the per-server connection entries it
 * lists.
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
using Obrotro.WI.Configuration.Routing.Client;
using Obrotro.WI.Configuration.UI;

namespace Obrotro.WI.Configuration.Routing.Server
{
    public interface IAddressMaskCondition
    {
        IPAddress Subnet { get; set; }
        IPAddress Mask { get; set; }
    }

    public interface IAddressTranslationMap : IConnectionRoute
    {
        IEnumerable Rules { get; set; }
        IServiceAddress CreateServiceAddress(string host, int port);
        IServiceAddress CreateServiceAddress(string host);
        IAddressTranslationRule CreateRule(IServiceAddress internalAddress, IServiceAddress externalAddress);
    }

    public interface IAddressTranslationRule
    {
        IServiceAddress InternalAddress { get; set; }
        IServiceAddress ExternalAddress { get; set; }
    }

    /// <summary>
    /// Carries no members and only marks the route kinds, so rules and defaults can hold any of
    /// them. A holder must test or cast the route to reach its settings.
    /// </summary>
    public interface IConnectionRoute
    {
    }

    public interface IConnectionRoutingPolicy
    {
        ISimpleConnectionRoute CreateSimpleRoute(bool useAlternateAddress);
        ISGConnectionRoute CreateSGRoute();
        IAddressTranslationMap CreateMapRoute();
        IConnectionRoute Default { get; set; }
        IConnectionRoutingRule CreateConnectionRoutingRule();
        IConnectionRoutingRule CreateConnectionRoutingRule(IConnectionRoute initialRoute);
        IEnumerable Rules { get; set; }
    }

    public interface IConnectionRoutingRule
    {
        IAddressMaskCondition CreateMaskCondition(string subnet, string mask);
        IAddressMaskCondition CreateMaskCondition(IPAddress subnet, IPAddress mask);
        IAddressMaskCondition Condition { get; set; }
        IConnectionRoute Result { get; set; }
    }

    /// <summary>
    /// Transport takes an XMLServiceTransport, so any of that enum's aliases resolves to one of
    /// three values.
    /// </summary>
    public interface IMPSConnectionConfig
    {
        string Address { get; set; }
        int Port { get; set; }
        XMLServiceTransport Transport { get; set; }
        int SSLRelayPort { get; set; }
        string PNPath { get; set; }
        string AdminPath { get; set; }
    }

    public interface IMPSFarmConfig
    {
        string Name { get; set; }
        bool UseLoadBalancing { get; set; }
        int FailedServerBypassDuration { get; set; }
        bool UseAuthenticationTickets { get; set; }
        int TicketTimeToLive { get; set; }
        int RadeTicketTimeToLive { get; set; }
        System.Collections.IEnumerable Connections { get; set; }
        IMPSConnectionConfig CreateMPSConnectionConfig(string address);
        string ECSURL { get; set; }
    }

    /// <summary>
    /// Host and Port are read-only, so an address is replaced rather than edited. The Create
    /// methods are the only way this contract offers to obtain one.
    /// </summary>
    public interface IServiceAddress
    {
        string Host { get; }
        int Port { get; }
    }

    /// <summary>
    /// SimpleRoute and MapRoute are get-only and come with the route. InternalRoute is settable
    /// and, being an IConnectionRoute, may hold either of those or any other route.
    /// </summary>
    public interface ISGConnectionRoute : IConnectionRoute
    {
        ISimpleConnectionRoute SimpleRoute { get; }
        IAddressTranslationMap MapRoute { get; }
        string GatewayAddress { get; set; }
        int GatewayPort { get; set; }
        bool EnableGatewaySessionReliablility { get; set; }
        ISTAGroup TicketAuthorities { get; }
        IConnectionRoute InternalRoute { get; set; }
    }

    public interface ISimpleConnectionRoute : IConnectionRoute
    {
        bool UseAlternateAddress { get; set; }
    }

    public interface ISTAGroup
    {
        bool UseLoadBalancing { get; set; }
        int BypassDuration { get; set; }
        IEnumerable STAURLs { get; set; }
    }

    public enum XMLServiceTransport
    {
        HTTP,
        HTTPS,
        SSL,
        // The same three transports as the parser, the forms and the bootstrap name them.
        XMLServiceHTTP = HTTP,
        XMLServiceHTTPS = HTTPS,
        XMLServiceSSLRelay = SSL,
        ENH_HTTPS = SSL,
        SCRelay_HTTP = SSL,
        /// <summary>
        /// Unlike the case-differing members of LayoutMode, Http is an alias of HTTP, so both
        /// spellings give the same value (0).
        /// </summary>
        Http = HTTP,
        SSLRelay = SSL,
        SSLRELAY = SSL,
        SslRelay = SSL
    }
}
