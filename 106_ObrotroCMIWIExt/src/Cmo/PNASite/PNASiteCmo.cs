using System;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.Cmo.Site;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.WI.Configuration;
using Obrotro.WI.Management;
using Obrotro.CMI.WIExt.Forms;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.Util;
using Obrotro.WI.ConfigLibraryImpl.Management;

namespace Obrotro.CMI.WIExt.Cmo.PNASite
{
	
	/// <summary>A PNA type Site CMO</summary>
	public class PNASiteCmo : SiteCmo
	{
		/// <summary>
		/// Internal, so only code in this assembly can create site nodes.
		/// </summary>
		internal PNASiteCmo(WIExtension extension, IConfigurable site) : base(extension, site)
		{
		}

		
		/// <summary>The type of the site referred to by this siteCMO</summary>
		override public SiteType Type
		{
			get { return SiteType.PerformanceNeighbourhood; }
		}
		
		/// <summary>Type of cbo </summary>
		/// <remarks>holds static information about the site cmos, including tasks</remarks>
		override public ICboType CboType
		{
			get { return PNASiteCmoType.Instance; }
		}
		
		/// <summary>The localised description of the site</summary>
		override public string LocalisedDescription
		{
			get { return Localizer.Load("CMO_", "$PNASite_Desc"); }
		}

		/// <summary>The small icon for the site</summary>
		override public System.Drawing.Image SmallIcon
		{
			// The third argument is true for a standalone site and selects a different image from
			// a site inside a group. It is evaluated on every read, so it follows changes in group
			// membership.
			get { return IconLibrary.GetSmallImage(IconLibrary.ImageID.PNASite, false, !IsInGroup); }
		}

		/// <summary>The Large icon for the site</summary>
		override public System.Drawing.Image LargeIcon
		{
			get { return IconLibrary.GetLargeImage(IconLibrary.ImageID.PNASite, false, !IsInGroup); }
		}        

		/// <summary>The small icon for the site (16 colors)</summary>
		override public System.Drawing.Image SmallIcon16Colors
		{
			get { return IconLibrary.GetSmallImage(IconLibrary.ImageID.PNASite, true, !IsInGroup); }
		}
        
		/// <summary>The Large icon for the site (16 colors)</summary>
		override public System.Drawing.Image LargeIcon16Colors
		{
			get { return IconLibrary.GetLargeImage(IconLibrary.ImageID.PNASite, true, !IsInGroup); }
		}
	}
}
