#region Imports

using System;
using System.Collections;

using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.Configuration.Client;
using Obrotro.WI.Configuration.PNAClient.Authentication;
using Obrotro.WI.ConfigLibraryImpl;
using Obrotro.WI.ConfigLibraryImpl.Parsing;
using Obrotro.WI.ConfigLibraryImpl.PNAClient;
using Obrotro.WI.ConfigLibraryImpl.PNAClient.UI;
using Obrotro.WI.ConfigLibraryImpl.PNAClient.Session;
using Obrotro.WI.ConfigLibraryImpl.PNAClient.Authentication;
using Obrotro.WI.ConfigLibraryImpl.Authentication;
using Obrotro.WI.ConfigLibraryImpl.Authentication.Server;
using Obrotro.WI.ConfigLibraryImpl.Client;

#endregion

namespace Obrotro.WI.ConfigLibraryImpl
{
    /// <summary>
    /// Derivation of Base configuration that is responsible for our PNAgent-specific configuration.
    /// </summary>
    public class PNAConfiguration: Configuration, IPNAConfiguration
    {
        // Private member variables
        private Hashtable                           theClientConfigurations;
        private AuthenticationConfiguration         authConfig;
        private bool                                localConfigCheckDisabled;
        private bool                                modifiedDueToClientChange;
        private int                                 maxRequestBytes = defaultMaxRequestBytes;
        internal const bool                         defaultLocalConfigCheckDisabled = false;
        internal const int                          defaultMaxRequestBytes = 8360;

        /// <summary>
        /// Optional extended constructor to initialize known version and technology, as these can not and should not change.
        /// <param name="version">The version of WI that we will build a configuration for</param>
        /// <param name="technology">The site technology we will build a configuration for</param>
        /// </summary>
        internal PNAConfiguration( IVersion version, SiteTechnology technology)
        : base( version, technology)
        {
            InitBlock();
        }

        /// <summary>
        /// Clear our configuration and reinitialize it to be empty
        /// </summary>
        internal override void ClearConfiguration() { InitBlock(); }

        /// <summary>
        /// Parse our current configuration initializing our variables to agree with it
        /// </summary>
        /// <exception cref="ConfigurationException">The information to be parsed is invalid and could cause
        ///                                          a problem with a server state</exception>
        internal override void ParseConfiguration() 
        {
            // The reset keeps the client table, because InitBlock creates it only when it is null.
            // Registered clients therefore survive a re-parse, while the auth and deployment
            // configurations are replaced.
            ClearConfiguration();
            WIConfigurationParser.BuildPNAConfiguration( this, Settings );
        }

        /// <summary>
        /// Return our current configuration as an XML document
        /// </summary>
        /// <exception cref="ConfigurationException">If our current state would yield an invalid document</exception>
        /// <returns>Our state as an XML document</returns>
        protected override String GetConfiguration()
        {
            return WIConfigurationGenerator.GetPNAConfiguration(this); 
        }

        /// <summary> The type of site to create, PNAgent or MCM
        /// </summary>
        public override SiteType Type
        {
            get { return SiteType.PNAgent; }
        }

        /// <summary> Authentication configuration used to provide authentication to server from PNAgent/MCM
        /// </summary>
        public virtual IAuthenticationConfiguration AuthenticationConfiguration    { get { return authConfig; } }

        /// <summary> Option on whether local configuration checking is false or not in configuring PNAgent/MCM
        /// </summary>
        public virtual bool LocalConfigCheckDisabled   
        {
            get { return localConfigCheckDisabled; }
            set { localConfigCheckDisabled = value; }
        }

        /// <summary> Maximum request bytes allowed on a specific site. Generic throughput setting
        /// </summary>
        public virtual int MaxRequestBytes
        {
            get { return maxRequestBytes; }
            set { maxRequestBytes = value; }
        }

        /// <summary> Record a write error off of our client configurations
        /// </summary>
        public virtual void RecordWriteError()
        {
            int id = 0x1000;
            RecordWIParseError( id, "", "", 0 );
        }

        /// <summary>
        /// Return our client configurations as an enumerator
        /// </summary>
        public virtual System.Collections.IEnumerable ClientConfigurations
        {
            // These are the values of the live table. Adding, removing or renaming a client while
            // this is being enumerated makes the Hashtable enumerator throw.
            get { return theClientConfigurations.Values; }
        }

        /// <summary> Return a client configuration object for the specified client configuration name
        /// </summary>
        /// <param name="name">The name of the client configuration that we will look for</param>
        /// <sumary>Return the client configuration specified by name, if present, for PNAgent and MCM site</sumary>
        public virtual IPNAClientConfiguration GetClientConfiguration( string name )
        {
            IPNAClientConfiguration clientConfiguration = null;
            // Lookup is by exact, case-sensitive name, and an unknown name gives null. A null name
            // makes Contains throw ArgumentNullException.
            if ( theClientConfigurations.Contains( name ) )
            {
                clientConfiguration = (IPNAClientConfiguration)theClientConfigurations[ name ];
            }
            return clientConfiguration;
        }


        /// <summary> Add a client configuration object to our pna configuration
        /// </summary>
        /// <param name="clientConfig">The client configuration that we will add</param>
        /// <exception cref="ConfigurationException">A problem adding client configuration, probably duplicate name.</exception>
        public virtual void AddClientConfiguration( IPNAClientConfiguration clientConfig )
        {
            string name = clientConfig.Name;
            // Names are unique keys. A second client with the same name throws instead of
            // replacing the first.
            if ( !theClientConfigurations.Contains( name ) )
            {
                theClientConfigurations[name] = clientConfig;
            }
            else
            {
                throw new ConfigurationException( "Client config named '" + name + "' cannot be added" );
            }
        }

        /// <summary> Remove a client configuration object from our pna configuration object
        /// </summary>
        /// <param name="clientConfig">The object that we will remove.</param>
        /// <sumary>Remove a client configuration from a PNAgent and MCM site</sumary>

        public virtual void RemoveClientConfiguration( IPNAClientConfiguration clientConfig )
        {
            string name = clientConfig.Name;
            // Removal goes by name, so any object carrying a registered name removes that entry.
            // An unknown name is ignored.
            if ( theClientConfigurations.Contains( name ) )
            {
                theClientConfigurations.Remove( name );
            }
        }

        /// <summary> This names the specified the client-configuration to the specified newName.
        /// </summary>
        /// <param name="oldName">The name of the object that we will rename from.</param>
        /// <param name="newName">The name of the object that we will rename to.</param>
        /// <sumary>This method renames the client-configuration specified by oldName to newName.</sumary>
        public virtual void RenameClientConfiguration( String oldName, String newName )
        {
            // A missing oldName gives null, which takes the throwing branch below. Renaming to the
            // current name also throws, since newName is already a key.
            IPNAClientConfiguration clientConfig = (IPNAClientConfiguration)theClientConfigurations[ oldName ];
            if ( clientConfig != null && !theClientConfigurations.Contains( newName ) )
            {
                 // Name is changed before the table is updated so that the stored key and the
                 // object's Name agree.
                 clientConfig.Name = newName;
                 theClientConfigurations.Remove( oldName );
                 theClientConfigurations.Add( newName, clientConfig );
            }
    		else
    		{
    			throw new ConfigurationException( "Cannot rename client configuration" );
    		}
		}


        /// <summary> This method goes to each client configuration and updates the settings
        ///  (if necessary) so that the array of trusted domains, relative address
        ///  and default user info match among all clients.
        /// </summary>
        /// <sumary>Update settings for trusted domains so that it's consistent over all client-configurations</sumary>

        public virtual bool UpdateFromClients()
        {
			// Each authentication method is aligned in turn. The flag is read and then reset, so
			// the result covers this call together with any direct single-method call made since
			// the last full call.
			UpdateFromClients( AuthenticationConfiguration.Anonymous );
			UpdateFromClients( AuthenticationConfiguration.ExplicitNDS );
			UpdateFromClients( AuthenticationConfiguration.ExplicitUDP );
			UpdateFromClients( AuthenticationConfiguration.SingleSignOn );
			UpdateFromClients( AuthenticationConfiguration.SmartCard);
            UpdateFromClients(AuthenticationConfiguration.SmartCardSingleSignOn);

            // Return if there was any difference
            var retValue = modifiedDueToClientChange;

            modifiedDueToClientChange = false;

            return retValue;
        }

        internal void UpdateFromClients(IAuthMethod method)
        {
            // The method call sits on the left of ||, so it always runs even when an earlier
            // method has already set the flag.
            modifiedDueToClientChange = ((AuthMethod) method).UpdateFromClients(ClientConfigurations, this) ||
                                        modifiedDueToClientChange;
        }

        private void InitBlock()
        {
            // The table is created only once, so a re-initialization keeps the registered clients.
            if (theClientConfigurations == null)
            {
                theClientConfigurations = new Hashtable();
            }
            authConfig = new AuthenticationConfiguration();
            applicationDeploymentConfig =  new ApplicationDeploymentConfiguration(this);

        }

    }

    /// <summary>
    /// Derivation of Base configuration that is responsible for our PNAgent-specific configuration.
    /// </summary>
    public class PNAConfiguration42: PNAConfiguration, IPNAConfiguration42
    {
        private bool enableFileTypeAssociation;

        /// <summary>
        /// This is static and writable, so changing it affects every later reset of every instance.
        /// </summary>
        internal static bool defaultEnableFileTypeAssociation = true;

        /// <summary>
        /// Optional extended constructor to initialize known version and technology, as these can not and should not change.
        /// <param name="version">The version of WI that we will build a configuration for</param>
        /// <param name="technology">The site technology we will build a configuration for</param>
        /// </summary>
        internal PNAConfiguration42( IVersion version, SiteTechnology technology)
        : base( version, technology)
        {
            InitBlock();
        }

        private void InitBlock()
        {
            enableFileTypeAssociation = defaultEnableFileTypeAssociation;
        }

        /// <summary>
        /// Clear our configuration and reinitialize it to be empty
        /// </summary>
        internal override void ClearConfiguration()
        {
            // The base reset runs first, then each level's private InitBlock reapplies its own
            // defaults on top.
            base.ClearConfiguration();
            InitBlock();
        }

        public bool EnableFileTypeAssociation
        {
            get { return enableFileTypeAssociation; }
            set { enableFileTypeAssociation = value; }
        }
    }

    /// <summary>
    /// Derivation of Base configuration that is responsible for our PNAgent-specific configuration.
    /// </summary>
    public class PNAConfiguration45: PNAConfiguration42
    {
        /// <summary>
        /// This field is separate from the base authConfig, which is still rebuilt on every reset.
        /// The override below returns only this one.
        /// </summary>
        private AuthenticationConfiguration45 authConfig;

        /// <summary>
        /// Optional extended constructor to initialize known version and technology, as these can not and should not change.
        /// <param name="version">The version of WI that we will build a configuration for</param>
        /// <param name="technology">The site technology we will build a configuration for</param>
        /// </summary>
        internal PNAConfiguration45(IVersion version,
                                    SiteTechnology technology)
        : base (version, technology)
        {
            InitBlock();
        }

        private void InitBlock()
        {
            authConfig = new AuthenticationConfiguration45();
        }

        /// <summary>
        /// Clear our configuration and reinitialize it to be empty
        /// </summary>
        internal override void ClearConfiguration()
        {
            base.ClearConfiguration();
            InitBlock();
        }
        
        /// <summary> Authentication configuration used to provide authentication to server from PNAgent/MCM
        /// </summary>
        public override IAuthenticationConfiguration AuthenticationConfiguration    { get { return authConfig; } }
    }

    public class PNAConfiguration46: PNAConfiguration45, IPNAConfiguration46
    {
        internal
        PNAConfiguration46( IVersion version, SiteTechnology technology) : base( version, technology)
        {
            InitBlock();
        }

        private void
        InitBlock()
        {
            applicationDeploymentConfig =  new ApplicationDeploymentConfiguration46(this);
            // For 4.6 and later the site-level default is ExpiryNotification, and it is set again
            // on every reset.
            changePasswordMethod = ChangePasswordMethod.ExpiryNotification;
        }

        internal override void
        ClearConfiguration()
        {
            base.ClearConfiguration();
            InitBlock();
        }

        public ChangePasswordMethod
        ChangePasswordMethod
        {
            get
            {
                return changePasswordMethod;
            }

            set
            {
                changePasswordMethod = value;
            }
        }

        private ChangePasswordMethod changePasswordMethod;
    }

    internal class
    PNAConfiguration50 : PNAConfiguration46, IPNAConfiguration50
    {
        internal
        PNAConfiguration50( IVersion version, SiteTechnology technology) : base( version, technology)
        {
            InitBlock();
        }

        private void
        InitBlock()
        {
            clearTypeRemotingConfig = new ClearTypeRemotingConfiguration();
            // This is yet another separate authentication field, returned by the override in this
            // class in place of the 4.5 one.
            authenticationConfig    = new AuthenticationConfiguration50();
        }

        internal override void
        ClearConfiguration()
        {
            base.ClearConfiguration();
            InitBlock();
        }

        public IClearTypeRemotingConfiguration
        ClearTypeRemotingConfiguration
        {
            get
            {
                return clearTypeRemotingConfig;
            }

            set
            {
                // A value of another type, null included, stores null without any error.
                clearTypeRemotingConfig = value as ClearTypeRemotingConfiguration;
            }
        }

        private ClearTypeRemotingConfiguration clearTypeRemotingConfig;

        public override IAuthenticationConfiguration
        AuthenticationConfiguration
        {
            get
            {
                return authenticationConfig;
            }
        }

        private AuthenticationConfiguration50 authenticationConfig;
    }
}
