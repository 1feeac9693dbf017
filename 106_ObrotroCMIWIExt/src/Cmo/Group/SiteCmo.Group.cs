using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.Cmo.GeneralTasks;
using Obrotro.CMI.WIExt.Cmo.Site;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.ConfigLibraryImpl.Management;
using Obrotro.WI.Management;
using Obrotro.WI.Management.Deployer;

namespace Obrotro.CMI.WIExt.Cmo.Group
{
	/// <summary>
	/// Summary description for GroupCmo.
	/// </summary>
	public abstract class GroupCmo : ConfigurableCmo, ICmo2, IConfigurableCmo
	{
		/// <summary>
		/// Cached so Name still returns a value when Configurable is null; the Name getter
		/// refreshes it on each read.
		/// </summary>
		private string m_GroupName;
		private string m_UniqueId;
		/// <summary>
		/// Set once here and refreshed by the ConfigSource getter whenever Configurable is present.
		/// </summary>
		private string m_ConfigSource;

		public GroupCmo(WIExtension wiExtension, IConfigurableGroup group)
			: base(wiExtension, group)
		{
			m_GroupName = group.CompoundDisplayName;
			m_UniqueId = group.Provider.UniqueId;
			m_ConfigSource = Cmo.Site.SiteCmo.ConfigSourceToString(group.ConfigurationSource);
		}

		/// <summary>
		/// Get all site cmos that are in this group
		/// </summary>
		/// <returns></returns>
		private System.Collections.IEnumerable GetSiteCmos() //RGDMC36093
		{
			// Starts as an empty list, so callers can enumerate without a null check when there is
			// no extension.
			System.Collections.IEnumerable cmos = new System.Collections.ArrayList(); //DNA10418

			if (m_Extension != null)
			{
				Discovery.DiscoveryController controller = m_Extension.WIDiscoveryController;
				cmos = controller.GetSiteCmosForGroup(this);
			}

			return cmos;
		}


		/// <summary>
		/// Response to cache refresh. In this case we are passing it onto Sites.
		/// Group does not have aconfiguration of its own to reload
		/// CR154720
		/// </summary>
		public override void AsyncPokeWI()
		{
			System.Collections.IEnumerable sitecmos = GetSiteCmos(); //DNA10418
			// Every item must be a SiteCmo, or the foreach cast throws InvalidCastException.
			foreach (SiteCmo site in sitecmos)
			{
				site.AsyncPokeWI();
			}
		}

		protected override void OnTasksChanged()
		{
			base.OnTasksChanged();

			// Some group tasks, such as renaming a gruup, affect the associated
			// sites. The sites need to be discovered so their CMOs can be regenerated
			// These CMOs are sent to the framework for refresh.
			Discovery.DiscoveryController controller = m_Extension.WIDiscoveryController;
			// Only the controller is checked here; m_Extension is dereferenced above without a
			// check.
			if (controller != null)
			{
				CollectionOfICmo cmosToDiscover = new CollectionOfICmo();
				System.Collections.IEnumerable siteCMOs = controller.GetSiteCmosForGroup(this); //DNA10418
                foreach (SiteCmo siteCMO in siteCMOs) 
				{
					cmosToDiscover.Add(siteCMO);
				}

				// All of this group's site CMOs are reported in one call, so the framework
				// refreshes them together.
				m_Extension.Framework.NoteCmosChanged(cmosToDiscover, NotificationFlags.ListOnlyChanged);
			}
		}

        // Allow these fields to be accessed by external classes
		public WI.Configuration.SiteType Type
		{
			get
			{
				// With no configurable, Type falls back to the enum's default (zero) value.
				if (m_Configurable == null)
					return default(SiteType); // default
				else
					return m_Configurable.Type;
			}
		}
    
		#region ICbo Members

		public override string GlobalObjectIdentifier
		{
			// For example, a unique id of 42 gives "Group:42".
			get { return "Group:" + this.m_UniqueId; }
		}
		#endregion

		#region ICmo2 implementation for Group

		/// <summary>
		/// Called when a CMO is renamed on the Console.
		/// </summary>
		/// <param name="newName">New Name of the CMO</param>
		/// <returns>true on success else false</returns>
		public override bool OnRename(string newName)
		{
			bool group_rename = false;
			// A name that is empty after trimming is rejected, and the method returns false
			// without writing.
			if (!Util.UIStringsHelper.IsTrimmedEmpty(newName) && m_Configurable != null)
			{
				bool callAgain = false;
				do
				{
					try
					{
						// The cached name and the result change only if this setter does not
						// throw.
						m_Configurable.CompoundDisplayName = newName;
						m_GroupName = newName;
						group_rename = true;
						callAgain = false;
					}
					catch (Obrotro.WI.ConfigLibraryImpl.Management.StaleDataException)
					{
						// The write is retried only while HandleStaleDataException returns true;
						// otherwise the loop ends and false is returned.
						callAgain = this.HandleStaleDataException();
					}
					catch
					{
						// Any other failure shows an error and is never retried.
						Util.MessageBoxHelper.ErrorBox("$Discovery_FailedWrite");
						callAgain = false;
					}
				} while (callAgain);
			}
			return group_rename;
		}
		#endregion

		public override string LocalisedDescription { get { return Resources.Localizer.Load("CMO_", "$Group_Desc");} }

		public override System.Drawing.Image SmallIcon { get { return IconLibrary.GetSmallImage(IconLibrary.ImageID.WIGroup, false); } }
		public override System.Drawing.Image LargeIcon { get { return IconLibrary.GetLargeImage(IconLibrary.ImageID.WIGroup, false); } }
		public override System.Drawing.Image SmallIcon16Colors { get { return IconLibrary.GetSmallImage(IconLibrary.ImageID.WIGroup, true); } }
		public override System.Drawing.Image LargeIcon16Colors { get { return IconLibrary.GetLargeImage(IconLibrary.ImageID.WIGroup, true); } }

		[CmiDetailColumn(0, 120, "$Column_SiteName")]
        public override string Name
		{
			get
			{
				if (Configurable != null)
				{
					m_GroupName = Configurable.CompoundDisplayName;
				}

				return m_GroupName;
			}

			// Ignored; renames go through OnRename, which writes to the configurable.
			set
			{
				// Rename will be handled separately
			}
		}

		[CmiDetailColumn(1, 100, "$Column_Type", true)]
		public string SiteTypeDisplay
		{
			get
			{
				string displayName = null;

				// Any type other than WI, PNA or MCM shows an empty string.
				switch (Type)
				{
					case Obrotro.WI.Configuration.SiteType.WI:
						displayName = "$ColumnValue_TypeWI";
						break;

					case Obrotro.WI.Configuration.SiteType.PNA:
						displayName = "$ColumnValue_TypePNA";
						break;

					case Obrotro.WI.Configuration.SiteType.MCM:
						displayName = "$ColumnValue_TypeMCM";
						break;
				}

				if (displayName != null)
				{
					return Localizer.Load("SnapinGlobal_", displayName);
				}

				return String.Empty;
			}
		}

		[CmiDetailColumn(2, 80, "$Column_ConfigurationSource", true)]
		public string ConfigSource
		{
			get
			{
				if (Configurable != null)
				{
					Obrotro.WI.Management.IConfigurationSource configurationSource = Configurable.ConfigurationSource;
					m_ConfigSource = Cmo.Site.SiteCmo.ConfigSourceToString(configurationSource);
				}
				return m_ConfigSource;
			}
		}

		[CmiDetailColumn(3, 50, "$Column_Technology", true)]
		public string TechnologyName
		{
			get
			{
				string locString = null;
				switch(Technology)
				{
					case SiteTechnology.ASP:
						locString = ("$ColumnValue_SiteTechnologyASP");
						break;
					case SiteTechnology.JSP:
						locString = ("$ColumnValue_SiteTechnologyJSP");
						break;
					case SiteTechnology.WISP:
						locString = ("$ColumnValue_SiteTechnologyWISP");
						break;
					// Unrecognised technologies still get a localised "unknown" label rather than
					// an empty cell.
					default:
						locString = ("$ColumnValue_SiteTechnologyUnknown");

						break;
				}
				return Localizer.Load("SnapinGlobal_", locString);
			}
		}

		[CmiDetailColumn(4, 40, "$Column_SiteVersion", true)]
		public string Version
		{
			get
			{
				string version = string.Empty;

				// An empty string is shown when there is no configurable or no version.
				if (m_Configurable != null && m_Configurable.Version != null)
					version = m_Configurable.Version.MajorMinor.Version;

				return version;
			}
		}

		#region Controls rename in Client Configuration node

		/// <summary>
		/// Renames a client configuration on the node under the selected site.
		/// This is required since the WI site will not rename (no change event) until the
		/// cmo is refreshed. If we don't do this, the site will revert back to the old name
		/// </summary>
		/// <param name="oldName">The old client configuration name</param>
		/// <param name="newName">The new client configuration name</param>
		public void RenameClientConfiguration(string oldName, string newName)
		{
			// Only PNA groups with a PNA provider rename client configurations; all other groups
			// do nothing.
			if (this.Type == SiteType.PNA && Configurable != null && Configurable.Provider != null && Configurable.Provider.PNAProvider != null)
			{
				Configurable.Provider.PNAProvider.RenameClientConfig(oldName, newName);
			}
		}

		#endregion
	}
}
