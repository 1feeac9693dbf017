/*
 * Shows a farm-wide property page for per-user connection limits, enforcement on admins and
 * logging of denials. The constructor builds the controls, then a UIController in which the limit
 * checkbox enables the count box and the admin checkbox. CreateBindings sets that checkbox
 * straight from the model and binds the other three controls. CanIncludePage filters on farm
 * product flags, edit rights and the license.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Obrotro.CpsSdk.Common;

using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.Core.Classes.UIController;
using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Utils;

using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.PSE.Cmo.Farm.PropertyPages
{
    /// <summary>
    /// Property Page for connection limits
    /// </summary>
    public class ConnectionLimitsPage : ValidatingPageBase
    {
        private System.ComponentModel.IContainer components;
        private GroupBox u_ConnectionsGroup;
        private TLabel label2;
        protected CheckBox u_ckMaxLimitsOnUsers;
        private TLabel label1;
        protected CheckBox u_cbEnforceLimitsOnAdmins;
        private TLabel label3;
        protected CheckBox u_cbLogDenials;
        /// <summary>
        /// The designer caps this count at 8192 and starts it at 1.
        /// </summary>
        protected IntegerUpDown u_maxUsers;

        private UIController m_uiController;
        private UIControllerNode m_maxLimitsOnUsersController;

        public ConnectionLimitsPage()
            : base("PSE:FarmWide:ConnectionLimits")
        {
            InitializeComponent();
            // Must follow InitializeComponent, because the controller wraps controls created
            // there. It also sets m_maxLimitsOnUsersController, which CreateBindings passes to the
            // count binding.
            CreateUIController();
        }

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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnectionLimitsPage));
            this.u_ConnectionsGroup = new GroupBox();
            this.u_maxUsers = new IntegerUpDown();
            this.u_cbEnforceLimitsOnAdmins = new CheckBox();
            this.label2 = new TLabel();
            this.u_ckMaxLimitsOnUsers = new CheckBox();
            this.label1 = new TLabel();
            this.u_cbLogDenials = new CheckBox();
            this.label3 = new TLabel();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.u_ConnectionsGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.u_maxUsers)).BeginInit();
            this.SuspendLayout();
            //
            // u_ConnectionsGroup
            //
            resources.ApplyResources(this.u_ConnectionsGroup, "u_ConnectionsGroup");
            this.u_ConnectionsGroup.Controls.Add(this.u_cbEnforceLimitsOnAdmins);
            this.u_ConnectionsGroup.Controls.Add(this.label2);
            this.u_ConnectionsGroup.Controls.Add(this.u_maxUsers);
            this.u_ConnectionsGroup.Controls.Add(this.u_ckMaxLimitsOnUsers);
            this.u_ConnectionsGroup.Controls.Add(this.label1);
            this.u_ConnectionsGroup.Name = "u_ConnectionsGroup";
            this.u_ConnectionsGroup.TabStop = false;
            //
            // u_maxUsers
            //
            resources.ApplyResources(this.u_maxUsers, "u_maxUsers");
            this.u_maxUsers.Maximum = new decimal(new int[] { 8192, 0, 0, 0 });
            this.u_maxUsers.Name = "u_maxUsers";
            this.u_maxUsers.Value = new decimal(new int[] { 1, 0, 0, 0 });
            //
            // u_cbEnforceLimitsOnAdmins
            //
            resources.ApplyResources(this.u_cbEnforceLimitsOnAdmins, "u_cbEnforceLimitsOnAdmins");
            this.u_cbEnforceLimitsOnAdmins.Name = "u_cbEnforceLimitsOnAdmins";
            this.u_cbEnforceLimitsOnAdmins.UseVisualStyleBackColor = true;
            //
            // label2
            //
            this.label2.AccessibleName = null;
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = SystemColors.Control;
            this.label2.LinkArea = new LinkArea(0, 0);
            this.label2.MultiLine = true;
            this.label2.Name = "label2";
            this.label2.TruncatedToolTipText = null;
            this.label2.UnTruncatedToolTipText = null;
            //
            // u_ckMaxLimitsOnUsers
            //
            resources.ApplyResources(this.u_ckMaxLimitsOnUsers, "u_ckMaxLimitsOnUsers");
            this.u_ckMaxLimitsOnUsers.Name = "u_ckMaxLimitsOnUsers";
            this.u_ckMaxLimitsOnUsers.UseVisualStyleBackColor = true;
            //
            // label1
            //
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = SystemColors.Control;
            this.label1.LinkArea = new LinkArea(0, 0);
            this.label1.MultiLine = true;
            this.label1.Name = "label1";
            this.label1.TruncatedToolTipText = null;
            this.label1.UnTruncatedToolTipText = null;
            //
            // u_cbLogDenials
            //
            resources.ApplyResources(this.u_cbLogDenials, "u_cbLogDenials");
            this.u_cbLogDenials.Name = "u_cbLogDenials";
            this.u_cbLogDenials.UseVisualStyleBackColor = true;
            //
            // label3
            //
            this.label3.AccessibleName = null;
            resources.ApplyResources(this.label3, "label3");
            this.label3.BackColor = SystemColors.Control;
            this.label3.LinkArea = new LinkArea(0, 0);
            this.label3.MultiLine = true;
            this.label3.Name = "label3";
            this.label3.TruncatedToolTipText = null;
            this.label3.UnTruncatedToolTipText = null;
            //
            // ConnectionLimitsPage
            //
            this.Controls.Add(this.u_cbLogDenials);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.u_ConnectionsGroup);
            this.Name = "ConnectionLimitsPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.u_ConnectionsGroup.ResumeLayout(false);
            this.u_ConnectionsGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.u_maxUsers)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Checks if the appropriate license has been installed and if a supported product is installed.
        /// </summary>
        /// <returns>True if license is available and supported product is installed; false otherwise</returns>
        public override bool CanIncludePage(IDataModel dataModel)
        {
            // A null model and a model without IUseFarmSettings both end in ArgumentException
            // here.
            IUseFarmSettings model = dataModel as IUseFarmSettings;
            if (model == null)
                throw new ArgumentException("dataModel");

            Flags<ProductTypes> farmType = model.FarmType;
            // A farm with the FMA flag also needs the Enterprise flag. For example, FMA without
            // Enterprise returns false, while a farm without FMA goes straight to the rights
            // check.
            if (farmType[ProductTypes.FmaFlag])
            {
                if (!farmType[ProductTypes.EnterpriseFlag])
                    return false;
            }

            if (!model.CanEditSettings)
                return false;

            return LicensableFeature.ConnectionLimits.IsSupportedOn((ISupportEditionChecks)dataModel);
        }

        private void CreateUIController()
        {
            m_uiController = new UIController();
            // While u_ckMaxLimitsOnUsers is checked, u_maxUsers and u_cbEnforceLimitsOnAdmins are
            // enabled. The node returned by this chain is kept for the count binding.
            m_maxLimitsOnUsersController = m_uiController.Add(u_ckMaxLimitsOnUsers, EnableChildrenWhen.Checked).Add(u_maxUsers).Add(u_cbEnforceLimitsOnAdmins);
            m_uiController.InitializeController();
        }

        protected override DataSourceBindings CreateBindings()
        {
            DataSourceBindings dataBindings = new DataSourceBindings(typeof(FarmPropertyModel));

            // The checkbox is set directly from AllowMaxConnections rather than bound, so
            // DataModel must already hold a FarmPropertyModel when this runs.
            u_ckMaxLimitsOnUsers.Checked = ((FarmPropertyModel)DataModel).AllowMaxConnections;
            // The count binding also receives -1 and the checkbox's controller node, and its
            // SyncFlag combines Add and Modify.
            dataBindings.Add("MaxConnectionsPerUser", u_maxUsers, -1, m_maxLimitsOnUsersController).SyncFlag = AutoSync.Add | AutoSync.Modify;
            dataBindings.Add("EnforceLimitOnAdmins", u_cbEnforceLimitsOnAdmins, "Checked");
            dataBindings.Add("LogOverLimitDenials", u_cbLogDenials, "Checked");
            return dataBindings;
        }

    }
}
