using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Obrotro.CMI.ReportCentreExtension.UI.Wizard.Pages
{
	/// <summary>
	/// Wizard page for the report parameters.
	/// </summary>
	internal class SetReportParameters : EditorPage
	{
		private System.ComponentModel.IContainer components;

		#region constructor/destructor
		/// <summary>
		/// Constructor
		/// </summary>
		public SetReportParameters() 
		{
			// Everything the page shows comes from its resources; it creates no child controls, so
			// activation has nothing to load.
			InitializeComponent();
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="context"></param>
		public SetReportParameters(Context context) : this()	
		{
			// The chained constructor runs first, so resources are applied before the context is
			// assigned.
			this.Context = context;			
		}
		#endregion

        #region EditorPage events
        /// <summary>
        /// Called when the wizard is activated.
        /// </summary>
        public override void OnWizardActivate()
        {

        }
        #endregion

		#region Microsoft interface
		/// <summary>
        /// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose, not during
			// finalisation.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SetReportParameters));
            // 
            // SetReportParameters
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "SetReportParameters";
            this.PageDescriptionEditor = resources.GetString("$this.PageDescriptionEditor");
            this.PageDescriptionWizard = resources.GetString("$this.PageDescriptionWizard");
            this.PageStepDescription = resources.GetString("$this.PageStepDescription");
            this.PageTitleEditor = resources.GetString("$this.PageTitleEditor");
            this.PageTitleWizard = resources.GetString("$this.PageTitleWizard");
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));

		}
		#endregion

	}
}
