/*
 * Farm-wide property page with one checkbox bound to the MergeShadowPolicies property of
 * FarmPropertyModel. The page is offered only when the data model, read as IUseFarmSettings,
 * reports CanEditSettings; the designer code builds the checkbox and a multi-line label from
 * resources.
 */
using System;
using System.Windows.Forms;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Cmo.Server;
using Obrotro.CMI.PSE.Cmo.App.Dialog;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Cmo.App;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CMI.PSE.Cmo.App.PropertyPages;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Cmo.Server.Task;
using Obrotro.CMI.PSE.Cmo.Server.PropertyPages.PageFactories;

namespace Obrotro.CMI.PSE.Cmo.Farm.PropertyPages
{
    public class ShadowPoliciesPage : ValidatingPageBase
    {
        /// <summary>
        /// Passes the page's string key to ValidatingPageBase, then builds the controls;
        /// CreateBindings refers to u_cbMergeShadowers, which exists only after InitializeComponent
        /// has run.
        /// </summary>
        public ShadowPoliciesPage()
            : base("PSE:FarmWide:ShadowPolicies")
        {
            InitializeComponent();
        }

        /// <summary>
        /// The CreateBindings method creates the necessary binding info. for binding data model to UI.
        /// </summary>
        protected override DataSourceBindings CreateBindings()
        {
            DataSourceBindings dataSourceBindings = new DataSourceBindings(typeof(FarmPropertyModel));
            // Ties the checkbox's Checked state to MergeShadowPolicies; the string must name a
            // property of FarmPropertyModel, the type passed to the constructor above.
            dataSourceBindings.Add("MergeShadowPolicies", u_cbMergeShadowers, "Checked");
                        
            return dataSourceBindings;
        }

        public override bool CanIncludePage(IDataModel dataModel)
        {
            if (dataModel == null)
            {
                throw new ArgumentNullException("dataModel");
            }

            // A non-null model that doesn't implement IUseFarmSettings makes this cast throw
            // InvalidCastException rather than return false.
            IUseFarmSettings farmProperties = (IUseFarmSettings)dataModel;
            if (farmProperties.CanEditSettings)
            {
                return true;
            }

            return false;
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.CheckBox u_cbMergeShadowers;
        private Obrotro.WinFormsControls.Forms.TLabel label1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended and the inherited errorProvider held in BeginInit while the controls
        /// take their text and position from the resources, then both are released.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShadowPoliciesPage));
            this.u_cbMergeShadowers = new System.Windows.Forms.CheckBox();
            this.label1 = new Obrotro.WinFormsControls.Forms.TLabel();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // u_cbMergeShadowers
            // 
            resources.ApplyResources(this.u_cbMergeShadowers, "u_cbMergeShadowers");
            this.u_cbMergeShadowers.Name = "u_cbMergeShadowers";
            this.u_cbMergeShadowers.UseVisualStyleBackColor = true;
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
            // ShadowPoliciesPage
            // 
            this.Controls.Add(this.label1);
            this.Controls.Add(this.u_cbMergeShadowers);
            this.Name = "ShadowPoliciesPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
