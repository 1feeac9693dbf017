/*
 * Shows a farm-wide property page with three radio buttons that choose the connection access mode.
 * InitializeComponent builds the controls from resources. CreateBindings ties the buttons to the
 * ConnectionAccessControl property of FarmPropertyModel. CanIncludePage decides whether the page
 * appears at all, based on edit rights and the connection access control license.
 */
using System;
using System.Windows.Forms;

using Obrotro.CpsSdk.Common;

using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Utils;

using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.PSE.Cmo.Farm.PropertyPages
{
    /// <summary>
    /// Property Page for Connection Access
    /// </summary>
    public class ConnectionAccessPage : ValidatingPageBase
    {
        private System.ComponentModel.IContainer components;
        protected RadioButton u_rbAny;
        protected RadioButton u_rbMsamPnaWi;
        private TLabel label1;
        protected RadioButton u_rbMSAMOnly;

        /// <summary>
        /// Creates the ConnectionAccessPage instance.
        /// </summary>
        public ConnectionAccessPage() : base("PSE:FarmWide:ConnectionAccessPage")
        {
            InitializeComponent();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnectionAccessPage));
            this.u_rbAny = new RadioButton();
            this.u_rbMsamPnaWi = new RadioButton();
            this.label1 = new TLabel();
            this.u_rbMSAMOnly = new RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            //
            // u_rbAny
            //
            resources.ApplyResources(this.u_rbAny, "u_rbAny");
            this.u_rbAny.Name = "u_rbAny";
            this.u_rbAny.TabStop = true;
            this.u_rbAny.UseVisualStyleBackColor = true;
            //
            // u_rbMsamPnaWi
            //
            resources.ApplyResources(this.u_rbMsamPnaWi, "u_rbMsamPnaWi");
            this.u_rbMsamPnaWi.Name = "u_rbMsamPnaWi";
            this.u_rbMsamPnaWi.TabStop = true;
            this.u_rbMsamPnaWi.UseVisualStyleBackColor = true;
            //
            // label1
            //
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.SystemColors.Control;
            this.label1.LinkArea = new LinkArea(0, 0);
            this.label1.MultiLine = true;
            this.label1.Name = "label1";
            this.label1.TruncatedToolTipText = null;
            this.label1.UnTruncatedToolTipText = null;
            //
            // u_rbMSAMOnly
            //
            resources.ApplyResources(this.u_rbMSAMOnly, "u_rbMSAMOnly");
            this.u_rbMSAMOnly.Name = "u_rbMSAMOnly";
            this.u_rbMSAMOnly.TabStop = true;
            this.u_rbMSAMOnly.UseVisualStyleBackColor = true;
            //
            // ConnectionAccessPage
            //
            this.Controls.Add(this.label1);
            this.Controls.Add(this.u_rbMSAMOnly);
            this.Controls.Add(this.u_rbAny);
            this.Controls.Add(this.u_rbMsamPnaWi);
            this.Name = "ConnectionAccessPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Creates the data binding.
        /// </summary>
        protected override DataSourceBindings CreateBindings()
        {
            DataSourceBindings dataBindings = new DataSourceBindings(typeof(FarmPropertyModel));
            // Buttons and values are paired by position: u_rbAny maps to AccessAny, u_rbMsamPnaWi
            // to AccessMsamOrPnnaOrWi, and u_rbMSAMOnly to AccessMsamOnly. Reordering either array
            // changes which value each button writes.
            dataBindings.Add("ConnectionAccessControl", new RadioButton[] { u_rbAny,
                    u_rbMsamPnaWi, u_rbMSAMOnly }, new object[] { MetaFrameCOM.MFConnectionAccessControl.AccessAny,
                    MetaFrameCOM.MFConnectionAccessControl.AccessMsamOrPnnaOrWi,
                    MetaFrameCOM.MFConnectionAccessControl.AccessMsamOnly });
            return dataBindings;
        }

        /// <summary>
        /// Property Page may be shown if connection access control license is installed and
        /// there are setting rights.
        /// </summary>
        public override bool CanIncludePage(IDataModel dataModel)
        {
            if (dataModel == null)
                throw new ArgumentNullException("dataModel");
            // The direct cast throws InvalidCastException for a model that does not implement
            // IUseFarmSettings. Without edit rights the page is left out before the license is
            // ever checked.
            if (!((IUseFarmSettings)dataModel).CanEditSettings)
                return false;
            // When rights are present, the result is whether the connection access control feature
            // is supported. This cast also throws if the model does not implement
            // ISupportEditionChecks.
            return LicensableFeature.ConnectionAccessControl.IsSupportedOn((ISupportEditionChecks)dataModel);
        }
    }
}
