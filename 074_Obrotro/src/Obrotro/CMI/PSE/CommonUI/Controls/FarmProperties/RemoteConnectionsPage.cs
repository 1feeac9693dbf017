/*
 * Shows one checkbox bound to the model's RemoteConsoleConnectionsEnabled property. The page is
 * included only when the model allows editing settings. For a server model it also requires an OS
 * type of at least Windows2003, while farm models skip the OS test. Server models also get the
 * farm-settings header over panel1.
 */
#region ====== NAMESPACE AND IMPORTS ======


using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.Server;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.Interfaces;

#endregion


namespace Obrotro.CMI.PSE.CommonUI.Controls.FarmProperties
{
    public class RemoteConnectionsPage : UseFarmPageBase
    {
        #region ====== Constructors ======
        /// <summary>
        /// Constructor
        /// </summary>
        public RemoteConnectionsPage()
            :base("PSE:ServerDefault:PresentationServer:RemoteConnections")
        {
            InitializeComponent();
        }

     
        #endregion ----- Constructors -----

        #region ====== IPropertyPage Members ======
       

        /// <summary>
        /// Used to test whether this page should display
        /// </summary>
        public override bool CanIncludePage(IDataModel dataModel)
        {
            //Validate inputs
            if (dataModel == null)
            {
                // The cast that follows throws InvalidCastException for a model that does not
                // implement IUseFarmSettings.
                throw new ArgumentNullException("dataModel");
            }

            //can only change if admin can edit
            if (! ((IUseFarmSettings)dataModel).CanEditSettings)
                return(false);

            //Hide if Os not supported
            ServerPropertyModel serverDataModel = dataModel as ServerPropertyModel;
            // This test relies on the ordering of the OsType values. For example, a server whose
            // OSType sorts below Windows2003 hides the page, and a non-server model gives null
            // here and keeps it.
            if ((serverDataModel != null) && (serverDataModel.OSType < OsType.Windows2003))
            {
                return false;
            }

            return (true);
        }

        #endregion ----- IPropertyPage Members -----
        #region ====== Members ======
        /// <summary>
        /// Creates binding between the property model and the dialog page
        /// </summary>
        protected override DataSourceBindings CreateBindings()
        {
            IDataModel dataModel = DataModel;
            DataSourceBindings bindings = new DataSourceBindings(typeof(UseFarmSettingsPropertyModelBase));

            // If it is a server, add the farm settings header.
            if (dataModel is ServerPropertyModel)
            {
                // The header binds to "UseFarmSettingsForRemoteConsoleConnections". The checkbox
                // binding below is added for every model type.
                EnableFarmSettingHeader(bindings, "UseFarmSettingsForRemoteConsoleConnections", panel1);
            }

            // Add binding
            bindings.Add("RemoteConsoleConnectionsEnabled", u_cbRemoteConnections, "Checked");

            return (bindings);
        }
        #endregion ----- Members -----

        #region ====== Boilerplate ======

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
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RemoteConnectionsPage));
            this.panel1 = new System.Windows.Forms.Panel();
            this.u_cbRemoteConnections = new System.Windows.Forms.CheckBox();
            this.label1 = new Obrotro.WinFormsControls.Forms.TLabel();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.u_cbRemoteConnections);
            this.panel1.Controls.Add(this.label1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // u_cbRemoteConnections
            // 
            resources.ApplyResources(this.u_cbRemoteConnections, "u_cbRemoteConnections");
            this.u_cbRemoteConnections.Name = "u_cbRemoteConnections";
            this.u_cbRemoteConnections.UseVisualStyleBackColor = true;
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
            // RemoteConnectionsPage
            // 
            this.Controls.Add(this.panel1);
            this.Name = "RemoteConnectionsPage";
            resources.ApplyResources(this, "$this");
            this.Controls.SetChildIndex(this.panel1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion----- Boilerplate -----

        #region ====== UI Members ======
        /// <summary>
        /// Disposed in Dispose when it is not null.
        /// </summary>
        private IContainer components;
        private Panel panel1;
        private CheckBox u_cbRemoteConnections;
        private TLabel label1;
        #endregion ----- UI Members -----     
    }//class
} //ns
