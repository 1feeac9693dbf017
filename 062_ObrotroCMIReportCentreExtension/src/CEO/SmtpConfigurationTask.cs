namespace Obrotro.CMI.ReportCentreExtension.CEO
{
	#region

	using System;
	using System.Drawing;
	using System.Windows.Forms;

	using CmiInterface;

	using ReportCentreExtension.UI.Dialogs;

	using Localisation;

	#endregion

	/// <summary>
	/// SmtpConfigurationTask class.
	/// This class implements a common task, which is used to configure the settings 
	/// required for sending e-mails.
	/// </summary>
	[Serializable]
	internal class SmtpConfigurationTask : ICmiTask
	{
		/// <summary>
		/// A copy of the extension object.
		/// </summary>
		RCExtension m_extension = null;

		/// <summary>
		/// Constructor, sets the arguments to their relevant fields.
		/// </summary>
		public SmtpConfigurationTask(RCExtension extension)
		{
			m_extension = extension;
		}

		/// <summary>
		/// This method displays the <code>SMTP Configuration</code> wizard 
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="extension">
		/// Reference to the extension that owns this task. 
		/// This is generally used to get a reference to the extensionCache for the extension and CEO for getting CEO-scope variables
		/// </param>
		/// <param name="theObjects">
		/// (Not relevant) 
		/// Since this class is a common task, theObjects only ever contains 1 item.  
		/// This contains a reference to the Objects of the page upon which the task was started
		/// </param>
		/// <returns>null.</returns>
		/// <seealso cref="SmtpConfiguration"/>
		public ICmiTask Activate(Object context, ICmiExtension extension, CollectionOfICmo theObjects)
		{
			// Configure is static and receives neither the context nor the extension, so this task
			// does the same thing whatever page or extension starts it.
			SmtpConfiguration.Configure();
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
				return LocalisedString.Load("ReportCentre_Task_", "$SmtpConfigurationName");
			}
		}

		/// <summary>
		/// Returns the localised tooltip description.
		/// </summary>
		public String LocalisedDescription
		{
			get
			{
				return LocalisedString.Load("ReportCentre_Task_", "$SmtpConfigurationDescription");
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
				// A toolbar task whose CommonTask is false, like the help, download and log tasks.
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
				//order = 95
				return 95;
			}
		}

		/// <summary>
		/// True if the task can be invoked on multiple Cmos in the view or explorer, false if multipe selection is not allowed.
		/// </summary>
		public Boolean MultiSelectAllowed
		{
			get
			{
				// Activate reads no selected objects, so single selection is enough.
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
				// False, matching the download and log tasks.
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
				// Empty, never null, per the contract above.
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
			// Only the PadTask here supplies a control.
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
