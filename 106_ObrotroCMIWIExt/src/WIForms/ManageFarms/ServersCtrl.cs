/*
 * Shows and edits one farm's server list, load-balancing flag and bypass duration. Assigning
 * FarmItem copies the item's values into the controls. ValidateInput rejects an empty server list,
 * and UpdateConfiguration writes the controls back into that same item, so FarmItem must be set
 * before either is called. The Add and Edit buttons of the list open modal dialogs owned by the
 * parent form and change the list only when the dialog returns OK.
 */
using System;
using System.Windows.Forms;
using System.Collections.Specialized;

using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.Forms.Controls.ManagedList;
using Obrotro.CMI.WIExt.Util;

namespace Obrotro.CMI.WIExt.WIForms.ManageFarms
{
    [UITests.Support.UITestsIgnoreMember("u_ListView", UITests.Support.IgnoreCategory.AccessibleName)]
    public class ServersCtrl : UserControl
    {
        #region Private variables

        /// <summary>
        /// The farm item that PopulateFromData reads from and UpdateConfiguration writes back to;
        /// it is set only through FarmItem.
        /// </summary>
        private FarmListViewItem m_FarmItem;
       
        #endregion

 #region UI variable declarations
        private Label u_bypassDurationLabel;
        private CheckBox u_loadBalLabel;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Server names are kept in display order, and UpdateConfiguration saves them in that same
        /// order.
        /// </summary>
        private AERUDManagedListView u_ServersList;
        private Forms.Controls.DurationPicker u_bypassDurationValue;
  #endregion UI variable declarations

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public ServersCtrl()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it reads the label text that the resources
            // applied there.
            MaintainAccessibility();
        }

        #region Properties

        /// <summary>
        /// Write-only; each assignment reloads every control from the item, so any edits not yet
        /// saved with UpdateConfiguration are discarded.
        /// </summary>
        internal FarmListViewItem FarmItem
        {
            set
            {
                m_FarmItem = value;
                PopulateFromData();
            }
        }

        #endregion

        #region Private Methods

        private void MaintainAccessibility()
        {
            this.u_bypassDurationValue.CtxAccessibilityName = UIStringsHelper.TrimAccessibleName(u_bypassDurationLabel.Text);
        }

        private void PopulateFromData()
        {
            // The range is set on every load and raises the designer's minimum from 0 to 1 minute
            // before the farm's duration is assigned.
            u_bypassDurationValue.SmallestUnit = Forms.Controls.DurationPicker.Unit.Minutes;
            u_bypassDurationValue.Minimum = 1;
            u_bypassDurationValue.Maximum = Int32.MaxValue;
            u_bypassDurationValue.Duration = m_FarmItem.BypassDuration;
            u_loadBalLabel.Checked = m_FarmItem.LoadBalance;

            // Cleared first so that loading another farm replaces the previous list instead of
            // adding to it.
            u_ServersList.ManagedList.Items.Clear();
            foreach (String Entity in m_FarmItem.XMLServers)
            {
                u_ServersList.ManagedList.Items.Add(Entity);
            }
        }
        #endregion

        #region Internal methods

        internal bool ValidateInput()
        {
            bool retVal = true;

            // An empty list is the only case rejected here; the server names themselves are not
            // checked.
            if (u_ServersList.ManagedList.Items.Count == 0)
            {
                Util.MessageBoxHelper.WarningBox("$ManageFarms_ServerRequired");
                retVal = false;
            }

            return retVal;
        }

        internal void UpdateConfiguration()
        {
            m_FarmItem.BypassDuration = u_bypassDurationValue.Duration;
            m_FarmItem.LoadBalance = u_loadBalLabel.Checked;

            // A new collection is built and assigned, so the farm's server list is replaced as a
            // whole by the list-view items, in their on-screen order.
            StringCollection serverNames = new StringCollection();
            foreach (ListViewItem Item in u_ServersList.ManagedList.Items)
            {
                serverNames.Add(Item.Text);
            }
            m_FarmItem.XMLServers = serverNames;
        }
        #endregion

       #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
		 
		 #region UI code - ServersCtrl 

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServersCtrl));
            this.u_bypassDurationLabel = new System.Windows.Forms.Label();
            this.u_loadBalLabel = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.u_bypassDurationValue = new Obrotro.CMI.WIExt.Forms.Controls.DurationPicker();
            this.u_ServersList = new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.AERUDManagedListView();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            //
            // u_bypassDurationLabel
            //
            resources.ApplyResources(this.u_bypassDurationLabel, "u_bypassDurationLabel");
            this.u_bypassDurationLabel.Name = "u_bypassDurationLabel";
            //
            // u_loadBalLabel
            //
            this.u_loadBalLabel.Checked = true;
            this.u_loadBalLabel.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.u_loadBalLabel, "u_loadBalLabel");
            this.u_loadBalLabel.Name = "u_loadBalLabel";
            //
            // panel1
            //
            this.panel1.Controls.Add(this.u_bypassDurationValue);
            this.panel1.Controls.Add(this.u_bypassDurationLabel);
            this.panel1.Controls.Add(this.u_loadBalLabel);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            //
            // u_bypassDurationValue
            //
            this.u_bypassDurationValue.CtxAccessibilityName = null;
            this.u_bypassDurationValue.CurrentUnit = Obrotro.CMI.WIExt.Forms.Controls.DurationPicker.Unit.Minutes;
            this.u_bypassDurationValue.Duration = 0;
            resources.ApplyResources(this.u_bypassDurationValue, "u_bypassDurationValue");
            this.u_bypassDurationValue.Maximum = Int32.MaxValue;
            this.u_bypassDurationValue.Minimum = 0;
            this.u_bypassDurationValue.Name = "u_bypassDurationValue";
            this.u_bypassDurationValue.SmallestUnit = Obrotro.CMI.WIExt.Forms.Controls.DurationPicker.Unit.Minutes;
            //
            // u_ServersList
            //
            resources.ApplyResources(this.u_ServersList, "u_ServersList");
            this.u_ServersList.Name = "u_ServersList";
            this.u_ServersList.ShowUpDown = true;
            this.u_ServersList.Edit += new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.EditServer);
            this.u_ServersList.Add += new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.AddServer);
            //
            // ServersCtrl
            //
            this.Controls.Add(this.u_ServersList);
            this.Controls.Add(this.panel1);
            this.Name = "ServersCtrl";
            resources.ApplyResources(this, "$this");
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion Windows Form Designer generated code


      
        #region Private Helper Functions

        private void AddServer(object sender, ItemManagementEventArgs e)
        {
            // The dialog gets the names already in the list and an empty starting address.
            AddServerForm AddServerWin = new AddServerForm(UIStringsHelper.ToStringCollection(e.ManagedList), "");
            // ParentForm is dereferenced, so this handler needs the control to be hosted on a
            // form.
            ParentForm.AddOwnedForm(AddServerWin);
            DialogResult DR = AddServerWin.ShowDialog();
            if (DR == DialogResult.OK)
            {
                u_ServersList.ManagedList.Items.Add(AddServerWin.Address);
                // The event is marked handled only on OK; cancelling leaves the list unchanged.
                e.Handled = true;
            }
        }

        private void EditServer(object sender, ItemManagementEventArgs e)
        {
            // Editing happens only when exactly one row is selected; with none or several selected
            // the event is left unhandled.
            if (e.ManagedList.SelectedItems.Count == 1)
            {
                ListViewItem item = e.ManagedList.SelectedItems[0];

                // The dialog gets every current name, including the one being edited, together
                // with that item's current text.
                EditServerForm EditServerWin = new EditServerForm(UIStringsHelper.ToStringCollection(e.ManagedList), item.Text);

                ParentForm.AddOwnedForm(EditServerWin);
                DialogResult DR = EditServerWin.ShowDialog();
                if (DR == DialogResult.OK)
                {
                    item.Text = EditServerWin.Address;
                    e.Handled = true;
                } 
            }
        }
        #endregion Private Helper Functions
   
		#endregion UI code - ServersCtrl 
    #endregion UI code


    }
}
