namespace Obrotro.CMI.ReportCentreExtension.CEO
{
	#region

	using System;
	using System.Drawing;
	using System.Windows.Forms;

	using CmiInterface;

	using Obrotro.CMI.ReportCentre.Interface;

	using Localisation;

	using UI.Wizard;

	#endregion

	/// <summary>
	/// GenerateSpecificationCommonTask class.
	/// This class implements a common task, which is used to start a Generate 
	/// Specification wizard directly from within the MMC.
	/// The task is accessed from under the CEO's <code>Tasks</code> menu.
	/// </summary>
	[Serializable]
	internal
		class
		GenerateSpecificationCommonTask : ICmiTask
	{
		/// <summary>
		/// Set by the constructor; Activate works from its extension parameter instead of this
		/// field.
		/// </summary>
		RCExtension m_extension = null;

		public GenerateSpecificationCommonTask(RCExtension extension)
		{
			m_extension = extension;
		}

		/// <summary>
		/// This method creates the <code>SpecContext</code> object and starts the
		/// <code>Wizard</code>, displaying it as a Dialog.
		/// </summary>
		/// <param name="cmiContext">The cmiContext returned from the hosting environment.</param>
		/// <param name="extension">Reference to the extension that owns this task. This is generally used to get a reference to the extensionCache for the extension and CEO for getting CEO-scope variables</param>
		/// <param name="theObjects">(Not relevant) Since this class is a common task, theObjects only ever contains 1 item.  This contains a reference to the Objects of the page upon which the task was started</param>
		/// <returns>null.</returns>
		public ICmiTask Activate(Object cmiContext, ICmiExtension extension, CollectionOfICmo theObjects)
		{
			// A non-RCExtension extension becomes null through the as cast and is passed on
			// unchecked.
			SpecContext context = new SpecContext(cmiContext, extension as RCExtension);
			// False here, and false as the final Wizard argument, are what separate this task from
			// GenerateReportCommonTask, which sets both to true.
			context.RunNow = false;
			context.NewSpecification = true;
			context.NamedSpecification = true;
			// Uses a title key distinct from the report task's, so each wizard can carry its own
			// caption.
			context.WizardDefaultTitle = LocalisedString.Load("ReportCentre_Task_", "$GenerateSpecificationCommonTask_WizardTitle");

			// Casting null to IReportType selects the constructor by that parameter type.
			Form wizard = new Wizard(context, (IReportType) null, false);
			// Modal, so Activate returns only after the wizard is closed.
			wizard.ShowDialog();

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
				return LocalisedString.Load("ReportCentre_Task_", "$GenerateSpecificationCommonTask_Name");
			}
		}

		/// <summary>
		/// Returns the localised tooltip description.
		/// </summary>
		public String LocalisedDescription
		{
			get
			{
				return LocalisedString.Load("ReportCentre_Task_", "$GenerateSpecificationCommonTask_Description");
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
			get
			{
				//order = 50
				return 50;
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
				// True, matching the other two wizard tasks.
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
				// Empty rather than null, since the contract forbids null.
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
			// Not a pad task, so no control is created.
			return null;
		}

		/// <summary>
		/// Not used, since this task is not a canned search and does not result in the display of a view.
		/// </summary>
		public ICannedSearch SearchQuery
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Not used. Return null.
		/// </summary>
		public object SearchOperand
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Not used, since this task is not a canned search, and thus does not result a view being displayed.
		/// </summary>
		public bool OpensInNewWindows
		{
			get
			{
				return false;
			}
		}
	} //class GenerateSpecificationCommonTask
}
