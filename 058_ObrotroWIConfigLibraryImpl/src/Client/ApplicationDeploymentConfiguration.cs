/*
 * Describes how applications are delivered (remote, streamed or both) and which client deployment
 * and install caption settings go with that choice. The constructor used decides which
 * sub-configurations exist. The IWIConfiguration constructor builds remote, streaming and caption
 * parts; the IMCMConfiguration one builds only remote and caption; the IPNAConfiguration one
 * builds none, so the matching getters return null. DefaultAppType coerces the requested type
 * against the RemoteEnabled and StreamingEnabled flags at the moment it is set. The derived class
 * adds a wizard auto-mode flag.
 */
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Client;
using Obrotro.WI.Shared.XML;

namespace Obrotro.WI.ConfigLibraryImpl.Client
{
    public class ApplicationDeploymentConfiguration : IApplicationDeploymentConfiguration
    {
        internal const bool defaultStreamingEnabled = false;
        internal const bool defaultRemoteEnabled = true;
        internal const bool defaultAllowCustomiseAppType = false;
        internal const ApplicationType defaultPreferredAppType = ApplicationType.REMOTE_ONLY;

        /// <summary>
        /// Remote delivery starts on. Streaming and type customisation start off through the bool
        /// defaults.
        /// </summary>
        private bool remoteEnabled = defaultRemoteEnabled;
        private bool streamingEnabled;
        private bool allowCustomiseAppType;
        private ApplicationType preferredAppType;

        private RemoteClientDeploymentConfiguration remoteClientDeploymentConfiguration;
        private StreamingClientDeploymentConfiguration streamingClientDeploymentConfiguration;
        private InstallCaptionConfiguration installationCaptionConfig;


        public ApplicationDeploymentConfiguration(IWIConfiguration parentConfig)
        {
            remoteClientDeploymentConfiguration = new RemoteClientDeploymentConfiguration(parentConfig);
            streamingClientDeploymentConfiguration = new StreamingClientDeploymentConfiguration(parentConfig);

            installationCaptionConfig = new InstallCaptionConfiguration();
        }

        //Constructor valid for PNAConfig application deployment
        public ApplicationDeploymentConfiguration(IPNAConfiguration parentConfig)
        {
        }

        //Constructor valid for MCMConfig application deployment
        public ApplicationDeploymentConfiguration(IMCMConfiguration parentConfig)
        {
            remoteClientDeploymentConfiguration = new RemoteClientDeploymentConfiguration(parentConfig);

            installationCaptionConfig = new InstallCaptionConfiguration();
        }

        public bool RemoteEnabled
        {
            get { return remoteEnabled; }
            set { remoteEnabled = value; }
        }

        public bool StreamingEnabled
        {
            get { return streamingEnabled; }
            set { streamingEnabled = value; }
        }

        public bool AllowCustomiseAppType
        {
            get { return allowCustomiseAppType; }
            set { allowCustomiseAppType = value; }
        }

        public ApplicationType DefaultAppType
        {
            get { return preferredAppType; }

            // The flags are read only when this setter runs, so set RemoteEnabled and
            // StreamingEnabled first. Changing them afterwards does not re-coerce the stored type.
            set
            {
                ApplicationType appType = value;
                if (!RemoteEnabled)
                {
                    appType = ApplicationType.STREAMED_ONLY;
                }

                // This check runs after the remote one, so it wins when both flags are off: a
                // requested STREAMED_ONLY is then stored as REMOTE_ONLY. With the defaults (remote
                // on, streaming off) every value becomes REMOTE_ONLY. Only with both flags on is
                // the requested value kept.
                if (!StreamingEnabled)
                {
                    appType = ApplicationType.REMOTE_ONLY;
                }

                preferredAppType = appType;
            }            
        }

        public IStreamingClientDeploymentConfiguration StreamingClientDeploymentConfiguration
        {
            get
            {
                return streamingClientDeploymentConfiguration;
            }
        }

        public IRemoteClientDeploymentConfiguration RemoteClientDeploymentConfiguration
        {
            get
            {
                return remoteClientDeploymentConfiguration;
            }
        }

        public IInstallCaptionConfiguration InstallCaptionConfig
        {
            get
            {
                return installationCaptionConfig;
            }
        }
    }

    internal class ApplicationDeploymentConfiguration46 : ApplicationDeploymentConfiguration, IApplicationDeploymentConfiguration46
    {
        protected bool enableWizardAutoMode;
        /// <summary>
        /// This is an instance field, not a constant, and its initialiser runs before the base
        /// constructor. SetDefaults copies it into enableWizardAutoMode in all three constructors,
        /// so auto mode starts on.
        /// </summary>
        protected bool defaultEnableWizardAutoMode = true;

        public ApplicationDeploymentConfiguration46(IWIConfiguration parentConfig)
            : base(parentConfig)
        {
            SetDefaults();
        }

        //Constructor valid for PNAConfig application deployment
        public ApplicationDeploymentConfiguration46(IPNAConfiguration parentConfig)
            : base(parentConfig)
        {
            SetDefaults();
        }

        //Constructor valid for MCMConfig application deployment
        public ApplicationDeploymentConfiguration46(IMCMConfiguration parentConfig)
            : base(parentConfig)
        {
            SetDefaults();
        }

        public bool EnableWizardAutoMode
        {
            get { return enableWizardAutoMode; }
            set { enableWizardAutoMode = value; }
        }

        /// <summary>
        /// Read-only view of the starting value, which EnableWizardAutoMode takes on construction.
        /// </summary>
        public bool DefaultWizardAutoMode
        {
            get { return defaultEnableWizardAutoMode; }
        }

        private void SetDefaults()
        {
            enableWizardAutoMode = defaultEnableWizardAutoMode;
        }
        
    }
}
