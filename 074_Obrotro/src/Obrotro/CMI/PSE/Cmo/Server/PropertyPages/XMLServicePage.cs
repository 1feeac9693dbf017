/*
 * Property page for a server's XML service: the port number and whether requests are trusted,
 * bound to PortNumber and TrustRequests on ServerPropertyModel. A stored port of 0 means the
 * service shares its port with IIS. In that case the page shows an explanatory label instead of
 * the port field. The page is included only when the model's CanEditSettings is true.
 */
#region Using directives

using System;

using Obrotro.CpsSdk.Common;

using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Utils;

using WinFormControls = Obrotro.WinFormsControls.Forms;

#endregion


namespace Obrotro.CMI.PSE.Cmo.Server.PropertyPages
{
    public class XMLServicePage : ValidatingPageBase
    {
        #region Implementation

        /// <summary>
        /// A model port value of 0 stands for sharing with IIS; the port field's minimum of 1 means
        /// this value cannot be entered through the field.
        /// </summary>
        private const int USE_IIS_PORT_NUMBER = 0;

        public XMLServicePage()
            : base("PSE:XMLService")
        {
            InitializeComponent();
        }

        public override bool CanIncludePage(IDataModel dataModel)
        {
            if (null == dataModel)
            {
                throw new ArgumentNullException("dataModel");
            }

            ServerPropertyModel serverPropertyModel = (ServerPropertyModel)dataModel;
            // The cast expects a ServerPropertyModel; any other model type throws
            // InvalidCastException.
            return serverPropertyModel.CanEditSettings;
        }

        protected override DataSourceBindings CreateBindings()
        {
            // The model is read here so the visibility choice below can use the current port
            // number.
            ServerPropertyModel dataModel = (ServerPropertyModel)DataModel;

            DataSourceBindings dataBindings = new DataSourceBindings(typeof(ServerPropertyModel));

            // Unlike the other bindings, the third argument here is the constant 0 rather than a
            // control property name.
            dataBindings.Add("PortNumber", u_port, USE_IIS_PORT_NUMBER);

            // Typing in the port field marks the page dirty directly through SetDirty.
            u_port.TextChanged += new EventHandler(this.SetDirty);

            dataBindings.Add("TrustRequests", u_cbTrustRequests, "Checked" );

            // A port of 0 shows only the IIS label. Any other value shows the port label and
            // field, so the user never edits a port while the IIS port is shared.
            if ( dataModel.PortNumber == USE_IIS_PORT_NUMBER)
            {
                u_lblSharedWithIIS.Visible = true;
            }
            else
            {
                u_lblPort.Visible = true;
                u_port.Visible = true;
            }
            
            return dataBindings;
        }

        private void SetDirty( object sender, EventArgs e)
        {
            // Handler attached to the port field's TextChanged event.
            IsDirty = true;
        }

        #endregion

        #region WinForms Designer Generated Code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer's component container is disposed here; the base class handles the
            // rest.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        private System.ComponentModel.IContainer components;

        private Obrotro.WinFormsControls.Forms.TLabel label2;
        private System.Windows.Forms.CheckBox u_cbTrustRequests;
        private System.Windows.Forms.Label u_lblPort;
        private Obrotro.WinFormsControls.Forms.IntegerUpDown u_port;
        private Obrotro.WinFormsControls.Forms.TLabel u_lblSharedWithIIS;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XMLServicePage));
            this.u_port = new Obrotro.WinFormsControls.Forms.IntegerUpDown();
            this.u_lblPort = new System.Windows.Forms.Label();
            this.u_lblSharedWithIIS = new Obrotro.WinFormsControls.Forms.TLabel();
            this.label2 = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_cbTrustRequests = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_port)).BeginInit();
            this.SuspendLayout();
            // 
            // u_port
            // 
            resources.ApplyResources(this.u_port, "u_port");
            this.u_port.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.u_port.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.u_port.Name = "u_port";
            this.u_port.Value = new decimal(new int[] {
            80,
            0,
            0,
            0});
            // 
            // u_lblPort
            // 
            resources.ApplyResources(this.u_lblPort, "u_lblPort");
            this.u_lblPort.Name = "u_lblPort";
            // 
            // u_lblSharedWithIIS
            // 
            this.u_lblSharedWithIIS.AccessibleName = null;
            resources.ApplyResources(this.u_lblSharedWithIIS, "u_lblSharedWithIIS");
            this.u_lblSharedWithIIS.BackColor = System.Drawing.SystemColors.Control;
            this.u_lblSharedWithIIS.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_lblSharedWithIIS.MultiLine = true;
            this.u_lblSharedWithIIS.Name = "u_lblSharedWithIIS";
            this.u_lblSharedWithIIS.TruncatedToolTipText = null;
            this.u_lblSharedWithIIS.UnTruncatedToolTipText = null;
            // 
            // label2
            // 
            this.label2.AccessibleName = null;
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.SystemColors.Control;
            this.label2.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.label2.MultiLine = true;
            this.label2.Name = "label2";
            this.label2.TruncatedToolTipText = null;
            this.label2.UnTruncatedToolTipText = null;
            // 
            // u_cbTrustRequests
            // 
            resources.ApplyResources(this.u_cbTrustRequests, "u_cbTrustRequests");
            this.u_cbTrustRequests.Name = "u_cbTrustRequests";
            this.u_cbTrustRequests.UseVisualStyleBackColor = true;
            // 
            // XMLServicePage
            // 
            this.Controls.Add(this.u_port);
            this.Controls.Add(this.u_lblPort);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.u_lblSharedWithIIS);
            this.Controls.Add(this.u_cbTrustRequests);
            this.Name = "XMLServicePage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_port)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion        
    }
}
