/*
 * Holds the container's comparison results as a shared view task. CompareToConfiguration sets its
 * HotfixConfigurations, MissingHotfixes and ExtraHotfixes before returning it, and display
 * behaviour comes from BaseResultView.
 */
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.HotfixExtension.Localisation;
using Obrotro.CMI.HotfixExtension.Cmos.BaseTasks;
using Obrotro.CMI.HotfixInterface.Data;
using System.Windows.Forms;
using Obrotro.CMI.HotfixExtension.Cmos.HotfixMissing;
using Obrotro.CMI.HotfixExtension.Cmos.HotfixExtra;

namespace Obrotro.CMI.HotfixExtension.Cmos.HotfixContainer.Task
{
    [CmiViewTaskCategoryAttribute("$HotfixViewCategory", "$HotfixViewCategory_Description")]
    public class ResultView : BaseResultView
    {
        //===========================================================================
        // Data Members
        //===========================================================================
        #region Data Members

        private static ResultView s_instance;
        #endregion

        //===========================================================================
        // Methods
        //===========================================================================
        #region Methods

        public ResultView()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// There is only one shared instance, so results from a new comparison replace those from
        /// the previous one.
        /// </summary>
        public static ResultView Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new ResultView();
                }
                return s_instance;
            }
        }

        /// <summary>
        /// Unlike the other container views, this class does not override CommonTask, so the base
        /// class value applies.
        /// </summary>
        public override string MenuLocationLocalisedName
        {
            get
            {
                return LocalisedString.Load("Hotfix_Cmo_", "$View_MenuPath");
            }
        }
        #endregion
    }
}
