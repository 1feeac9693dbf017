/*
 * Shows the wizard's introduction, with a check box bound to the model's SkipWelcomePage flag.
 * When that flag is set and the user arrives by moving forward, PageActivate passes straight on to
 * the next wizard page, so the page still appears when navigating back. In Tarpon extension mode
 * the page description comes from a string stored in the designer's dictionary.
 */
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.Core.Extension;
using Obrotro.CMI.PSE.Core.CommonUI.Controls;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;

namespace Obrotro.CMI.PSE.Cmo.App.PropertyPages
{
    /// <summary>
    /// This page gives an introduction to the wizard / dialog
    /// </summary>
    public class WelcomePage : ValidatingPageBase
    {
        private System.ComponentModel.IContainer components;
        private Obrotro.WinFormsControls.Forms.TLabel instructionsLbl;
        private Obrotro.WinFormsControls.Forms.TLabel changeSettingsInstructionsLbl;
        private System.Windows.Forms.CheckBox skipCB;
        private Obrotro.CMI.PSE.Core.CommonUI.Controls.StringDictionary strings;

        public static string Id
        {
            get
            {
                return "Welcome";
            }
        }

        public WelcomePage() : base(Id)
        {
            // strings is filled inside InitializeComponent, so the Tarpon lookup must come after
            // this call.
            this.InitializeComponent();

            if (CMIExtension.ExtensionMode == ExtensionMode.Tarpon)
            {
                WizardPageDescription = strings["PublishWelcomePageTarpon"];
            }
        }
        
        public override void PageActivate(EditorNavigation navigation)
        {
            // Base activation runs first, and the skip check may then leave the page at once.
            base.PageActivate(navigation);

            // Skips only on Next, so going Back still lands here. HostDialog is cast to
            // WizardDialog, and the cast throws for any other host.
            if (((AppDataModel)DataModel).SkipWelcomePage && navigation == EditorNavigation.Next)
            {
                ((WizardDialog)HostDialog).GoToNextPage();
            }
        }

        protected override DataSourceBindings CreateBindings()
        {
            DataSourceBindings bindings = new DataSourceBindings(typeof(AppDataModel));
            // The check box edits SkipWelcomePage on the model.
            bindings.Add("SkipWelcomePage", skipCB, true, false);
            return bindings;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; it also stores the Tarpon description text in strings under the key the
        /// constructor reads.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WelcomePage));
            this.instructionsLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.changeSettingsInstructionsLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.skipCB = new System.Windows.Forms.CheckBox();
            this.strings = new Obrotro.CMI.PSE.Core.CommonUI.Controls.StringDictionary();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();

            this.instructionsLbl.AccessibleName = null;
            this.instructionsLbl.BackColor = System.Drawing.SystemColors.Control;
            this.instructionsLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.instructionsLbl, "instructionsLbl");
            this.instructionsLbl.MaximumSize = new System.Drawing.Size(490, 28);
            this.instructionsLbl.MultiLine = true;
            this.instructionsLbl.Name = "instructionsLbl";
            this.instructionsLbl.TruncatedToolTipText = null;
            this.instructionsLbl.UnTruncatedToolTipText = null;

            this.changeSettingsInstructionsLbl.AccessibleName = null;
            resources.ApplyResources(this.changeSettingsInstructionsLbl, "changeSettingsInstructionsLbl");
            this.changeSettingsInstructionsLbl.BackColor = System.Drawing.SystemColors.Control;
            this.changeSettingsInstructionsLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.changeSettingsInstructionsLbl.MultiLine = true;
            this.changeSettingsInstructionsLbl.Name = "changeSettingsInstructionsLbl";
            this.changeSettingsInstructionsLbl.TruncatedToolTipText = null;
            this.changeSettingsInstructionsLbl.UnTruncatedToolTipText = null;

            resources.ApplyResources(this.skipCB, "skipCB");
            this.skipCB.Name = "skipCB";
            this.skipCB.UseVisualStyleBackColor = true;

            this.strings["PublishWelcomePageTarpon"] = resources.GetString("PublishWelcomePageTarpon");

            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.skipCB);
            this.Controls.Add(this.changeSettingsInstructionsLbl);
            this.Controls.Add(this.instructionsLbl);
            this.Name = "WelcomePage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
