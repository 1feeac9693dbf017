/*
 * Fills a property grid for a job wizard step and writes the edited values back to the wizard's
 * cache. Initialize shows the cached property items. Only when that cache is empty does it read
 * the workflow project file for the job's workflow and build items from it. SaveState copies the
 * grid's items back to the cache, so they survive leaving the page.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using UIHelper;
using DAL;

namespace WFSManagementUI
{
    public partial class ParametersPage : Page, IWizardPage
    {
        private WizardManager wizardManager = null;
        private JobWizard jobWizard;

        public ParametersPage()
        {
            InitializeComponent();
        }

        public void Initialize(WizardManager wizard, object extraData)
        {
            this.wizardManager = wizard;
            this.jobWizard = (JobWizard)extraData;

            if (this.jobWizard != null)
            {
                this.Title = WFSManagementUI.Properties.Resources.ParameterPageTitle;

                //Populate the property grid
                this.PropGrid.Properties = this.jobWizard.Cache.PropertyItems;

                // Items are built from the file only when the cache holds none; otherwise the
                // cached items, with any earlier edits, stay in the grid. If the file read returns
                // null, the grid keeps the empty cached list.
                if (this.jobWizard.Cache.PropertyItems.Count == 0)
                {
                    //Populate from the file
                    byte[] fileData = this.jobWizard.MainWindow.WorkflowStore.GetWorkflowProjectFile(this.jobWizard.WorkFlowObject.ID);

                    if (fileData != null)
                    {
                        // Default evaluated values are asked for only outside update mode; in
                        // update mode false is passed instead.
                        bool useDefEvalValue = true;
                        if (this.jobWizard.Cache.IsUpdateMode)
                        {
                            useDefEvalValue = false;
                        }

                        this.PropGrid.Properties = UIHelper.PropertyGridControl.PopulateFromWorkflowProject(fileData,useDefEvalValue);
                    }
                }
            }
        }

        public void SaveState()
        {
            this.jobWizard.Cache.PropertyItems = this.PropGrid.Properties;
        }

        //Can go back
        public bool CanGoBack
        {
            get
            {
                return true;
            }
        }

        //Can go next
        public bool CanGoNext
        {
            get
            {
                // Next is never allowed here while Finish is, so the wizard can only end from this
                // page or go back.
                return false;
            }
        }

        //Can cancel
        public bool CanCancel
        {
            get
            {
                return true;
            }
        }

        //Can finish
        public bool CanFinish
        {
            get
            {
                return true;
            }
        }
    }
}
