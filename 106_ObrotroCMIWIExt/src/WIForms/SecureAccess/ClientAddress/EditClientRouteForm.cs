using System.ComponentModel;
using System.Windows.Forms;

namespace Obrotro.CMI.WIExt.WIForms.SecureAccess.ClientAddress
{
	/// <summary>
	/// Same dialog as AddClientRouteForm, but opened with an existing rule item.
	/// </summary>
	public class EditClientRouteForm : AddClientRouteForm
	{
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Parameterless constructor for the designer; it has no item to show.
		/// </summary>
		public EditClientRouteForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// The fields are filled only after this class's InitializeComponent has run.
		/// </summary>
		public EditClientRouteForm(ListView view, ClientRuleListViewItem lvi) : base(view, lvi)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//
			// Populate input fields from the data
			//
			PopulateFromData();
		}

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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditClientRouteForm));
			this.SuspendLayout();
			// 
			// u_bottomPanel
			// 
			resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
			// 
			// EditClientRouteForm
			// 
			resources.ApplyResources(this, "$this");
			this.u_helpExtender.SetHelpTopic(this, HelpTopic.dmzSettings);
			this.Name = "EditClientRouteForm";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
