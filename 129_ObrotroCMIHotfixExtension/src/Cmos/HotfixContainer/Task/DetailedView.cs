/*
 * Exposes the container's detailed view as a shared task. Its behaviour comes from
 * BaseDetailedView, and this class only supplies the menu location and marks the task as not
 * common.
 */
using Obrotro.CMI.CmiInterface;
using System.Windows.Forms;

using Obrotro.CMI.HotfixExtension.Localisation;
using Obrotro.CMI.HotfixExtension.Dialogs;
using Obrotro.CMI.HotfixExtension.HotfixLibraryWorker;
using Obrotro.CMI.HotfixExtension.Cmos.BaseTasks;

namespace Obrotro.CMI.HotfixExtension.Cmos.HotfixContainer.Task
{
    /// <summary>
    /// Resource keys for the view category name and its description, shared with ResultView and
    /// SummaryView.
    /// </summary>
    [CmiViewTaskCategoryAttribute("$HotfixViewCategory", "$HotfixViewCategory_Description")]
    public class DetailedView : BaseDetailedView
    {
        //===========================================================================
        // Data Members
        //===========================================================================
        #region Data Members

        private static DetailedView s_instance;
        #endregion

        //===========================================================================
        // Methods
        //===========================================================================
        #region Methods

        public DetailedView()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Created on first access; later calls return the same object.
        /// </summary>
        public static DetailedView Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new DetailedView();
                }
                return s_instance;
            }
        }

        public override string MenuLocationLocalisedName
        {
            get
            {
                // Same resource key as ResultView and SummaryView, so all three views share one
                // menu path.
                return LocalisedString.Load("Hotfix_Cmo_", "$View_MenuPath");
            }
        }
        /// <summary>
        /// Overrides the base value with false.
        /// </summary>
        public override bool CommonTask { get { return false; } }
        #endregion
    }
}
