/*
 * Describes the PNA group object type through one shared instance. Its private constructor adds
 * eight tasks from the PNA site and secure access task sets to the task list inherited from
 * GroupCmoType. Every PNA group object therefore reports the same task list, says it is a
 * collection, and names PNAGroupCmo as its object class.
 */
using System;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.Cmo.Site;
using Obrotro.CMI.WIExt.Cmo.GeneralTasks;

using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.Cmo.PNASite.Task;
using Obrotro.CMI.WIExt.Cmo.PNATasks;
using Obrotro.CMI.WIExt.Cmo.Group;
using Obrotro.CMI.WIExt.WIForms.ImportExport;


namespace Obrotro.CMI.WIExt.Cmo.PNASite
{
	public class PNAGroupCmoType : GroupCmoType
	{
		/// <summary>
		/// Created when the type is first initialised. Because the constructor is private, Instance
		/// always hands out this one object.
		/// </summary>
		private static PNAGroupCmoType s_instance = new PNAGroupCmoType();
		private PNAGroupCmoType()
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
				return typeof(PNAGroupCmo);
			}
		}

		internal static PNAGroupCmoType Instance
		{
			get
			{
				return s_instance;
			}
		}

	}
	
}
