/*
 * Editor for a web client's file name, class id and optional version, with a comma-separated
 * integer check on the version box. PopulateFromData copies an ICA or RDP client config into
 * private fields and RollBack shows them. Commit copies the boxes back into those fields, and
 * UpdateConfiguration writes trimmed box text into a config. ShowVersion decides whether the
 * version is shown, kept, checked and saved. Every text change raises UpdateClientVersion so a
 * host can refresh its state.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.Util;
using Obrotro.WinFormsControls.Forms;
using Obrotro.WI.Configuration.Client;

namespace Obrotro.CMI.WIExt.WIForms.ClientDeploy.Controls
{
	internal class ClientVersionTextBox : System.Windows.Forms.TextBox
	{
		public ClientVersionTextBox() : base()
		{
		}
		/// <summary>
		/// Splits the trimmed text on commas and needs every part to parse as Int32. "1,2,3"
		/// passes, and "1,,2" fails on the empty part. Empty text fails because it splits into one
		/// empty part.
		/// </summary>
		[Browsable(false)]
		public bool Valid {
			get
			{
				bool val = true;
				char[] sep = {','};
				string[] subItems = Text.Trim().Split(sep);
				
				int temp;
				foreach(string item in subItems)
					val = val && Int32.TryParse(item, out temp);

				return val;
			}
		}
	}


	/// <summary>
	/// Summary description for ClientVersion.
	/// </summary>
	public class ClientVersion : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label u_classidLabel;
		private System.Windows.Forms.Label u_versionLabel;
		private System.Windows.Forms.Label u_filenameLabel;
		private System.Windows.Forms.TextBox u_classidValue;
		private System.Windows.Forms.TextBox u_filenameValue;
		private ClientVersionTextBox u_versionValue;
		private string m_classid;
		private string m_filename;
		private string m_version;
		private bool m_ShowVersion = true;
		private System.Windows.Forms.TableLayoutPanel u_tableLayoutPanel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;


		#region Delegates
		internal delegate void ClientVersionDataChanged();
		#endregion

		#region Event handlers
		/// <summary>
		/// Backing delegate for UpdateClientVersion; null when no handler is attached.
		/// </summary>
		private ClientVersionDataChanged m_ClientVersionDataChanged;

		internal event ClientVersionDataChanged UpdateClientVersion
		{
			add	{ m_ClientVersionDataChanged += value; }
			remove { m_ClientVersionDataChanged -= value; }
		}
		#endregion

		public ClientVersion()
		{
			InitializeComponent();
			
			MaintainAccessibility();
		}

		#region Data I/O methods

		/// <summary>
		/// Hides the version row before RollBack, so the version box is neither filled nor later
		/// read for this client kind.
		/// </summary>
		internal void PopulateFromData(IICAWebClient config)
		{
			ShowVersion = false;

			m_filename = config.Filename;
			m_classid = config.ClassId;

			RollBack();
		}

		/// <summary>
		/// Leaves ShowVersion as it is, which is true unless changed elsewhere.
		/// </summary>
		internal void PopulateFromData(IRDPWebClient config)
		{
			m_filename = config.Filename;
			m_version = config.Version;
			m_classid = config.ClassId;

			RollBack();
		}

		/// <summary>
		/// Setting box text raises TextChanged, so UpdateClientVersion handlers also run during
		/// PopulateFromData.
		/// </summary>
		internal void RollBack()
		{
			u_filenameValue.Text = m_filename;

			if(ShowVersion)
				u_versionValue.Text = m_version;

			u_classidValue.Text = m_classid;
		}

		internal void Commit()
		{
			m_filename = u_filenameValue.Text;

			if(ShowVersion)
				m_version = u_versionValue.Text;

			m_classid = u_classidValue.Text;

		}

		internal bool ValidateInput()
		{
			bool val = true;

			if(ShowVersion)
			{
				val = val && u_versionValue.Valid;

				if (!val)
				{
					MessageBoxHelper.WarningBox("$ClientDeploy_InvalidClientVersion");
				}
			}

			return val;
		}

		/// <summary>
		/// Writes only file name and class id; the version box is ignored for this client kind.
		/// </summary>
		internal void UpdateConfiguration(IICAWebClient config)
		{
			config.Filename = u_filenameValue.Text.Trim();
			config.ClassId = u_classidValue.Text.Trim();
		}

		internal void UpdateConfiguration(IRDPWebClient config)
		{
			config.Filename = u_filenameValue.Text.Trim();

			if(ShowVersion)
				config.Version = u_versionValue.Text.Trim();

			config.ClassId = u_classidValue.Text.Trim();
		}

		/// <summary>
		/// A hidden version counts as filled, so only the visible fields decide the result.
		/// </summary>
		internal bool RequiredFieldsFilled()
		{
			bool fileNameFilled = (!UIStringsHelper.IsTrimmedEmpty(u_filenameValue.Text));

			bool versionFilled = true;
			if(ShowVersion)
				versionFilled = (!UIStringsHelper.IsTrimmedEmpty(u_versionValue.Text));

			bool classIdFilled = (!UIStringsHelper.IsTrimmedEmpty(u_classidValue.Text));

			return (fileNameFilled && versionFilled && classIdFilled);
		}

		#endregion

		[DefaultValue(true)]
		public bool ShowVersion
		{
			get { return m_ShowVersion; }
			set 
			{
				m_ShowVersion = value;
				u_versionLabel.Visible = value;
				u_versionValue.Visible = value;
			}
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null)
				components.Dispose();
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClientVersion));
			this.u_classidLabel = new System.Windows.Forms.Label();
			this.u_versionLabel = new System.Windows.Forms.Label();
			this.u_filenameLabel = new System.Windows.Forms.Label();
			this.u_classidValue = new System.Windows.Forms.TextBox();
			this.u_filenameValue = new System.Windows.Forms.TextBox();
			this.u_versionValue = new Obrotro.CMI.WIExt.WIForms.ClientDeploy.Controls.ClientVersionTextBox();
			this.u_tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.u_tableLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// u_classidLabel
			// 
			resources.ApplyResources(this.u_classidLabel, "u_classidLabel");
			this.u_classidLabel.Name = "u_classidLabel";
			// 
			// u_versionLabel
			// 
			resources.ApplyResources(this.u_versionLabel, "u_versionLabel");
			this.u_versionLabel.Name = "u_versionLabel";
			// 
			// u_filenameLabel
			// 
			resources.ApplyResources(this.u_filenameLabel, "u_filenameLabel");
			this.u_filenameLabel.Name = "u_filenameLabel";
			// 
			// u_classidValue
			// 
			resources.ApplyResources(this.u_classidValue, "u_classidValue");
			this.u_classidValue.Name = "u_classidValue";
			this.u_classidValue.TextChanged += new System.EventHandler(this.u_classidValue_TextChanged);
			// 
			// u_filenameValue
			// 
			resources.ApplyResources(this.u_filenameValue, "u_filenameValue");
			this.u_filenameValue.Name = "u_filenameValue";
			this.u_filenameValue.TextChanged += new System.EventHandler(this.u_filenameValue_TextChanged);
			// 
			// u_versionValue
			// 
			resources.ApplyResources(this.u_versionValue, "u_versionValue");
			this.u_versionValue.Name = "u_versionValue";
			this.u_versionValue.TextChanged += new System.EventHandler(this.u_versionValue_TextChanged);
			// 
			// u_tableLayoutPanel
			// 
			resources.ApplyResources(this.u_tableLayoutPanel, "u_tableLayoutPanel");
			this.u_tableLayoutPanel.Controls.Add(this.u_filenameLabel, 0, 0);
			this.u_tableLayoutPanel.Controls.Add(this.u_filenameValue, 1, 0);
			this.u_tableLayoutPanel.Controls.Add(this.u_classidValue, 1, 2);
			this.u_tableLayoutPanel.Controls.Add(this.u_versionValue, 1, 1);
			this.u_tableLayoutPanel.Controls.Add(this.u_classidLabel, 0, 2);
			this.u_tableLayoutPanel.Controls.Add(this.u_versionLabel, 0, 1);
			this.u_tableLayoutPanel.Name = "u_tableLayoutPanel";
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.u_tableLayoutPanel);
			this.Name = "ClientVersion";
			this.u_tableLayoutPanel.ResumeLayout(false);
			this.u_tableLayoutPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Runs after InitializeComponent because the label text comes from the resources applied
		/// there.
		/// </summary>
		private void MaintainAccessibility()
		{
			u_filenameValue.AccessibleName = Obrotro.CMI.WIExt.Util.UIStringsHelper.TrimAccessibleName(u_filenameLabel.Text);
			u_versionValue.AccessibleName = Obrotro.CMI.WIExt.Util.UIStringsHelper.TrimAccessibleName(u_versionLabel.Text);
			u_classidValue.AccessibleName = Obrotro.CMI.WIExt.Util.UIStringsHelper.TrimAccessibleName(u_classidLabel.Text);
		}

		/// <summary>
		/// Reached from all three TextChanged handlers.
		/// </summary>
		private void UpdateControlStates()
		{
			if(m_ClientVersionDataChanged != null)
			{
				m_ClientVersionDataChanged();
			}
		}
		
		private void u_filenameValue_TextChanged(object sender, System.EventArgs e)
		{
			UpdateControlStates();
		}

		private void u_classidValue_TextChanged(object sender, System.EventArgs e)
		{
			UpdateControlStates();
		}

		private void u_versionValue_TextChanged(object sender, System.EventArgs e)
		{
			UpdateControlStates();
		}
	}
}
