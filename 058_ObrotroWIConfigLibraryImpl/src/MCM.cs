#region Imports

using System;

using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.UI;
using Obrotro.WI.ConfigLibraryImpl;
using Obrotro.WI.ConfigLibraryImpl.Parsing;
using Obrotro.WI.ConfigLibraryImpl.UI;
using Obrotro.WI.ConfigLibraryImpl.Client;
#endregion

namespace Obrotro.WI.ConfigLibraryImpl
{
    /// <summary>
    /// Derivation of Base configuration that is responsible for our Management Console specific settings.
    /// </summary>
    public class MCMConfiguration: Configuration, IMCMConfiguration
    {
        private BrandingConfiguration       brandingConfig;
        private MCMUIConfiguration          uiConfig;

        /// <summary>
        /// Optional extended constructor to initialize known version and technology, as these can not and should not change.
        /// <param name="version">The version of WI that we will build a configuration for</param>
        /// <param name="technology">The site technology we will build a configuration for</param>
        /// </summary>
        internal MCMConfiguration( IVersion version, SiteTechnology technology)
        : base( version, technology)
        {
            // InitBlock is private, so each class in the chain runs only its own block after the
            // base constructor has finished. A derived block can therefore overwrite what a base
            // block set.
            InitBlock();
        }

        /// <summary>
        /// Create our MCM specific UI configuration and our MCM branding configuration
        /// </summary>
        private void InitBlock() 
        { 
            applicationDeploymentConfig = new Client.ApplicationDeploymentConfiguration(this);
            brandingConfig = new BrandingConfiguration();
            uiConfig = new MCMUIConfiguration();
        }

        /// <summary>
        /// Re-initialize all our settings
        /// </summary>
        internal override void ClearConfiguration() { InitBlock(); }

        /// <summary>
        /// Parse a provided XML document and initialize our settings from it.
        /// </summary>
        internal override void ParseConfiguration() 
        {
            try
            {
                // ClearConfiguration is virtual, so the 4.5 and 4.6 resets run here as well. A
                // ConfigurationException is passed on to the caller, as the object may be cleared
                // or only partly rebuilt.
                ClearConfiguration();
                WIConfigurationParser.BuildMCMConfiguration(this, Settings);
            }
            catch ( ConfigurationException) { throw; }
        }

        /// <summary>
        /// Return our current settings as a string.
        /// </summary>
        protected override String GetConfiguration() 
		{ 
			// Returns null instead of throwing when generation raises ConfigurationException, so
			// callers must check for null.
			try{ return WIConfigurationGenerator.GetMCMConfiguration( this ); }
			catch( ConfigurationException) { return null; }
		}


        /// <summary> The type of our site
        /// </summary>
        public override SiteType Type
        {
            get { return SiteType.MCM; }
        }

        /// <summary> Branding configuration used to control the user interface
        /// </summary>
        public virtual IBrandingConfiguration BrandingConfiguration
        {
            get { return brandingConfig; }

            set
            {
                // Null is refused with ArgumentException. A value that is not a
                // BrandingConfiguration throws InvalidCastException on the cast below.
                if (value == null)
                {
                    throw (new ArgumentException());
                }
                brandingConfig = (BrandingConfiguration) value;
            }
        }
        
        /// <summary> MCM's User Interface configuration
        /// </summary> 
        public virtual IMCMUIConfiguration UIConfiguration
        {

            get { return uiConfig; }

            set
            {
                if (value == null)
                {
                    throw (new ArgumentException());
                }
                uiConfig = (MCMUIConfiguration) value;
            }
        }

        /// <summary> Enable / Disable Kiosk mode
        /// </summary>
        public virtual bool KioskMode
        {
            // InitBlock does not touch kioskMode, so the flag survives ClearConfiguration and a
            // re-parse.
            get { return kioskMode; }
            set { kioskMode = value; }
        }

        /// <summary> Kiosk flag exposed to enable the flag to be set by the appearance configuration. So that when Kiosk mode = Enabled the kiosk flag is set to true
        /// </summary>
        internal bool kioskMode;
    }

    /// <summary>
    /// Derivation of Base configuration that is responsible for our Management Console specific settings.
    /// </summary>
    internal class MCMConfiguration45: MCMConfiguration, IMCMConfiguration45
    {
        /// <summary>
        /// This field is separate from the base class's private branding field. The overridden
        /// property reads and writes only this one.
        /// </summary>
        private IBrandingConfiguration45 brandingConfig;

        /// <summary>
        /// Optional extended constructor to initialize known version and technology, as these can not and should not change.
        /// <param name="version">The version of WI that we will build a configuration for</param>
        /// <param name="technology">The site technology we will build a configuration for</param>
        /// </summary>
        internal MCMConfiguration45(IVersion version,
                                    SiteTechnology technology)
        : base (version, technology)
        {
            InitBlock();
        }

        private void InitBlock()
        {
            brandingConfig = new BrandingConfiguration45();
        }

        /// <summary>
        /// Re-initialize all our settings
        /// </summary>
        internal override void ClearConfiguration() 
        {
            // The base reset runs first, then the 4.5 branding object is rebuilt.
            base.ClearConfiguration();
            InitBlock(); 
        }
        
        public override IBrandingConfiguration BrandingConfiguration
        {
            get { return brandingConfig; }

            // A value that is not IBrandingConfiguration45, null included, stores null without any
            // error, unlike the base setter.
            set { brandingConfig = value as IBrandingConfiguration45; }
        }
    }

    internal class MCMConfiguration46: MCMConfiguration45
    {
        internal MCMConfiguration46(IVersion version,
                                    SiteTechnology technology)
        : base (version, technology)
        {
            InitBlock();
        }

        private void InitBlock()
        {
            // This replaces the deployment configuration set by the base block with the 4.6 type.
            // It has to run after the base reset, which ClearConfiguration ensures.
            applicationDeploymentConfig = new Client.ApplicationDeploymentConfiguration46(this);
        }
        
        internal override void ClearConfiguration() 
        {
            base.ClearConfiguration();
            InitBlock(); 
        }
    }
}
