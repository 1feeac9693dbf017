/*
 * Runs the compare-to-configuration task for one selected container. It opens CompareWizard on the
 * framework's tree nodes for that object. When the wizard ends with OK, it copies the wizard's
 * results into the shared ResultView and returns that view as the next task. A notice about
 * switching views can appear first, and an information message follows when nothing is missing or
 * extra.
 */
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.HotfixExtension.Cmos.BaseTasks;
using Obrotro.CMI.HotfixExtension.Dialogs;
using Obrotro.CMI.HotfixExtension.Localisation;
using Obrotro.CMI.HotfixExtension.Wizard;
using Obrotro.WinFormsControls.Forms;
using System.Collections.Specialized;
using System.Windows.Forms;

namespace Obrotro.CMI.HotfixExtension.Cmos.HotfixContainer.Task
{
    public class CompareToConfiguration : BaseCompareToConfiguration
    {
        //===========================================================================
        // Data Members
        //===========================================================================
        #region Data Members

        private static CompareToConfiguration s_instance;
        #endregion

        //===========================================================================
        // Methods
        //===========================================================================
        #region Methods

        public CompareToConfiguration()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Created on first access and reused afterwards, so every caller shares one task object.
        /// </summary>
        public static CompareToConfiguration Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new CompareToConfiguration();
                }
                return s_instance;
            }
        }

        #endregion

        #region ICmiTask members
        public override ICmiTask Activate(
            object context, 
            ICmiExtension extension, 
            CollectionOfICmo theObjects, 
            StringCollection path, 
            ICmiFramework2 framework)
        {
            // Exactly one selected object is expected, and only theObjects[0] is passed to the
            // framework.
            HotfixExtension.Trace.Assert(theObjects.Count == 1, "Cmo count is not one");

            CollectionOfCmoTreeNode baseConfigurationNodes = framework.GetCmoTreeNodesForObject(theObjects[0]);
            CompareWizard compareWizard = new CompareWizard(baseConfigurationNodes, false);
            // Any result other than OK, such as a cancel, skips everything below and returns null.
            DialogResult compareResult = compareWizard.ShowDialog();            
            if (compareResult == DialogResult.OK)
            {
                // The notice is shown only while the saved flag is false. Its "do not show" choice
                // is stored only when that dialog itself closes with OK.
                if (!HotfixExtension.Extension.PersistentData.DoNotShowViewSwitchMessage)
                {
                    SwitchingToResult switchingToResult = new SwitchingToResult();
                    if (switchingToResult.ShowDialog() == DialogResult.OK)
                    {
                        HotfixExtension.Extension.PersistentData.DoNotShowViewSwitchMessage = switchingToResult.DoNotShow;
                    }
                }
                
                // Set the result values
                ResultView.Instance.HotfixConfigurations = compareWizard.HotfixConfigurations;
                ResultView.Instance.MissingHotfixes = compareWizard.MissingHotfixes;
                ResultView.Instance.ExtraHotfixes = compareWizard.ExtraHotfixes;

                // When both lists are empty, the results are still stored and ResultView is still
                // returned. The message only tells the user that no difference was found.
                if (compareWizard.MissingHotfixes.Count == 0 && compareWizard.ExtraHotfixes.Count == 0)
                {
                    string title = LocalisedString.Load("Hotfix_Global_", "$ErrorTitle");
                    string msg = LocalisedString.Load("Hotfix_Global_", "$ComparisonNoDifference");
                    CtxMessageBox.Show(msg,
                        title,
                        CtxButton.OK,
                            MessageBoxIcon.Information);
                }
                // The view was filled before this return, so it already holds the new results.
                // Because it is a single shared object, each comparison replaces the results of
                // the previous one.
                return ResultView.Instance;
            }
            return null;
        }

        public override string MenuLocationLocalisedName
        {
            get
            {
                return LocalisedString.Load("Hotfix_Cmo_", "$ComparisonTask_MenuPath");
            }
        }
        public override bool CommonTask { get { return false; } }
        #endregion
    }
}
