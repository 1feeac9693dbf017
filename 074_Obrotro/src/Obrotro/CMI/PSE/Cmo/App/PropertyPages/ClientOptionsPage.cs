/*
 * Builds a page of client options for ICA data models, covering legacy audio, encryption level,
 * SSL/TLS and starting without printers. The constructor lays out the controls and sets a warning
 * image. It then wires a UIController so that each minimum-requirement box is enabled only when
 * its master control allows it. CreateBindings fills the encryption combo from the EncryptionLevel
 * enum and binds every control to a named AppDataModel property. EncryptionLevelParse converts
 * between the combo index and the enum value.
 */
using System;
using System.Windows.Forms;

using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.App.CustomTypes;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.Core.Classes.UIController;
using Obrotro.CMI.PSE.Core.CommonUI;
using Obrotro.CMI.PSE.Core.CommonUI.Controls;
using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CMI.PSE.Core.Resources;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Interfaces;

namespace Obrotro.CMI.PSE.Cmo.App.PropertyPages
{
    public class ClientOptionsPage : ValidatingPageBase
    {
        public ClientOptionsPage()
            : base(Id)
        {
            this.InitializeComponent();
            this.WizardHeaderDescription = string.Empty;

            // The warning image comes from the shared icon cache at 24-bit depth rather than from
            // the page's own resources.
            this.u_icon.Image = ResIcon.GetCachedImage(IconId.Warning, IconType.Global, IconColorDepth.Depth24);

            this.CreateUIController();
            this.uiController.InitializeController();
        }

        public static string Id { get { return "ClientOptions"; } }

        public override bool CanIncludePage(IDataModel dataModel)
        {
            AppDataModel appData = (AppDataModel)dataModel;
            return appData.IsIca;
        }

        /// <summary>
        /// With fewer than two app types the page sits under AdvancedCategoryPage; otherwise it
        /// sits under AdvancedServerAccessCategoryPage.
        /// </summary>
        public override string DynamicParentId
        {
            get
            {
                if (this.AppDataModel.AppTypes.Count < 2)
                {
                    return AdvancedCategoryPage.Id;
                }
                return AdvancedServerAccessCategoryPage.Id;
            }
        }

        private void CreateUIController()
        {
            this.uiController = new UIController();

            // legacyAudioMinReqCB is enabled only while legacyAudioCB is checked.
            this.uiController.Add(this.legacyAudioCB, global::Obrotro.CMI.PSE.Core.Classes.UIController.EnableChildrenWhen.CheckBoxChecked)
                .Add(this.legacyAudioMinReqCB);

            this.uiController.Add(this.encryptionCombo, "SelectedIndex",
                (sender, args) =>
                {
                    ComboBox cb = (ComboBox)args.Master;
                    // The first encryption entry, index 0, disables encryptionMinReqCB; any later
                    // entry enables it.
                    args.EnableChildren = (cb.SelectedIndex > 0);
                })
                .Add(this.encryptionMinReqCB);
        }

        protected override DataSourceBindings CreateBindings()
        {
            DataSourceBindings bindings = new DataSourceBindings(typeof(AppDataModel));

            bindings.Add("EnableLegacyAudio", this.legacyAudioCB, true, false);
            bindings.Add("LegacyAudioMinimumRequirement", this.legacyAudioMinReqCB, true, false);
            bindings.Add("EnableSslAndTls", this.sslAndTlsCB, true, false);

            // The combo items are filled here, before the EncryptionLevel binding is added, so the
            // bound SelectedIndex has entries to point at. Encryption_Unknown gets no entry. Each
            // label is looked up under the enum name prefixed with a dollar sign.
            foreach (var value in Enum.GetValues(typeof(EncryptionLevel)))
            {
                if ((EncryptionLevel)value != EncryptionLevel.Encryption_Unknown)
                {
                    encryptionCombo.Items.Add(ResString.Get(PSESubsystem.Pse, "$" + ((EncryptionLevel)value).ToString()));
                }
            }

            // The binding carries the combo position, which EncryptionLevelParse casts to and from
            // the enum's numeric value.
            IBinding encryptionLevelBinding = bindings.Add("EncryptionLevel", this.encryptionCombo, "SelectedIndex");
            encryptionLevelBinding.Parse += this.EncryptionLevelParse;

            bindings.Add("EncryptionMinimumRequirement", encryptionMinReqCB, true, false);

            bindings.Add("StartWithoutPrinters", startWithoutPrintersCB, true, false);

            return bindings;
        }

        /// <summary>
        /// Converts by numeric cast in both directions: a selected index of 2 becomes
        /// (EncryptionLevel)2, and an EncryptionLevel becomes its integer value as the index. Any
        /// other target type throws ArgumentException. Because the cast matches positions to
        /// values, the combo order built from Enum.GetValues must line up with the enum's numbers.
        /// </summary>
        private void EncryptionLevelParse(object sender, ConvertEventArgs e)
        {
            if (e.DesiredType == typeof(EncryptionLevel))
            {
                int selectedIndex = (int)e.Value;
                var level = (EncryptionLevel)selectedIndex;
                e.Value = level;
            }
            else if (e.DesiredType == typeof(int))
            {
                EncryptionLevel encryptionLevel = (EncryptionLevel)e.Value;
                int index = (int)encryptionLevel;
                e.Value = index;
            }
            else
            {
                throw new ArgumentException("Cannot convert encryption level", "e");
            }
        }

        private AppDataModel AppDataModel
        {
            get { return (AppDataModel)this.DataModel; }
        }

        /// <summary>
        /// Puts focus on the legacy audio box, the first control of the audio group.
        /// </summary>
        protected override void FocusFirst()
        {
            this.legacyAudioCB.Focus();
        }

        private UIController uiController;

        #region Windows Forms

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Disposes the components container when called with disposing true and the container
        /// exists, then defers to the base class.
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
        /// Creates the container first so the help link label can be constructed with it. It then
        /// builds the three groups and applies localized text and layout from resources.
        /// encryptionCombo is left without items for CreateBindings to fill.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClientOptionsPage));
            this.clientAudioGroup = new System.Windows.Forms.GroupBox();
            this.legacyAudioNoteLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.legacyAudioMinReqCB = new System.Windows.Forms.CheckBox();
            this.legacyAudioCB = new System.Windows.Forms.CheckBox();
            this.encryptionGroup = new System.Windows.Forms.GroupBox();
            this.u_icon = new System.Windows.Forms.PictureBox();
            this.encryptionMinReqCB = new System.Windows.Forms.CheckBox();
            this.encryptionCombo = new System.Windows.Forms.ComboBox();
            this.encryptionLbl = new System.Windows.Forms.Label();
            this.sslAndTlsWarningLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.sslAndTlsCB = new System.Windows.Forms.CheckBox();
            this.printingGroup = new System.Windows.Forms.GroupBox();
            this.startWithoutPrintersCB = new System.Windows.Forms.CheckBox();
            this.helpLinkLabel1 = new HelpLinkLabel(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.clientAudioGroup.SuspendLayout();
            this.encryptionGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.u_icon)).BeginInit();
            this.printingGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // clientAudioGroup
            // 
            resources.ApplyResources(this.clientAudioGroup, "clientAudioGroup");
            this.clientAudioGroup.Controls.Add(this.legacyAudioNoteLbl);
            this.clientAudioGroup.Controls.Add(this.legacyAudioMinReqCB);
            this.clientAudioGroup.Controls.Add(this.legacyAudioCB);
            this.clientAudioGroup.Name = "clientAudioGroup";
            this.clientAudioGroup.TabStop = false;
            // 
            // legacyAudioNoteLbl
            // 
            this.legacyAudioNoteLbl.AccessibleName = null;
            this.legacyAudioNoteLbl.BackColor = System.Drawing.SystemColors.Control;
            this.legacyAudioNoteLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.legacyAudioNoteLbl, "legacyAudioNoteLbl");
            this.legacyAudioNoteLbl.MultiLine = true;
            this.legacyAudioNoteLbl.Name = "legacyAudioNoteLbl";
            this.legacyAudioNoteLbl.TruncatedToolTipText = null;
            this.legacyAudioNoteLbl.UnTruncatedToolTipText = null;
            // 
            // legacyAudioMinReqCB
            // 
            resources.ApplyResources(this.legacyAudioMinReqCB, "legacyAudioMinReqCB");
            this.legacyAudioMinReqCB.Name = "legacyAudioMinReqCB";
            this.legacyAudioMinReqCB.UseVisualStyleBackColor = true;
            // 
            // legacyAudioCB
            // 
            resources.ApplyResources(this.legacyAudioCB, "legacyAudioCB");
            this.legacyAudioCB.Name = "legacyAudioCB";
            this.legacyAudioCB.UseVisualStyleBackColor = true;
            // 
            // encryptionGroup
            // 
            resources.ApplyResources(this.encryptionGroup, "encryptionGroup");
            this.encryptionGroup.Controls.Add(this.u_icon);
            this.encryptionGroup.Controls.Add(this.encryptionMinReqCB);
            this.encryptionGroup.Controls.Add(this.encryptionCombo);
            this.encryptionGroup.Controls.Add(this.encryptionLbl);
            this.encryptionGroup.Controls.Add(this.sslAndTlsWarningLbl);
            this.encryptionGroup.Controls.Add(this.sslAndTlsCB);
            this.encryptionGroup.Name = "encryptionGroup";
            this.encryptionGroup.TabStop = false;
            // 
            // u_icon
            // 
            resources.ApplyResources(this.u_icon, "u_icon");
            this.u_icon.Name = "u_icon";
            this.u_icon.TabStop = false;
            // 
            // encryptionMinReqCB
            // 
            resources.ApplyResources(this.encryptionMinReqCB, "encryptionMinReqCB");
            this.encryptionMinReqCB.Name = "encryptionMinReqCB";
            this.encryptionMinReqCB.UseVisualStyleBackColor = true;
            // 
            // encryptionCombo
            // 
            resources.ApplyResources(this.encryptionCombo, "encryptionCombo");
            this.encryptionCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.encryptionCombo.FormattingEnabled = true;
            this.encryptionCombo.Name = "encryptionCombo";
            // 
            // encryptionLbl
            // 
            resources.ApplyResources(this.encryptionLbl, "encryptionLbl");
            this.encryptionLbl.Name = "encryptionLbl";
            // 
            // sslAndTlsWarningLbl
            // 
            this.sslAndTlsWarningLbl.AccessibleName = null;
            resources.ApplyResources(this.sslAndTlsWarningLbl, "sslAndTlsWarningLbl");
            this.sslAndTlsWarningLbl.BackColor = System.Drawing.SystemColors.Control;
            this.sslAndTlsWarningLbl.ImageIndex = 0;
            this.sslAndTlsWarningLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.sslAndTlsWarningLbl.MultiLine = true;
            this.sslAndTlsWarningLbl.Name = "sslAndTlsWarningLbl";
            this.sslAndTlsWarningLbl.TruncatedToolTipText = null;
            this.sslAndTlsWarningLbl.UnTruncatedToolTipText = null;
            // 
            // sslAndTlsCB
            // 
            resources.ApplyResources(this.sslAndTlsCB, "sslAndTlsCB");
            this.sslAndTlsCB.Name = "sslAndTlsCB";
            this.sslAndTlsCB.UseVisualStyleBackColor = true;
            // 
            // printingGroup
            // 
            resources.ApplyResources(this.printingGroup, "printingGroup");
            this.printingGroup.Controls.Add(this.startWithoutPrintersCB);
            this.printingGroup.Name = "printingGroup";
            this.printingGroup.TabStop = false;
            // 
            // startWithoutPrintersCB
            // 
            resources.ApplyResources(this.startWithoutPrintersCB, "startWithoutPrintersCB");
            this.startWithoutPrintersCB.Name = "startWithoutPrintersCB";
            this.startWithoutPrintersCB.UseVisualStyleBackColor = true;
            // 
            // helpLinkLabel1
            // 
            resources.ApplyResources(this.helpLinkLabel1, "helpLinkLabel1");
            this.helpLinkLabel1.Name = "helpLinkLabel1";
            this.helpLinkLabel1.TabStop = true;
            this.helpLinkLabel1.UseCompatibleTextRendering = true;
            // 
            // ClientOptionsPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.helpLinkLabel1);
            this.Controls.Add(this.printingGroup);
            this.Controls.Add(this.encryptionGroup);
            this.Controls.Add(this.clientAudioGroup);
            resources.ApplyResources(this, "$this");
            this.Name = "ClientOptionsPage";
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.clientAudioGroup.ResumeLayout(false);
            this.clientAudioGroup.PerformLayout();
            this.encryptionGroup.ResumeLayout(false);
            this.encryptionGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.u_icon)).EndInit();
            this.printingGroup.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.GroupBox clientAudioGroup;
        private Obrotro.WinFormsControls.Forms.TLabel legacyAudioNoteLbl;
        private System.Windows.Forms.CheckBox legacyAudioMinReqCB;
        private System.Windows.Forms.CheckBox legacyAudioCB;
        private System.Windows.Forms.GroupBox encryptionGroup;
        private Obrotro.WinFormsControls.Forms.TLabel sslAndTlsWarningLbl;
        private System.Windows.Forms.CheckBox sslAndTlsCB;
        private System.Windows.Forms.CheckBox encryptionMinReqCB;
        private System.Windows.Forms.ComboBox encryptionCombo;
        private System.Windows.Forms.Label encryptionLbl;
        private System.Windows.Forms.GroupBox printingGroup;
        private System.Windows.Forms.CheckBox startWithoutPrintersCB;
        private Core.CommonUI.Controls.HelpLinkLabel helpLinkLabel1;
        private System.Windows.Forms.PictureBox u_icon;

        #endregion
    }
}
