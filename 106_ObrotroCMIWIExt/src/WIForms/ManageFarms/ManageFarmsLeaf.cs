/*
 * Provides the user control that lists a configuration's farms in a FarmsListView and handles
 * adding and editing them. Setting Configuration adds one FarmListViewItem per farm config. The
 * list's Add event creates a fresh farm config and row and opens AddFarmForm, and its Edit event
 * opens EditFarmForm on the single selected row. The host form calls ValidateInput, which requires
 * at least one farm, and then UpdateConfiguration. That method has every row push its edits into
 * its farm config and replaces the configuration's farm collection with those configs in list
 * order.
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
    /// Summary description for ManageFarmsLeaf.
    /// </summary>
    public class ManageFarmsLeaf : System.Windows.Forms.UserControl
    {
        #region Data Members

        /// <summary>
        /// The configuration behind every row. PopulateFromData, AddFarm and UpdateConfiguration
        /// all read it, so it must be assigned before any of them run.
        /// </summary>
        private IConfiguration m_Configuration;

        #region UI Controls
        private FarmsListView u_FarmsList;
        private System.ComponentModel.Container components = null;
        #endregion
        #endregion

        #region Constructor and Destructor
        /// <summary>
        /// default constructor
        /// </summary>
        public ManageFarmsLeaf()
        {
            // This must be called first
            InitializeComponent();
        }

        /// <summary>
        /// Clean up resources
        /// </summary>
        /// <param name="disposing"></param>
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

        #endregion

        #region Windows Forms Designer generated code
		private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManageFarmsLeaf));
            this.u_FarmsList = new Obrotro.CMI.WIExt.WIForms.ManageFarms.FarmsListView();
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
            // ManageFarmsLeaf
            // 
            this.Controls.Add(this.u_FarmsList);
            this.Name = "ManageFarmsLeaf";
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
                // Rows are appended to what the list already holds; the list is not emptied first.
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
            foreach (IMPSFarmConfig farm in m_Configuration.MPSFarmConfigs)
            {
                FarmListViewItem item = new FarmListViewItem(farm, m_Configuration);
                this.u_FarmsList.ManagedList.Items.Add(item);
            }
        }

        /// <summary>
        /// Validate the input before accepting the change
        /// </summary>
        /// <returns></returns>
        internal bool ValidateInput()
        {
            // Zero rows fails validation and shows a warning; one or more rows passes.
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
            // Pre-sized to the row count; the collection follows the order of the rows in the
            // list.
            System.Collections.ArrayList farms = new System.Collections.ArrayList(u_FarmsList.ManagedList.Items.Count);

            foreach (FarmListViewItem farm in u_FarmsList.ManagedList.Items)
            {
                // Called before FarmConfig is read, so the row can write its edits into its config
                // before that config is collected.
                farm.UpdateConfiguration();
                farms.Add(farm.FarmConfig);
            }

            // The farm set is replaced rather than merged, so a farm that is no longer a row is
            // left out.
            m_Configuration.MPSFarmConfigs = farms;
        }
        #endregion

        #region Event Handlers and Delegates

        /// <summary>
        /// The new config comes from the configuration's factory method, but it reaches the result
        /// only if the dialog returns OK and the row is added; otherwise it is dropped along with
        /// the row.
        /// </summary>
        private void AddFarm(object sender, ItemManagementEventArgs e)
        {
            // create a new config data provider
            IMPSFarmConfig farmConfig = this.m_Configuration.CreateMPSFarmConfig();
            // create a new list item for it
            FarmListViewItem item = new FarmListViewItem(farmConfig, m_Configuration);
            // show the add farm dialog
            AddFarmForm form = new AddFarmForm(u_FarmsList.ManagedList, item);
            // ParentForm is used without a null check, so the control must be hosted on a form.
            ParentForm.AddOwnedForm(form);
            DialogResult result = form.ShowDialog();
            if (result == DialogResult.OK)
            {
                // the changed config is already stored in in its config.
                u_FarmsList.ManagedList.Items.Add(item);
            }
        }

        private void EditFarm(object sender, ItemManagementEventArgs e)
        {
            // dont do anything for multiple selected items
            if(u_FarmsList.ManagedList.SelectedItems.Count == 1)
            {
                // The cast holds because PopulateFromData and AddFarm only add FarmListViewItem
                // rows.
                FarmListViewItem item = (FarmListViewItem)u_FarmsList.ManagedList.SelectedItems[0];
                // show the edit farm dialog
                EditFarmForm form = new EditFarmForm(u_FarmsList.ManagedList, item);
                ParentForm.AddOwnedForm(form);
                // The dialog result is not checked, and the row stays in the list either way.
                form.ShowDialog();
            }
        }
        #endregion
    }
}
