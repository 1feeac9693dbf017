namespace Obrotro.CMI.ReportCentreExtension.CEO
{
	#region

	using System;
	using System.Drawing;
	using System.Windows.Forms;

	using CmiInterface;

	using Obrotro.CMI.ReportCentreExtension.Localisation;

	using Obrotro.WinFormsControls.Forms;

	using UI.Wizard;

	#endregion

	/// <summary>
	/// CreateScheduleCommonTask class.
	/// This class implements a common task, which is used for creating task
	/// schedules.
	/// The task is accessed from under the CEO's <code>Tasks</code> menu.
	/// </summary>
	[Serializable]
	internal class CreateScheduleCommonTask : ICmiTask
	{
		/// <summary>
		/// A copy of the extension object.
		/// </summary>
		RCExtension m_extension = null;

		/// <summary>
		/// Constructor, sets the arguments to their relevant fields.
		/// </summary>
		public CreateScheduleCommonTask(RCExtension extension)
		{
			m_extension = extension;
		}

		/// <summary>
		/// This method creates the <code>ReportSchedule</code> wizard, fills it
		/// with default values and displays it.
		/// </summary>
		/// <param name="cmiContext">The cmiContext returned from the hosting environment.</param>
		/// <param name="extension">Reference to the extension that owns this task. This is generally used to get a reference to the extensionCache for the extension and CEO for getting CEO-scope variables</param>
		/// <param name="theObjects">(Not relevant) Since this class is a common task, theObjects only ever contains 1 item.  This contains a reference to the Objects of the page upon which the task was started</param>
		/// <returns>null.</returns>
		public ICmiTask Activate(Object cmiContext, ICmiExtension extension, CollectionOfICmo theObjects)
		{
			// Only an UnauthorizedAccessException raised while the wizard is created or run
			// becomes the access-denied message box. Activate returns null on every path.
			try
			{
				// The as cast yields null when the host passes an extension that is not an
				// RCExtension. The context is then built with a null extension instead of failing
				// at this line.
				Context context = new Context(cmiContext, extension as RCExtension); //Create wizard context

				// The wizard gets only the context. Nothing from theObjects reaches it, so the
				// selection on the page has no effect on what is scheduled.
				ReportSchedule wizard = ReportSchedule.CreateInstance(null);
				//Run the wizard.
				wizard.RunWizard(context, null);
			}
			catch(UnauthorizedAccessException)
			{
				CtxMessageBox.Show(LocalisedString.Load("ReportCentre_Task_", "$TaskSchedulerAccessDenied"),
					LocalisedString.Load("ReportCentre_Global_", "$MessageDialogCaption"), CtxButton.OK,
					CtxButton.OK, MessageBoxIcon.Exclamation);
			}
			catch(Exception)
			{
			}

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
				return LocalisedString.Load("ReportCentre_Task_", "$CreateScheduleCommonTask_Name");
			}
		}

		/// <summary>
		/// Returns the localised tooltip description.
		/// </summary>
		public String LocalisedDescription
		{
			get
			{
				return LocalisedString.Load("ReportCentre_Task_", "$CreateScheduleCommonTask_Description");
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
				//common task
				return TaskType.ToolBarTask;
			}
		}

		/// <summary>
		/// Returns the Task Priority. This is the ordering of the task.
		/// </summary>
		public int TaskPriority
		{
			// Priorities across these tasks: help 10, schedule 30, specification 50, scheduler log
			// 90, mail 95, report and download 100 each, information pane 1000.
			get
			{
				//order = 30
				return 30;
			}
		}

		/// <summary>
		/// True if the task can be invoked on multiple Cmos in the view or explorer, false if multipe selection is not allowed.
		/// </summary>
		public Boolean MultiSelectAllowed
		{
			get
			{
				// Activate never reads theObjects, so a single selection is all this task needs.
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
				// The three wizard tasks and InformationViewTask return true. The help, download,
				// mail and log tasks return false.
				return true;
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
				// Empty rather than null, because the contract above allows an empty value but not
				// a null one.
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
			// Null because TaskType is ToolBarTask. Only InformationViewTask, a PadTask, builds a
			// control here.
			return null;
		}

		/// <summary>
		/// Not used for Task Schedule.
		/// </summary>
		public ICannedSearch SearchQuery
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Not used for Task Schedule.
		/// </summary>
		public object SearchOperand
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Not used for Task Schedule.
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
