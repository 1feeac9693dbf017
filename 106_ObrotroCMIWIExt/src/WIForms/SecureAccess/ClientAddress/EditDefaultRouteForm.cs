/*
 * A dialog that edits only the access method of the default-route row. The constructor fills a
 * drop-down with six methods and selects the row's current one. An OK close writes the chosen
 * method back to the row, and the row's Method setter rebuilds its displayed columns.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.CMI.WIExt.Util;


namespace Obrotro.CMI.WIExt.WIForms.SecureAccess.ClientAddress
{
	public class EditDefaultRouteForm : BasicForm
	{
		private System.Windows.Forms.Label u_AccessMethodLabel;
		private System.Windows.Forms.ComboBox u_AccesMethod;
		private System.ComponentModel.IContainer components = null;

		ClientRuleListViewItem m_Item;

		public EditDefaultRouteForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Gives the drop-down an accessible name taken from its label's text.
			MaintainAccessibility();
		}

		public EditDefaultRouteForm(ClientRuleListViewItem lvi) : this()
		{
			m_Item = lvi;

			u_AccesMethod.Items.Add(AccessMethod.Direct);
			u_AccesMethod.Items.Add(AccessMethod.Alternate);
			u_AccesMethod.Items.Add(AccessMethod.Translated);
			u_AccesMethod.Items.Add(AccessMethod.SGDirect);
			u_AccesMethod.Items.Add(AccessMethod.SGAlternate);
			u_AccesMethod.Items.Add(AccessMethod.SGTranslated);

			PopulateFromData();
		}
		#region Event Handlers
		/// <summary>
		/// Only an OK close is checked. ValidateInput returns true, so an OK close always writes
		/// the method back, while any other close leaves the row untouched.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			if(DialogResult == DialogResult.OK)
			{
				bool valid = ValidateInput();
				if(!valid)
				{
					e.Cancel = true;
				}
				else
				{
					UpdateConfiguration();
				}
			}

			base.OnClosing(e);
		}
		#endregion
		#region Utility

		void MaintainAccessibility()
		{
			u_AccesMethod.AccessibleName = UIStringsHelper.TrimAccessibleName(u_AccessMethodLabel.Text);
		}
		
		protected void PopulateFromData()
		{
			u_AccesMethod.SelectedItem = m_Item.Method;
		}

		bool ValidateInput()
		{
			bool retVal = true;

			return retVal;
		}
		
		void UpdateConfiguration()
		{
			// Assigning Method on the row rebuilds its columns, so the list shows the new method
			// as soon as the dialog closes.
			m_Item.Method = (AccessMethod)u_AccesMethod.SelectedItem;
		}

		#endregion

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditDefaultRouteForm));
			this.u_AccesMethod = new System.Windows.Forms.ComboBox();
			this.u_AccessMethodLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// u_bottomPanel
			// 
			resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
			// 
			// u_AccesMethod
			// 
			this.u_AccesMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.u_AccesMethod, "u_AccesMethod");
			this.u_AccesMethod.Name = "u_AccesMethod";
			// 
			// u_AccessMethodLabel
			// 
			resources.ApplyResources(this.u_AccessMethodLabel, "u_AccessMethodLabel");
			this.u_AccessMethodLabel.Name = "u_AccessMethodLabel";
			// 
			// EditDefaultRouteForm
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.u_AccesMethod);
			this.Controls.Add(this.u_AccessMethodLabel);
			this.u_helpExtender.SetHelpTopic(this, HelpTopic.dmzSettings);
			this.Name = "EditDefaultRouteForm";
			this.Controls.SetChildIndex(this.u_bottomPanel, 0);
			this.Controls.SetChildIndex(this.u_AccessMethodLabel, 0);
			this.Controls.SetChildIndex(this.u_AccesMethod, 0);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
