/*
 * A dialog that edits one URL held as the text of a list row. It shows the row's current text. On
 * an OK close it accepts the entry only if it is a valid base URL not already among the other
 * entries, then stores it trimmed back into the row. Otherwise it shows a warning and the dialog
 * stays open.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Specialized;

using Obrotro.CMI.WIExt.Util;
using Obrotro.CMI.WIExt.Forms.Controls;

namespace Obrotro.CMI.WIExt.WIForms.SecureAccess.SGSettings
{
	public class AddSTAForm : BasicForm
	{
		private System.ComponentModel.IContainer components = null;
		private StringCollection m_OtherSTAs;
		private URLTextBox u_STA;

		ListViewItem m_Item;
  
		public AddSTAForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//
			// Maintain accessibility
			//
			MaintainAccessibility();
		}

		public AddSTAForm(StringCollection otherSTAs, ListViewItem lvi) : this()
		{
			m_Item = lvi;
			m_OtherSTAs = otherSTAs;

			PopulateFromData();
		}

		void MaintainAccessibility()
		{
			u_STA.CtxAccessibilityName = UIStringsHelper.TrimAccessibleName(FormDescription);
		}

		void PopulateFromData()
		{
			string sta = m_Item.Text;
			// A blank or whitespace-only text leaves the field at its empty designer value.
			if(!UIStringsHelper.IsTrimmedEmpty(sta))
			{
				u_STA.FullURL = sta;
			}
		}

		bool ValidateInput()
		{
			bool retVal = true;
			string sta = u_STA.FullURL.Trim();

			if(!Validator.IsValidBaseURL(sta))
			{
				MessageBoxHelper.WarningBox("$SecureAccess_InvalidSTAURL");
				retVal = false;
			}
			else if (m_OtherSTAs.Contains(sta) && !sta.Equals(m_Item.Text))
			{
				MessageBoxHelper.WarningBox("$SecureAccess_STAURLAlreadyExists");
				retVal = false;
			}

			return retVal;
		}

		#region Event Handlers
		protected override void OnClosing(CancelEventArgs e)
		{
			if(DialogResult == DialogResult.OK)
			{
				if(ValidateInput())
				{
					// The trimmed text is stored, so the row holds exactly the value that was
					// validated.
					m_Item.Text = u_STA.FullURL.Trim();
				}
				else
				{
					e.Cancel = true;
				}
			}

			base.OnClosing(e);
		}
		#endregion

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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddSTAForm));
			this.u_STA = new Obrotro.CMI.WIExt.Forms.Controls.URLTextBox();
			this.SuspendLayout();
			// 
			// u_bottomPanel
			// 
			resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
			// 
			// u_STA
			// 
			this.u_STA.CtxAccessibilityName = null;
			this.u_STA.FullURL = "";
			resources.ApplyResources(this.u_STA, "u_STA");
			this.u_STA.Name = "u_STA";
			this.u_STA.Prefix = "";
			// 
			// AddSTAForm
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.u_STA);
			this.u_helpExtender.SetHelpTopic(this, HelpTopic.gatewaySettings);
			this.Name = "AddSTAForm";
			this.Controls.SetChildIndex(this.u_STA, 0);
			this.Controls.SetChildIndex(this.u_bottomPanel, 0);
			this.ResumeLayout(false);

		}
		#endregion

	}
}
