namespace Obrotro.CMI.ReportCentreExtension.CEO
{
	#region

	using System;
	using System.Drawing;
	using System.Windows.Forms;

	using CmiInterface;

	using Localisation;

	#endregion

	/// <summary>
	/// Launch the website that allows web reports to be downloaded from
	/// </summary>
	[Serializable]
	internal class ReportDownloadTask : ICmiTask
	{
		RCExtension m_extension = null;

		public ReportDownloadTask(RCExtension extension)
		{
			m_extension = extension;
		}

		public ICmiTask Activate(Object context, ICmiExtension extension, CollectionOfICmo theObjects)
		{
			System.Diagnostics.Process proc1 = new System.Diagnostics.Process();
			// The address is a localised resource, so each language can point at its own site. On
			// .NET Framework a ProcessStartInfo built from a single string uses the shell by
			// default, so an address opens in the default handler.
			proc1.StartInfo = new System.Diagnostics.ProcessStartInfo(LocalisedString.Load("ReportCentre_Task_", "$DownloadSiteAddress"));
			// There is no handler here, so an exception from Start leaves Activate and reaches the
			// host.
			proc1.Start();

			//Since this is a common task, according to the documentation, this method should return null.
			return null;
		}

		/// <summary>
		/// Returns the localised name of the task.
		/// </summary>
		public String LocalisedName
		{
			get
			{
				return LocalisedString.Load("ReportCentre_Task_", "$ReportDownloadName");
			}
		}

		/// <summary>
		/// Returns the localised tooltip description.
		/// </summary>
		public String LocalisedDescription
		{
			get
			{
				return LocalisedString.Load("ReportCentre_Task_", "$ReportDownloadDescription");
			}
		}

		/// <summary>
		/// Returns null. The task uses the default large icon.
		/// </summary>
		public Image LargeIcon
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Returns null. The task uses the default small icon.
		/// </summary>
		public Image SmallIcon
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Returns the type of the task, a valid CmiInterface.TaskType
		/// </summary>
		public TaskType TaskType
		{
			get
			{
				return TaskType.ToolBarTask;
			}
		}

		/// <summary>
		/// Returns the Task Priority. This is the ordering of the task.
		/// </summary>
		public int TaskPriority
		{
			get
			{
				//order = 100
				return 100;
			}
		}

		/// <summary>
		/// True if the task can be invoked on multiple Cmos in the view or explorer, false if multipe selection is not allowed.
		/// </summary>
		public Boolean MultiSelectAllowed
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// True if the task is to be added to the CEO Menus/Toolbars section, false if not.
		/// </summary>
		public Boolean CommonTask
		{
			get
			{
				// False, as for the help, mail and log tasks.
				return false;
			}
		}

		/// <summary>
		/// A string of localized menu location to appear under Tasks.  This is only relevant to tasks that have TaskType MenuTask.
		/// e.g. For a non nested menu under Tasks:
		///			string MacCmoMenuLocationLocalisedName = LocalisedText.MenuActionText; //Or whatever the localized string is.
		/// e.g. For a nested menu under Tasks:
		/// 	string MacCmoMenuLocationLocalisedName = LocalisedText.MenuActionText + @"/" + LocalisedText.MenuMacsSubMenuText; //Or whatever localized strings are used

		/// Relevant when CommonTask is true.
		/// Cannot be null but can be empty, a valid MenuLocationLocalisedName will be returned when completely implementing this interface.
		/// When this property doest not return null, the task will be placed in the commmon tasks dropdown menu on the MMC toolbar.
		/// TaskType must be MenuTask to most effectively make use of this property.
		/// </summary>
		public String MenuLocationLocalisedName
		{
			get
			{
				// Empty rather than null, as the contract requires.
				return "";
			}
		}

		/// <summary>
		/// Not used.
		/// To be determined when new suite of unused properties are implemented
		/// </summary>
		public String MMCNewMenuName
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Sets the user control to be used for this task.  For InformationViewTasks, this is the Control that will be used as the task pad.
		/// Only relevant for CmiInterface.TaskType.PadView tasks
		/// Creates the user control required if a pad view.
		/// </summary>
		public UserControl CreateViewControl(ICmiExtension extension, CollectionOfICmo theCmos)
		{
			// A toolbar task, so no pad control is built.
			return null;
		}

		/// <summary>
		/// Not used.
		/// </summary>
		public ICannedSearch SearchQuery
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Not used.
		/// </summary>
		public object SearchOperand
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Not used.
		/// </summary>
		public bool OpensInNewWindows
		{
			get
			{
				return false;
			}
		}
	}
}
