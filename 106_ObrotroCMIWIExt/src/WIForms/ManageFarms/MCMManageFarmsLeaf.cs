/*
 * Provides the user control that shows a configuration's farms in an MCMFarmsListView and turns
 * list actions into farm edits. Assigning Configuration fills the list with one
 * MCMFarmListViewItem per farm config. The list's Add and Edit events open the MCM add and edit
 * dialogs, which are given the list and the item. When the host form accepts, ValidateInput checks
 * that at least one farm is present, and UpdateConfiguration writes the rows back, in list order,
 * as the configuration's farm set.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using Obrotro.WinFormsControls;
using Obrotro.CMI.WIExt.Util;
using System.Collections;
using Obrotro.WI.Configuration.Routing.Server;
using Obrotro.CMI.WIExt.Forms.Controls.ManagedList;
using Obrotro.WI.Configuration;


namespace Obrotro.CMI.WIExt.WIForms.ManageFarms
{
    /// <summary>
    /// Summary description for MCMManageFarmsLeaf.
    /// </summary>
    public class MCMManageFarmsLeaf : System.Windows.Forms.UserControl
    {
        #region Data Members

        /// <summary>
        /// Shared with every row. It must be assigned before the list raises Add or the host calls
        /// UpdateConfiguration, since both of them read it.
        /// </summary>
        private IConfiguration m_Configuration;

        #region UI Controls
        private Obrotro.CMI.WIExt.WIForms.ManageFarms.MCMFarmsListView u_FarmsList;
        private System.ComponentModel.Container components = null;
        #endregion
        #endregion

        #region Constructor and Destructor
        /// <summary>
        /// default constructor
        /// </summary>
        public MCMManageFarmsLeaf()
        {
            // This must be called first
            InitializeComponent();
        }

        /// <summary>
        /// Clean up resources
        /// </summary>
        /// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #endregion

        #region Windows Forms Designer generated code
		private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MCMManageFarmsLeaf));
            this.u_FarmsList = new Obrotro.CMI.WIExt.WIForms.ManageFarms.MCMFarmsListView();
            this.SuspendLayout();
            // 
            // u_FarmsList
            // 
            resources.ApplyResources(this.u_FarmsList, "u_FarmsList");
            this.u_FarmsList.Name = "u_FarmsList";
            this.u_FarmsList.ShowUpDown = true;
            this.u_FarmsList.Edit += new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.EditFarm);
            this.u_FarmsList.Add += new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.AddFarm);
            // 
            // MCMManageFarmsLeaf
            // 
            this.Controls.Add(this.u_FarmsList);
            this.Name = "MCMManageFarmsLeaf";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }
		#endregion

        #region Properties

        /// <summary>
        /// Get and set the farm configuration
        /// </summary>
        internal IConfiguration Configuration
        {
            get
            {
                return m_Configuration;
            }
            set
            {
                m_Configuration = value;
                // Rows are appended to whatever the list already holds, so assigning a
                // configuration again adds a second set of rows for the same farms.
                PopulateFromData();
            }
        }
        #endregion

        #region Helper Functions

        /// <summary>
        /// Populate the form with data from configuration
        /// </summary>
        private void PopulateFromData()
        {
            foreach (IMPSFarmConfig farm in this.m_Configuration.MPSFarmConfigs)
            {
                MCMFarmListViewItem item = new MCMFarmListViewItem(farm, m_Configuration);
                u_FarmsList.ManagedList.Items.Add(item);
            }
        }

        /// <summary>
        /// Validate the input before accepting the change
        /// </summary>
        /// <returns></returns>
        internal bool ValidateInput()
        {
            // An empty list fails validation: a warning box is shown with the given message key
            // and false is returned; one or more rows passes.
            bool valid = u_FarmsList.ManagedList.Items.Count > 0;
            if (!valid)
            {
                MessageBoxHelper.WarningBox("$ManageFarms_FarmDetailsRequired");
            }
            return valid;
        }

        
        /// <summary>
        /// Store the farms in the list into the configuration
        /// </summary>
        internal void UpdateConfiguration()
        {
            // Pre-sized to the row count; the collection follows the rows in their current list
            // order.
            ArrayList farms = new ArrayList(u_FarmsList.ManagedList.Items.Count);
            
            // The loop variable is typed as the base FarmListViewItem, which the MCM rows derive
            // from.
            foreach (FarmListViewItem farm in u_FarmsList.ManagedList.Items)
            {
                // Called before FarmConfig is read, so the row can write its edits into its config
                // before that config is collected.
                farm.UpdateConfiguration();
                farms.Add(farm.FarmConfig);
            }

            // The farm set is replaced rather than merged, so only farms that are still rows in
            // the list end up in the configuration.
            m_Configuration.MPSFarmConfigs = farms;
        }
		#endregion

        #region Event Handlers and Delegates

        /// <summary>
        /// The new farm config and its row are created before the dialog opens. The row joins the
        /// list only on OK, so a cancelled add leaves nothing for UpdateConfiguration to write.
        /// </summary>
        void AddFarm(object sender, ItemManagementEventArgs e)
        {
            // create a new config data provider
            IMPSFarmConfig farmConfig = this.m_Configuration.CreateMPSFarmConfig();
            // create a new list item for it
            MCMFarmListViewItem item = new MCMFarmListViewItem(farmConfig, m_Configuration);
            // show the add farm dialog
            AddMCMFarmForm form = new AddMCMFarmForm(u_FarmsList.ManagedList, item);
            // ParentForm is used without a null check, so this control has to sit on a form when
            // Add is raised.
            ParentForm.AddOwnedForm(form);
            DialogResult result = form.ShowDialog();
            if (result == DialogResult.OK)
            {
                // the changed config is already stored in in its config.
                this.u_FarmsList.ManagedList.Items.Add(item);
            }
        }

        void EditFarm(object sender, ItemManagementEventArgs e)
        {
            // dont do anything for multiple selected items
            if(u_FarmsList.ManagedList.SelectedItems.Count == 1)
            {
                // The cast holds for rows added by PopulateFromData and AddFarm, since both add
                // MCMFarmListViewItem rows.
                MCMFarmListViewItem item = (MCMFarmListViewItem)u_FarmsList.ManagedList.SelectedItems[0];
                // show the edit farm dialog
                EditMCMFarmForm form = new EditMCMFarmForm(u_FarmsList.ManagedList, item);
                ParentForm.AddOwnedForm(form);
                // The dialog's result is not checked, and no row is added or removed either way.
                form.ShowDialog();
            }
        }
        #endregion
    }
}
