using System;

using System.Windows.Forms;
using Obrotro.WI.Configuration;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib;
using Obrotro.WI.Management;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.Cmo.Group;

namespace Obrotro.CMI.WIExt.Cmo.PNASite
{
	/// <summary>
	/// Group node for PNA sites. It differs from the base group only in its type object,
	/// description and icons.
	/// </summary>
	public class PNAGroupCmo : GroupCmo
	{
		public PNAGroupCmo(WIExtension ext, IConfigurableGroup group) : base(ext, group)
		{
		}
		
		/// <summary>Type of cbo </summary>
		/// <remarks>holds static information about the site cmos, including tasks</remarks>
		public override ICboType CboType
		{
			get { return PNAGroupCmoType.Instance; }
		}

		/// <summary>The localised description of the group</summary>
		public override string LocalisedDescription
		{
			// Uses the same description key as a single PNA site, so groups and sites show the
			// same description.
			get { return Localizer.Load("CMO_", "$PNASite_Desc"); }
		}

		/// <summary>The small icon for the site</summary>
		public override System.Drawing.Image SmallIcon
		{
			// Unlike the site icons, the group icons take no in-group flag.
			get { return IconLibrary.GetSmallImage(IconLibrary.ImageID.PNAGroup, false); }
		}

		/// <summary>The Large icon for the site</summary>
		public override System.Drawing.Image LargeIcon
		{
			get { return IconLibrary.GetLargeImage(IconLibrary.ImageID.PNAGroup, false); }
		}        

		/// <summary>The small icon for the site (16 colors)</summary>
		public override System.Drawing.Image SmallIcon16Colors
		{
			get { return IconLibrary.GetSmallImage(IconLibrary.ImageID.PNAGroup, true); }
		}
        
		/// <summary>The Large icon for the site (16 colors)</summary>
		public override System.Drawing.Image LargeIcon16Colors
		{
			get { return IconLibrary.GetLargeImage(IconLibrary.ImageID.PNAGroup, true); }
		}        
		
	}
}
