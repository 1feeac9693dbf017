using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.CpsSdk.Servers;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.App;
using Obrotro.CMI.PSE.Cmo.Server;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.Core.Classes.UIController;
using Obrotro.CMI.PSE.Interfaces;


namespace Obrotro.CMI.PSE.CommonUI.Controls.FarmProperties
{   
    public class IcaDisplayPage : UseFarmPageBase
    {
        #region Member variables
        private System.ComponentModel.IContainer components;

        #endregion

        #region Constructors             
        /// <summary>
        /// Initializes a new instance of the IcaDisplayPage class.
        /// </summary>
        public IcaDisplayPage() : base(@"PSE:ServerDefault:ICA:Display")
        {
            InitializeComponent();

            // define a button group for each of the 3 check boxes on screen.
            ButtonHandler.CreateButtonGroup(u_cbCacheImage);
            ButtonHandler.CreateButtonGroup(u_cbDiscardQueuedImages);
            ButtonHandler.CreateButtonGroup(u_cbNotifyUserofDegradation);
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
                EnableFarmSettingHeader(bindings, @"UseFarmSettingsForIcaDisplay", panel1);
            }

            bindings.Add("DiscardQueuedImages", this.u_cbDiscardQueuedImages, "Checked");
            bindings.Add("CacheImageForSmoothScrolling", this.u_cbCacheImage, "Checked");
            bindings.Add("MaximumGraphicsMemory", this.u_maximumMemory);
            u_maximumMemory.TextChanged += new EventHandler(this.SetDirty);

            bindings.Add("DegradationBias", 
                new RadioButton[] { u_rbDegradeColorFirst, u_rbDegradeResolutionFirst },
                new object[] { DegradationBias.Color, DegradationBias.Resolution });

            bindings.Add( "NotifyUserOfDegradation", u_cbNotifyUserofDegradation, "Checked" );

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

        private AppDataModel AppDataModel
        {
            get
            {
                return (AppDataModel) DataModel;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IcaDisplayPage));
            this.panel1 = new System.Windows.Forms.Panel();
            this.u_cbCacheImage = new System.Windows.Forms.CheckBox();
            this.u_cbDiscardQueuedImages = new System.Windows.Forms.CheckBox();
            this.label2 = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_maximumMemory = new Obrotro.WinFormsControls.Forms.IntegerUpDown();
            this.label1 = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_cbNotifyUserofDegradation = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.u_rbDegradeResolutionFirst = new System.Windows.Forms.RadioButton();
            this.u_rbDegradeColorFirst = new System.Windows.Forms.RadioButton();
            this.label4 = new Obrotro.WinFormsControls.Forms.TLabel();
            this.label3 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.u_maximumMemory)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.u_cbCacheImage);
            this.panel1.Controls.Add(this.u_cbDiscardQueuedImages);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.u_maximumMemory);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.u_cbNotifyUserofDegradation);
            this.panel1.Controls.Add(this.groupBox3);
            this.panel1.Controls.Add(this.label3);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // u_cbCacheImage
            // 
            resources.ApplyResources(this.u_cbCacheImage, "u_cbCacheImage");
            this.u_cbCacheImage.Name = "u_cbCacheImage";
            this.u_cbCacheImage.UseVisualStyleBackColor = true;
            // 
            // u_cbDiscardQueuedImages
            // 
            resources.ApplyResources(this.u_cbDiscardQueuedImages, "u_cbDiscardQueuedImages");
            this.u_cbDiscardQueuedImages.Name = "u_cbDiscardQueuedImages";
            this.u_cbDiscardQueuedImages.UseVisualStyleBackColor = true;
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
            // u_maximumMemory
            // 
            resources.ApplyResources(this.u_maximumMemory, "u_maximumMemory");
			this.u_maximumMemory.Maximum = new decimal(new int[] {
				65536,
				0,
				0,
				0});
			this.u_maximumMemory.Minimum = new decimal(new int[] {
				150,
				0,
				0,
				0});
            this.u_maximumMemory.Name = "u_maximumMemory";
            this.u_maximumMemory.Value = new decimal(new int[] {
				150,
				0,
				0,
				0});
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
            // u_cbNotifyUserofDegradation
            // 
            resources.ApplyResources(this.u_cbNotifyUserofDegradation, "u_cbNotifyUserofDegradation");
            this.u_cbNotifyUserofDegradation.Name = "u_cbNotifyUserofDegradation";
            this.u_cbNotifyUserofDegradation.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Controls.Add(this.u_rbDegradeResolutionFirst);
            this.groupBox3.Controls.Add(this.u_rbDegradeColorFirst);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // u_rbDegradeResolutionFirst
            // 
            resources.ApplyResources(this.u_rbDegradeResolutionFirst, "u_rbDegradeResolutionFirst");
            this.u_rbDegradeResolutionFirst.Name = "u_rbDegradeResolutionFirst";
            this.u_rbDegradeResolutionFirst.TabStop = true;
            this.u_rbDegradeResolutionFirst.UseVisualStyleBackColor = true;
            // 
            // u_rbDegradeColorFirst
            // 
            resources.ApplyResources(this.u_rbDegradeColorFirst, "u_rbDegradeColorFirst");
            this.u_rbDegradeColorFirst.Name = "u_rbDegradeColorFirst";
            this.u_rbDegradeColorFirst.TabStop = true;
            this.u_rbDegradeColorFirst.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AccessibleName = null;
            resources.ApplyResources(this.label4, "label4");
            this.label4.BackColor = System.Drawing.SystemColors.Control;
            this.label4.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.label4.MultiLine = true;
            this.label4.Name = "label4";
            this.label4.TruncatedToolTipText = null;
            this.label4.UnTruncatedToolTipText = null;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // IcaDisplayPage
            // 
            this.Controls.Add(this.panel1);
            this.Name = "IcaDisplayPage";
            resources.ApplyResources(this, "$this");
            this.Controls.SetChildIndex(this.panel1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.u_maximumMemory)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);

        }
        
        #endregion				

        #region Member variables
        private System.Windows.Forms.Panel panel1;
        private CheckBox u_cbDiscardQueuedImages;
        private Obrotro.WinFormsControls.Forms.TLabel label1;
        private CheckBox u_cbCacheImage;
        private Obrotro.WinFormsControls.Forms.TLabel label2;
        private System.Windows.Forms.GroupBox groupBox3;
        private Obrotro.WinFormsControls.Forms.TLabel label4;
        private Label label3;
        private RadioButton u_rbDegradeResolutionFirst;
        private RadioButton u_rbDegradeColorFirst;
        private CheckBox u_cbNotifyUserofDegradation;
        private Obrotro.WinFormsControls.Forms.IntegerUpDown u_maximumMemory;

        #endregion
    }
}
