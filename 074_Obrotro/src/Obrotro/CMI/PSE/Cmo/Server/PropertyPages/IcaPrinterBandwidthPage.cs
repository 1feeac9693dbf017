/*
 * Server property page for the ICA printer bandwidth limit: radio buttons choose Unlimited or
 * Limited, and an integer box holds the limit. A UIController built after the controls links them
 * in both directions, and CreateBindings binds the box's Value to IcaPrinterBandwidth together
 * with the Unlimited node. Typing in the box marks the page dirty once it has finished
 * initializing. The page appears only for ServerPropertyModel instances whose
 * CanEditOtherPrinterSettings is true.
 */
using System;
using System.Windows.Forms;

using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Core.Classes.UIController;

namespace Obrotro.CMI.PSE.Cmo.Server.PropertyPages
{
    public class IcaPrinterBandwidthPage : ValidatingPageBase
    {
        #region UIController

        private UIController m_uiController;

        private UIControllerNode m_unlimitedController;

        #endregion
        
        #region Ctor

        public IcaPrinterBandwidthPage() : base("PSE:ICA:PrinterBandwidth")
        {
            InitializeComponent();
            // Must follow InitializeComponent, since the controller is built from the radio
            // buttons and the box that it creates.
            InitializeUIController();
        }
        
        private void InitializeUIController()
        {
            m_uiController = new UIController();
            // The value box is enabled while Unlimited is unchecked. The node is kept because
            // CreateBindings passes it with the bandwidth binding.
            m_unlimitedController = m_uiController.Add(u_rbUnlimited, EnableChildrenWhen.Unchecked).Add(u_limitedBandwidth);
            // The reverse link: the Enabled property of u_limitedBandwidth drives u_rbLimited and
            // u_rbUnlimited through the EnabledToTwoRadioButtons delegate.
            m_uiController.Add(u_limitedBandwidth, "Enabled", UIController.Delegates.EnabledToTwoRadioButtons).Add(u_rbLimited).Add(u_rbUnlimited);
            m_uiController.InitializeController();
        }

        #endregion
        
        #region Overrides

        public override bool CanIncludePage(IDataModel dataModel)
        {
            if (dataModel == null)
            {
                throw new ArgumentNullException("dataModel");
            }
            
            // A model that isn't a ServerPropertyModel excludes the page here rather than
            // throwing.
            Cmo.Server.ServerPropertyModel serverProps = dataModel as Cmo.Server.ServerPropertyModel;
            if (serverProps == null)
            {
                return false;
            }
            
            return serverProps.CanEditOtherPrinterSettings;
        }
        
        /// <summary>
        /// The CreateBindings method creates the necessary binding info. for binding data model to UI.
        /// </summary>
        protected override DataSourceBindings CreateBindings()
        {
            DataSourceBindings dsb = new DataSourceBindings(typeof(Cmo.Server.ServerPropertyModel));

            // The Value binding carries -1 and m_unlimitedController, so InitializeUIController
            // must already have set that field when this method runs.
            dsb.Add("IcaPrinterBandwidth", u_limitedBandwidth, "Value", -1, m_unlimitedController);

            u_limitedBandwidth.TextChanged += new EventHandler(u_limitedBandwidth_TextChanged);
            
            return dsb;
        }

        #endregion

        /// <summary>
        /// Marks the page dirty on each edit of the box's text, but not while Initialized is false,
        /// so values filled in during loading don't count as changes.
        /// </summary>
        private void u_limitedBandwidth_TextChanged(object sender, EventArgs e)
        {
            if (Initialized)
            {
                IsDirty = true;
            }
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private Obrotro.WinFormsControls.Forms.IntegerUpDown u_limitedBandwidth;
        private System.Windows.Forms.RadioButton u_rbLimited;
        private System.Windows.Forms.RadioButton u_rbUnlimited;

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
        /// The box accepts 1 through 999999999 and shows 300 until a bound value replaces it.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IcaPrinterBandwidthPage));
            this.u_rbLimited = new System.Windows.Forms.RadioButton();
            this.u_limitedBandwidth = new Obrotro.WinFormsControls.Forms.IntegerUpDown();
            this.u_rbUnlimited = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_limitedBandwidth)).BeginInit();
            this.SuspendLayout();
            // 
            // u_rbLimited
            // 
            resources.ApplyResources(this.u_rbLimited, "u_rbLimited");
            this.u_rbLimited.Name = "u_rbLimited";
            this.u_rbLimited.UseVisualStyleBackColor = true;
            // 
            // u_limitedBandwidth
            // 
            resources.ApplyResources(this.u_limitedBandwidth, "u_limitedBandwidth");
            this.u_limitedBandwidth.Maximum = new decimal(new int[] {
            999999999,
            0,
            0,
            0});
            this.u_limitedBandwidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.u_limitedBandwidth.Name = "u_limitedBandwidth";
            this.u_limitedBandwidth.Value = new decimal(new int[] {
            300,
            0,
            0,
            0});
            // 
            // u_rbUnlimited
            // 
            resources.ApplyResources(this.u_rbUnlimited, "u_rbUnlimited");
            this.u_rbUnlimited.Name = "u_rbUnlimited";
            this.u_rbUnlimited.TabStop = true;
            this.u_rbUnlimited.UseVisualStyleBackColor = true;
            // 
            // IcaPrinterBandwidthPage
            // 
            this.Controls.Add(this.u_rbLimited);
            this.Controls.Add(this.u_limitedBandwidth);
            this.Controls.Add(this.u_rbUnlimited);
            this.Name = "IcaPrinterBandwidthPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_limitedBandwidth)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
