/*
 * Edits a client's server communication settings in a modal dialog and commits them back to the
 * client configuration only when the dialog closes with OK. The embedded SvrCommunicationsCtrl is
 * filled from the configuration at construction. The failover and redirection dialogs are created
 * on their first click and kept afterwards. On an OK close, OnClosing runs UpdateConfiguration,
 * which writes the embedded control and whichever child dialogs were opened back into the same
 * configuration object.
 */
using Obrotro.WI.Configuration;

namespace Obrotro.CMI.WIExt.WIForms.PNAServerSettings
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Obrotro.CMI.WIExt.Forms;
	using Obrotro.CMI.WIExt.Forms.Controls;
	using Obrotro.CMI.WIExt.Resources;
	using Obrotro.CMI.WIExt.Util;
	using Obrotro.WI.Configuration.PNAClient;

	public class ServerSettingsForm45 : BasicForm
	{
		private IPNAConfiguration m_SiteConfig;
		private IPNAClientConfiguration m_ClientConfig;
		private FailoverForm m_FailoverForm;
		private RedirectionForm m_RedirectionForm;

		private Obrotro.WinFormsControls.Forms.TLabel u_FailoverDesc;
		private System.Windows.Forms.Button u_FailoverButton;
		private System.Windows.Forms.GroupBox u_FailoverGroup;
		private System.Windows.Forms.GroupBox u_RedirectGroup;
		private System.Windows.Forms.Button u_RedirectButton;
		private Obrotro.WinFormsControls.Forms.TLabel u_RedirectDesc;
		private SvrCommunicationsCtrl u_SvrCommunicationsCtrl;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Leaves both configurations unset and loads nothing into the controls.
		/// </summary>
		public ServerSettingsForm45()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}


		/// <summary>
		/// clientConfig must be non-null, since its Name is read for the window title before it is
		/// stored.
		/// </summary>
		public ServerSettingsForm45(IPNAConfiguration siteConfig, IPNAClientConfiguration clientConfig)	
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// If there is a remote client instance, modify the window title to mention it
			FormTitle = UIStringsHelper.CreateWindowTitle(FormTitle, clientConfig.Name);

			m_SiteConfig = siteConfig;
			m_ClientConfig = clientConfig;
			// Runs after InitializeComponent so the embedded control exists before it is filled.
			PopulateFromData();
		}


		private void PopulateFromData()
		{
			u_SvrCommunicationsCtrl.PopulateFromData(m_ClientConfig);
		}		
		

		private void UpdateConfiguration()
		{
			u_SvrCommunicationsCtrl.UpdateConfiguration(m_ClientConfig);
			// A child dialog that was never opened is still null, so its part of the configuration
			// is left as it was.
			if (m_FailoverForm != null)
			{
				m_FailoverForm.UpdateConfiguration(m_ClientConfig.FailoverConfig);				
			}
			if (m_RedirectionForm != null)
			{
				m_RedirectionForm.UpdateConfiguration(m_ClientConfig);
			}
		}


		private bool ValidateInput()
		{
			return true;
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServerSettingsForm45));
			this.u_FailoverGroup = new System.Windows.Forms.GroupBox();
			this.u_FailoverButton = new System.Windows.Forms.Button();
			this.u_FailoverDesc = new Obrotro.WinFormsControls.Forms.TLabel();
			this.u_RedirectGroup = new System.Windows.Forms.GroupBox();
			this.u_RedirectButton = new System.Windows.Forms.Button();
			this.u_RedirectDesc = new Obrotro.WinFormsControls.Forms.TLabel();
			this.u_SvrCommunicationsCtrl = new Obrotro.CMI.WIExt.WIForms.PNAServerSettings.SvrCommunicationsCtrl();
			this.u_FailoverGroup.SuspendLayout();
			this.u_RedirectGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// u_bottomPanel
			// 
			resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
			// 
			// u_FailoverGroup
			// 
			this.u_FailoverGroup.Controls.AddRange(new System.Windows.Forms.Control[] {
																						  this.u_FailoverButton,
																						  this.u_FailoverDesc});
			resources.ApplyResources(this.u_FailoverGroup, "u_FailoverGroup");
			this.u_FailoverGroup.Name = "u_FailoverGroup";
			this.u_FailoverGroup.TabStop = false;
			// 
			// u_FailoverButton
			// 
			resources.ApplyResources(this.u_FailoverButton, "u_FailoverButton");
			this.u_FailoverButton.Name = "u_FailoverButton";
			this.u_FailoverButton.Click += new System.EventHandler(this.u_FailoverButton_Click);
			// 
			// u_FailoverDesc
			// 
			this.u_FailoverDesc.AccessibleName = null;
			this.u_FailoverDesc.BackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.u_FailoverDesc, "u_FailoverDesc");
			this.u_FailoverDesc.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.u_FailoverDesc.MultiLine = true;
			this.u_FailoverDesc.Name = "u_FailoverDesc";
			this.u_FailoverDesc.TruncatedToolTipText = null;
			this.u_FailoverDesc.UnTruncatedToolTipText = null;
			// 
			// u_RedirectGroup
			// 
			this.u_RedirectGroup.Controls.AddRange(new System.Windows.Forms.Control[] {
																						  this.u_RedirectButton,
																						  this.u_RedirectDesc});
			resources.ApplyResources(this.u_RedirectGroup, "u_RedirectGroup");
			this.u_RedirectGroup.Name = "u_RedirectGroup";
			this.u_RedirectGroup.TabStop = false;
			// 
			// u_RedirectButton
			// 
			resources.ApplyResources(this.u_RedirectButton, "u_RedirectButton");
			this.u_RedirectButton.Name = "u_RedirectButton";
			this.u_RedirectButton.Click += new System.EventHandler(this.u_RedirectButton_Click);
			// 
			// u_RedirectDesc
			// 
			this.u_RedirectDesc.AccessibleName = null;
			this.u_RedirectDesc.BackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.u_RedirectDesc, "u_RedirectDesc");
			this.u_RedirectDesc.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.u_RedirectDesc.MultiLine = true;
			this.u_RedirectDesc.Name = "u_RedirectDesc";
			this.u_RedirectDesc.TruncatedToolTipText = null;
			this.u_RedirectDesc.UnTruncatedToolTipText = null;
			// 
			// u_SvrCommunicationsCtrl
			// 
			resources.ApplyResources(this.u_SvrCommunicationsCtrl, "u_SvrCommunicationsCtrl");
			this.u_SvrCommunicationsCtrl.Name = "u_SvrCommunicationsCtrl";
			// 
			// ServerSettingsForm45
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.u_SvrCommunicationsCtrl);
			this.Controls.Add(this.u_RedirectGroup);
			this.Controls.Add(this.u_FailoverGroup);
			this.u_helpExtender.SetHelpTopic(this,  HelpTopic.defaultPage);
			this.Name = "ServerSettingsForm45";
			this.Controls.SetChildIndex(this.u_bottomPanel, 0);
			this.Controls.SetChildIndex(this.u_FailoverGroup, 0);
			this.Controls.SetChildIndex(this.u_RedirectGroup, 0);
			this.Controls.SetChildIndex(this.u_SvrCommunicationsCtrl, 0);
			this.u_FailoverGroup.ResumeLayout(false);
			this.u_RedirectGroup.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		///  Called when the form is preparing to close
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			// Any other result, such as Cancel, closes the dialog without writing anything back.
			if (this.DialogResult == DialogResult.OK)
			{
				if (ValidateInput())
				{
					UpdateConfiguration();
				}
				else
				{
					// Setting Cancel keeps the dialog open; since ValidateInput returns true for
					// all input, an OK close always commits.
					e.Cancel = true;
				}
			}

			base.OnClosing(e);
		}


		/// <summary>
		/// This function is called when the failover button is hit
		/// </summary>
		private void u_FailoverButton_Click(object sender, System.EventArgs e)
		{
			// Create the form if it's not already done
			if (m_FailoverForm == null)
			{
				// Created once and reused on later clicks; it receives only the failover
				// sub-configuration, while the redirection dialog gets the whole client
				// configuration.
				m_FailoverForm = new FailoverForm(m_ClientConfig.FailoverConfig);
			}
			
			// PopulateFromData is called before every ShowDialog, not only when the dialog is
			// created.
			m_FailoverForm.PopulateFromData();
			m_FailoverForm.ShowDialog(this);
		}

		/// <summary>
		/// This function is called when the redirection button is hit
		/// </summary>
		private void u_RedirectButton_Click(object sender, System.EventArgs e)
		{
			// Create the form if it's not already done
			if (m_RedirectionForm == null)
			{
				m_RedirectionForm = new RedirectionForm(m_ClientConfig);
			}
			
			m_RedirectionForm.PopulateFromData();
			m_RedirectionForm.ShowDialog(this);
		}
	}
}
