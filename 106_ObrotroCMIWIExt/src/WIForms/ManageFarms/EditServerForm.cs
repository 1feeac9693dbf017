namespace Obrotro.CMI.WIExt.WIForms.ManageFarms
{
    #region Using Directives

    using System.Collections.Specialized;

    #endregion
	#region class EditServerForm
	/// <summary>
	/// Summary description for EditServerForm.
	/// </summary>
	public class EditServerForm : Obrotro.CMI.WIExt.WIForms.ManageFarms.AddServerForm
	{
		/// <summary>
		/// This form's own designer container. Dispose releases it and then calls the base Dispose.
		/// </summary>
		System.ComponentModel.IContainer components;

		/// <summary>
		/// Constructor for UI tests
		/// </summary>
		public EditServerForm() : base ()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// otherServers and address are passed through unchanged. This form only layers its own
		/// resources and help topic.
		/// </summary>
		public EditServerForm(StringCollection otherServers, string address) : 
            base(otherServers, address)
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditServerForm));
            this.SuspendLayout();
            // 
            // EditServerForm
            // 
            resources.ApplyResources(this, "$this");
            this.u_helpExtender.SetHelpTopic(this, Obrotro.CMI.WIExt.WIForms.HelpTopic.manageFarms);
            this.Name = "EditServerForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
		#endregion 

	}
	#endregion // class EditServerForm

}
