using System;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.Cmo.Site;
using Obrotro.CMI.WIExt.Cmo.GeneralTasks;
using Obrotro.CMI.WIExt.Cmo.PNASite.Task;
using Obrotro.CMI.WIExt.Resources;

namespace Obrotro.CMI.WIExt.Cmo.PNASite
{
	/// <summary>
	/// Single static description shared by all client config nodes: type name, node class and the
	/// complete task set. The private constructor allows only the one instance created at type
	/// load.
	/// </summary>
	public class PNAClientConfigCmoType : ICboType
	{
		private static PNAClientConfigCmoType s_instance = new PNAClientConfigCmoType();

		private CollectionOfICmiTask m_tasks = new CollectionOfICmiTask();
		private PNAClientConfigCmoType()
		{
			// This is every task a client config node can offer. Each node filters the set by
			// visibility in UpdateTasks, so anything added here must implement
			// IPNAClientConfigTask.
			m_tasks.Add(PNAAppRefreshTask.Instance);
            m_tasks.Add(PNAAppShortcutsTask.Instance);
			m_tasks.Add(PNAManageAuthTask.Instance);
            m_tasks.Add(PNASessionOptionsTask.Instance);
			m_tasks.Add(PNAServerSettingsTask.Instance);
			m_tasks.Add(ExportClientConfTask.Instance);
            m_tasks.Add(DeleteClientConfigTask.Instance);
		}
		
		/// <summary>Provides the name and locQualified name of the CBO</summary>
		public string Name
		{
			get
			{
				return "PNAClientConfig";
			}
		}

		/// <summary>Localized</summary>
		public string LocalisedName
		{
			get
			{
				return Localizer.Load("CMO_", "$PNAClientConfig_TypeName");
			}
		}
        
		/// <summary>is not a collection</summary>
		public bool IsCollection
		{
			get
			{
				return false;
			}
		}

		/// <summary>Gets all the tasks that a client config object can have</summary>
		/// <remarks>The tasks for the client config are all the tasks that it can have, and does not mean that the object has all the tasks.
		///  The framework (framework level) will ask the ICmo for an updated list at the right times.
		/// </remarks>
		public CollectionOfICmiTask Tasks
		{
			get
			{
				return m_tasks;
			}
		}        
		
		/// <summary>Returns the type of the cmo class- eg. typeof(configCMO));</summary>
		public Type Type
		{
			get
			{
				return typeof(PNAClientConfigCmo);
			}
		}

		internal static PNAClientConfigCmoType Instance
		{
			get
			{
				return s_instance;
			}
		}

	  
	}
	
}
