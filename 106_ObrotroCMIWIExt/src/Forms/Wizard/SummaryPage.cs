using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;

namespace Obrotro.CMI.WIExt.Forms.Wizard
{
	/// <summary>
	/// Summary of the pages that were completed and can optionally display information about 
    /// additional work that was completed. This is a standard Wizard page and should be 
    /// added to every wizard using the WizardBase class
	/// </summary>
	public class SummaryPage : PageBase
	{
		#region Member data
		private System.ComponentModel.IContainer components;
        private Obrotro.CMI.WIExt.Forms.Controls.SummaryBox u_summaryBox;
		#endregion

		#region Constructors
		public SummaryPage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		#endregion

		#region Public methods
        /// <summary>
        /// Called when this page becomes active
        /// </summary>
        /// <param name="navigation"></param>
        public override void PageActivate(EditorNavigation navigation)
        {
            // Only a WizardBase host is summarised. Under any other host the box is not cleared
            // and keeps its earlier content.
            WizardBase modeWiz = HostDialog as WizardBase;

            if (modeWiz != null)
            {
                // Cleared on every activation so that moving back and forth does not repeat
                // entries.
                u_summaryBox.ClearBox();

                //
                // Add summary for each active summary page
                //
                foreach (IWizardPage modePage in modeWiz.AllPagesList.Values)
                {
                    IPageSummary modePageSummary = modePage as IPageSummary;

                    // AllPagesList can hold pages that are not currently part of the wizard. Only
                    // pages the wizard still contains and that implement IPageSummary add lines,
                    // in the order of AllPagesList.Values.
                    if (modePageSummary != null && modeWiz.ContainsPage(modePage) == true)
                    {
                        modePageSummary.AddPageSummary(u_summaryBox);
                    }
                }
            }
        }
		#endregion
		#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Obrotro.CMI.WIExt.Forms.Wizard.SummaryPage));
            this.u_summaryBox = new Obrotro.CMI.WIExt.Forms.Controls.SummaryBox();
            this.SuspendLayout();
            // 
            // u_summaryBox
            // 
            resources.ApplyResources(this.u_summaryBox, "u_summaryBox");
            this.u_summaryBox.Name = "u_summaryBox";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.u_summaryBox);
            this.Name = "SummaryPage";
            this.ResumeLayout(false);

		}
		#endregion
	}
}
