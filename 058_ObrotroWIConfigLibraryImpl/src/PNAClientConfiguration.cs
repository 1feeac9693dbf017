#region Imports

using System;
using System.Collections;
using System.Diagnostics;

using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.Configuration.Client;
using Obrotro.WI.Configuration.PNAClient;
using Obrotro.WI.Configuration.PNAClient.Authentication;
using Obrotro.WI.Configuration.PNAClient.UI;
using Obrotro.WI.ConfigLibraryImpl.Parsing;
using Obrotro.WI.Configuration.PNAClient.Session;
using Obrotro.WI.Configuration.UI;

using Obrotro.WI.ConfigLibraryImpl.Authentication;
using Obrotro.WI.ConfigLibraryImpl.Client;
using Obrotro.WI.ConfigLibraryImpl.Parsing;
using Obrotro.WI.ConfigLibraryImpl.PNAClient;
using Obrotro.WI.ConfigLibraryImpl.PNAClient.Authentication;
using Obrotro.WI.ConfigLibraryImpl.PNAClient.UI;
using Obrotro.WI.ConfigLibraryImpl.PNAClient.Session;
using Obrotro.WI.ConfigLibraryImpl.Templates;
using Obrotro.WI.ConfigLibraryImpl.UI;

#endregion

namespace Obrotro.WI.ConfigLibraryImpl {
    /// <summary>
    /// Holds all configuration information for the PNAgent client.
    /// </summary>
    public class PNAClientConfiguration: ErrorRecorder, IPNAClientConfiguration
    {
        // Templates are the building blocks for our configurations.  We will parse the template and fill in the blanks
        // as we create a new config.

        #region Member Variables

        private static Hashtable aspConfigurationTemplates  = null;
        /// <summary>
        /// Both template tables are static and shared by every client configuration. They are
        /// filled once, on the first construction, and never rebuilt.
        /// </summary>
        private static Hashtable jspConfigurationTemplates  = null;

        private PNAClientConfigurationDocument           settings;
        private string                                   m_Name;

        private IVersion                                 m_ConfigurationVersion;     

        private SiteTechnology                           siteTechnology;

        private Logon                                    logonConfig;
        private UserInterface                            uiConfig;
        private ShortcutDisplay                          shortcutDisplayConfig;
        private DesktopIntegration                       diConfig;
        private PNAClient.Session.Session                sessionConfig;
        private ConfigurationSource                      configSource;
        private Requests                                 requestConfig;
        private Reconnect                                reconnectConfig;
        private ShortcutRemoval                          shortcutRemovalConfig;
        private Failover                                 failoverConfig;

        private bool                                     useHTTPS;
        
        private ChangePassword changePassword;

        #endregion

        #region Constructors

        /// <summary>
        /// Need a joe name for our configuration
        /// </summary>
        /// <param name="name">Our name</param>
        /// <param name="parent">Our parent configuration</param>
        public PNAClientConfiguration(string name, PNAConfiguration parent)
        {
            // Version and technology are copied from the parent before Initialize, because
            // DefaultConfiguration and the version checks depend on them.
            m_Name = name;
            m_ConfigurationVersion = parent.Version;
            siteTechnology               = parent.Technology;
            Initialize( parent );

            // If the parent already holds a client with this name, AddClientConfiguration throws
            // and the constructor fails without the object being registered.
            parent.AddClientConfiguration( this );
            // Once this client is in the parent's table, the parent realigns the shared
            // authentication settings across all of its clients, this one included.
            parent.UpdateFromClients();
        }
       
        #endregion

        /// <summary>
        /// Initializes all the settings for this particular client configuration
        /// </summary>
        /// <param name="parent">Our parent PNA configuration</param>
		private void Initialize( PNAConfiguration parent)
        {
            // Templates are keyed by MajorMinorVersion. A version without an entry yields no
            // template, and DefaultConfiguration then imports an empty string.
            if (aspConfigurationTemplates == null)
            {
                aspConfigurationTemplates = new Hashtable();
                aspConfigurationTemplates[MajorMinorVersion.WI40] = new PNAClient_4_0_asp();
                aspConfigurationTemplates[MajorMinorVersion.WI41] = new PNAClient_4_1_asp();
                aspConfigurationTemplates[MajorMinorVersion.WI42] = new PNAClient_4_2_asp();
                aspConfigurationTemplates[MajorMinorVersion.WI45] = new PNAClient_4_5_asp();
                aspConfigurationTemplates[MajorMinorVersion.WI46] = new PNAClient_4_6_asp();
                aspConfigurationTemplates[MajorMinorVersion.WI50] = new PNAClient_5_0_asp();
            }

            if (jspConfigurationTemplates == null)
            {
                jspConfigurationTemplates = new Hashtable();
                jspConfigurationTemplates[MajorMinorVersion.WI40] = new PNAClient_4_0_jsp();
                jspConfigurationTemplates[MajorMinorVersion.WI41] = new PNAClient_4_1_jsp();
                jspConfigurationTemplates[MajorMinorVersion.WI42] = new PNAClient_4_2_jsp();
                jspConfigurationTemplates[MajorMinorVersion.WI45] = new PNAClient_4_5_jsp();
                jspConfigurationTemplates[MajorMinorVersion.WI46] = new PNAClient_4_6_jsp();
                jspConfigurationTemplates[MajorMinorVersion.WI50] = new PNAClient_5_0_jsp();
            }

            settings               = new PNAClientConfigurationDocument();
            logonConfig            = new Logon(parent);
            shortcutDisplayConfig  = new ShortcutDisplay(this);
            diConfig               = new DesktopIntegration();
            sessionConfig          = new PNAClient.Session.Session();
            // ConfigurationSource reads UseHTTPS from this object while it is being constructed.
            // At that point useHTTPS still holds its field default of false, since the assignment
            // below comes later.
            configSource           = new ConfigurationSource(this);
            requestConfig          = new Requests(this);
            reconnectConfig        = new Reconnect();
            shortcutRemovalConfig  = new ShortcutRemoval();

            //below is a bad idea, the user may call a constructor for a property that they would like to use
            //for instance configuring the Source constructor to set the source to another pna servers 
            //toplevel stuff like this should just be treated as a null.
            IRedirectableURL configSourceObj = configSource.Source;
            IRefreshPolicy   requestConfigObj = requestConfig.Enumeration.Refresh;
            // UserInterface is built from objects created above, so it has to stay below them.
            // configSource and requestConfig must exist before their members are read here.
            uiConfig = new UserInterface(configSourceObj, logonConfig, shortcutDisplayConfig, requestConfigObj, reconnectConfig);

            // This runs after the source URL has already taken its HTTPS flag. Changing the value
            // here does not change that URL.
            useHTTPS        = false;

            // Failover exists only from WI45 onward. Below that, FailoverConfig returns null and
            // the parser skips the failover settings.
            if ( parent.Version.MajorMinor.LessThan( MajorMinorVersion.WI45 ) )
            {
                failoverConfig = null;
            }
            else
            {
                failoverConfig = new Failover();
            }

            // ChangePassword exists only from WI46 onward. The cast needs the parent to implement
            // IPNAConfiguration46, otherwise it throws InvalidCastException.
            if ( parent.Version.MajorMinor.LessThan( MajorMinorVersion.WI46 ) )
            {
                changePassword = null;
            }
            else
            {
                changePassword = new ChangePassword( (IPNAConfiguration46)parent );
            }
        }

        #region Public Properties

        /// <summary>
        /// Get or set our name
        /// </summary>
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        /// <summary>
        /// Authentication properties we will handle logon information based off of this
        /// </summary>
        public ILogon LogonConfig
        {
            [DebuggerStepThrough]
            get { return logonConfig; }
        }

        /// <summary>
        /// The basic options we have for configuring our interface
        /// </summary>
        public IUserInterface UIConfig
        {
            get { return uiConfig; }
        }

        /// <summary>
        /// How we will name a shortcut displayed
        /// </summary>
        public IShortcutDisplay ShortcutDisplayConfig
        {
            get { return shortcutDisplayConfig; }
        }

        /// <summary>
        /// How we will behave when shortcuts are placed on the desktop
        /// </summary>
        public IDesktopIntegration DIConfig
        {
            get { return diConfig; }
        }

        /// <summary>
        /// Our configurable properties for controling client side session behavior
        /// </summary>
        public ISession SessionConfig
        {
            get { return sessionConfig; }
        }

        /// <summary>
        /// Our configuration source -> how we will get our settings for determining a client -> server connection
        /// </summary>
        public IConfigurationSource ConfigSource
        {
            get { return configSource; }
        }

        /// <summary>
        /// How many requests we will handle at once.  How frequently we refresh our enumeration.  The number of pending
        /// operations allowable against a single server
        /// </summary>
        public IRequests RequestConfig
        {
            get { return requestConfig; }
        }

        /// <summary>
        /// Whether or not we will attempt to automatically reconnect any disconnected sessions.
        /// </summary>
        public IReconnect ReconnectConfig
        {
            get { return reconnectConfig; }
        }

        /// <summary>
        /// Under which circumstances we ark a shortcut as to be removed after a corresponding PNAgent session is closed
        /// </summary>
        public IShortcutRemoval ShortcutRemovalConfig
        {
            get
            {
                return shortcutRemovalConfig;
            }
        }

        /// <summary>
        /// Whether we will make a request in http or https
        /// </summary>
        public bool UseHTTPS
        {
            get { return useHTTPS; }
            set { useHTTPS = value; }
        }

        /// <summary>
        /// If we are to handle failover
        /// </summary>
        public IFailover FailoverConfig
        {
            // Null for versions before WI45.
            get
            {
                return failoverConfig;
            }
        }

        /// <summary>
        /// Null for versions before WI46, so callers have to check for null before use.
        /// </summary>
        public IChangePassword ChangePassword
        {
            get
            {
                return changePassword;
            }
        }

        #endregion

        #region Internal Properties

        /// <summary>
        /// Our XML2 document
        /// </summary>
        internal PNAClientConfigurationDocument Settings
        {
            // Import reads into this document and export writes into this same object rather than
            // a new one.
            get { return settings; }
            set { settings = value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Import our XML configuration document
        /// </summary>
        /// <param name="configData">The XML data we will use to build our config settings.</param>
        public void ImportConfiguration( string configData )
        {
            // The log is cleared first so that after the call it holds only errors from this
            // import.
            ClearErrorLog();

            try 
			{ 
				settings.ReadDocument( configData ); 
			}
			catch ( ConfigurationException )
			{ 
				// A read failure is recorded as a parse error with id 0, and it does not stop the
				// import.
				int id = 0;
				RecordPNAClientParseError( id, "", "" ); 
			}
			// This runs even after a failed read. Every setting is then rebuilt from whatever the
			// document holds, or from the parser's fallbacks.
			Obrotro.WI.ConfigLibraryImpl.Parsing.PNAClientConfigurationParser.BuildPNAClientConfiguration( this );
        }

        /// <summary>
        /// Convenience method to import PNAgent client settings. removeObsoleteSetting should be ignored
        /// </summary>
        /// <param name="configData">PNAgent client configuration</param>
        /// <param name="removeObsoleteSettings">The code no longer respects this.</param>
        public void ImportConfiguration(string configData, bool removeObsoleteSettings)
        {
            // The flag is accepted and ignored. Both overloads behave the same.
            ImportConfiguration(configData);
        }

        /// <summary>
        /// Export our configuration document
        /// </summary>
        /// <param name="configData">Out configuration document</param>
        public void ExportConfiguration( out string configData )
        {
            // Export first copies the current object values into Settings, so Settings changes as
            // a side effect.
            configData = PNAgentClientConfigurationGenerator.GetPNAClientConfiguration(this);
        }

        /// <summary>
        /// Returns our configuration version
        /// </summary>
        public IVersion Version
        {
            get { return m_ConfigurationVersion; }
        }

        /// <summary>
        /// Returns the type of site we will have
        /// </summary>
        public SiteType Type
        {
            get { return SiteType.PNAgent; }
        }

        /// <summary>
        /// Returns the site technology.  Should be either ASP or JSP
        /// </summary>
        public SiteTechnology Technology
        {
            get { return siteTechnology; }
        }


        /// <summary>
        /// Loads the built-in template for this technology and version, then imports it. If the
        /// technology is neither ASP nor JSP, or the version has no template, an empty string is
        /// imported instead.
        /// </summary>
        public void DefaultConfiguration()
        {
            string defaultConfig = "";
            IConfigurationTemplate template = null;
            switch (this.Technology)
            {
                case SiteTechnology.ASP:
                    // The as cast gives null for a missing key, so a missing key does not throw
                    // here.
                    template = aspConfigurationTemplates[m_ConfigurationVersion.MajorMinor] as IConfigurationTemplate;
                    break;

                case SiteTechnology.JSP:
                    template = jspConfigurationTemplates[m_ConfigurationVersion.MajorMinor] as IConfigurationTemplate;
                    break;
            }

            if (template != null)
            {
                defaultConfig = template.Contents;
            }
            this.ImportConfiguration(defaultConfig);
        }

        #endregion
    }
}
