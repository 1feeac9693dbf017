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
	/// Help Task
	/// </summary>
	[Serializable]
	internal class HelpTask : ICmiTask
	{
		/// <summary>
		/// Constructor for the Help Task. Nothing else is done here. 
		/// </summary>
		public HelpTask(RCExtension extension)
		{
		}

		/// <summary>
		/// Displays the report centre help when called.
		/// </summary>
		/// <param name="ctx">The cmiContext returned from the hosting environment.</param>
		/// <param name="extension">
		/// Reference to the extension that owns this task.
		/// </param>
		/// <param name="cmos">
		/// (Not relevant) 
		/// Since this class is a common task, cmos only ever contains 1 item.
		/// This contains a reference to the Objects of the page upon which the task was started
		/// </param>
		/// <returns>
		/// This task returns no other tasks for the CEO to execute or display.
		/// </returns>
		public ICmiTask Activate(Object ctx, ICmiExtension extension, CollectionOfICmo cmos)
		{
			(extension as RCExtension).Framework.ShowHelp(RCExtension.GetLocalizedHelpFile() + @"::/report_center.htm");
			// The ShowHelp call above requires extension to be an RCExtension. The as cast gives
			// null otherwise, and reading Framework on null throws. The topic is addressed with
			// the "::/" form inside the localised help file.
			return null;
		}

		/// <summary>
		/// Returns the localised name of the task.
		/// </summary>
		public String LocalisedName
		{
			get
			{
				return LocalisedString.Load("ReportCentre_Task_", "$HelpTaskName");
			}
		}

		/// <summary>
		/// Returns the localised description of the task.
		/// </summary>
		public String LocalisedDescription
		{
			get
			{
				return LocalisedString.Load("ReportCentre_Task_", "$HelpTaskDescription");
			}
		}

		/// <summary>
		/// Returns null. This task uses the default large icon.
		/// </summary>
		public Image LargeIcon
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Returns null. This task uses the default small icon.
		/// </summary>
		public Image SmallIcon
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Returns the type of the task, a valid CmiInterface.TaskType. 
		/// </summary>
		public TaskType TaskType
		{
			get
			{
				// Unlike the wizard tasks, this toolbar task returns false from CommonTask.
				return TaskType.ToolBarTask;
			}
		}

		/// <summary>
		/// Returns the Task Priority. This is the ordering of the task. 
		/// This task is of a high priority (10)
		/// </summary>
		public int TaskPriority
		{
			get
			{
				// 10 is the smallest priority among these tasks; the next is the schedule task at
				// 30.
				return 10;
			}
		}

		/// <summary>
		/// Whether or not the task supports multiple selection (which it does).
		/// </summary>
		public Boolean MultiSelectAllowed
		{
			get
			{
				// Activate never reads cmos, so any number of selected objects gives the same help
				// page.
				return true;
			}
		}

		/// <summary>
		/// (Not relevant) Always returns false for this task.
		/// </summary>
		public Boolean CommonTask
		{
			get
			{
				// False here, while the wizard tasks and InformationViewTask return true.
				return false;
			}
		}

		/// <summary>
		/// (Not relevant) Always returns an empty string for this task
		/// </summary>
		public String MenuLocationLocalisedName
		{
			get
			{
				return "";
			}
		}

		/// <summary>
		/// Returns null. This task is implemented and does not have a TaskNode.
		/// </summary>
		public String MMCNewMenuName
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Returns null. This task is implemented and does not have a TaskNode.
		/// </summary>
		/// <param name="extension">
		/// Reference to the extension that owns this task. 
		/// This is generally used to get a reference to the extensionCache 
		/// for the extension and CEO for getting CEO-scope variables.
		/// It is not used in this method.
		/// </param>
		/// <param name="cmos">
		/// Ignored. Not relevant.
		/// </param>
		/// <returns>
		/// Always returns <code>null</code>. 
		/// Since this task does not have a TaskNode to display.
		/// </returns>
		public UserControl CreateViewControl(ICmiExtension extension, CollectionOfICmo cmos)
		{
			// Only the PadTask in this namespace returns a control, so null is expected for this
			// task.
			return null;
		}

		/// <summary>
		/// Returns null. This task is not a canned search.
		/// </summary>
		public ICannedSearch SearchQuery
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// null. This task is not a canned task, and it does not have a TaskNode.
		/// </summary>
		public object SearchOperand
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// false. 
		/// This task is not a canned search.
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
