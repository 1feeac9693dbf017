/*
 * Server property page with a single shadow-logging checkbox. The checkbox is bound twice to
 * ServerPropertyModel: its Checked state to ShadowingLoggingEnabled and its Enabled state to
 * ShadowLoggingNotForced, so the box is disabled whenever that property is false. The page is
 * included only when the model's CanEditSettings is true.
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

namespace Obrotro.CMI.PSE.Cmo.Server.PropertyPages
{
    public class ShadowLoggingPage : ValidatingPageBase
    {
        public ShadowLoggingPage()
            : base("PSE:ShadowLogging")
        {
            InitializeComponent();
        }

        public override bool CanIncludePage(IDataModel dataModel)
        {
            if (dataModel == null)
            {
                throw new ArgumentNullException("dataModel");
            }

            // Direct cast: any non-null model that isn't a ServerPropertyModel throws
            // InvalidCastException here.
            Cmo.Server.ServerPropertyModel serverProps = (Cmo.Server.ServerPropertyModel)dataModel;
            return serverProps.CanEditSettings;
        }

        /// <summary>
        /// The CreateBindings method creates the necessary binding info. for binding data model to UI.
        /// </summary>
        protected override DataSourceBindings CreateBindings()
        {
            DataSourceBindings dataSourceBindings = new DataSourceBindings(typeof(Obrotro.CMI.PSE.Cmo.Server.ServerPropertyModel));
            dataSourceBindings.Add("ShadowingLoggingEnabled", u_cbEnableShadowLogging, "Checked");
            // Both bindings must stay on u_cbEnableShadowLogging; the Enabled binding lets the
            // model block edits while the checkbox still shows the current value.
            dataSourceBindings.Add("ShadowLoggingNotForced", u_cbEnableShadowLogging, "Enabled");
 
            return dataSourceBindings;
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.CheckBox u_cbEnableShadowLogging;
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
        /// The checkbox and a multi-line label take their text and layout from the resource file
        /// under their field names; LinkArea(0, 0) leaves no link text in the label.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShadowLoggingPage));
            this.u_cbEnableShadowLogging = new System.Windows.Forms.CheckBox();
            this.label1 = new Obrotro.WinFormsControls.Forms.TLabel();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // u_cbEnableShadowLogging
            // 
            resources.ApplyResources(this.u_cbEnableShadowLogging, "u_cbEnableShadowLogging");
            this.u_cbEnableShadowLogging.Name = "u_cbEnableShadowLogging";
            this.u_cbEnableShadowLogging.UseVisualStyleBackColor = true;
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
            // ShadowLoggingPage
            // 
            this.Controls.Add(this.u_cbEnableShadowLogging);
            this.Controls.Add(this.label1);
            this.Name = "ShadowLoggingPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
