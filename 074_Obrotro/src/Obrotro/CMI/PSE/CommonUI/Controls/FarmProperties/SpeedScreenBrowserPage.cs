/*
 * Property page for browser acceleration settings: acceleration on or off, JPEG compression, its
 * level, and an optional variable-compression choice, each bound to a named data model property.
 * The constructor builds the controls and then registers their enable dependencies with
 * UIController. CreateBindings adds a farm-settings header only for server models, and adds the
 * variable-compression binding only when that feature is licensed. CanIncludePage decides whether
 * the page is shown at all.
 */
using System;
using System.Windows.Forms;
using Obrotro.CMI.PSE.Core;
using Obrotro.CMI.PSE.Core.CommonUI.Controls;
using Obrotro.CMI.PSE.Utils;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.PSE.CommonUI.Controls.FarmProperties
{
    public class SpeedScreenBrowserPage : Obrotro.CMI.PSE.BaseClasses.UseFarmPageBase
    {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox u_cbCompressJPEG;
        private System.Windows.Forms.CheckBox u_cbUseSpeedScreenAcceleration;
        private System.Windows.Forms.ComboBox u_imageLevels;
        private TLabel label1;
        private System.Windows.Forms.CheckBox u_cbAdjustCompressionLevel;
        private TLabel label2;
        private System.Windows.Forms.Label label3;
    
        public SpeedScreenBrowserPage()
            : base("PSE:ServerDefault:SpeedScreen:Browser")
        {
            InitializeComponent();
            // Must follow InitializeComponent, because the dependency registrations use control
            // fields that stay null until the designer code creates them.
            InitializeUIController();
        }

        private void InitializeUIController()
        {
            // Makes the JPEG checkbox depend on the acceleration checkbox; the next chain makes
            // the level label, level list and adaptive checkbox depend on the JPEG checkbox,
            // giving two levels.
            UIController
                .Add(u_cbUseSpeedScreenAcceleration)
                    .Add(u_cbCompressJPEG);

            UIController
                .Add(u_cbCompressJPEG)
                    .Add(label3)
                    .Add(u_imageLevels)
                    .Add(u_cbAdjustCompressionLevel);

            UIController.InitializeController();
        }

        protected override Core.Classes.Binding.DataSourceBindings CreateBindings()
        {
            Core.Classes.Binding.DataSourceBindings bindings;

            // Explicit cast, so a DataModel that does not implement IUseFarmSettings throws
            // InvalidCastException here.
            Obrotro.CMI.PSE.Interfaces.IUseFarmSettings model = (Obrotro.CMI.PSE.Interfaces.IUseFarmSettings)DataModel;

            bindings = new Core.Classes.Binding.DataSourceBindings(typeof(CMI.PSE.BaseClasses.UseFarmSettingsPropertyModelBase));

            // Only ServerPropertyModel models get the farm-setting header, which is bound to the
            // named property and attached to panel1; other models get no header.
            if (model is Cmo.Server.ServerPropertyModel)
            {
                EnableFarmSettingHeader(bindings, "UseFarmSettingsForBrowserAcceleration", panel1);
            }

            bindings.Add("EnableBrowserAcceleration", u_cbUseSpeedScreenAcceleration, "Checked");

            bindings.Add("JpegCompressionEnabled", u_cbCompressJPEG, "Checked");
            // Binds to a position among the three items loaded from resources, so the property is
            // expected to be 0, 1 or 2.
            bindings.Add("JpegCompressionLevelDisplay", u_imageLevels, "SelectedIndex");
            // When the smart-compression feature is not supported, the checkbox and its label are
            // hidden instead of bound, so nothing is read or written for VariableImageCompression.
            if (Obrotro.CMI.PSE.Utils.LicensableFeature.SpeedbrowseSmartCompression.IsSupportedOn(DataModel) == true)
            {
                bindings.Add("VariableImageCompression", u_cbAdjustCompressionLevel, "Checked");
            }
            else
            {
                label2.Visible = false;
                u_cbAdjustCompressionLevel.Visible = false;
            }

            return bindings;
        }

        public override bool CanIncludePage(Obrotro.CMI.PSE.Interfaces.IDataModel dataModel)
        {
            if (dataModel == null)
            {
                throw new ArgumentNullException("dataModel");
            }

            // Throws InvalidCastException for a model that is not IUseFarmSettings; otherwise the
            // page is included exactly when settings are editable.
            return ((Obrotro.CMI.PSE.Interfaces.IUseFarmSettings)dataModel).CanEditSettings;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SpeedScreenBrowserPage));
            this.panel1 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.u_imageLevels = new System.Windows.Forms.ComboBox();
            this.u_cbAdjustCompressionLevel = new System.Windows.Forms.CheckBox();
            this.label1 = new Obrotro.WinFormsControls.Forms.TLabel();
            this.label2 = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_cbUseSpeedScreenAcceleration = new System.Windows.Forms.CheckBox();
            this.u_cbCompressJPEG = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.u_imageLevels);
            this.panel1.Controls.Add(this.u_cbAdjustCompressionLevel);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.u_cbUseSpeedScreenAcceleration);
            this.panel1.Controls.Add(this.u_cbCompressJPEG);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // u_imageLevels
            // 
            resources.ApplyResources(this.u_imageLevels, "u_imageLevels");
            this.u_imageLevels.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.u_imageLevels.FormattingEnabled = true;
            this.u_imageLevels.Items.AddRange(new object[] {
            resources.GetString("u_imageLevels.Items"),
            resources.GetString("u_imageLevels.Items1"),
            resources.GetString("u_imageLevels.Items2")});
            this.u_imageLevels.Name = "u_imageLevels";
            // 
            // u_cbAdjustCompressionLevel
            // 
            resources.ApplyResources(this.u_cbAdjustCompressionLevel, "u_cbAdjustCompressionLevel");
            this.u_cbAdjustCompressionLevel.Name = "u_cbAdjustCompressionLevel";
            this.u_cbAdjustCompressionLevel.UseVisualStyleBackColor = true;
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
            // u_cbUseSpeedScreenAcceleration
            // 
            resources.ApplyResources(this.u_cbUseSpeedScreenAcceleration, "u_cbUseSpeedScreenAcceleration");
            this.u_cbUseSpeedScreenAcceleration.Name = "u_cbUseSpeedScreenAcceleration";
            this.u_cbUseSpeedScreenAcceleration.UseVisualStyleBackColor = true;
            // 
            // u_cbCompressJPEG
            // 
            resources.ApplyResources(this.u_cbCompressJPEG, "u_cbCompressJPEG");
            this.u_cbCompressJPEG.Name = "u_cbCompressJPEG";
            this.u_cbCompressJPEG.UseVisualStyleBackColor = true;
            // 
            // SpeedScreenBrowserPage
            // 
            this.Controls.Add(this.panel1);
            this.Name = "SpeedScreenBrowserPage";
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
