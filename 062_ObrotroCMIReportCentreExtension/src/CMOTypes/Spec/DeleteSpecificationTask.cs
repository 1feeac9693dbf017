using System;
using System.Windows.Forms;
using System.Drawing;

using Obrotro.WinFormsControls.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.ReportCentreExtension.Localisation;

namespace Obrotro.CMI.ReportCentreExtension.CMOTypes.Spec
{
	#region Delete Spec Task

	/// <summary>
	/// Task to delete specification.
	/// </summary>
	public class DeleteSpecificationTask : ICmiTask
    {
        #region --- ICmiTask Implementation ---

        /// <summary>
        /// Localised name of the task
        /// </summary>
        /// <value>Localised name of the task.</value>
        public string LocalisedName
        {
            get { return LocalisedString.Load("ReportCentre_Task_", "$DeleteSpecificationTask_Name"); }
        }

        /// <summary>
        /// Localised description of the task
        /// </summary>
        /// <value>Localised description of the task.</value>
        public string LocalisedDescription
        {
            get { return LocalisedString.Load("ReportCentre_Task_", "$DeleteSpecificationTask_Description"); }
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
            // Relative values across this type's tasks: Delete 20, Schedule 30, Run Now 40, Copy
            // 50, Edit 60.
            get { return 20; }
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

        #endregion

        #region --- Public Methods ---

        /// <summary>
		/// Activate task. Deletes the selected specifications and their schedules.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="extension"></param>
		/// <param name="cmos"></param>
		public ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo cmos)
		{
            CtxButton okCancel;
            // One selection names the spec in the prompt. Any other count shows the number, e.g.
            // "4".
            if (cmos.Count == 1)
            {
                okCancel = CtxMessageBox.Show(
                    String.Format(LocalisedString.Load("ReportCentre_Task_", "$DeleteOneSpecPrompt"), ((Cmo)cmos[0]).Name),
                    LocalisedString.Load("ReportCentre_Global_", "$MessageDialogCaption"),
                    CtxButton.YES | CtxButton.Cancel, MessageBoxIcon.Warning);
            }
            else
            {
                okCancel = CtxMessageBox.Show(
                    String.Format(LocalisedString.Load("ReportCentre_Task_", "$DeleteManySpecsPrompt"), cmos.Count.ToString()),
                    LocalisedString.Load("ReportCentre_Global_", "$MessageDialogCaption"),
                    CtxButton.YES | CtxButton.Cancel, MessageBoxIcon.Warning);
            }

            // Only an explicit YES deletes anything.
            if (okCancel == CtxButton.YES)
            {
                // An exception ends the loop; specs already deleted are still reported and the
                // error is shown.
                CollectionOfICmo cmosAffected = new CollectionOfICmo();
                try
                {
                    foreach (Cmo cmo in cmos)
                    {
                        // Only when the spec file is deleted does the CMO count as affected and
                        // its schedules get removed. A spec whose file stays keeps both its
                        // schedules and its list entry.
                        if (cmo.Specification.DeleteFile())
                        {
                            cmosAffected.Add(cmo);

                            // Remove the Schedule File
                            // Find schedule information based on command line
                            //
                            foreach (ReportSchedule schedule in ReportSchedule.Schedules)
                            {
                                // Schedules are matched on the spec name with case-sensitive
                                // string Equals. Every matching schedule is deleted, not just the
                                // first.
                                if (schedule.SpecificationName.Equals(cmo.Name))
                                {
                                    ReportSchedule.Delete(schedule.Name);
                                }
                            }
                        }
                    }

                    // Only specs actually deleted are reported. If none were, no notification is
                    // sent.
                    if (cmosAffected.Count > 0)
                    {
                        // Notify the MMC snapin that these CMOs have been deleted so it can refresh
                        (extension as RCExtension).Framework.NoteCmosChanged(cmosAffected, NotificationFlags.Deleted);
                    }
                }
                catch (Exception ex)
                {
                    if (cmosAffected.Count > 0)
                    {
                        (extension as RCExtension).Framework.NoteCmosChanged(cmosAffected, NotificationFlags.Deleted);
                    }
                    CtxMessageBox.Show(ex.Message,
                        LocalisedString.Load("ReportCentre_Global_", "$MessageDialogCaption"),
                        CtxButton.OK, MessageBoxIcon.Error);
                }
            }

            return null;
		}

		#endregion
	}

	#endregion
}
