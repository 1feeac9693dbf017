/*
 * Edits a smartcard logon configuration's auto-logon flag and card-removal action through one
 * check box and two radio buttons. PopulateFromData loads the controls and UpdateConfiguration
 * writes them back. The radio buttons are enabled only while the check box is checked. Every
 * CheckedChanged of the three controls runs PageDataChanged, which re-applies that enabling rule
 * and forwards the change through DataChanged.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.Forms.Controls.ManagedList;
using Obrotro.CMI.WIExt.Util;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.Configuration.PNAClient.Authentication;


namespace Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls
{
    public partial class PNASmartcardSettingsCtrl : UserControl
    {
        public PNASmartcardSettingsCtrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initialize UI according to data.
        /// </summary>
        /// <param name="config"></param>
        internal void PopulateFromData(ISmartcardPromptLogon config)
        {
            this.u_roaming.Checked = config.EnableAutoLogon;

            // When auto logon is off the stored removal action is not read, so the radio buttons
            // keep whatever selection they already had.
            if(this.u_roaming.Checked == true)
            {
                SmartcardRemovalOptions option = config.OnRemove;

                this.u_disconnect.Checked = (SmartcardRemovalOptions.DisconectSession == option);
                // A removal option matching neither value leaves both buttons clear, and
                // UpdateConfiguration then saves LogOffAndCloseSession.
                this.u_logoff.Checked = (SmartcardRemovalOptions.LogOffAndCloseSession == option);               
            }

            // This re-enables the radio buttons whenever roaming is checked, so
            // EnableControls(false) must come after this call to keep them disabled.
            UpdateControlStates();
        }

        /// <summary>
        /// Update configuration server setting according to UI state.
        /// </summary>
        /// <param name="config"></param>
        internal void UpdateConfiguration(ISmartcardPromptLogon config)
        {
            config.EnableAutoLogon = u_roaming.Checked;

            // With auto logon off, OnRemove is left as it was in the configuration.
            if(config.EnableAutoLogon == true)
            {
                if(this.u_disconnect.Checked == true)
                {
                    config.OnRemove = SmartcardRemovalOptions.DisconectSession;
                }
                else // logoff option
                {
                    config.OnRemove = SmartcardRemovalOptions.LogOffAndCloseSession;
                }
            }
        }

        /// <summary>
        /// The removal options end up enabled exactly when enableAll is true and u_roaming is
        /// checked.
        /// </summary>
        internal void EnableControls(bool enableAll)
        {
            u_roaming.Enabled = enableAll;

            u_disconnect.Enabled = enableAll;
            u_logoff.Enabled = enableAll;

            u_disconnect.Enabled = enableAll && u_roaming.Checked;
            u_logoff.Enabled = enableAll && u_roaming.Checked;
        }

        #region Events
        [Localizable(true), Category("Action"), Description("Fires an event when a UI control value has changed by the user")]
        public event EventHandler DataChanged;

        /// <summary>
        /// Setting Checked in PopulateFromData also raises CheckedChanged when the value changes,
        /// so loading data can fire DataChanged.
        /// </summary>
        private void PageDataChanged(object sender, EventArgs e)
        {
            UpdateControlStates();
            if(DataChanged != null)
                DataChanged(sender, e);
        }
        #endregion


        private void UpdateControlStates()
        {
            u_disconnect.Enabled = u_roaming.Checked;
            u_logoff.Enabled = u_roaming.Checked;
        }

    }
}
