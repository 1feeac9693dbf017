using System;
using Obrotro.WI.Configuration;
using Obrotro.WI.Management; 
using Obrotro.WI.Configuration.Authentication;
namespace Obrotro.WI.ConfigLibraryImpl.Management 
{
	/// <summary>
	/// This class is an ISiteCreationInfo implementation that supports 4.1/4.2 site deployment from ConfigUI.
	/// </summary>
	public class SiteCreationInfo : ISiteCreationInfo 
	{
		private SiteType type;
		private IConfigurationSource configSource;
		private string path;
		private IWebServerSite webSite;
		private bool makeDefault;
		private IAuthPoint authPoint;
		private string applyChangesURL;

		/// <summary>
		/// Constructs an instance with all properties initialized to null or false;
		/// </summary>
		public SiteCreationInfo() {}
	#region Event Declarations
		public event InfoChangedArgs TypeChanged;
		public event InfoChangedArgs ConfigSourceChanged;
		public event InfoChangedArgs WebSiteChanged;
		public event InfoChangedArgs PathChanged;
		public event InfoChangedArgs MakeDefaultChanged;
	#endregion
		/// <summary>
		/// Gets or sets the <c>SiteType</c> for the site being
		/// deployed.
		/// </summary>
		public SiteType Type 
		{
			get {return type;}
			set
			{
				// Change events fire only when the value actually differs, so assigning the same
				// value raises nothing.
				if (type != value)
				{
					type = value;
					if (TypeChanged != null) TypeChanged();
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the <c>ConfigurationSoruce</c> for the site being
		/// deployed.
		/// </summary>
		public IConfigurationSource ConfigSource
		{
			get {return configSource;}
			set
			{
				// The != here compares interface references, so a different object with equal
				// contents still counts as a change.
				if (configSource != value)
				{
					configSource = value;
					if (ConfigSourceChanged != null) ConfigSourceChanged();
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the <c>IWebServerSite</c> for the site being
		/// deployed.
		/// </summary>
		public IWebServerSite WebSite
		{
			get {return webSite;}
			set
			{
				if (webSite != value)
				{
					webSite = value;
					if (WebSiteChanged != null) WebSiteChanged();
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the virtual path under the <c>IWebServerSite</c>
		/// for the site being deployed.
		/// </summary>
		public string Path
		{
			get {return path;}
			set
			{
				// Fixup the current path so that it doesn't end with '/'
				if (path != null)
					path = path.TrimEnd('/');
				// The trimmed current value is compared with the new value as given. Example:
				// current "/a/" and new "/a" count as no change. The new value is stored without
				// trimming.
				if (path != value)
				{
					path = value;
					if (PathChanged != null) PathChanged();
				}
			}
		}
		
		/// <summary>
		/// Gets or sets a flag indicating whether the site being
		/// deployed is to be made default.
		/// </summary>
		public bool MakeDefault
		{
			get {return makeDefault;}
			set
			{
				if (makeDefault != value)
				{
					makeDefault = value;
					if (MakeDefaultChanged != null) MakeDefaultChanged();
				}
			}
		}
		
		/// <summary>
		/// Gets or sets an <c>IAuthPoint</c> for this site.  It is used
		/// during creation of the site's configuration.
		/// </summary>
		public IAuthPoint AuthPoint
		{
			get {return authPoint;}
			set {authPoint = value;}
		}

		/// <summary>
		/// Gets or sets the URL to use when saving/committing new configurations for this site.
		/// Used to support sites that are bootstrapped differently based on version.
		/// </summary>
		public string ApplyChangesURL { 
			get { return applyChangesURL; }
			set
			{
				// No change event exists for this property.
				if (applyChangesURL != value)
				{
					applyChangesURL = value; 
				}
			}
		}

		/// <summary>
		/// Gets a flag indicating whether all mandatory properties in this instance
		/// are set and valid.  Certain properties such as AuthPoint are optional in that
		/// they are not mandatory for valid site creation attempt. Optional properties 
		/// need to be checked independently.
		/// </summary>
		public bool Valid
		{
			get 
			{
				// Set up filtering based on version
				IVersion siteVersion = WIManagement.GetInstance().DeploymentManager.LatestVersion;
				// Clauses every version needs: a config source, a web site and a path.
				bool anyVersionClauses = configSource != null && webSite != null && path != null;

				/// WI 50 specific validation
				if (siteVersion.MajorMinor.GreaterThanOrEqual(MajorMinorVersion.WI50))
				{
					// Version 5.0 sends no applyChangesURL, so none is needed: any site type that previous versions allow
					anyVersionClauses = anyVersionClauses && (this.configSource.Local || this.configSource.Remote) &&
						(this.Type == SiteType.NFUSE || this.Type == SiteType.PNAGENT || this.Type == SiteType.PNAGENT_ONLY);
				}
				/// WI 46,45,41,42 specific validation
				else
				{
					// Previous versions require the applyChangesURL to be set
					if (anyVersionClauses && (configSource.Local || configSource.Remote) && 
						(this.applyChangesURL != null && (type == SiteType.NFUSE || type == SiteType.PNAGENT_ONLY || type == SiteType.PNAGENT)))
						anyVersionClauses = true;
					else
						anyVersionClauses = false;
				}

				// Only on 4.5 does an ADFS authentication point also need a ServiceURL.
				if (authPoint is IAuthPointADFS && siteVersion.MajorMinor.Equal(MajorMinorVersion.WI45))
					anyVersionClauses = anyVersionClauses && ((IAuthPointADFS) authPoint).ServiceURL != null;

				return anyVersionClauses;
			}
		}

		/// <summary>
		/// If the trimmed text does not parse as a Uri, the original Uri is returned unchanged.
		/// </summary>
		private Uri StripURLSlashes(Uri uri)
		{
			if (uri != null)
			{
				string trimmedURI = uri.ToString().TrimEnd('/');
				Uri trimmedUri = null;
				if (Uri.TryCreate(trimmedURI, UriKind.RelativeOrAbsolute, out trimmedUri)) {
					uri = trimmedUri;
				}
			}
			return uri;
		}
	}
}
