/*
 * Edits the stored schedule behind the first selected schedule CMO. Activate finds the schedule by
 * the CMO's name and checks that its specification still exists. It then runs the schedule's edit
 * with a new wizard context and tells the framework what changed. A missing specification or a
 * missing schedule produces a localised error box. A missing schedule also triggers a full
 * refresh, and Activate always returns null.
 */
using System.Drawing;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;

using Obrotro.WinFormsControls.Forms;

using Obrotro.CMI.ReportCentreExtension.Localisation;


namespace Obrotro.CMI.ReportCentreExtension.CMOTypes.Schedule
{
	/// <summary>
	/// Edit Task object for a schedule.
	/// </summary>
	class EditScheduleTask : ICmiTask
	{
		#region ICmiTask members
		public string LocalisedName
		{
			get { return LocalisedString.Load("ReportCentre_Task_", "$EditScheduleTask_Name"); }
		}

		public string LocalisedDescription
		{
			get { return LocalisedString.Load("ReportCentre_Task_", "$EditScheduleTask_Description"); }
		}

		public Image LargeIcon
		{
			get { return null; }
		}

		public Image SmallIcon
		{
			get { return null; }
		}

		public string MenuLocationLocalisedName
		{
			get { return ""; }
		}

		public int TaskPriority
		{
			get { return 200; }
		}

		public bool OpensInNewWindows
		{
			get { return false; }
		}

		public ICannedSearch SearchQuery
		{
			get { return null; }
		}

		public bool CommonTask
		{
			get { return true; }
		}

		public bool MultiSelectAllowed
		{
			get { return false; }
		}

		public UserControl CreateViewControl(ICmiExtension extension, CollectionOfICmo cmos)
		{
			return null;
		}

		public string MMCNewMenuName
		{
			get { return null; }
		}

		public object SearchOperand
		{
			get { return null; }
		}

		public TaskType TaskType
		{
			get { return TaskType.Both; }
		}

		public ICmiTask Activate(object cmiContext, ICmiExtension extension, CollectionOfICmo cmos)
		{
			// This is a direct cast of the first item. MultiSelectAllowed is false, so a single
			// schedule CMO is expected.
			Cmo cmo = (Cmo)cmos[0];

			ReportSchedule schedule = ReportSchedule.Find(cmo.Name);
			if (schedule != null)
			{
				// The specification is looked up by the schedule's report type class name together
				// with its specification name.
				if (ReportSpecification.Exists(schedule.ReportTypeClassName, schedule.SpecificationName))
				{
					bool edited;
                    Obrotro.CMI.ReportCentreExtension.UI.Wizard.Context wizardContext = new Obrotro.CMI.ReportCentreExtension.UI.Wizard.Context(cmiContext, extension as RCExtension);
					schedule.Edit(wizardContext, out edited);
					// After an edit, all CMOs are refreshed and the schedules view task is
					// activated again.
					if (edited)
					{
						(extension as RCExtension).Framework.NoteCmosChanged(cmos, NotificationFlags.RefreshAll);
						(extension as RCExtension).RCCeo.SchedulesViewTask.ActivateTask();
					}
					else
					{
						// Without an edit, the CMO still reloads from the stored schedule so its
						// columns show current values, and only the Renamed notification is sent.
						cmo.Reload();
						(extension as RCExtension).Framework.NoteCmosChanged(cmos, NotificationFlags.Renamed);
					}
				}
				else
				{
					string dlgCaption  = LocalisedString.Load("ReportCentre_Global_", "$MessageDialogCaption");
					string msgText     = LocalisedString.Load("ReportCentre_Error_", "$ScheduleSpecification_NotFound");

					CtxMessageBox.Show
					(   msgText,
						dlgCaption,
						CtxButton.OK,
						MessageBoxIcon.Error
					);
				}
				// The schedule is closed whether or not its specification was found.
				schedule.Close();
			}
			else
			{
                string dlgCaption = LocalisedString.Load("ReportCentre_Global_", "$MessageDialogCaption");
                // The CMO name is passed into the message. The full refresh that follows lets the
                // framework re-read the schedule list.
                string msgText = LocalisedString.Load("ReportCentre_Error_", "$Schedule_NotFound", cmo.Name);

				CtxMessageBox.Show
					(   msgText,
					dlgCaption,
					CtxButton.OK,
					MessageBoxIcon.Error
					);

				(extension as RCExtension).Framework.NoteCmosChanged(cmos, NotificationFlags.RefreshAll);
			}

			// Returning null hands no follow-on task back to the caller.
			return null;
		}
		#endregion
	}
}
