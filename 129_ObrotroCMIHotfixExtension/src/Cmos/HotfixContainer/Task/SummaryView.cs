/*
 * Exposes the container's summary view as a shared task in the hotfix view category. Its behaviour
 * is inherited from BaseSummaryView, and only the menu location and the non-common flag are set
 * here.
 */
using Obrotro.CMI.CmiInterface;

using Obrotro.CMI.HotfixExtension.Localisation;
using Obrotro.CMI.HotfixExtension.Cmos.BaseTasks;
using Obrotro.CMI.HotfixInterface.Data;

namespace Obrotro.CMI.HotfixExtension.Cmos.HotfixContainer.Task
{
    [CmiViewTaskCategoryAttribute("$HotfixViewCategory", "$HotfixViewCategory_Description")]
    public class SummaryView : BaseSummaryView
    {
        //===========================================================================
        // Data Members
        //===========================================================================
        #region Data Members

        private static SummaryView s_instance;
        #endregion

        //===========================================================================
        // Methods
        //===========================================================================
        #region Methods

        public SummaryView()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Created on first access and then reused for every later request.
        /// </summary>
        public static SummaryView Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new SummaryView();
                }
                return s_instance;
            }
        }

        public override string MenuLocationLocalisedName
        {
            get
            {
                // Shares its key with DetailedView and ResultView, so the three views appear under
                // one menu path.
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
