/*
 * Describes the PNA site object type through one shared instance, in the same way as the group
 * type. The private constructor first runs the SiteCmoType base constructor, then appends eight
 * PNA and secure access tasks to the inherited Tasks list. The type reports itself as a
 * collection, names PNASiteCmo as its object class and loads a localised type name.
 */
using System;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.Cmo.Site;
using Obrotro.CMI.WIExt.Cmo.GeneralTasks;
using Obrotro.CMI.WIExt.Cmo.PNASite.Task;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.Cmo.PNATasks;
using Obrotro.CMI.WIExt.WIForms.ImportExport;

namespace Obrotro.CMI.WIExt.Cmo.PNASite
{
	
	public class PNASiteCmoType : SiteCmoType
	{
		private static PNASiteCmoType s_instance = new PNASiteCmoType();
		/// <summary>
		/// base() runs before the adds, so these eight tasks follow any tasks the base constructor
		/// has already placed in Tasks.
		/// </summary>
		private PNASiteCmoType() : base()
		{			
			Tasks.Add(SecureAccessView.Instance);
			Tasks.Add(SecureAccessViewLauncher.Instance);			
			
			Tasks.Add(ExportPNAConfTask.Instance);
			Tasks.Add(ImportPNAConfTask.InstanceOther);

            Tasks.Add(PNAErrorLogTask.Instance);
            Tasks.Add(PNAManageFarmsTask.Instance); 

			Tasks.Add(PNAAppTypeTask.Instance);
			Tasks.Add(SecureAccessEditPropertiesTask.Instance);
		}
		
		/// <summary>is a collection of sites</summary>
		public override bool IsCollection
		{
			get
			{
				return true;
			}
		}
        
		/// <summary>Returns the type of the cmo class- eg. typeof(siteCMO));</summary>
		public override Type Type
		{
			get
			{
				return typeof(PNASiteCmo);
			}
		}

		public override string LocalisedName
		{
			get
			{
				return Localizer.Load("CMO_", "$PNASite_TypeName");
			}
		}
		internal static PNASiteCmoType Instance
		{
			get
			{
				return s_instance;
			}
		}

	}
	
}
