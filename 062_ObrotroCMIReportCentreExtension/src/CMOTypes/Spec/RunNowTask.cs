using System;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;

using Obrotro.WinFormsControls.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.ReportCentreExtension.Localisation;
using Obrotro.CMI.ReportCentreExtension.UI;
using Obrotro.CMI.ReportCentreExtension.UI.Wizard;
using Obrotro.CMI.ReportCentreExtension.ReportGenerator;


namespace Obrotro.CMI.ReportCentreExtension.CMOTypes.Spec
{

    #region Run Now Task

    /// <summary>
    /// Task to run selected report(s).
    /// </summary>
    public class RunNowTask : ICmiTask
	{
        #region --- ICmiTask Implementation ---

        /// <summary>
        /// Get localised name of the task
        /// </summary>
        /// <value>Localised name of the task.</value>
        public string LocalisedName
        {
            get { return LocalisedString.Load("ReportCentre_Task_", "$RunNowTask_Name"); }
        }

        /// <summary>
        /// Get localised description of the task
        /// </summary>
        /// <value>Localised description of the task.</value>
        public string LocalisedDescription
        {
            get { return LocalisedString.Load("ReportCentre_Task_", "$RunNowTask_Description"); }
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
            get { return 40; }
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
            // Several specs can run in one activation, started one after another.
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
        /// Activate task.
		/// </summary>
		/// <param name="context">Task context.</param>
		/// <param name="extension">Extension from which the task is invoked.</param>
		/// <param name="cmos">CMOs for which the task is invoked.</param>
		public ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo cmos)
		{
            CtxButton okCancel;

            // Starts true and is passed by ref to the prompt. After the prompt closes, it holds
            // the check box state the user left.
            bool showViewReport = true;

            // One selection names the spec. Any other count shows the number instead. Both prompts
            // use the same check box label and default to YES.
            if (cmos.Count == 1)
            {
                okCancel = CtxMessageBox.Show(
                    String.Format(LocalisedString.Load("ReportCentre_Task_", "$RunOneSpecPrompt"), cmos[0].Name),
                    LocalisedString.Load("ReportCentre_Global_", "$MessageDialogCaption"),
                    CtxButton.YES | CtxButton.Cancel, CtxButton.YES, MessageBoxIcon.Question, null, false, null,
                    LocalisedString.Load("ReportCentre_Task_", "$RunOneCheckBoxLabel"), ref showViewReport);
            }
            else
            {
                okCancel = CtxMessageBox.Show(
                    String.Format(LocalisedString.Load("ReportCentre_Task_", "$RunManySpecsPrompt"), cmos.Count.ToString()),
                    LocalisedString.Load("ReportCentre_Global_", "$MessageDialogCaption"),
                    CtxButton.YES | CtxButton.Cancel, CtxButton.YES, MessageBoxIcon.Question, null, false, null,
                    LocalisedString.Load("ReportCentre_Task_", "$RunOneCheckBoxLabel"), ref showViewReport);
            }

            // Only YES runs anything. On Cancel the check box is ignored.
            if (okCancel == CtxButton.YES)
            {
                try
                {
                    // Specs run in selection order. The first exception stops the loop and shows
                    // one error with its message, and later specs don't run.
                    foreach (ICmo icmo in cmos)
                    {
                        Cmo cmo = (Cmo)icmo;
                        Obrotro.CMI.ReportCentreExtension.ReportGenerator.Job.Run(cmo.Specification);
                    }
                }
                catch (Exception exp)
                {
                    CtxMessageBox.Show(LocalisedString.Load("ReportCentre_Error_", "$Specification_RunNow", exp.Message),
                                        LocalisedString.Load("ReportCentre_Global_", "$MessageDialogCaption"),
                                        CtxButton.OK, MessageBoxIcon.Error);
                }

                // Checked even after an error, so the jobs view still opens for specs started
                // before the failure.
                if (showViewReport)
                {
                    // Waits 1000 ms, one second, on the calling thread before opening the jobs
                    // view. On the UI thread the console does not respond meanwhile.
                    Thread.Sleep(1000);
                    (extension as RCExtension).RCCeo.JobsViewTask.ActivateTask();
                }
            }

            return null;
		}

		#endregion
	}

	#endregion
}
