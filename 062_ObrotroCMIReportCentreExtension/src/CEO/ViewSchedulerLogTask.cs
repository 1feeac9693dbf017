namespace Obrotro.CMI.ReportCentreExtension.CEO
{
	#region

	using System;
	using System.Drawing;
	using System.Windows.Forms;

	using CmiInterface;

	using TaskScheduler;

	using Localisation;

	using Obrotro.WinFormsControls.Forms;
	using System.IO;
	using System.Diagnostics;
	using System.ComponentModel;

	#endregion

	/// <summary>
	/// Launch the scheduler log (if present)
	/// </summary>
	[Serializable]
	internal class ViewSchedulerLogTask : ICmiTask
	{
		/// <summary>
		/// A copy of the extension object.
		/// </summary>
		RCExtension m_extension = null;

		/// <summary>
		/// Constructor, sets the arguments to their relevant fields.
		/// </summary>
		public ViewSchedulerLogTask(RCExtension extension)
		{
			m_extension = extension;
		}

		/// <summary>
		/// Opens the task scheduler log, if its location can be found.
		/// </summary>
		/// <returns>null.</returns>
		public ICmiTask Activate(Object context, ICmiExtension extension, CollectionOfICmo theObjects)
		{
			OperatingSystem os = Environment.OSVersion;
			// On a major version of 6 or higher, only the message is shown. Scheduler.LogPath is
			// never read on that path.
			if(os.Version.Major >= 6)
			{
				// Windows Vista or later
				CtxMessageBox.Show(LocalisedString.Load("ReportCentre_Task_", "$ViewSchedulerLog_NoLongerSupported"),
					LocalisedString.Load("ReportCentre_Task_", "$ViewSchedulerLogName"), CtxButton.OK,
					MessageBoxIcon.Information);
				return null;
			}

			// The check below treats an empty path as an unknown location. The path must be
			// non-null, because Length is read without a null test.
			String path = Scheduler.LogPath;
			if(path.Length > 0)
			{
				// The outer catch handles only Win32Exception. Any other exception from the probe
				// or from Start, except UnauthorizedAccessException, leaves Activate.
				try
				{
					Process process = new Process();
					// The process is prepared first, but it is started only after the file probe
					// below succeeds.
					process.StartInfo = new ProcessStartInfo(path);

					// Test for existence and valid permissions
					try
					{
						// Read access with FileShare.ReadWrite lets the probe succeed while
						// another process still has the log open for writing.
						using(FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
						{
							if(file != null)
							{
								file.Close();
							}
						}
					}
					catch(UnauthorizedAccessException)
					{
						CtxMessageBox.Show(LocalisedString.Load("ReportCentre_Task_", "$TaskSchedulerAccessDenied"),
							LocalisedString.Load("ReportCentre_Global_", "$MessageDialogCaption"), CtxButton.OK,
							CtxButton.OK, MessageBoxIcon.Exclamation);
						return null;
					}
					catch(FileNotFoundException notFound)
					{
						CtxMessageBox.Show(LocalisedString.Load("ReportCentre_Task_", "$ViewSchedulerLog_CannotOpenLog", notFound.Message),
							LocalisedString.Load("ReportCentre_Global_", "$MessageDialogCaption"), CtxButton.OK,
							CtxButton.OK, MessageBoxIcon.Exclamation);
						return null;
					}

					// With a bare path the shell opens the log in whatever program is associated
					// with the file, which is why OpensInNewWindows returns true.
					process.Start();
				}
				catch(Win32Exception exception)
				{
					string message;
					if(exception.NativeErrorCode == 2)
					{
						message = LocalisedString.Load("ReportCentre_Task_", "$TaskSchedulerAccessDenied");
					}
					else
					{
						// The system error text is passed with the key, so the dialog can show why
						// the shell could not open the file.
						message = LocalisedString.Load("ReportCentre_Task_", "$ViewSchedulerLog_CannotOpenLog", exception.Message);
					}

					CtxMessageBox.Show(message, LocalisedString.Load("ReportCentre_Global_", "$MessageDialogCaption"), CtxButton.OK,
						CtxButton.OK, MessageBoxIcon.Exclamation);
				}
			}
			else
			{
				// Reached only when LogPath is empty; no file access or process start is tried.
				CtxMessageBox.Show(LocalisedString.Load("ReportCentre_Task_", "$ViewSchedulerLog_CannotFindLocation"),
					LocalisedString.Load("ReportCentre_Global_", "$MessageDialogCaption"), CtxButton.OK, CtxButton.OK,
					MessageBoxIcon.Exclamation);
			}

			return null;
		}

		/// <summary>
		/// Returns the localised name of the task.
		/// </summary>
		public String LocalisedName
		{
			get
			{
				return LocalisedString.Load("ReportCentre_Task_", "$ViewSchedulerLogName");
			}
		}

		/// <summary>
		/// Returns the localised tooltip description.
		/// </summary>
		public String LocalisedDescription
		{
			get
			{
				return LocalisedString.Load("ReportCentre_Task_", "$ViewSchedulerLogDescription");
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
				//order = 90
				return 90;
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
		/// Returns true.
		/// </summary>
		public bool OpensInNewWindows
		{
			get
			{
				// True only for this task among those here, because the log opens outside the
				// console.
				return true;
			}
		}
	}
}
