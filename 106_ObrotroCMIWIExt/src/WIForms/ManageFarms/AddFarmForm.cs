/*
 * Dialog for editing one farm entry shown in a list view. It holds the farm name text box plus a
 * servers control and a farm settings control, all bound to one FarmListViewItem. The constructor
 * fills the controls from the item. When the form closes with OK, OnClosing runs ValidateInput;
 * only if that passes does UpdateConfiguration write the name back and let both controls save
 * their own parts. Population, validation and update are virtual so derived forms can replace
 * them.
 */
using System;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.Util;
using Obrotro.WI.Configuration;
using Obrotro.CMI.CmiInterface;
using UITests.Support;

namespace Obrotro.CMI.WIExt.WIForms.ManageFarms
{
    [UITestsIgnoreMember("u_ListView", IgnoreCategory.AccessibleName)]
    public class AddFarmForm : BasicForm
    {
        #region Protected Variables

        protected ListView m_ListView;
        protected FarmListViewItem m_FarmItem; 
        #endregion

        #region Controls
        private System.Windows.Forms.Label u_FarmNameLabel;
        private System.Windows.Forms.TextBox u_FarmName;
        protected ServersCtrl u_ServersCtrl;
        protected SeparatorBar u_ServersSeparator;
        private System.Windows.Forms.Panel u_farmNamePanel;
        protected FarmSettingsCtrl u_FarmSettingsCtrl; 
        #endregion

        private System.ComponentModel.IContainer components;

        public AddFarmForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            MaintainAccessibility();
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the controls exist and accessibility
        /// names are set before PopulateFromData reads m_FarmItem.
        /// </summary>
        public AddFarmForm(ListView view, FarmListViewItem item)
            : this()
        {
            this.m_FarmItem = item;
            this.m_ListView = view;

            PopulateFromData();
        }

        protected virtual void MaintainAccessibility()
        {
            // Reuses the label text, trimmed by TrimAccessibleName, as the text box's accessible
            // name.
            u_FarmName.AccessibleName = UIStringsHelper.TrimAccessibleName(u_FarmNameLabel.Text);
        }

        #region Initialization Routines
        //To be overridden in the derived classes.
        protected virtual void PopulateFromData()
        {
            u_FarmName.Text = m_FarmItem.Name;
            u_ServersCtrl.FarmItem = this.m_FarmItem;
            u_FarmSettingsCtrl.FarmItem = this.m_FarmItem;
        } 
        #endregion

        #region Validation Routines
        //To be overridden in the derived classes.
        protected virtual bool ValidateInput()
        {
            // Despite its name, isError holds true while the input is valid and turns false at the
            // first failing check. Each later check runs only while it is still true, so at most
            // one of the warnings written here is shown.
            bool isError = true;

            string ufarmName = u_FarmName.Text.Trim();

            if (UIStringsHelper.IsTrimmedEmpty(ufarmName))
            {
                MessageBoxHelper.WarningBox("$ManageFarms_FarmNameRequired");
                isError = false;
            }

            if (isError && !Validator.IsValidFarmName(ufarmName))
            {
                MessageBoxHelper.WarningBox("$ManageFarms_InvalidFarmName");
                isError = false;
            }

            // Check whether a farm address with same name already exists in the list

            if (isError)
            {
                string origFarmName = this.m_FarmItem.Name;

                // The foreach casts every list item to FarmListViewItem, so the list must hold
                // only that type. Each item's Text is compared with an exact, case-sensitive
                // match. A name equal to the item's original name is always allowed: keeping "A"
                // while editing farm "A" passes, but typing "B" when another row reads "B" fails.
                foreach (FarmListViewItem item in this.m_ListView.Items)
                {
                    if (ufarmName.Equals(item.Text) &&
                        !ufarmName.Equals(origFarmName))
                    {
                        MessageBoxHelper.WarningBox("$ManageFarms_FarmNameAlreadyExists");
                        isError = false;
                        break;
                    }
                }
            }

            if (isError)
            {
                // The child controls validate only after the name checks pass, servers first, then
                // farm settings.
                isError = u_ServersCtrl.ValidateInput();
            }

            if (isError)
            {
                isError = u_FarmSettingsCtrl.ValidateInput();
            }

            return isError;

        }
        #endregion
        #region Update Configuration Routines
       //To be overridden in the derived classes.
        protected virtual void UpdateConfiguration() 
        {
            // Writes the text box contents as they stand, then lets each child control save its
            // own part to the same item.
            this.m_FarmItem.Name = u_FarmName.Text;

            u_ServersCtrl.UpdateConfiguration();

            u_FarmSettingsCtrl.UpdateConfiguration();
        }

        #endregion

        #region Disposal Methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddFarmForm));
            this.u_FarmNameLabel = new System.Windows.Forms.Label();
            this.u_FarmName = new System.Windows.Forms.TextBox();
            this.u_ServersCtrl = new Obrotro.CMI.WIExt.WIForms.ManageFarms.ServersCtrl();
            this.u_ServersSeparator = new Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar();
            this.u_farmNamePanel = new System.Windows.Forms.Panel();
            this.u_FarmSettingsCtrl = new Obrotro.CMI.WIExt.WIForms.ManageFarms.FarmSettingsCtrl();
            this.u_farmNamePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_FarmNameLabel
            // 
            resources.ApplyResources(this.u_FarmNameLabel, "u_FarmNameLabel");
            this.u_FarmNameLabel.Name = "u_FarmNameLabel";
            // 
            // u_FarmName
            // 
            resources.ApplyResources(this.u_FarmName, "u_FarmName");
            this.u_FarmName.Name = "u_FarmName";
            // 
            // u_ServersCtrl
            // 
            resources.ApplyResources(this.u_ServersCtrl, "u_ServersCtrl");
            this.u_ServersCtrl.Name = "u_ServersCtrl";
            // 
            // u_ServersSeparator
            // 
            resources.ApplyResources(this.u_ServersSeparator, "u_ServersSeparator");
            this.u_ServersSeparator.Name = "u_ServersSeparator";
            this.u_ServersSeparator.TabStop = false;
            // 
            // u_farmNamePanel
            // 
            this.u_farmNamePanel.Controls.Add(this.u_FarmNameLabel);
            this.u_farmNamePanel.Controls.Add(this.u_FarmName);
            resources.ApplyResources(this.u_farmNamePanel, "u_farmNamePanel");
            this.u_farmNamePanel.Name = "u_farmNamePanel";
            // 
            // u_FarmSettingsCtrl
            // 
            resources.ApplyResources(this.u_FarmSettingsCtrl, "u_FarmSettingsCtrl");
            this.u_FarmSettingsCtrl.Name = "u_FarmSettingsCtrl";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_FarmSettingsCtrl);
            this.Controls.Add(this.u_ServersCtrl);
            this.Controls.Add(this.u_ServersSeparator);
            this.Controls.Add(this.u_farmNamePanel);
            this.u_helpExtender.SetHelpTopic(this, global::Obrotro.CMI.WIExt.WIForms.HelpTopic.manageFarms);
            this.Name = "AddFarmForm";
            this.Controls.SetChildIndex(this.u_farmNamePanel, 0);
            this.Controls.SetChildIndex(this.u_ServersSeparator, 0);
            this.Controls.SetChildIndex(this.u_ServersCtrl, 0);
            this.Controls.SetChildIndex(this.u_FarmSettingsCtrl, 0);
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.u_farmNamePanel.ResumeLayout(false);
            this.u_farmNamePanel.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        #region Event Handling Routines
       protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Only an OK close validates; any other result closes without touching m_FarmItem.
            if (this.DialogResult == DialogResult.OK)
            {
                bool isValid = ValidateInput();

                // Setting Cancel on failure keeps the form open so the input can be corrected.
                e.Cancel = (!isValid);

                if (isValid)
                {
                    // The configuration is updated only after validation succeeds, and before
                    // base.OnClosing raises the Closing event.
                    this.UpdateConfiguration();
                }
            }

            base.OnClosing(e);
        }
        #endregion
    }
}
