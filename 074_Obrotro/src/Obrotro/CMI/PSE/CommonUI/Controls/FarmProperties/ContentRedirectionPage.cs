using System;
using System.Windows.Forms;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Core.Classes;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CMI.PSE.Utils;
using Obrotro.CMI.PSE.Cmo.Server;
using Obrotro.CMI.PSE.Cmo.Server.PropertyPages;

namespace Obrotro.CMI.PSE.CommonUI.Controls.FarmProperties
{
    /// <summary>
    /// "Content Redirection" page.
    /// <para>Display settings:</para>
    /// <para>-supported only where file type association is supported.</para>
    /// <para>-Need to check if permit admin to set the value. Only admin with read-write permission to this page.</para>
    /// </summary>
    public class ContentRedirectionPage : UseFarmPageBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ContentRedirectionPage() : base("PSE:ServerDefault:PresentationServer:ContentRedirection")
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();


        }

        /// <summary>
        /// The CreateBindings method creates the necessary binding info. for binding data model to UI.
        /// </summary>
        protected override DataSourceBindings CreateBindings()
        {
            // DataModel is read first because the bindings depend on its concrete type.
            Obrotro.CMI.PSE.Interfaces.IDataModel dataModel = DataModel;
            // Typed against the shared base so the same page serves both farm and server models.
            DataSourceBindings dataSourceBindings = new DataSourceBindings(typeof(UseFarmSettingsPropertyModelBase));

            //Certain options apply only per-server.
            if( dataModel is Obrotro.CMI.PSE.Cmo.Server.ServerPropertyModel )
            {
                // Only server models get the use-farm-settings header. It is tied to panel1, which
                // holds the checkbox and the label.
                EnableFarmSettingHeader(dataSourceBindings, "UseFarmSettingsForContentRedirection", new Control[] { panel1 });
            }

            // Bound for farm and server models alike.
            dataSourceBindings.Add("ContentRedirectionEnabled", u_cbContentRedirection, "Checked");
            return dataSourceBindings;
        }

        /// <summary>
        /// Determine if and when to show the page is rest with IPageManager
        /// </summary>
        public override bool CanIncludePage(Obrotro.CMI.PSE.Interfaces.IDataModel dataModel)
        {
            if (dataModel == null)
            {
                throw new ArgumentNullException("dataModel");
            }

            // The model must implement both IUseFarmSettings and ISupportEditionChecks; either
            // cast throws otherwise.
            IUseFarmSettings useFarmSettings = (IUseFarmSettings)dataModel;

            // Only when settings can be edited and FileTypeAssociation is supported
            if (!useFarmSettings.CanEditSettings)
            {
                return false;
            }

            // Even an editable model hides the page when its edition does not support file type
            // association.
            return LicensableFeature.FileTypeAssociation.IsSupportedOn((ISupportEditionChecks)dataModel);
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox u_cbContentRedirection;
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
        /// SetChildIndex puts panel1 at the front of the page's z-order.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContentRedirectionPage));
            this.panel1 = new System.Windows.Forms.Panel();
            this.u_cbContentRedirection = new System.Windows.Forms.CheckBox();
            this.label1 = new Obrotro.WinFormsControls.Forms.TLabel();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.u_cbContentRedirection);
            this.panel1.Controls.Add(this.label1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // u_cbContentRedirection
            // 
            resources.ApplyResources(this.u_cbContentRedirection, "u_cbContentRedirection");
            this.u_cbContentRedirection.Name = "u_cbContentRedirection";
            this.u_cbContentRedirection.UseVisualStyleBackColor = true;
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
            // ContentRedirectionPage
            // 
            this.Controls.Add(this.panel1);
            this.Name = "ContentRedirectionPage";
            resources.ApplyResources(this, "$this");
            this.Controls.SetChildIndex(this.panel1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
