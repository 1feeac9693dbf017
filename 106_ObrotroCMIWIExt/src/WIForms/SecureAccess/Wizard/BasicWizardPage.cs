using UITests.Support;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.WI.Configuration.Routing.Server;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Obrotro.CMI.WIExt.WIForms.SecureAccess.Wizard
{
	//Base class for All custom wizard pages
	public partial class BasicWizardPage : PageBase
	{
		#region Constructors 
		/// <summary>
		/// Pages built this way have no wizard, so ParentWizard is null and DMZRoutingPolicy
		/// throws.
		/// </summary>
		public BasicWizardPage()
		{
			//This call is required by the Windows Forms Designer.
			InitializeComponent();
		}

		public BasicWizardPage(SecureClientAccessWizard parent)
			: this()
		{
			// All pages of one wizard share this owner and read their policy through it.
			this.m_WizBase = parent;
		}

        #region Dialog Implementation Methods (Things that you may want to change)
        internal SecureClientAccessWizard ParentWizard
        {
            get
            {
                return m_WizBase;
            }
        }

        /// <summary>
        /// Called when the page is activated and requires implementation to update the UI
        /// state to match the current configuration properties.
        /// </summary>
        public override void PageActivate(EditorNavigation navigation)
        {
            UpdateControlStates();
        }

        /// <summary>
        /// Validate before going to next/previous page
        /// </summary>
        public sealed override bool PageValidate(EditorNavigation navigation)
        {
            bool bIsValid = true; //Allow the backgroud buttons to work
            // Only Next and Previous validate and save the page; any other navigation passes as
            // valid and leaves the configuration untouched.
            switch (navigation)
            {
                case EditorNavigation.Next:
                case EditorNavigation.Previous:
                    // Not silent, so the user sees the errors; the configuration is written only
                    // when the input is valid.
                    bIsValid = ValidateInput(false);
                    if (bIsValid)
                    {
                        UpdateConfiguration();
                    }
                    break;
            }

            return bIsValid;
        }

        /// <summary>
        /// No-op by default. Subclasses copy their controls' data into the routing policy; OnFinish
        /// also calls this for every page still in the wizard.
        /// </summary>
        internal virtual void UpdateConfiguration()
        {
        }

        protected virtual void UpdateControlStates()
        {
        }

        /// <summary>
        /// Validates nominated controls input. All entries are valid and not displaying 
        /// error messages should be treated as successful.
        /// </summary>
        protected internal virtual bool ValidateInput(bool silent)
        {
            // Pages without their own checks always pass, even when probed silently by the wizard.
            return true;
        }

        /// <summary>
        /// Read from the wizard on every access, so it can be null when the configuration type has
        /// no routing policy.
        /// </summary>
        protected IConnectionRoutingPolicy DMZRoutingPolicy
        {
            get
            {
                return m_WizBase.DMZRoutingPolicy;
            }
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CustomTextPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "CustomTextPage";
            this.Size = new System.Drawing.Size(522, 447);
            this.ResumeLayout(false);

        }

        #endregion Component Designer generated code

        #endregion

        #region Member variables

        protected SecureClientAccessWizard m_WizBase;
        private System.ComponentModel.IContainer components;
        #endregion

	}
}
