/*
 * Provides a wizard task that opens the profile configuration dialog. Before opening it, the task
 * scans every job returned by Job.Enumerate and refuses with a warning box if any job is still
 * running. The wait cursor is shown only during that scan and is always restored by the finally
 * block, before either returning or showing the dialog. Activate always returns null. The
 * remaining interface members report fixed values: no icons, no view control, no search and no
 * menu placement.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;

using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.ReportCentreExtension.Localisation;
using Obrotro.CMI.ReportCentreExtension.UI.Dialogs;
using Obrotro.CMI.ReportCentreExtension.ReportGenerator;

namespace Obrotro.CMI.ReportCentreExtension.CEO
{
    /// <summary>
    /// Task that opens the profile configuration dialog.
    /// </summary>
    [Serializable]
    internal class ConfigureProfileTask : ICmiTask
    {

        /// <summary>
        /// Show the profile configuration dialog.
        /// The profile cannot be configured while jobs are still running.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="extension"></param>
        /// <param name="cmos"></param>
        public ICmiTask Activate(
            object context, ICmiExtension extension, CollectionOfICmo cmos)
        {
            // Captured before switching to the wait cursor so that the finally block can restore
            // whatever cursor was active.
            System.Windows.Forms.Cursor saveCursor = 
                 System.Windows.Forms.Cursor.Current;
            try
            {
                System.Windows.Forms.Cursor.Current = 
                    System.Windows.Forms.Cursors.WaitCursor;

                // Do not allow profile configuration while jobs are running
                foreach (Job job in Job.Enumerate ())
                {
                    // A job counts as running when it has a status that is neither failed nor
                    // complete; jobs with a null status are passed over, so they never block
                    // configuration.
                    if (job.Status != null && !job.Status.Failed && 
                        !job.Status.IsComplete)
                    {
                        CtxMessageBox.Show (
                            LocalisedString.Load ("ReportCentre_Global_",
                            "$JobsStillRunning"),
                             LocalisedString.Load ("ReportCentre_Global_",
                                                   "$MessageDialogCaption"),
                             CtxButton.OK,
                             CtxButton.OK,
                             MessageBoxIcon.Exclamation);
                        // Returning inside the try still runs the finally block, so the cursor is
                        // restored on this path too.
                        return null;
                    }
                }
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = saveCursor; 
            }
    
            // Reached only when no running job was found; the dialog is shown modally and its
            // result is not examined.
            ProfileConfiguration pc = new ProfileConfiguration ();

            pc.ShowDialog ();

            return null;
        }

        #region ITask Members

        public string LocalisedName {
            get {
                return LocalisedString.Load ("ReportCentre_Task_",
                    "$ProfileConfigurationName");
            }
        }

        public string LocalisedDescription {
            get {
                return LocalisedString.Load (
                                      "ReportCentre_Task_", 
                                      "$ProfileConfigurationDescription"
                                      );
            }
        }

        public Image LargeIcon {
            get {
                return null;
            }
        }

        public Image SmallIcon {
            get {
                return null;
            }
        }

        public TaskType TaskType {
            get {
                return TaskType.Wizard;
            }
        }

        public int TaskPriority {
            get {
                // Fixed ordering value reported to the framework for this task.
                return 80;
            }
        }

        public bool MultiSelectAllowed {
            get {
                return false;
            }
        }

        public bool CommonTask {
            get {
                return false;
            }
        }

        public string MenuLocationLocalisedName {
            get {
                return "";
            }
        }

        public string MMCNewMenuName {
            get {
                return null;
            }
        }

        public UserControl CreateViewControl(ICmiExtension extension,
            CollectionOfICmo cmos)
        {
            return null;
        }

        public ICannedSearch SearchQuery {
            get {
                return null;
            }
        }

        public object SearchOperand {
            get {
                return null;
            }
        }

        public bool OpensInNewWindows {
            get {
                return false;
            }
        }

        #endregion ITask Members
    }
}
