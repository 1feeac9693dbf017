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
	/// GenerateReportCommonTask class.
	/// This class implements a common task, which is used to start a Generate Report wizard
	/// directly from within the MMC.
	/// The task is accessed from under the CEO's <code>Tasks</code> menu. 
	/// </summary>
	[Serializable]
	internal class GenerateReportCommonTask : ICmiTask
	{
		/// <summary>
		/// A copy of the extension object.
		/// </summary>
		RCExtension m_extension = null;

		/// <summary>
		/// Constructor, sets the arguments to their relevant fields.
		/// </summary>
		public GenerateReportCommonTask(RCExtension extension)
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
			// The as cast gives null for an extension that is not an RCExtension, and that null
			// goes into the context unchecked.
			SpecContext context = new SpecContext(cmiContext, extension as RCExtension);
			// RunNow true and the final Wizard argument true are the only settings that differ
			// from GenerateSpecificationCommonTask. Both tasks set NewSpecification and
			// NamedSpecification to true.
			context.RunNow = true;
			context.NewSpecification = true;
			context.NamedSpecification = true;
			// The title key is specific to this task, so the report wizard and the specification
			// wizard can show different captions.
			context.WizardDefaultTitle = LocalisedString.Load("ReportCentre_Task_", "$GenerateReportCommonTask_WizardTitle");

			// The cast pins the null to the IReportType parameter, so the call keeps binding to
			// this constructor even if another overload accepts a different reference type in that
			// position.
			Form wizard = new Wizard(context, (IReportType) null, true);
			// ShowDialog is modal, so Activate does not return until the user closes the wizard.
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
				return LocalisedString.Load("ReportCentre_Task_", "$GenerateReportCommonTask_Name");
			}
		}

		/// <summary>
		/// Returns the localised tooltip description.
		/// </summary>
		public String LocalisedDescription
		{
			get
			{
				return LocalisedString.Load("ReportCentre_Task_", "$GenerateReportCommonTask_Description");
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
				// Activate ignores theObjects, so multiple selection would add nothing.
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
				// True here, as in the other wizard tasks; the help, download, mail and log tasks
				// return false.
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
				// Empty, never null, as the contract above requires.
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
			// A toolbar task supplies no pad control; only InformationViewTask returns one.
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
	}
}
