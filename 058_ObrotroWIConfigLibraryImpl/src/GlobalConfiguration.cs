#region Imports

using System;

using Obrotro.WI.Configuration;

#endregion

namespace Obrotro.WI.ConfigLibraryImpl
{
	/// <summary>
	/// Our global configurtion - holds all settings that may be shared amongst PNAgent and MCM.
	/// </summary>
	public class GlobalConfiguration: IGlobalConfiguration
	{
        #region Member Variables

        /// <summary>
        /// There is no constructor, so these initializers give every new object its values. The
        /// defaults come from the constants at the end of the class.
        /// </summary>
        private int networkTimeout       = defaultNetworkTimeout;
        private SSLConnectionMode requestClientSSLMode = defaultRequestClientSSLMode;
        private int networkRetries       = defaultNetworkRetries;
        private bool trustClientSuppliedAddresses = defaultTrustClientSuppliedAddresses;
        private bool socketPooling       = defaultSocketPooling;
        private MPSAddressingType addressResolutionType = defaultMPSAddressResolutionType;
        /// <summary>
        /// Unlike the other fields, this one has no default constant and starts at 0.
        /// </summary>
        private int numberOfPooledSockets;
        private MultiFarmAuthMode multiFarmAuthenticationMode = defaultMultiFarmAuthenticationMode;

        #endregion

        #region Accessors

		/// <summary>
		/// Maximum number of pooled sockets the server will use to contact XML services via Sockets.
		/// </summary>
		public int NumberOfPooledSockets
		{
			get { return numberOfPooledSockets; }
            set { numberOfPooledSockets = value; }
		}

		/// <summary>
		/// Milliseconds until we time out a request in response to a handshake
		/// </summary>
		public int NetworkTimeout
		{
			get { return networkTimeout; }
            set { networkTimeout = value; }
		}

		/// <summary>
		/// Milliseconds until we time out a request in response to a handshake
		/// </summary>
		public virtual long NetworkTimeoutMillis
		{
            // Here for backwards compatibility
            get { throw new Exception("This property is superceded by (int) NetworkTimeout"); }
            // Both accessors always throw, so callers must use NetworkTimeout instead.
            set { throw new Exception("This property is superceded by (int) NetworkTimeout"); }
		}

        /// <summary>
        /// How many times we will retry a network connection
        /// </summary>
        public virtual int NetworkRetries
        {
            get { return networkRetries; }
            set { networkRetries = value; }
        }


		/// <summary>
		/// Get or set whether we will attempt to use socket pooling. This effects how we issue
		/// requests for XML service.
		/// </summary>
		public virtual bool SocketPooling
		{
			get { return socketPooling; }
            set { socketPooling = value; }
		}

        /// <summary>
        /// HTTPS Mode for Server -> Client XML Service721 calls
        /// </summary>
        public virtual SSLConnectionMode RequestClientSSLMode
        {
            get { return requestClientSSLMode; }
            set { requestClientSSLMode = value; }
        }

        /// <summary>
        /// Indicates if we will trust a client-supplied NFuse.ConfigFile value
        /// </summary>
        public virtual bool TrustClientSuppliedAddresses
        {
            get { return trustClientSuppliedAddresses; }
            set { trustClientSuppliedAddresses = value; }
        }

        /// <summary>
        /// Get or set how we will address our server farms - this is what XML service queries we will
        /// make as part of the handshake protocol.
        /// </summary>
        public virtual MPSAddressingType MPSAddressResolutionType
        {
            get { return addressResolutionType; }
            set { addressResolutionType = value; }
        }

        /// <summary>
        /// Specify how the server will behave when multiple farms are involved. That is, we are connecting
        /// to more than 1 farm to query for published applications.
        /// </summary>
        public MultiFarmAuthMode MultiFarmAuthenticationMode
        {
            get { return multiFarmAuthenticationMode; }
            set { multiFarmAuthenticationMode = value; }
        }

        #endregion

        #region Constants

        // Specify default values
		/// <summary>
		/// Default value for network timeouts
		/// </summary>
		internal const int defaultNetworkTimeout = 60;

        /// <summary>
        /// Default value for client communication SSL Mode
        /// </summary>
        internal const SSLConnectionMode defaultRequestClientSSLMode = SSLConnectionMode.Prohibited;

        /// <summary>
        /// Default value for network retries
        /// </summary>
        internal const int defaultNetworkRetries = 5;

        /// <summary>
        /// Default value for trusting client suplied addresses
        /// </summary>
        internal const bool defaultTrustClientSuppliedAddresses = false;

		/// <summary>
		/// Default value for having socketpooling enabled
		/// </summary>
		internal const bool defaultSocketPooling = true;

		/// <summary>
		/// Default value for strategy to resolve the server's address
		/// </summary>
		internal const MPSAddressingType defaultMPSAddressResolutionType = MPSAddressingType.LocalhostIfBehindNFUSE;

		/// <summary>
		/// Default authentication mode to use when multiple farms are specified
		/// </summary>
		internal const MultiFarmAuthMode defaultMultiFarmAuthenticationMode = MultiFarmAuthMode.CredentialPassthrough;

        #endregion
    }
}
