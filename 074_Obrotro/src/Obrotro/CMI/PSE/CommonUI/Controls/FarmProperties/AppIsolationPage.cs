/*
 * Property page with one check box bound to the ApplicationIsolation setting. For a server model
 * it also adds a farm-setting header, bound to UseFarmSettingsForAppIsolationEnvironment and tied
 * to the group box. Other models get only the check box.
 */
using System;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.Server;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Utils;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.PSE.CommonUI.Controls.FarmProperties
{
    public class AppIsolationPage : UseFarmPageBase
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox u_gbApplicationIsolation;
        private System.Windows.Forms.CheckBox u_cbApplicationIsolation;
        private TLabel label1;

        // Construct the panel but don't initialize it with data yet
        public AppIsolationPage() : base("PSE:ServerDefault:AppIsolation")
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Determine whether this property page should add itself to the CMO's property sheet.
        /// </summary>
        public override bool CanIncludePage(IDataModel dataModel)
        {
            // Applies the same gate as IsolationEnvironmentPage, but checks
            // CanEditApplicationIsolationSettings instead. The model must implement
            // IUseFarmSettings and ISupportEditionChecks, or the casts throw.
            if (dataModel == null)
            {
                throw new ArgumentNullException("dataModel");
            }

            if (!((IUseFarmSettings)dataModel).CanEditApplicationIsolationSettings)
            {
                return false;
            }

            return LicensableFeature.ApplicationIsolation.IsSupportedOn((ISupportEditionChecks)dataModel);
        }

        protected override DataSourceBindings CreateBindings()
        {
            IDataModel dataModel = this.DataModel;
            var bindings = new DataSourceBindings(typeof(UseFarmSettingsPropertyModelBase));
            
            // Only a ServerPropertyModel gets the header, so other models never get a binding to
            // UseFarmSettingsForAppIsolationEnvironment.
            if (dataModel is ServerPropertyModel)
            {
                this.EnableFarmSettingHeader(bindings, "UseFarmSettingsForAppIsolationEnvironment", new Control[]
                    {
                        u_gbApplicationIsolation
                    });
            }
            bindings.Add("ApplicationIsolation", u_cbApplicationIsolation, "Checked");
            return bindings;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Nests the check box and label in the group box, the group box in panel1, and panel1 in
        /// the page at child index 0.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AppIsolationPage));
            this.panel1 = new System.Windows.Forms.Panel();
            this.u_gbApplicationIsolation = new System.Windows.Forms.GroupBox();
            this.u_cbApplicationIsolation = new System.Windows.Forms.CheckBox();
            this.label1 = new TLabel();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.panel1.SuspendLayout();
            this.u_gbApplicationIsolation.SuspendLayout();
            this.SuspendLayout();
            //
            // panel1
            //
            this.panel1.Controls.Add(this.u_gbApplicationIsolation);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            //
            // u_gbApplicationIsolation
            //
            resources.ApplyResources(this.u_gbApplicationIsolation, "u_gbApplicationIsolation");
            this.u_gbApplicationIsolation.Controls.Add(this.u_cbApplicationIsolation);
            this.u_gbApplicationIsolation.Controls.Add(this.label1);
            this.u_gbApplicationIsolation.Name = "u_gbApplicationIsolation";
            this.u_gbApplicationIsolation.TabStop = false;
            //
            // u_cbApplicationIsolation
            //
            resources.ApplyResources(this.u_cbApplicationIsolation, "u_cbApplicationIsolation");
            this.u_cbApplicationIsolation.Name = "u_cbApplicationIsolation";
            this.u_cbApplicationIsolation.UseVisualStyleBackColor = true;
            //
            // label1
            //
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.SystemColors.Control;
            this.label1.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.label1.MultiLine = true;
            this.label1.Name = "label1";
            this.label1.TruncatedToolTipText = null;
            this.label1.UnTruncatedToolTipText = null;
            //
            // AppIsolationPage
            //
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.panel1);
            this.Name = "AppIsolationPage";
            this.Controls.SetChildIndex(this.panel1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.panel1.ResumeLayout(false);
            this.u_gbApplicationIsolation.ResumeLayout(false);
            this.u_gbApplicationIsolation.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
