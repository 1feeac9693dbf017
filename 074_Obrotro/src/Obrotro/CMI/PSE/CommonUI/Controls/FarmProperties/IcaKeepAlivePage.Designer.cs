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
    public class IcaKeepAlivePage : UseFarmPageBase
    {
        #region Member variables
        private System.ComponentModel.IContainer components;
        #endregion

        #region Constructors             
        public IcaKeepAlivePage() : base(@"PSE:ServerDefault:ICA:KeepAlive")
        {
            InitializeComponent();
            InitializeUIController();
        }

        private void InitializeUIController()
        {
            UIController.Add(u_cbKeepAliveTimeOut, Obrotro.CMI.PSE.Core.Classes.UIController.EnableChildrenWhen.Checked)
                .Add(u_keepAlive); 
               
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
                EnableFarmSettingHeader(bindings, @"UseFarmSettingsForIcaKeepAlive", panel1);
            }

            bindings.Add("IcaKeepAliveTimeoutEnabled", u_cbKeepAliveTimeOut, "Checked");
            bindings.Add("IcaKeepAliveTimeout", u_keepAlive);
            u_keepAlive.TextChanged += new EventHandler(SetDirty);
           
            return bindings;
        }

        void SetDirty(object sender, EventArgs e)
        {
            IsDirty = true;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IcaKeepAlivePage));
            this.panel1 = new System.Windows.Forms.Panel();
            this.u_keepAlive = new Obrotro.WinFormsControls.Forms.IntegerUpDown();
            this.u_cbKeepAliveTimeOut = new System.Windows.Forms.CheckBox();
            this.label1 = new Obrotro.WinFormsControls.Forms.TLabel();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.u_keepAlive)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.u_keepAlive);
            this.panel1.Controls.Add(this.u_cbKeepAliveTimeOut);
            this.panel1.Controls.Add(this.label1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // u_keepAlive
            // 
            resources.ApplyResources( this.u_keepAlive, "u_keepAlive" );
            this.u_keepAlive.Maximum = new decimal( new int[ ] {
            3600,
            0,
            0,
            0} );
            this.u_keepAlive.Minimum = new decimal( new int[ ] {
            1,
            0,
            0,
            0} );
            this.u_keepAlive.Name = "u_keepAlive";
            this.u_keepAlive.Value = new decimal( new int[ ] {
            300,
            0,
            0,
            0} );
            // 
            // u_cbKeepAliveTimeOut
            // 
            resources.ApplyResources( this.u_cbKeepAliveTimeOut, "u_cbKeepAliveTimeOut" );
            this.u_cbKeepAliveTimeOut.Name = "u_cbKeepAliveTimeOut";
            this.u_cbKeepAliveTimeOut.UseVisualStyleBackColor = true;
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
            // IcaKeepAlivePage
            // 
            this.Controls.Add(this.panel1);
            this.Name = "IcaKeepAlivePage";
            resources.ApplyResources(this, "$this");
            this.Controls.SetChildIndex(this.panel1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.u_keepAlive)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Member Variables
        private Panel panel1;
        private CheckBox u_cbKeepAliveTimeOut;
        private Obrotro.WinFormsControls.Forms.TLabel label1;
        private Obrotro.WinFormsControls.Forms.IntegerUpDown u_keepAlive;                                                
        #endregion
    }
}
