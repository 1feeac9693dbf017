/*
 * Represents one MCM site in the console tree. It fixes the site type to MCMSite and links the
 * object to the MCMSiteCmoType singleton for its task list. It also supplies a localized
 * description and four icon variants.
 */
using System;
using System.Drawing;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.WI.Configuration;
using Obrotro.CMI.WIExt.Cmo.Site;
using Obrotro.CMI.WIExt.Cmo.GeneralTasks;
using Obrotro.CMI.WIExt.Cmo.MCMTasks;
using Obrotro.CMI.CmiInterface;
using Obrotro.WI.Management;
using Obrotro.CMI.WIExt.Cmo.LocalSiteTasks;

namespace Obrotro.CMI.WIExt.Cmo.MCMSite
{
	public class MCMSiteCmo : Obrotro.CMI.WIExt.Cmo.Site.SiteCmo
	{
		public MCMSiteCmo(WIExtension extension, Obrotro.WI.Management.IConfigurable site)
			: base(extension, site)
		{
		}

		public override Obrotro.WI.Configuration.SiteType Type
		{
			get
			{
				return Obrotro.WI.Configuration.SiteType.MCMSite;
			}
		}

		/// <summary>
		/// Every MCMSiteCmo shares the one MCMSiteCmoType instance, and with it the same task list.
		/// </summary>
		public override Obrotro.CMI.CmiInterface.ICboType CboType
		{
			get
			{
				return MCMSiteCmoType.Instance;
			}
		}

		public override string LocalisedDescription
		{
			get
			{
				return Localizer.Load("CMO_", "$MCMSite_Desc");
			}
		}

		public override Image SmallIcon
		{
			get
			{
				// All four icon getters pass ImageID.MCMSite. The second argument is true only for
				// the 16-color variants, and the third is true whenever IsInGroup is false, that
				// is, when there is no Configurable or it has no parent group.
				return IconLibrary.GetSmallImage(IconLibrary.ImageID.MCMSite, false, !IsInGroup);
			}
		}

		public override Image LargeIcon
		{
			get
			{
				return IconLibrary.GetLargeImage(IconLibrary.ImageID.MCMSite, false, !IsInGroup);
			}
		}

		public override Image SmallIcon16Colors
		{
			get
			{
				return IconLibrary.GetSmallImage(IconLibrary.ImageID.MCMSite, true, !IsInGroup);
			}
		}

		public override Image LargeIcon16Colors
		{
			get
			{
				return IconLibrary.GetLargeImage(IconLibrary.ImageID.MCMSite, true, !IsInGroup);
			}
		}
	}
}
