/*
 * Abstract console object for a web site, shared by the WI, PNA and MCM site kinds. Derived
 * classes pick the kind through Type, and the getters here turn the underlying configurable site
 * into display columns and an identifier. Most getters read fresh data from Configurable when it
 * is set, cache the result in a private field and return that cached value otherwise. The class
 * also owns the update URL unreachable alert, which PokeWI raises or clears from a worker thread
 * depending on whether the site accepted a configuration reload request.
 */
using System;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.Cmo.Alert;
using Obrotro.CMI.WIExt.Cmo.GeneralTasks;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.WI.Configuration;
using Obrotro.WI.Management;
using Obrotro.CMI.WIExt.Util;

namespace Obrotro.CMI.WIExt.Cmo.Site
{
	public abstract class SiteCmo : ConfigurableCmo, Obrotro.CMI.CmiInterface.ICmo2, IConfigurableCmo
	{
		/// <summary>
		/// Caches of the last values read from Configurable; each stays null until its getter has
		/// run with Configurable set.
		/// </summary>
		private string m_Name = null;
		private string m_ConfigSource = null;
		private string m_TechnologyName = null;
		private string m_SiteURL = null;
		private string m_UpdateURL = null;
		private string m_ComponentId = null;
		private string m_Version = null;

		/// <summary>
		/// Null until CreateAlerts runs; Unreachable reports false while it is null.
		/// </summary>
		private UpdateUrlUnreachableAlert m_UpdateUrlUnreachableAlert = null;

		public abstract Obrotro.WI.Configuration.SiteType Type
		{
			get;
		}

		public SiteCmo(WIExtension wiExtension, Obrotro.WI.Management.IConfigurable site)
			: base(wiExtension, site)
		{
		}

		protected override void CreateAlerts()
		{
			base.CreateAlerts();
			m_UpdateUrlUnreachableAlert = new Obrotro.CMI.WIExt.Cmo.Alert.UpdateUrlUnreachableAlert(m_Extension, this, null, this);
		}

		public override string GlobalObjectIdentifier
		{
			get
			{
				// Builds the kind prefix followed by ComponentId, so an MCM site with ComponentId
				// 42 yields "MCMSite:42". A Type outside the three listed cases adds no prefix and
				// gives just the id.
				StringBuilder sb = new StringBuilder();
				switch (Type) {
					case SiteType.WISite:
						sb.Append("WISite:");
						break;
					case SiteType.PNASite:
						sb.Append("PNASite:");
						break;
					case SiteType.MCMSite:
						sb.Append("MCMSite:");
						break;
				}
				sb.Append(ComponentId);
				return sb.ToString();
			}
		}

		public override bool OnRename(string newName)
		{
			// Returns false and leaves the name unchanged when UIStringsHelper.IsTrimmedEmpty
			// reports the new name empty, or when setting CompoundDisplayName throws, in which
			// case the exception is swallowed. m_Name is not written here, because the Name getter
			// rereads it from Configurable.
			bool result = false;

			if (!UIStringsHelper.IsTrimmedEmpty(newName)) {
				// Update the display name
				try {
					m_Configurable.CompoundDisplayName = newName;
					result = true;
				} catch { }
			}
			return result;
		}

		[CmiDetailColumn(0, 120, "$Column_SiteName", true)]
		public override string Name
		{
			get
			{
				// Reads the compound display name afresh on each call; with no Configurable, the
				// last name seen or set is returned.
				if (Configurable != null) {
					m_Name = Configurable.CompoundDisplayName;
				}
                if (m_Name == null) {
                    MessageBox.Show("Null cmo name " + Configurable + " " + m_Name);
                }
				return m_Name;
			}
			set
			{
           Configurable.CompoundDisplayName = value;
				m_Name = value; 
			}
		}

		[CmiDetailColumn(1, 100, "$Column_Type", true)]
		public string SiteTypeDisplay
		{
			get
			{
				string siteTypeKey = null;
				switch (this.Type) {
					case SiteType.WISite:
						siteTypeKey = "$ColumnValue_TypeWI";
						break;

					case SiteType.PNASite:
						siteTypeKey = "$ColumnValue_TypePNA";
						break;

					case SiteType.MCMSite:
						siteTypeKey = "$ColumnValue_TypeMCM";
						break;
				}
				return Localizer.Load("SnapinGlobal_", siteTypeKey);
			}
		}

		[CmiDetailColumn(2, 80, "$Column_ConfigurationSource", true)]
		public string ConfigSource
		{
			get
			{
				if (Configurable != null) {
					Obrotro.WI.Management.IConfigurationSource configSource = Configurable.ConfigurationSource;
					m_ConfigSource = ConfigSourceToString(configSource);
				}

				return m_ConfigSource;
			}
		}

        /// <summary>
        /// Converts a configuration source to display text. Null gives "", and a local source gives
        /// the localized local label. A remote source lists its services joined by ", ", so
        /// {"a","b","c"} becomes "a, b, c", and a remote source with a null or empty service list
        /// gives "".
        /// </summary>
        internal static string ConfigSourceToString(IConfigurationSource src)
        {
            string configSource = "";
            if (src != null) {
                if (src.Remote) 
                {
                    string[] services = src.Services;
                    if (services != null && services.Length > 0)
                    {
                        configSource = services[0];
                        for (int i=1; i<services.Length; i++)
                        {
                            configSource = configSource + ", " + services[i];
                        }
                    }
                }
                else
                {
                    configSource = Localizer.Load("SnapinGlobal_", "$ColumnValue_LocalConfigSource");
                }
            }
            return configSource;
        }

		[CmiDetailColumn(3, 50, "$Column_Technology", true)]
		public string TechnologyName
		{
			get
			{
				// Any technology other than ASP, JSP or WISP shows the localized unknown label.
				string techKey = null;
				if (Configurable != null) {
					switch (Configurable.Technology) {
						case SiteTechnology.ASP:
							techKey = "$ColumnValue_SiteTechnologyASP";
							break;
						case SiteTechnology.JSP:
							techKey = "$ColumnValue_SiteTechnologyJSP";
							break;
						case SiteTechnology.WISP:
							techKey = "$ColumnValue_SiteTechnologyWISP";
							break;
						default:
							techKey = "$ColumnValue_SiteTechnologyUnknown";
							break;
					}
					m_TechnologyName = Localizer.Load("SnapinGlobal_", techKey);
				}
				return m_TechnologyName;
			}
		}

		[CmiDetailColumn(4, 40, "$Column_SiteVersion", true)]
		public string Version
		{
			get
			{
				if (Configurable != null) {
					m_Version = Configurable.Version.MajorMinor.Version;
				}
				return m_Version;
			}
		}

		[CmiDetailColumn(6, 190, "$Column_SiteURL", true)]
		public string SiteURL
		{
			get
			{
				IConfigurableSite site = Configurable as IConfigurableSite;
				if (Configurable != null) {
					m_SiteURL = site.LoginUrl;
				}
				return m_SiteURL;
			}
		}

		/// <summary>
		/// Has effect only for PNA sites whose Provider and PNAProvider are both present. For other
		/// kinds, or when any link in that chain is null, nothing is renamed and nothing is
		/// reported.
		/// </summary>
		public void RenameClientConfiguration(string oldName, string newName)
		{
			if (Type == Obrotro.WI.Configuration.SiteType.PNASite) {
				if (Configurable != null && Configurable.Provider != null && Configurable.Provider.PNAProvider != null) {
					Configurable.Provider.PNAProvider.RenameClientConfig(oldName, newName);
				}
			}
		}

		// PokeWI can hang while waiting for a response, so it runs on its own thread;
		// if it succeeds, the alert is cleared.
		public override void AsyncPokeWI()
		{
			// The thread carries the site name in its own name and is not joined, so this method
			// returns before the reload request finishes.
			Thread poker = new Thread(new ThreadStart(PokeWI));
			poker.Name = "WIExt.PokeWI-" + Name;
			poker.Start();
		}

		/// <summary>
		/// A successful reload request clears the unreachable alert and sets
		/// PendingReloadConfiguration to false. A failed one raises the alert as Critical and sets
		/// the flag to true. All of this runs on the worker thread started by AsyncPokeWI.
		/// </summary>
		private void PokeWI()
		{
			bool result = ((Obrotro.WI.Management.IConfigurableSite)m_Configurable).RequestReloadConfiguration();
			if (result) {
			   ClearAlert(m_UpdateUrlUnreachableAlert);
				m_Configurable.PendingReloadConfiguration = false;
			} else {
				RaiseUpdateUrlUnreachableAlert();
				m_Configurable.PendingReloadConfiguration = true;
			}
		}

		public string UpdateURL
		{
			get
			{
				// Refreshes only when Configurable is an IConfigurableSite; otherwise the last
				// cached URL is returned, which starts as null.
				if (this.Configurable is Obrotro.WI.Management.IConfigurableSite) {
					m_UpdateURL = ((Obrotro.WI.Management.IConfigurableSite)Configurable).UpdateUrl;
				}
				return m_UpdateURL;
			}
		}

		public string ComponentId
		{
			get
			{
				if (this.Configurable != null) {
					// Concatenating with "" turns the component id into its string form.
					m_ComponentId = "" + ((Obrotro.WI.Management.IConfigurableSite)Configurable).ComponentId;
				}
				return m_ComponentId;
			}
		}

		public bool IsInGroup
		{
			get
			{
				// False when there is no Configurable or it has no parent group. MCMSiteCmo passes
				// the negation of this to its icon lookups.
				bool isInGroup = false;

				if (this.Configurable != null) {
					isInGroup = (Configurable.ParentGroup != null);
				}
				return isInGroup;
			}
		}

		public bool Unreachable
		{
			get
			{
				// True only after CreateAlerts has created the alert and its state is anything but
				// None, for example Critical after a failed PokeWI.
				return (m_UpdateUrlUnreachableAlert != null) ? (m_UpdateUrlUnreachableAlert.AlarmState != AlarmState.None) : false;
			}
		}

		public bool Unconfigured
		{
			get
			{
				// Applies the same test as Unreachable to the unconfigured alert, which is held by
				// the base class.
				return (m_UnconfiguredAlert != null) ? (m_UnconfiguredAlert.AlarmState != AlarmState.None) : false;
			}
		}

		public void RaiseUpdateUrlUnreachableAlert()
		{
			RaiseAlert(m_UpdateUrlUnreachableAlert, AlarmState.Critical);
		}

		internal void ClearUpdateUrlUnreachableAlert()
		{
			ClearAlert(m_UpdateUrlUnreachableAlert);
		}
	}
}
