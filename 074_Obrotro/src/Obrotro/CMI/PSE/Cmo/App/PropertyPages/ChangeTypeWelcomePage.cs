/*
 * Provides the first page of the change-type wizard, with a checkbox bound to the app model's
 * SkipChangeTypeWelcomePage flag. When that flag is set and the user moves forward into the page,
 * PageActivate passes straight on to the next page. The wizard therefore shows the page only on
 * the way back.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.Utils;

namespace Obrotro.CMI.PSE.Cmo.App.PropertyPages
{
    public class ChangeTypeWelcomePage : ValidatingPageBase
    {
        #region Windows Form Designer generated code

        private Obrotro.WinFormsControls.Forms.TLabel instructionsLbl;
        private Obrotro.WinFormsControls.Forms.TLabel noteLbl;
        private CheckBox skipCB;

        private System.ComponentModel.IContainer components;
        
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangeTypeWelcomePage));
            this.instructionsLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.noteLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.skipCB = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // instructionsLbl
            // 
            this.instructionsLbl.AccessibleName = null;
            this.instructionsLbl.BackColor = System.Drawing.SystemColors.Control;
            this.instructionsLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.instructionsLbl, "instructionsLbl");
            this.instructionsLbl.MultiLine = true;
            this.instructionsLbl.Name = "instructionsLbl";
            this.instructionsLbl.TruncatedToolTipText = null;
            this.instructionsLbl.UnTruncatedToolTipText = null;
            // 
            // noteLbl
            // 
            this.noteLbl.AccessibleName = null;
            resources.ApplyResources(this.noteLbl, "noteLbl");
            this.noteLbl.BackColor = System.Drawing.SystemColors.Control;
            this.noteLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.noteLbl.MultiLine = true;
            this.noteLbl.Name = "noteLbl";
            this.noteLbl.TruncatedToolTipText = null;
            this.noteLbl.UnTruncatedToolTipText = null;
            // 
            // skipCB
            // 
            resources.ApplyResources(this.skipCB, "skipCB");
            this.skipCB.Name = "skipCB";
            this.skipCB.UseVisualStyleBackColor = true;
            // 
            // ChangeTypeWelcomePage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.skipCB);
            this.Controls.Add(this.noteLbl);
            this.Controls.Add(this.instructionsLbl);
            this.Name = "ChangeTypeWelcomePage";
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region PageBase implementation

        #region Constructor

        public ChangeTypeWelcomePage()
            : base(Id)
        {
            InitializeComponent();

            // This must run after InitializeComponent, which creates the label and sets its
            // AccessibleName to null; copying the label text gives the note an accessible name.
            noteLbl.AccessibleName = noteLbl.UText;
        }


        /// <summary>
        /// The static Id is passed to the base constructor before any instance exists, so the page
        /// identifier is available without creating the page.
        /// </summary>
        public static string Id
        {
            get { return "Welcome"; }
        }

        #endregion

        public override void PageActivate(Obrotro.CMI.CmiInterface.EditorNavigation navigation)
        {
            // The casts assume the page sits in a wizard over an AppDataModel. Because the flag is
            // read on each activation, ticking the checkbox affects later forward passes, not the
            // current one.
            if (((AppDataModel)DataModel).SkipChangeTypeWelcomePage && navigation == EditorNavigation.Next)
            {
                // If back button was pressed, display the page normally. Otherwise skip it automatically.
                ((WizardDialog)HostDialog).GoToNextPage();
            }

            // Base activation still runs after GoToNextPage has been requested.
            base.PageActivate(navigation);
        }

        /// <summary>
        /// Create all bindings for this page.
        /// </summary>
        /// <returns>A DataSourceBindings collection.</returns>
        protected override DataSourceBindings CreateBindings()
        {
            DataSourceBindings bindings = new DataSourceBindings(typeof(AppDataModel));
            // The checkbox state becomes the SkipChangeTypeWelcomePage value that PageActivate
            // reads.
            bindings.Add("SkipChangeTypeWelcomePage", skipCB, true, false);
            return bindings;
        }

        #endregion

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
    }
}
