using System.Windows.Forms;
using Obrotro.CMI.WIExt;
using UITests.Support;

namespace Obrotro.CMI.WIExt.WIForms.ManageFarms
{
    /// <summary>
    /// Add MCM farm form.
    /// </summary>
    [UITestsIgnoreMember("u_ListView", IgnoreCategory.AccessibleName)]
    public class AddMCMFarmForm : AddFarmForm
    {
        #region private member variables
        private ECSSettingsCtrl u_ecsSettingsCtrl;
        private System.ComponentModel.IContainer components;
        #endregion

        #region constructor and destructor
        /// <summary>
        /// Constructor for add farm form.
        /// </summary>
        public AddMCMFarmForm()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor for add farm form with parameters.
        /// </summary>
        /// <param name="view">List of site views</param>
        /// <param name="item">Site view item</param>
        public AddMCMFarmForm(ListView view, MCMFarmListViewItem item)
            : base(view, item)
        {
            InitializeComponent();
            // Runs after InitializeComponent so the ECS settings control exists and receives the
            // farm item. The base constructor has already run by this point.
            PopulateFromData();
        }
        #endregion

        #region implementation of base class methods
        /// <summary>
        /// Populate the controls with data.
        /// </summary>
        protected override void PopulateFromData()
        {
            base.PopulateFromData();
            // The control is null until InitializeComponent has run, so a call made before then
            // fills only the base controls.
            if (u_ecsSettingsCtrl != null)
            {
                // The cast requires m_FarmItem to be an MCMFarmListViewItem. Any other type throws
                // InvalidCastException.
                u_ecsSettingsCtrl.FarmItem = (MCMFarmListViewItem)m_FarmItem;
            }
        }

        /// <summary>
        /// Validate user input.
        /// </summary>
        /// <returns>True if the input is valid, false otherwise</returns>
        protected override bool ValidateInput()
        {
            bool isValidInput = base.ValidateInput();
            // ECS settings are checked only once the base checks pass, so the first failing part
            // ends validation.
            if (isValidInput)
                isValidInput = u_ecsSettingsCtrl.ValidateInput();
            return isValidInput;
        }

        /// <summary>
        /// Update the configuration based on user input.
        /// </summary>
        protected override void UpdateConfiguration()
        {
            base.UpdateConfiguration();
            // Base settings are written first, then the ECS settings.
            u_ecsSettingsCtrl.UpdateConfiguration();
        }
        #endregion

        #region private methods
        /// <summary>
        /// Disposes managed resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddMCMFarmForm));
            this.u_ecsSettingsCtrl = new ECSSettingsCtrl();
            this.SuspendLayout();
            // 
            // u_ServersCtrl
            // 
            resources.ApplyResources(this.u_ServersCtrl, "u_ServersCtrl");
            // 
            // u_ServersSeparator
            // 
            resources.ApplyResources(this.u_ServersSeparator, "u_ServersSeparator");
            // 
            // u_FarmSettingsCtrl
            // 
            resources.ApplyResources(this.u_FarmSettingsCtrl, "u_FarmSettingsCtrl");
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_ecsSettingsCtrl
            // 
            resources.ApplyResources(this.u_ecsSettingsCtrl, "u_ecsSettingsCtrl");
            this.u_ecsSettingsCtrl.Name = "u_ecsSettingsCtrl";
            // 
            // AddMCMFarmForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_ecsSettingsCtrl);
            this.Name = "AddMCMFarmForm";
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_ecsSettingsCtrl, 0);
            this.Controls.SetChildIndex(this.u_ServersSeparator, 0);
            this.Controls.SetChildIndex(this.u_ServersCtrl, 0);
            this.Controls.SetChildIndex(this.u_FarmSettingsCtrl, 0);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
