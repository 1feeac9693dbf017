#region Imports

using System.Web;

using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.Configuration.Client;
using Obrotro.WI.Configuration.PNAClient;
using Obrotro.WI.Configuration.PNAClient.Authentication;
using Obrotro.WI.Configuration.PNAClient.Session;
using Obrotro.WI.Configuration.PNAClient.UI;
using Obrotro.WI.Configuration.UI;

using Obrotro.WI.ConfigLibraryImpl.Authentication;
using Obrotro.WI.ConfigLibraryImpl.Client;
using Obrotro.WI.ConfigLibraryImpl.Parsing;
using Obrotro.WI.ConfigLibraryImpl.PNAClient;
using Obrotro.WI.ConfigLibraryImpl.PNAClient.Authentication;
using Obrotro.WI.ConfigLibraryImpl.PNAClient.Session;
using Obrotro.WI.ConfigLibraryImpl.PNAClient.UI;
using Obrotro.WI.ConfigLibraryImpl.UI;

#endregion

namespace Obrotro.WI.ConfigLibraryImpl.PNAClient.UI {
    /// <summary>
    /// WIConfigurationClientDesktopIntegration is responsible for determining all questions pertaining to desktop integration
    /// </summary>
    public class DesktopIntegration : ErrorRecorder, IDesktopIntegration
    {
        private ShortcutIntegration   shortcutIntegration;
        private IconRefresh           iconRefresh;
        private bool                  enableFileTypeAssociation;

        /// <summary>
        /// Our Constructor
        /// </summary>
        public DesktopIntegration()
        {
            Initialize();
        }

        /// <summary>
        /// Initializes all member values to their default settings.  Should be called by al constructors.
        /// </summary>
		protected override void Initialize()
        {
            // The ErrorRecorder initialization runs before this class sets its own defaults. An
            // override further down should keep calling it.
            base.Initialize();

            // These defaults last only until an import. The parser sets all three from the
            // document every time it builds the configuration.
            shortcutIntegration       = defaultShortcutIntegration;
            iconRefresh               = defaultIconRefresh;
            enableFileTypeAssociation = defaultEnableFileTypeAssociation;
        }
        
        /// <summary>
        /// Where do we place shortcuts on the desktop
        /// </summary>
        public ShortcutIntegration Shortcuts
        {
            set { shortcutIntegration = value; }
            get { return shortcutIntegration; }
        }

        /// <summary>
        /// Indicates if we will refresh the shortcut icons or not when the client is opened.
        /// </summary>
        public IconRefresh IconRefreshPolicy
        {
            // On import the parser sets this together with the app data cache refresh policy. That
            // policy receives the integer value of the same IconRefresh.
            set { iconRefresh = value; }
            get { return iconRefresh; }
        }

        /// <summary>
        /// Indicates if PNAgent is to handle the integration with a resource file association.
        /// </summary>
        public bool EnableFileTypeAssociation
        {
            set { enableFileTypeAssociation = value; }
            get { return enableFileTypeAssociation; }
        }
    }
}
