namespace Obrotro.CMI.WIExt.WIForms.ManageFarms
{
    #region Using Directives

    using System.Windows.Forms;

    using Obrotro.CMI.WIExt.Forms;
    using Obrotro.CMI.WIExt.Util;
    using UITests.Support;

    #endregion
	#region class EditMCMFarmForm
	/// <summary>
	/// Form for editing an existing MCM farm.
	/// </summary>
	[UITestsIgnoreMember("u_ListView", IgnoreCategory.AccessibleName)]
	public class EditMCMFarmForm : Obrotro.CMI.WIExt.WIForms.ManageFarms.AddMCMFarmForm
	{
		/// <summary>
		/// This form's own designer container. Dispose releases it and then calls the base Dispose.
		/// </summary>
		System.ComponentModel.IContainer components;

		/// <summary>
		/// Constructor for the UI Tests
		/// </summary>
		public EditMCMFarmForm () : base ()
		{
			// Used by the UI tests, so the form is built without a list view or farm item.
			InitializeComponent();
		}

		/// <summary>
		/// The base constructor runs first. InitializeComponent then applies this form's resources
		/// and name on top of the base layout.
		/// </summary>
		public EditMCMFarmForm(ListView view,
								 MCMFarmListViewItem item):base(view, item)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		#region Clean up 

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}

        #endregion

        #region Designer Generated Code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditMCMFarmForm));
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // EditMCMFarmForm
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "EditMCMFarmForm";
            this.ResumeLayout(false);
        }

		#endregion 
	}
	#endregion
}
