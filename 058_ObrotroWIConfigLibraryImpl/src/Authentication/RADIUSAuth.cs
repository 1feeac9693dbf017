using System;
using System.Collections;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.ConfigLibraryImpl.Routing.Server;
using Obrotro.WI.Configuration.Routing.Server;
using Obrotro.WI.Shared.XML;

namespace Obrotro.WI.ConfigLibraryImpl.Authentication
{
    /// <summary>
    /// Summary description for RADIUSAuth.
    /// </summary>
    public class RADIUSAuth : TwoFactorAuthMethod, IRADIUSAuth 
    {
        #region constants
        /// <summary>
        /// One unit is 60 seconds, so the default of 3600 seconds is 60 units, or one hour.
        /// </summary>
        internal const int FAILED_SERVER_DURATION_UNIT = 60; /* measured in seconds */
        internal const int DEFAULT_FAILED_SERVER_DURATION = 3600; //default 1 hour
        internal const bool DEFAULT_LOAD_BALANCING_ENABLED = true;
        internal const int DEFAULT_REQUEST_TIMEOUT = 30;   // seconds
        internal const int DEFAULT_PORT_NUMBER = 1812;
        /// <summary>
        /// Upper bound on the server list. The Servers setter keeps only the first 512 entries and
        /// drops the rest.
        /// </summary>
        internal const int MAXIMUM_NUMBER_OF_SERVERS = 512;
        #endregion //constants

        #region instance variables
        //members
        #pragma warning disable
        private void InitBlock()
        {
            servers = new ArrayList();
        }
        #pragma warning restore

        /// <summary>
        /// All three values are in seconds. They are stored as given, with no range check in their
        /// setters.
        /// </summary>
        private int failedServerDuration = DEFAULT_FAILED_SERVER_DURATION; /* measured in seconds */
        private bool loadBalancingEnabled = DEFAULT_LOAD_BALANCING_ENABLED;
        private int requestTimeout = DEFAULT_REQUEST_TIMEOUT; /* measured in seconds */
        private ArrayList servers;

        #endregion //instance variables

        #region construction
        public RADIUSAuth(AuthenticationConfiguration parent)
            : base(parent)
        {
            InitBlock();
        }
        #endregion //construction

        #region properties
        /// <summary>
        /// The duration of time (seconds) 
        /// that a RADIUS server remains unusable after being marked failed.
        /// </summary>
        public int FailedServerDuration
        {
            get { return failedServerDuration; }
            set { failedServerDuration = value; }
        }

        /// <summary>
        /// Indicates whether load balancing the RADIUS authentication requests across 
        /// the available (not failed) RADIUS servers is enabled.
        /// </summary>
        public bool LoadBalancingEnabled
        {
            get { return loadBalancingEnabled; }
            set { loadBalancingEnabled = value; }
        }

        /// <summary>
        /// The amount of time (seconds) the Obrotro Web Interface will wait for a response from 
        /// a RADIUS server before considering the server has timed out. 
        /// 
        /// If requests are timing out then this value can be increased.
        /// However, should not need increasing from default unless user forms/authentication wait periods 
        /// become excessive. Considering RADIUS server to have failed is recommended.
        /// </summary>
        public int RequestTimeout
        {
            get { return requestTimeout; }
            set { requestTimeout = value; }
        }

        /// <summary>
        /// Creates a service address for a RADIUS server using the default port number (1812)
        /// </summary>
        /// <param name="host">RADIUS server hostname or IP address</param>
        /// <returns>A new service address instance</returns>
        public IServiceAddress CreateServiceAddress(String host)
        {
            // 1812 is the standard RADIUS authentication port.
            return new ServiceAddress(host, DEFAULT_PORT_NUMBER);
        }

        /// <summary>
        /// Creates a service address for a RADIUS server using the specifed port number
        /// </summary>
        /// <param name="host">RADIUS server hostname or IP address</param>
        /// <param name="port">RADIUS server port number</param>
        /// <returns>A new service address instance</returns>
        public IServiceAddress CreateServiceAddress(String host, int port)
        {
            return new ServiceAddress(host, port);
        }


        /// <summary>
        /// Returns the maximum number of RADIUS servers allowed
        /// </summary>
        public int MaximumNumberOfRadiusServers
        {
            get
            {
                return MAXIMUM_NUMBER_OF_SERVERS;
            }
        }

        /// <summary>
        /// The collection of RADIUS servers used for authentication.
        /// </summary>
        public IEnumerable Servers
        {
            get
            {
                return servers;
            }

            set
            {
                // Builds a new list instead of keeping the caller's collection. Every item must be
                // an IServiceAddress or the cast throws. For example, 600 entries in gives 512
                // kept.
                ArrayList internalList = new ArrayList();
                int count = 0;
                foreach (IServiceAddress serviceAddress in value)
                {
                    count++;
                    if (count > MAXIMUM_NUMBER_OF_SERVERS)
                        break;
                    internalList.Add(serviceAddress);
                }

                // The stored list is replaced only after the copy completes, so a failing cast
                // leaves the previous servers in place.
                servers = internalList;
            }
        }

        #endregion //properties

        #region methods
        /// <summary>
        /// Adds the specified server to this authentication method configuration
        /// </summary>
        /// <param name="s">server to add</param>
        public void AddServer(IServiceAddress s)
        {
            // Always throws. Servers are supplied as a whole collection through the Servers
            // setter.
            throw new Exception("This method has be replaced by the the addition of a set routine on the Servers property");
        }
        #endregion //methods
    }
}
