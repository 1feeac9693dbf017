namespace Obrotro.CMI.WIExt.WIForms.ManageFarms
{
    #region Using Directives

    using System.Windows.Forms;

    using Obrotro.CMI.WIExt.Forms;
    using Obrotro.CMI.WIExt.Util;
    using UITests.Support;
    #endregion

    #region class EditFarmForm
    /// <summary>
    /// Form for editing an existing farm.
    /// </summary>
	[UITestsIgnoreMember("u_ListView", IgnoreCategory.AccessibleName)]
    public class EditFarmForm : Obrotro.CMI.WIExt.WIForms.ManageFarms.AddFarmForm
    {
        System.ComponentModel.IContainer components;

        /// <summary>
        /// Builds the form without a list view or farm item, so only the layout and this form's
        /// resources are applied.
        /// </summary>
        public EditFarmForm()
        {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
        }

        /// <summary>
        /// The base constructor runs first. InitializeComponent then applies this form's resources
        /// and help topic on top of the base layout.
        /// </summary>
        public EditFarmForm(ListView view,
            FarmListViewItem item)
            : base(view, item)
        {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
        }
        #region Clean up 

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
        #endregion

        #region Designer Generated Code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditFarmForm));
            this.SuspendLayout();
            // 
            // EditFarmForm
            // 
            resources.ApplyResources(this, "$this");
            this.u_helpExtender.SetHelpTopic(this, Obrotro.CMI.WIExt.WIForms.HelpTopic.manageFarms);
            this.Name = "EditFarmForm";
            this.ResumeLayout(false);
        }
        #endregion
    }
    #endregion // class EditFarmForm
}
