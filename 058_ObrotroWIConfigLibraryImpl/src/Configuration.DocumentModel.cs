#region Imports

using System;

using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Client;
using Obrotro.WI.ConfigLibraryImpl.Authentication;
using Obrotro.WI.ConfigLibraryImpl.Client;
using Obrotro.WI.ConfigLibraryImpl.Parsing;
using Obrotro.WI.ConfigLibraryImpl.PNAClient;
using Obrotro.WI.ConfigLibraryImpl.UI;

#endregion

namespace Obrotro.WI.ConfigLibraryImpl
{
	/// <summary>
	/// Base configuration object from which all other configurations derive.
	/// </summary>
	public partial class Configuration: ErrorRecorder
	{
		private Settings               settings;
		private WIConfigurationDocument document;

        /// <summary>
        /// Each subclass assigns this in its own init block. The 4.6 classes replace it with
        /// ApplicationDeploymentConfiguration46 after the base has set it.
        /// </summary>
        protected ApplicationDeploymentConfigurationBase applicationDeploymentConfig;

		/// <summary>
		/// Our instantiation type.
		/// </summary>
		public virtual SiteType Type { get { return SiteType.Base; } }

		// internal properties
		internal Settings               Settings   { get { return settings;   } }
		/// <summary>
		/// Settings and Document are internal and are read by the parser and generator classes.
		/// </summary>
		internal WIConfigurationDocument Document   { get { return document;   } }

        /// <summary>
        /// Application deployment configuration
        /// </summary>
        public virtual IApplicationDeploymentConfiguration ApplicationDeploymentConfiguration { get { return applicationDeploymentConfig; } }

		/// <summary>
		/// Clear and initialize our configuration
		/// </summary>
		internal virtual void ClearConfiguration() { SetDefaultProperties(); }

		/// <summary>
		///  Parse our configuration
		/// </summary>
		internal virtual void ParseConfiguration() { WIConfigurationParser.BuildEmptyConfiguration( this, Settings ); }
    
        /// <summary>
        ///  Set default properties
        /// </summary>
		protected virtual void SetDefaultProperties() {}
    
		/// <summary>
		/// Return our configuration information as a string
		/// </summary>
		/// <returns>Our configuration as an XML document</returns>
		protected virtual String GetConfiguration() 
		{ 
			// The base site writes only the common settings. Subclasses override this to produce
			// their own document.
			return WIConfigurationGenerator.GetBaseConfiguration( this );
		}
	}
}
