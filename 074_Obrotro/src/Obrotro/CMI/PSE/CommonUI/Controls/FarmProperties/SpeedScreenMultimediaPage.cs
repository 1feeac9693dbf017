/*
 * Property page for multimedia acceleration, with an enable checkbox, a choice between the default
 * and a custom buffer, and a spinner for the custom buffer length, all bound to data model
 * properties. The constructor builds the controls, sets the enable dependencies and copies a
 * label's text into its accessible name. After binding, the buffer label is filled from a format
 * string in u_strings using the spinner value, and text changes in the spinner mark the page
 * dirty. CanIncludePage requires editable settings and the video remoting feature.
 */
using System;
using System.Windows.Forms;
using Obrotro.CMI.PSE.Core.CommonUI.Controls;
using Obrotro.CMI.PSE.Utils;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.PSE.Core.Classes.UIController;

namespace Obrotro.CMI.PSE.CommonUI.Controls.FarmProperties
{
	public class SpeedScreenMultimediaPage : Obrotro.CMI.PSE.BaseClasses.UseFarmPageBase
    {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox u_cbMultimediaAccelerationEnabled;
        private IntegerUpDown u_customBufferSize;
        private TLabel u_lblCustomBufferSize;
        private RadioButton u_rbCustomBufferSize;
        private RadioButton u_rbDefaultBufferSize;
        private StringDictionary u_strings;
        private TLabel label1;

        public SpeedScreenMultimediaPage()
            : base("PSE:ServerDefault:SpeedScreen:Multimedia")
        {
            InitializeComponent();
            InitializeUIController();
            // Runs after InitializeComponent, so UText already holds the resource text and screen
            // readers get the same wording shown on screen.
            label1.AccessibleName = label1.UText;
        }

        public override bool CanIncludePage(Obrotro.CMI.PSE.Interfaces.IDataModel dataModel)
        {
            if (dataModel == null)
            {
                throw new ArgumentNullException("dataModel");
            }

            if (!((Obrotro.CMI.PSE.Interfaces.IUseFarmSettings)dataModel).CanEditSettings)
            {
                return false;
            }

            return LicensableFeature.RaveVideoRemoting.IsSupportedOn(dataModel);
        }

        private void InitializeUIController()
        {
            UIController
                .Add(u_cbMultimediaAccelerationEnabled)
                    .Add(u_rbCustomBufferSize)
                    .Add(u_rbDefaultBufferSize);

            // Registered with EnableChildrenWhen.Unchecked, so the spinner is tied to the
            // default-size option being cleared, which means the custom option is selected; this
            // nests under the checkbox rule above.
            UIController.Add(u_rbDefaultBufferSize, EnableChildrenWhen.Unchecked)
                .Add(u_customBufferSize);

            UIController.InitializeController();

        }

        protected override Core.Classes.Binding.DataSourceBindings CreateBindings()
        {
            Core.Classes.Binding.DataSourceBindings bindings;
            Obrotro.CMI.PSE.Interfaces.IDataModel model = DataModel;

            bindings = new Core.Classes.Binding.DataSourceBindings(typeof(BaseClasses.UseFarmSettingsPropertyModelBase));

            if (model is Cmo.Server.ServerPropertyModel)
            {
                EnableFarmSettingHeader(bindings, "UseFarmSettingsForMultimediaAcceleration", panel1);
            }

            bindings.Add("MultimediaAccelerationEnabled", u_cbMultimediaAccelerationEnabled, "Checked");
            // Paired by position: the default button maps to true and the custom button to false
            // for UseDefaultSpeedScreenBuffer.
            bindings.Add("UseDefaultSpeedScreenBuffer", new[] { u_rbDefaultBufferSize, u_rbCustomBufferSize }, new object[] { true, false });
            bindings.Add("CustomSpeedScreenBufferSeconds", u_customBufferSize);
            // Called directly so the label matches the value the binding just set; the handler
            // ignores its sender and null arguments.
            u_customBufferSize_ValueChanged(this, null);
            // Any text change in the spinner sets IsDirty, so typed edits count as changes through
            // this path as well.
            u_customBufferSize.TextChanged += SetDirty;
            return bindings;
        }

        private void u_customBufferSize_ValueChanged(object sender, EventArgs e)
        {
            // The designer sets the range to 1 through 10, and the format receives 160 and 16
            // times the value; for example, 3 gives 480 and 48, and 10 gives 1600 and 160.
            int factor = (int)u_customBufferSize.Value;
            u_lblCustomBufferSize.UText = u_strings.Format("CustomBufferSize", new object[] { 160 * factor, 16 * factor });
        }

        private void SetDirty(object sender, EventArgs e)
        {
            IsDirty = true;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SpeedScreenMultimediaPage));
            this.panel1 = new System.Windows.Forms.Panel();
            this.u_lblCustomBufferSize = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_customBufferSize = new Obrotro.WinFormsControls.Forms.IntegerUpDown();
            this.u_cbMultimediaAccelerationEnabled = new System.Windows.Forms.CheckBox();
            this.u_rbCustomBufferSize = new System.Windows.Forms.RadioButton();
            this.label1 = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_rbDefaultBufferSize = new System.Windows.Forms.RadioButton();
            this.u_strings = new Obrotro.CMI.PSE.Core.CommonUI.Controls.StringDictionary();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.u_customBufferSize)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.u_lblCustomBufferSize);
            this.panel1.Controls.Add(this.u_customBufferSize);
            this.panel1.Controls.Add(this.u_cbMultimediaAccelerationEnabled);
            this.panel1.Controls.Add(this.u_rbCustomBufferSize);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.u_rbDefaultBufferSize);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // u_lblCustomBufferSize
            // 
            this.u_lblCustomBufferSize.AccessibleName = null;
            resources.ApplyResources(this.u_lblCustomBufferSize, "u_lblCustomBufferSize");
            this.u_lblCustomBufferSize.BackColor = System.Drawing.SystemColors.Control;
            this.u_lblCustomBufferSize.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_lblCustomBufferSize.MultiLine = true;
            this.u_lblCustomBufferSize.Name = "u_lblCustomBufferSize";
            this.u_lblCustomBufferSize.TruncatedToolTipText = null;
            this.u_lblCustomBufferSize.UnTruncatedToolTipText = null;
            // 
            // u_customBufferSize
            // 
            resources.ApplyResources(this.u_customBufferSize, "u_customBufferSize");
            this.u_customBufferSize.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.u_customBufferSize.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.u_customBufferSize.Name = "u_customBufferSize";
            this.u_customBufferSize.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.u_customBufferSize.ValueChanged += new System.EventHandler(this.u_customBufferSize_ValueChanged);
            // 
            // u_cbMultimediaAccelerationEnabled
            // 
            resources.ApplyResources(this.u_cbMultimediaAccelerationEnabled, "u_cbMultimediaAccelerationEnabled");
            this.u_cbMultimediaAccelerationEnabled.Name = "u_cbMultimediaAccelerationEnabled";
            this.u_cbMultimediaAccelerationEnabled.UseVisualStyleBackColor = true;
            // 
            // u_rbCustomBufferSize
            // 
            resources.ApplyResources(this.u_rbCustomBufferSize, "u_rbCustomBufferSize");
            this.u_rbCustomBufferSize.Name = "u_rbCustomBufferSize";
            this.u_rbCustomBufferSize.TabStop = true;
            this.u_rbCustomBufferSize.UseVisualStyleBackColor = true;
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
            // u_rbDefaultBufferSize
            // 
            resources.ApplyResources(this.u_rbDefaultBufferSize, "u_rbDefaultBufferSize");
            this.u_rbDefaultBufferSize.Name = "u_rbDefaultBufferSize";
            this.u_rbDefaultBufferSize.TabStop = true;
            this.u_rbDefaultBufferSize.UseVisualStyleBackColor = true;
            this.u_strings["CustomBufferSize"] = resources.GetString("CustomBufferSize");
            // 
            // SpeedScreenMultimediaPage
            // 
            this.Controls.Add(this.panel1);
            this.Name = "SpeedScreenMultimediaPage";
            resources.ApplyResources(this, "$this");
            this.Controls.SetChildIndex(this.panel1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.u_customBufferSize)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
	}
}
