using System.Windows;
using System.Windows.Controls;
using Obrotro.WorkflowStudio.Helpers;

namespace WFSManagementUI
{
	/// <summary>
	/// Specifies a page to set the job scheduling.
	/// </summary>
	public partial class SchedulePage : Page, UIHelper.IWizardPage
	{
		private UIHelper.WizardManager wizardManager;
		private JobWizard jobWizard;
		private bool canFinish;
		private bool canGoNext;

		/// <summary>
		/// Creates a new schedule page.
		/// </summary>
		public SchedulePage()
		{
			InitializeComponent();

		}

		#region IWizardPage Members

		/// <summary>
		/// Initializes the page.
		/// </summary>
		/// <param name="wizard"></param>
		/// <param name="extraData"></param>
		public void Initialize(UIHelper.WizardManager wizard, object extraData)
		{
			this.wizardManager = wizard;
			// Must be set before any IsChecked change below, because the Checked handlers use
			// jobWizard.
			jobWizard = (JobWizard)extraData;

            if (jobWizard.Cache.IsUpdateMode)
            {
                RunNow.Content = Properties.Resources.RunOnce;
            }

			if (jobWizard != null)
			{
				this.Title = Properties.Resources.SpecifyJobScheduling;
				
				// Setting IsChecked raises the matching Checked handler, which also sets
				// canFinish, canGoNext and Cache.Schedule.
				switch (jobWizard.Cache.Schedule)
				{
					case ScheduleType.DeployOnly:
						DeployOnly.IsEnabled = true;
						DeployOnly.IsChecked = true;
						break;

					case ScheduleType.RunNow:
						RunNow.IsChecked = true;
						break;

					case ScheduleType.Custom:
						Custom.IsChecked = true;
						break;
				}
			}

			UpdateState();
		}

		/// <summary>
		/// Saves the state.
		/// </summary>
		public void SaveState()
		{
		}

		/// <summary>
		/// Specifies whether the wizard can go to the previous page
		/// </summary>
		public bool CanGoBack
		{
			get { return true; }
		}

		/// <summary>
		/// Specifies whether the wizard can go to the next page
		/// </summary>
		public bool CanGoNext
		{
			get { return canGoNext; }
		}

		/// <summary>
		/// Specifies whether the wizard can finish.
		/// </summary>
		public bool CanFinish
		{
			get { return canFinish; }
		}

		/// <summary>
		/// Specifies whether the wizard operation can be canceled.
		/// </summary>
		public bool CanCancel
		{
			get { return true; }
		}
		#endregion

		private void OnDefineSchedule(object sender, RoutedEventArgs e)
		{
			Obrotro.WorkflowStudio.Helpers.SchedHelper.Win10Task task = new Obrotro.WorkflowStudio.Helpers.SchedHelper.Win10Task(WFSManagementUI.Properties.Resources.NewTaskSchedule);

			byte[] scheduleTemplate = null;
			if (jobWizard.Cache.ScheduleInfo != null)
			{
				scheduleTemplate = jobWizard.Cache.ScheduleInfo;
			}
			// The cached schedule is passed as the template, so the editor opens on the previous
			// definition. A null result leaves the cached one unchanged.
			byte[] taskXML = task.EditTaskProperties("TASK", scheduleTemplate);

			if (taskXML != null)
			{
				jobWizard.Cache.ScheduleInfo = taskXML;
			}

			string summary = task.GetTaskSummary(taskXML);

			ScheduleDescription.Text = summary;

			UpdateCustomState();
		}

		private void OnCustomChecked(object sender, RoutedEventArgs e)
		{
			canFinish = false;
			canGoNext = true;

			if (jobWizard != null)
			{
				jobWizard.Cache.Schedule = ScheduleType.Custom;
			}

			UpdateCustomState();
		}

		/// <summary>
		/// Custom schedule rules. Without ScheduleInfo, neither Next nor Finish is allowed. With
		/// it, Finish is allowed when the workflow has no parameters, and Next when it has some.
		/// </summary>
		private void UpdateCustomState()
		{
			// If scheduleInfo is not null, set the field
			if (jobWizard.Cache.ScheduleInfo != null)
			{
				Obrotro.WorkflowStudio.Helpers.SchedHelper.Win10Task task = new Obrotro.WorkflowStudio.Helpers.SchedHelper.Win10Task(Properties.Resources.NewTaskSchedule);
				string summary = task.GetTaskSummary(jobWizard.Cache.ScheduleInfo);
				ScheduleDescription.Text = summary;
			}

			if (DefineSchedule != null)
			{
				DefineSchedule.IsEnabled = false;
			}

			// If the workflow does not have parameters, we can go straight to finish
			if (!jobWizard.Cache.HasParameters)
			{
				canFinish = true;
				canGoNext = false;
			}

			// Checked after the parameters test so that an undefined custom schedule can never
			// finish.
			if (jobWizard.Cache.ScheduleInfo == null)
			{
				canFinish = false;
				canGoNext = false;
			}

			if (jobWizard.Cache.ScheduleInfo != null && jobWizard.Cache.HasParameters)
			{
				canGoNext = true;
			}

			// UpdateState enables DefineSchedule again while Schedule is Custom. The disable above
			// therefore only holds for the other schedule types.
			UpdateState();
		}

		private void OnRunNowChecked(object sender, RoutedEventArgs e)
		{
			// Run now goes to Next when the workflow has parameters, and straight to Finish when
			// it has none.
			canFinish = false;
			canGoNext = true;

			if (jobWizard != null)
			{
				jobWizard.Cache.Schedule = ScheduleType.RunNow;
			}

			ScheduleDescription.Text = "";

			if (DefineSchedule != null)
			{
				DefineSchedule.IsEnabled = false;
			}

			// If the workflow does not have parameters, we can go straight to finish
			if (!jobWizard.Cache.HasParameters)
			{
				canFinish = true;
				canGoNext = false;	
			}

			UpdateState();
		}

		private void OnDeployChecked(object sender, RoutedEventArgs e)
		{
			// Deploy only always allows Finish and never Next, whatever the parameters.
			canFinish = true;
			canGoNext = false;
            ScheduleDescription.Text = "";

			if (jobWizard != null)
			{
				jobWizard.Cache.Schedule = ScheduleType.DeployOnly;
			}

			UpdateState();
		}

		/// <summary>
		/// Every handler ends here, so wizardManager.UpdateButtonStates runs after each change.
		/// Nothing happens while DefineSchedule is null.
		/// </summary>
		private void UpdateState()
		{
			if (DefineSchedule == null)
			{
				return;
			}

			// Disable the define button for Deploy-only and Run-now
			switch (jobWizard.Cache.Schedule)
			{
				case ScheduleType.DeployOnly:
					DefineSchedule.IsEnabled = false;
					break;

				case ScheduleType.RunNow:
					DefineSchedule.IsEnabled = false;
					break;

				case ScheduleType.Custom:
					DefineSchedule.IsEnabled = true;
					break;
			}

			wizardManager.UpdateButtonStates();
		}
	}
}
