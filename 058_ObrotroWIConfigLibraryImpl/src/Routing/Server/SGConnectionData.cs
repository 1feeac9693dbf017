/*
 * Holds the gateway settings shared by every SGConnectionRoute that one ConnectionRoutingPolicy
 * builds: gateway address and port, the session reliability flag, a ticket authority group and a
 * translation map of its own. The routes read and write these values through their properties, so
 * a change made through one route is visible through all of them.
 */
using System;

namespace Obrotro.WI.ConfigLibraryImpl.Routing.Server
{
    using Obrotro.WI.Configuration.Routing.Server;

    ///////////////////////////////////////////////////////////////////////////
    // SGConnectionData 
    ///////////////////////////////////////////////////////////////////////////
    internal class SGConnectionData
    {
        AddressTranslationMap sgMapRoute;

        /// <summary>
        /// Starts empty, not null, and the setter keeps it non-null.
        /// </summary>
        string gatewayAddress     = "";
        int    gatewayPort;
        bool   enableGatewaySessionReliablility;

        ISTAGroup ticketAuthorities;

        internal SGConnectionData()
        {
            sgMapRoute        = new AddressTranslationMap();
            // Set through the property, so the default of 443 passes the same check as later
            // values.
            GatewayPort       = SGConnectionRoute.defaultGatewayPort;
            EnableGatewaySessionReliablility = SGConnectionRoute.defaultGatewayReliablility;
            ticketAuthorities = new STAGroup();
        }

        internal AddressTranslationMap SGMapRoute
        { 
            get { return sgMapRoute; }
        }

        internal string GatewayAddress
        {
            get { return gatewayAddress; }
            set 
            {
                if (value == null)
                {
                    throw new ArgumentException("Gateway Address must be non-null");
                }
                gatewayAddress = value; 
            }
        }
        internal bool EnableGatewaySessionReliablility
        {
            get { return enableGatewaySessionReliablility; }
            set { enableGatewaySessionReliablility = value; }
        }

        internal int GatewayPort
        {
            get { return gatewayPort; }
            set 
            {
                // Only negative values are rejected; 0 is accepted.
                if (value < 0) 
                {
                    throw new ArgumentException("Gateway port must be a positive number");
                }
                gatewayPort = value; 
            }
        }

        internal ISTAGroup TicketAuthorities
        {
            get { return ticketAuthorities; }
        }
   }
}
