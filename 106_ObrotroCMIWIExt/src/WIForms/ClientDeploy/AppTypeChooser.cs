/*
 * Dialog for choosing which application types a site deploys. It hosts an ApplicationTypeCtrl in a
 * body panel and loads the passed configuration into it. Closing with OK writes the choice back
 * into that same configuration object.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.WI.Configuration.Client;
using Obrotro.CMI.WIExt.Util;
using Obrotro.CMI.WIExt.WIForms.ClientDeploy.Controls;

namespace Obrotro.CMI.WIExt.WIForms.ClientDeploy
{
	/// <summary>
	/// Summary description for AppTypeChooser.
	/// </summary>
	public class AppTypeChooser : BasicForm
	{
		private System.Windows.Forms.Panel u_bodyPanel;

		private IApplicationDeploymentConfiguration m_Config;
		private ApplicationTypeCtrl u_applicationTypeCtrl;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public AppTypeChooser()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Goes through this() first, so u_applicationTypeCtrl exists before PopulateFromData runs.
		/// </summary>
		public AppTypeChooser(string siteName, IApplicationDeploymentConfiguration config) : this()
		{
			FormTitle = UIStringsHelper.CreateWindowTitle(FormTitle, siteName);

			m_Config = config;

			u_applicationTypeCtrl.PopulateFromData(m_Config);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AppTypeChooser));
			this.u_bodyPanel = new System.Windows.Forms.Panel();
			this.u_applicationTypeCtrl = new Obrotro.CMI.WIExt.WIForms.ClientDeploy.Controls.ApplicationTypeCtrl();
			this.u_bodyPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// u_bottomPanel
			// 
			resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
			// 
			// u_bodyPanel
			// 
			this.u_bodyPanel.Controls.Add(this.u_applicationTypeCtrl);
			resources.ApplyResources(this.u_bodyPanel, "u_bodyPanel");
			this.u_bodyPanel.Name = "u_bodyPanel";
			// 
			// u_applicationTypeCtrl
			// 
			resources.ApplyResources(this.u_applicationTypeCtrl, "u_applicationTypeCtrl");
			this.u_applicationTypeCtrl.Name = "u_applicationTypeCtrl";
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.u_bodyPanel);
			this.u_helpExtender.SetHelpTopic(this, Obrotro.CMI.WIExt.WIForms.HelpTopic.defaultPage);
			this.KeyPreview = true;
			this.Name = "AppTypeChooser";
			this.Controls.SetChildIndex(this.u_bottomPanel, 0);
			this.Controls.SetChildIndex(this.u_bodyPanel, 0);
			this.u_bodyPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion


		#region Valildation stuff

		/// <summary>
		/// Returns true, so closing with OK goes straight on to UpdateConfiguration; a false result
		/// would keep the dialog open.
		/// </summary>
		private bool ValidateInput()
		{
			bool valid = true;

			return valid;
		}
		#endregion

		private void UpdateConfiguration()
		{
			u_applicationTypeCtrl.UpdateConfiguration(m_Config);
		}

		/// <summary>
		/// Only an OK result writes to m_Config; Cancel or any other result closes without touching
		/// it. base.OnClosing runs last, so Closing handlers see the e.Cancel set here.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			if( DialogResult == DialogResult.OK )
			{
				if( ValidateInput() )
				{
					UpdateConfiguration();
				}
				else
				{
					e.Cancel = true;
				}
			}
			base.OnClosing (e);
		}
	}
}
