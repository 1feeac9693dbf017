using System;
using System.Drawing;
using System.Windows.Forms;

using Obrotro.WinFormsControls.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.ReportCentreExtension.Localisation;

namespace Obrotro.CMI.ReportCentreExtension.CMOTypes.Schedule
{
    
    /// <summary>
	/// Task to delete Schedule.
	/// </summary>
	public class DeleteScheduleTask : ICmiTask
	{
        /// <summary>
        /// Localised name of the task
        /// </summary>
        /// <value>Localised name of the task.</value>
        public string LocalisedName
        {
            get { return LocalisedString.Load("ReportCentre_Task_", "$DeleteScheduleTask_Name"); }
        }

        /// <summary>
        /// Localised description of the task
        /// </summary>
        /// <value>Localised description of the task.</value>
        public string LocalisedDescription
        {
            get { return LocalisedString.Load("ReportCentre_Task_", "$DeleteScheduleTask_Description"); }
        }

        /// <summary>
        /// 32x32 icon representing the task
        /// </summary>
        public Image LargeIcon
        {
            get { return null; }
        }

        /// <summary>
        /// 16x16 icon representing the task
        /// </summary>
        public Image SmallIcon
        {
            get { return null; }
        }

        /// <summary>
        /// Menu location localised name.
        /// </summary>
        /// <value>
        /// Menu location localised name.
        /// </value>
        public string MenuLocationLocalisedName
        {
            get { return ""; }
        }

        /// <summary>
        /// Task priority - used to set importance of individual task in tabular display.
        /// </summary>
        /// <value>Task priority.</value>
        public int TaskPriority
        {
            get { return 100; }
        }

        /// <summary>
        /// Whether task opens in new windows or not.
        /// </summary>
        /// <value>
        /// <c>true</c> if task opens in new windows; otherwise, <c>false</c>.
        /// </value>
        public bool OpensInNewWindows
        {
            get { return false; }
        }

        /// <summary>
        /// Gets the search query.
        /// </summary>
        /// <value>The search query.</value>
        public ICannedSearch SearchQuery
        {
            get { return null; }
        }

        /// <summary>
        /// Gets whether this is a common task
        /// </summary>
        public bool CommonTask
        {
            get { return true; }
        }

        /// <summary>
        /// Gets a value indicating whether [multi select allowed].
        /// </summary>
        /// <value><c>true</c> if [multi select allowed]; otherwise, <c>false</c>.</value>
        public bool MultiSelectAllowed
        {
            // Any number of schedules can be deleted in one activation, behind a single
            // confirmation.
            get { return true; }
        }

        /// <summary>
        /// Creates the view control.
        /// </summary>
        /// <param name="extension">The extension.</param>
        /// <param name="cmos">The cmos.</param>
        public UserControl CreateViewControl(ICmiExtension extension, CollectionOfICmo cmos)
        {
            return null;
        }

        /// <summary>
        /// MMC New Menu's name
        /// </summary>
        public string MMCNewMenuName
        {
            get { return null; }
        }

        /// <summary>
        /// Search operand
        /// </summary>
        public object SearchOperand
        {
            get { return null; }
        }

        /// <summary>
		/// Type of task
		/// </summary>
		public TaskType TaskType
		{
            get { return TaskType.Display; }
		}

        /// <summary>
        /// Activates the specified extension.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="extension">The extension.</param>
        /// <param name="cmos">The cmos.</param>
        public ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo cmos)
        {
            CtxButton okCancel;
            // One selection names the schedule in the prompt. Any other count, including zero,
            // shows the number instead, e.g. "3".
            if (cmos.Count == 1)
            {
                okCancel = CtxMessageBox.Show(
                    String.Format(LocalisedString.Load("ReportCentre_Task_", "$DeleteOneSchedPrompt"), cmos[0].Name),
                    LocalisedString.Load("ReportCentre_Global_", "$MessageDialogCaption"),
                    CtxButton.YES | CtxButton.Cancel, MessageBoxIcon.Warning);
            }
            else
            {
                okCancel = CtxMessageBox.Show(
                    String.Format(LocalisedString.Load("ReportCentre_Task_", "$DeleteManySchedsPrompt"), cmos.Count.ToString()),
                    LocalisedString.Load("ReportCentre_Global_", "$MessageDialogCaption"),
                    CtxButton.YES | CtxButton.Cancel, MessageBoxIcon.Warning);
            }

            // Only an explicit YES deletes. Cancel or closing the box leaves every schedule in
            // place.
            if (okCancel == CtxButton.YES)
            {
                CollectionOfICmo cmosAffected = new CollectionOfICmo();
                // Schedules are deleted by name, one at a time, with no try/catch. If a Delete
                // throws, the exception leaves Activate, later schedules stay, and no change
                // notification is sent.
                foreach (Cmo cmo in cmos)
                {
                    ReportSchedule.Delete(cmo.Name);
                    cmosAffected.Add(cmo);
                }

                // Once the loop finishes, cmosAffected holds every selection, so this test fails
                // only for an empty selection.
                if (cmosAffected.Count > 0)
                {
                    // Notify the MMC snapin that these CMOs have been deleted so it can refresh
                    ((RCExtension)extension).Framework.NoteCmosChanged(cmos, NotificationFlags.Deleted);
                }
            }

            return null;
        }
    }
}
