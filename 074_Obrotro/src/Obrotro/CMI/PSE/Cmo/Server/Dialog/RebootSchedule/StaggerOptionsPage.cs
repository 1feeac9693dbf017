using System.Windows.Forms;

using Obrotro.CMI.PSE.Core.Classes.UIController;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.PSE.Core.Classes;
using ButtonHandler = Obrotro.CMI.PSE.Core.Classes.ButtonHandler;
using Obrotro.CMI.PSE.Core;

namespace Obrotro.CMI.PSE.Cmo.Server.Dialog.RebootSchedule
{
    public partial class StaggerOptionsPage : PageBase
    {
        /// <summary>
        /// Stays null when the parameterless constructor is used. PageValidate on Next needs it to
        /// be set.
        /// </summary>
        SetRSWizard m_wizard;

        public StaggerOptionsPage()
        {
            InitializeComponent();
            AddUiController();
            // Setup Radio Button groups for accessibility.
            ButtonHandler.CreateButtonGroup(u_staggerFixedRadio, u_staggerOverWeekRadio);
        }

        /// <summary>
        /// Creates a StaggerOptionsPage control to be added into a Wizard.
        /// </summary>
        /// <remarks>The page keeps a reference to the containing Wizard so that it can tell the Wizard which
        /// stagger page to show for the option the user chose.</remarks>
        /// <param name="rsData">The reboot schedule data bound to the stagger options.</param>
        /// <param name="wizard">Reference to the SetRSWizard class that holds this StaggerOptionsPage control.</param>
        public StaggerOptionsPage(SetRSData rsData, SetRSWizard wizard)
            : this()
        {
            m_wizard = wizard;
            setRsDataBindingSource.DataSource = rsData;
        }

        private void AddUiController()
        {
            UIController uiController = new UIController();
            uiController.Add(u_staggerOverWeekRadio, "Checked", UIController.Delegates.RadioButtonToTabStop).Add(u_timeSlotsInfoLbl);
            uiController.Add(u_staggerFixedRadio, "Checked", UIController.Delegates.RadioButtonToTabStop).Add(u_staggerInfoLbl);
            uiController.InitializeController();

            u_timeSlotsInfoLbl.AccessibleName = u_timeSlotsInfoLbl.UText;
            u_staggerInfoLbl.AccessibleName = u_staggerInfoLbl.UText;
        }

        /// <summary>
        /// Show the correct pages within the wizard based on the option the user chose for staggering.
        /// </summary>
        private void UpdateWizardPages()
        {
            // The over-week radio is bound to UseSchedule and checked by default, so the fixed
            // stagger page is chosen whenever the over-week option is not selected.
            if (!u_staggerOverWeekRadio.Checked)
            {
                m_wizard.ShowFixedStaggerPage();
            }
            else
            {
                m_wizard.ShowSchedulePage();
            }
        }

        public override bool PageValidate(EditorNavigation navigation)
        {
            if (navigation == EditorNavigation.Next)
            {
                // The next page is picked only when going forward. Back leaves the wizard's choice
                // unchanged.
                UpdateWizardPages();
            }
            // This page never blocks navigation.
            return true;
        }
    }
}
