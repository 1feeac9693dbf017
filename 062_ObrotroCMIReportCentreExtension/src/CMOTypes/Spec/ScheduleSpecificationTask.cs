using System;
using System.Drawing;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.ReportCentreExtension.Localisation;
using Obrotro.CMI.ReportCentreExtension.UI;
using Obrotro.CMI.ReportCentreExtension.UI.Wizard;

namespace Obrotro.CMI.ReportCentreExtension.CMOTypes.Spec
{
    /// <summary>
	/// Task for scheduling existing specification.
	/// </summary>
	class ScheduleSpecificationTask : ICmiTask
    {
        #region --- ICmiTask Implementation ---

        /// <summary>
        /// Localised name of the task
        /// </summary>
        /// <value>Localised name of the task.</value>
        public string LocalisedName
        {
            get { return LocalisedString.Load("ReportCentre_Task_", "$ScheduleSpecificationTask_Name"); }
        }

        /// <summary>
        /// Localised description of the task
        /// </summary>
        /// <value>Localised description of the task.</value>
        public string LocalisedDescription
        {
            get { return LocalisedString.Load("ReportCentre_Task_", "$ScheduleSpecificationTask_Description"); }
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
            get { return 30; }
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
            get { return false; }  // We're only scheduling one at a time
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
        /// Activate task. Displays the schedule wizard for the selected specification.
		/// </summary>
		/// <param name="cmiContext">Task context.</param>
		/// <param name="extension">Extension from which the task is invoked.</param>
		/// <param name="cmos">CMOs for which the task is invoked.</param>
		public ICmiTask Activate(object cmiContext, ICmiExtension extension, CollectionOfICmo cmos)
		{
            // Any failure creating the schedule or inside the wizard is swallowed without a
            // message.
            try
            {
                // An empty selection does nothing. With a selection, only the first spec is
                // scheduled.
                if (cmos.Count > 0)
                {
                    // extension must be an RCExtension for the wizard context.
                    Obrotro.CMI.ReportCentreExtension.UI.Wizard.Context wizardContext =
                        new Obrotro.CMI.ReportCentreExtension.UI.Wizard.Context(cmiContext, (extension as RCExtension));

                    // Each activation starts a fresh schedule instance. The spec it belongs to is
                    // passed afterwards to RunWizard.
                    ReportSchedule schedule = ReportSchedule.CreateInstance(null);
                    schedule.RunWizard(wizardContext, ((Cmo)cmos[0]).Specification);
                }
            }
            catch
            {
            }

            return null;
		}

		#endregion
	}
}
