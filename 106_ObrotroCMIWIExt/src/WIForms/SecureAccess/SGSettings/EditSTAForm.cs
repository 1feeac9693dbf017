using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Specialized;

namespace Obrotro.CMI.WIExt.WIForms.SecureAccess.SGSettings
{
	/// <summary>
	/// Edit variant of AddSTAForm. It inherits all behaviour and applies its own resources and help
	/// topic.
	/// </summary>
	public class EditSTAForm : AddSTAForm
	{
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Parameterless constructor for the designer.
		/// </summary>
		public EditSTAForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// The base constructor has already filled the field from the item.
		/// </summary>
		public EditSTAForm(StringCollection otherSTAs, ListViewItem lvi) : base(otherSTAs, lvi)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSTAForm));
			this.SuspendLayout();
			// 
			// EditSTAForm
			// 
			resources.ApplyResources(this, "$this");
			this.u_helpExtender.SetHelpTopic(this, HelpTopic.gatewaySettings);
			this.Name = "EditSTAForm";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
