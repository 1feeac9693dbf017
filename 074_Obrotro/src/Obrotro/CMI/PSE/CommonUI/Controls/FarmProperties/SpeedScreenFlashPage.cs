/*
 * Property page for Flash acceleration: a checkbox turns it on, and three radio buttons choose the
 * optimization level, each bound to a named data model property. The constructor creates the
 * controls, makes the options group depend on the checkbox, and then loads the info icon image.
 * CanIncludePage shows the page only when settings are editable and the advanced Flash feature is
 * supported. CreateBindings adds a farm-settings header for server models before the two value
 * bindings.
 */
using System;
using System.Windows.Forms;

using Obrotro.CMI.PSE.Core;
using Obrotro.CMI.PSE.Core.Resources;
using Obrotro.CpsSdk.Servers;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.PSE.Utils;
using ServiceManager = Obrotro.CMI.PSE.Core.ServiceManager;

namespace Obrotro.CMI.PSE.CommonUI.Controls.FarmProperties
{
	public class SpeedScreenFlashPage : Obrotro.CMI.PSE.BaseClasses.UseFarmPageBase
    {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox u_gbFlashOptions;
        private System.Windows.Forms.RadioButton u_rbAllConnections;
        private System.Windows.Forms.RadioButton u_rbRestrictedConnections;
        private System.Windows.Forms.RadioButton u_rbDoNotOptimize;
        private System.Windows.Forms.CheckBox u_cbEnableFlashPlayer;
        private TLabel label1;
        private System.Windows.Forms.PictureBox u_infoIcon;

        public SpeedScreenFlashPage()
            : base("PSE:ServerDefault:SpeedScreen:Flash")
        {
            InitializeComponent();
            InitializeUIController();

            // Assigned after InitializeComponent, because u_infoIcon is created there; the image
            // comes from the shared cached icon service rather than the resource file.
            u_infoIcon.Image = ServiceManager.Services.ResIcon.GetCachedImage(IconId.Info, IconType.Generic, IconColorDepth.Generic);
        }

        public override bool CanIncludePage(Obrotro.CMI.PSE.Interfaces.IDataModel dataModel)
        {
            if (dataModel == null)
            {
                throw new ArgumentNullException("dataModel");
            }

            // Editability is checked first, so the license check runs only for editable models; a
            // model not implementing IUseFarmSettings throws InvalidCastException at this cast.
            if (!((Obrotro.CMI.PSE.Interfaces.IUseFarmSettings)dataModel).CanEditSettings)
            {
                return false;
            }

            return LicensableFeature.SpeedflashAdvancedSettings.IsSupportedOn(dataModel);
        }

        private void InitializeUIController()
        {
            // The whole group box depends on the enable checkbox, so all three radio buttons
            // follow it together.
            UIController
                .Add(u_cbEnableFlashPlayer)
                    .Add(u_gbFlashOptions);

            UIController.InitializeController();
        }

        protected override Core.Classes.Binding.DataSourceBindings CreateBindings()
        {

            Core.Classes.Binding.DataSourceBindings bindings;

            Obrotro.CMI.PSE.Interfaces.IDataModel model = DataModel;

            bindings = new Core.Classes.Binding.DataSourceBindings(typeof(CMI.PSE.BaseClasses.UseFarmSettingsPropertyModelBase));

            if (model is Cmo.Server.ServerPropertyModel)
            {
                EnableFarmSettingHeader(bindings, "UseFarmSettingsForFlashAcceleration", panel1);
            }

            bindings.Add("FlashAccelerationEnabled", u_cbEnableFlashPlayer, "Checked");
            // Buttons and values are paired by position: the first button means DoNotOptimize, the
            // second RestrictedConnections and the third AllConnections, so reordering one array
            // without the other swaps their meanings.
            bindings.Add("FlashAccelerationOptimizationLevel", new[] { u_rbDoNotOptimize, u_rbRestrictedConnections, u_rbAllConnections },
                new object[] { FlashAnimationOptimization.DoNotOptimize, FlashAnimationOptimization.RestrictedConnections, FlashAnimationOptimization.AllConnections });            

            return bindings;
        }

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SpeedScreenFlashPage));
            this.panel1 = new System.Windows.Forms.Panel();
            this.u_gbFlashOptions = new System.Windows.Forms.GroupBox();
            this.u_rbAllConnections = new System.Windows.Forms.RadioButton();
            this.u_rbRestrictedConnections = new System.Windows.Forms.RadioButton();
            this.u_rbDoNotOptimize = new System.Windows.Forms.RadioButton();
            this.u_cbEnableFlashPlayer = new System.Windows.Forms.CheckBox();
            this.label1 = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_infoIcon = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.panel1.SuspendLayout();
            this.u_gbFlashOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.u_infoIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.u_gbFlashOptions);
            this.panel1.Controls.Add(this.u_cbEnableFlashPlayer);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.u_infoIcon);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // u_gbFlashOptions
            // 
            resources.ApplyResources(this.u_gbFlashOptions, "u_gbFlashOptions");
            this.u_gbFlashOptions.Controls.Add(this.u_rbAllConnections);
            this.u_gbFlashOptions.Controls.Add(this.u_rbRestrictedConnections);
            this.u_gbFlashOptions.Controls.Add(this.u_rbDoNotOptimize);
            this.u_gbFlashOptions.Name = "u_gbFlashOptions";
            this.u_gbFlashOptions.TabStop = false;
            // 
            // u_rbAllConnections
            // 
            resources.ApplyResources(this.u_rbAllConnections, "u_rbAllConnections");
            this.u_rbAllConnections.Name = "u_rbAllConnections";
            this.u_rbAllConnections.TabStop = true;
            this.u_rbAllConnections.UseVisualStyleBackColor = true;
            // 
            // u_rbRestrictedConnections
            // 
            resources.ApplyResources(this.u_rbRestrictedConnections, "u_rbRestrictedConnections");
            this.u_rbRestrictedConnections.Name = "u_rbRestrictedConnections";
            this.u_rbRestrictedConnections.TabStop = true;
            this.u_rbRestrictedConnections.UseVisualStyleBackColor = true;
            // 
            // u_rbDoNotOptimize
            // 
            resources.ApplyResources(this.u_rbDoNotOptimize, "u_rbDoNotOptimize");
            this.u_rbDoNotOptimize.Name = "u_rbDoNotOptimize";
            this.u_rbDoNotOptimize.TabStop = true;
            this.u_rbDoNotOptimize.UseVisualStyleBackColor = true;
            // 
            // u_cbEnableFlashPlayer
            // 
            resources.ApplyResources(this.u_cbEnableFlashPlayer, "u_cbEnableFlashPlayer");
            this.u_cbEnableFlashPlayer.Name = "u_cbEnableFlashPlayer";
            this.u_cbEnableFlashPlayer.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.SystemColors.Control;
            this.label1.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.label1.MultiLine = true;
            this.label1.Name = "label1";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label1.TruncatedToolTipText = null;
            this.label1.UnTruncatedToolTipText = null;
            // 
            // u_infoIcon
            // 
            resources.ApplyResources(this.u_infoIcon, "u_infoIcon");
            this.u_infoIcon.Name = "u_infoIcon";
            this.u_infoIcon.TabStop = false;
            // 
            // SpeedScreenFlashPage
            // 
            this.Controls.Add(this.panel1);
            this.Name = "SpeedScreenFlashPage";
            resources.ApplyResources(this, "$this");
            this.Controls.SetChildIndex(this.panel1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.u_gbFlashOptions.ResumeLayout(false);
            this.u_gbFlashOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.u_infoIcon)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
	}
}
