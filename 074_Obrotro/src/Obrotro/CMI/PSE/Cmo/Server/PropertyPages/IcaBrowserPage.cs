/*
 * Server property page for two ICA browser switches, each checkbox bound through its Checked state
 * to a property of ServerPropertyModel: the UDP listener and responding to client broadcasts. The
 * page is included only when the model's CanEditSettings is true, and the constructor's
 * InitializeComponent creates the checkboxes that CreateBindings references.
 */
using System;
using System.Windows.Forms;

using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.Server.Dialog;
using Obrotro.CMI.PSE.Cmo.Server.Task;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.CommonUI.Controls.FarmProperties;

namespace Obrotro.CMI.PSE.Cmo.Server.PropertyPages
{
    /// <summary>
    /// ICA browser settings page.
    /// </summary>
    public class IcaBrowserPage : ValidatingPageBase
    {
        #region Ctor

        public IcaBrowserPage() : base("PSE:ICA:Browser")
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

        }

        #endregion

        #region Overrides

        public override bool CanIncludePage(IDataModel dataModel)
        {
            if (dataModel == null)
            {
                throw new ArgumentNullException("dataModel");
            }
            
            // The direct cast means a model of another type throws InvalidCastException instead of
            // excluding the page; a null model is rejected above with ArgumentNullException.
            ServerPropertyModel serverProps = (ServerPropertyModel) dataModel;
            return serverProps.CanEditSettings;

        }

        /// <summary>
        /// This method creates the necessary binding info. for binding data model to UI.
        /// </summary>
        protected override DataSourceBindings CreateBindings()
        {
            DataSourceBindings dataSourceBindings = new DataSourceBindings(typeof(ServerPropertyModel));

            // Property names are strings resolved against ServerPropertyModel, so renaming either
            // property there needs the same change here; the field name u_cbEnableCleintBroadcasts
            // is also its resource key in InitializeComponent.
            dataSourceBindings.Add("UdpListenerEnabled", u_cbEnableUdpListener, "Checked");
            dataSourceBindings.Add("RespondToClientBroadcastsEnabled", u_cbEnableCleintBroadcasts, "Checked");

            return dataSourceBindings;
        }

        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.CheckBox u_cbEnableCleintBroadcasts;
        private System.Windows.Forms.CheckBox u_cbEnableUdpListener;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the checkboxes, being in Controls, are
            // disposed by base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IcaBrowserPage));
            this.u_cbEnableCleintBroadcasts = new System.Windows.Forms.CheckBox();
            this.u_cbEnableUdpListener = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // u_cbEnableCleintBroadcasts
            // 
            resources.ApplyResources(this.u_cbEnableCleintBroadcasts, "u_cbEnableCleintBroadcasts");
            this.u_cbEnableCleintBroadcasts.Name = "u_cbEnableCleintBroadcasts";
            this.u_cbEnableCleintBroadcasts.UseVisualStyleBackColor = true;
            // 
            // u_cbEnableUdpListener
            // 
            resources.ApplyResources(this.u_cbEnableUdpListener, "u_cbEnableUdpListener");
            this.u_cbEnableUdpListener.Name = "u_cbEnableUdpListener";
            this.u_cbEnableUdpListener.UseVisualStyleBackColor = true;
            // 
            // IcaBrowserPage
            // 
            this.Controls.Add(this.u_cbEnableUdpListener);
            this.Controls.Add(this.u_cbEnableCleintBroadcasts);
            this.Name = "IcaBrowserPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

    }
}
