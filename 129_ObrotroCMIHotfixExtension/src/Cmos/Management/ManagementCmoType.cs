/*
 * Describes the management node type as a single shared instance, created when the class is first
 * initialised. It builds the fixed task list that every ManagementCmo returns.
 */
namespace Obrotro.CMI.HotfixExtension.Cmos.Management
{
	using System;
	using Obrotro.CMI.CmiInterface;
    using Obrotro.CMI.HotfixExtension.Localisation;
    
	public class ManagementCmoType : ICboType
	{
		private CollectionOfICmiTask m_tasks = new CollectionOfICmiTask();

		public ManagementCmoType()
		{
            // The tasks are added in this order, which is the order they appear in the collection.
            m_tasks.Add(Task.DetailedView.Instance);
            m_tasks.Add(Task.SummaryView.Instance);
			m_tasks.Add(Task.CompareToConfiguration.Instance);
			m_tasks.Add(Task.NewConfigurationFile.Instance);
			m_tasks.Add(Task.OpenConfigurationFile.Instance);
			m_tasks.Add(Task.ResultView.Instance);
			m_tasks.Add(Task.LaunchCriticalUpdateWeb.Instance);
		}

		public static ManagementCmoType Instance { get { return s_instance; } }

		#region ICboType implementation
		public string LocalisedName { get { return LocalisedString.Load("SnapinGlobal_","$Management"); } }

		public bool IsCollection { get { return false; } }

		public CollectionOfICmiTask Tasks { get { return m_tasks; } }


        public string Name { get { return "HOTFIXMANAGEMENT"; } }

		public System.Type Type { get { return typeof(Cmos.Management.ManagementCmo); } }

		#endregion
	

		/// <summary>
		/// Created by the static initializer, so Instance is never null once the class is in use.
		/// </summary>
		static ManagementCmoType s_instance = new ManagementCmoType();
	}
}
