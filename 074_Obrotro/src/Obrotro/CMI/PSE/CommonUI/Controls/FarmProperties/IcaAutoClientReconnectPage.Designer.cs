using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.App;
using Obrotro.CMI.PSE.Cmo.Server;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.Core.Classes.UIController;
using Obrotro.CMI.PSE.Interfaces;


namespace Obrotro.CMI.PSE.CommonUI.Controls.FarmProperties
{   
    public class IcaAutoClientReconnectPage : UseFarmPageBase
    {
        #region Member variables
        private System.ComponentModel.IContainer components;
        private Panel panel1;
        private Obrotro.WinFormsControls.Forms.TLabel label1;
        private Obrotro.WinFormsControls.Forms.TLabel label3;
        private RadioButton u_rbReconnectAutomatically;
        private Obrotro.WinFormsControls.Forms.TLabel label2;
        private RadioButton u_rbRequireUserAuthentication;
        private CheckBox u_cbLogReconnectionAttempts;
        #endregion

        #region Constructors             
        public IcaAutoClientReconnectPage() : base(@"PSE:ServerDefault:ICA:AutoClientReconnect")
        {
            InitializeComponent();
            
            InitializeUIController();
        }

        private void InitializeUIController()
        {
            UIController.Add(u_rbReconnectAutomatically, Obrotro.CMI.PSE.Core.Classes.UIController.EnableChildrenWhen.Checked)
                .Add(u_cbLogReconnectionAttempts);

            // If the radio button is checked, allow tab into the label control
            UIController.Add(u_rbRequireUserAuthentication, @"Checked",
                Obrotro.CMI.PSE.Core.Classes.UIController.UIController.Delegates.RadioButtonToTabStop)
                .Add(label2);

            UIController.Add(u_rbReconnectAutomatically, @"Checked",
                Obrotro.CMI.PSE.Core.Classes.UIController.UIController.Delegates.RadioButtonToTabStop)
                .Add(label3);

            UIController.InitializeController();
        }
        #endregion

        #region overrides
        /// <summary>
        /// Creates and populates the binding
        /// objects for this page.
        /// </summary>
        protected override DataSourceBindings CreateBindings()
        {
            IDataModel model = this.DataModel;
            DataSourceBindings bindings = new DataSourceBindings(typeof(UseFarmSettingsPropertyModelBase));

            if (model is ServerPropertyModel)
            {
                EnableFarmSettingHeader(bindings, @"UseFarmSettingsForAutoClientReconnect", panel1);
            }


            bindings.Add("EnableAutoClientReconnect", new RadioButton[] {this.u_rbReconnectAutomatically, 
                                                                        this.u_rbRequireUserAuthentication },
                                                        new object[] { true, false } );

           bindings.Add("LogReconnectionAttempts", u_cbLogReconnectionAttempts, "Checked");
         
            return bindings;
        }

        /// <summary>
        /// Gives the page opportunity to determine if it should
        /// be visited given the current datamodel passed. If the
        /// page returns false it will not be included in the navigation for the sheet.
        /// </summary>
        public override bool CanIncludePage(Obrotro.CMI.PSE.Interfaces.IDataModel dataModel)
        {
            if (dataModel == null)
            {
                throw new ArgumentNullException(@"dataModel");
            }

            IUseFarmSettings useFarmSettingsDataModel = (IUseFarmSettings)dataModel;
            if (useFarmSettingsDataModel.CanEditSettings)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Cleans up our container components
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #endregion

        #region Generated Code

        /// <summary> 
        /// Required method for designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IcaAutoClientReconnectPage));
            this.panel1 = new System.Windows.Forms.Panel();
            this.u_cbLogReconnectionAttempts = new System.Windows.Forms.CheckBox();
            this.label3 = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_rbReconnectAutomatically = new System.Windows.Forms.RadioButton();
            this.label2 = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_rbRequireUserAuthentication = new System.Windows.Forms.RadioButton();
            this.label1 = new Obrotro.WinFormsControls.Forms.TLabel();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.u_rbRequireUserAuthentication);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.u_rbReconnectAutomatically);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.u_cbLogReconnectionAttempts);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // u_cbLogReconnectionAttempts
            // 
            resources.ApplyResources(this.u_cbLogReconnectionAttempts, "u_cbLogReconnectionAttempts");
            this.u_cbLogReconnectionAttempts.Name = "u_cbLogReconnectionAttempts";
            this.u_cbLogReconnectionAttempts.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AccessibleName = null;
            resources.ApplyResources(this.label3, "label3");
            this.label3.BackColor = System.Drawing.SystemColors.Control;
            this.label3.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.label3.MultiLine = true;
            this.label3.Name = "label3";
            this.label3.TruncatedToolTipText = null;
            this.label3.UnTruncatedToolTipText = null;
            // 
            // u_rbReconnectAutomatically
            // 
            resources.ApplyResources(this.u_rbReconnectAutomatically, "u_rbReconnectAutomatically");
            this.u_rbReconnectAutomatically.Name = "u_rbReconnectAutomatically";
            this.u_rbReconnectAutomatically.TabStop = true;
            this.u_rbReconnectAutomatically.UseVisualStyleBackColor = true;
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
            // u_rbRequireUserAuthentication
            // 
            resources.ApplyResources(this.u_rbRequireUserAuthentication, "u_rbRequireUserAuthentication");
            this.u_rbRequireUserAuthentication.Name = "u_rbRequireUserAuthentication";
            this.u_rbRequireUserAuthentication.TabStop = true;
            this.u_rbRequireUserAuthentication.UseVisualStyleBackColor = true;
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
            // IcaAutoClientReconnectPage
            // 
            this.Controls.Add(this.panel1);
            this.Name = "IcaAutoClientReconnectPage";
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
