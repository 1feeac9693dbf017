/*
 * A user control that shows which user name and access level the connection uses, with a link the
 * user can click to edit those credentials. InitializeComponent builds a label and a link label
 * from the type's resources and wires the link's LinkClicked to a private handler. That handler
 * calls OnEditCredentials, which raises EditCredentials for whoever subscribed. The owner calls
 * PopulateDialog to fill in the label text. ServerName and DatabaseName only hold the strings the
 * owner assigns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.KnowledgeBaseExtension.Localisation;
using Obrotro.CMI.KnowledgeBaseExtension.Types;

namespace Obrotro.CMI.KnowledgeBaseExtension.UI.Controls {
	/// <summary>
	/// Shows the credentials the user is connected with and a link to edit them.
	/// </summary>
	public class CompanyKnowledgeInformationControl : System.Windows.Forms.UserControl	
	{
	private Obrotro.WinFormsControls.Forms.TLabel u_ConnectedAsLabel;
	private Obrotro.WinFormsControls.Forms.TLinkLabel u_EditCredentialsLink;

	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.Container components = null;

	/// <summary>
	/// Event handler for when the edit credentials link is clicked
	/// </summary>
	public event EventHandler EditCredentials;

	// member variables
	private string m_serverName;
	private string m_databaseName;

	public CompanyKnowledgeInformationControl()
	{
		//
		// Required for Windows Form Designer support
		//
		InitializeComponent();
	}


	/// <summary>
	/// Builds the label text from a localised template, with slot {0} for the user name and {1} for
	/// a localised privilege word. Any privilege value other than read or write leaves
	/// privilegeString empty, so slot {1} is filled with an empty string.
	/// </summary>
	public void PopulateDialog( string username, CompanyDatabase.DBPrivileges dbPrivileges )
	{
		// Label telling user what credentials they are connected as
		string message = LocalisedString.Load( "KnowledgeCenterExtension_Global_", "$Connected_As_String" );
		
		// find out if they are read credentials or write
		string privilegeString = "";
		if(dbPrivileges == CompanyDatabase.DBPrivileges.READPRIVILEGES) 
		{
			privilegeString = LocalisedString.Load( "KnowledgeCenterExtension_Global_", "$Read_Access" );
		} 
		else if (dbPrivileges == CompanyDatabase.DBPrivileges.WRITEPRIVILEGES) 
		{
			privilegeString = LocalisedString.Load( "KnowledgeCenterExtension_Global_", "$Write_Access" );
		}

		// fill in the 'as ...' and the credentials type
		u_ConnectedAsLabel.UText = String.Format(message, username, privilegeString);
	}

	//
	// Clean up any resources being used.
	//
	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
			if (components != null)
			{
				components.Dispose();
			}
		}
		// The base call runs whether or not disposing is true, so the base control always does its
		// own cleanup, including its child controls.
		base.Dispose( disposing );
	}

		/// <summary>
		/// Most property values come from the resource file for this type, so sizes, text and
		/// layout can be localised without code changes. SuspendLayout and ResumeLayout group the
		/// changes into one layout pass.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CompanyKnowledgeInformationControl));
			this.u_ConnectedAsLabel = new Obrotro.WinFormsControls.Forms.TLabel();
			this.u_EditCredentialsLink = new Obrotro.WinFormsControls.Forms.TLinkLabel();
			this.SuspendLayout();
			// 
			// u_ConnectedAsLabel
			// 
			this.u_ConnectedAsLabel.AccessibleDescription = resources.GetString("u_ConnectedAsLabel.AccessibleDescription");
			this.u_ConnectedAsLabel.AccessibleName = resources.GetString("u_ConnectedAsLabel.AccessibleName");
			this.u_ConnectedAsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_ConnectedAsLabel.Anchor")));
			this.u_ConnectedAsLabel.AutoScroll = ((bool)(resources.GetObject("u_ConnectedAsLabel.AutoScroll")));
			this.u_ConnectedAsLabel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_ConnectedAsLabel.AutoScrollMargin")));
			this.u_ConnectedAsLabel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_ConnectedAsLabel.AutoScrollMinSize")));
			this.u_ConnectedAsLabel.BackColor = System.Drawing.SystemColors.Window;
			this.u_ConnectedAsLabel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_ConnectedAsLabel.BackgroundImage")));
			this.u_ConnectedAsLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_ConnectedAsLabel.Dock")));
			this.u_ConnectedAsLabel.Enabled = ((bool)(resources.GetObject("u_ConnectedAsLabel.Enabled")));
			this.u_ConnectedAsLabel.Font = ((System.Drawing.Font)(resources.GetObject("u_ConnectedAsLabel.Font")));
			this.u_ConnectedAsLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_ConnectedAsLabel.ImeMode")));
			this.u_ConnectedAsLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.u_ConnectedAsLabel.Location = ((System.Drawing.Point)(resources.GetObject("u_ConnectedAsLabel.Location")));
			this.u_ConnectedAsLabel.Name = "u_ConnectedAsLabel";
			this.u_ConnectedAsLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_ConnectedAsLabel.RightToLeft")));
			this.u_ConnectedAsLabel.Size = ((System.Drawing.Size)(resources.GetObject("u_ConnectedAsLabel.Size")));
			this.u_ConnectedAsLabel.TabIndex = ((int)(resources.GetObject("u_ConnectedAsLabel.TabIndex")));
			this.u_ConnectedAsLabel.TruncatedToolTipText = resources.GetString("u_ConnectedAsLabel.TruncatedToolTipText");
			this.u_ConnectedAsLabel.UnTruncatedToolTipText = resources.GetString("u_ConnectedAsLabel.UnTruncatedToolTipText");
			this.u_ConnectedAsLabel.UText = resources.GetString("u_ConnectedAsLabel.UText");
			this.u_ConnectedAsLabel.Visible = ((bool)(resources.GetObject("u_ConnectedAsLabel.Visible")));
			// 
			// u_EditCredentialsLink
			// 
			this.u_EditCredentialsLink.AccessibleDescription = resources.GetString("u_EditCredentialsLink.AccessibleDescription");
			this.u_EditCredentialsLink.AccessibleName = resources.GetString("u_EditCredentialsLink.AccessibleName");
			this.u_EditCredentialsLink.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.u_EditCredentialsLink.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_EditCredentialsLink.Anchor")));
			this.u_EditCredentialsLink.AutoSize = ((bool)(resources.GetObject("u_EditCredentialsLink.AutoSize")));
			this.u_EditCredentialsLink.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_EditCredentialsLink.Dock")));
			this.u_EditCredentialsLink.Enabled = ((bool)(resources.GetObject("u_EditCredentialsLink.Enabled")));
			this.u_EditCredentialsLink.Font = ((System.Drawing.Font)(resources.GetObject("u_EditCredentialsLink.Font")));
			this.u_EditCredentialsLink.Image = ((System.Drawing.Image)(resources.GetObject("u_EditCredentialsLink.Image")));
			this.u_EditCredentialsLink.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_EditCredentialsLink.ImageAlign")));
			this.u_EditCredentialsLink.ImageIndex = ((int)(resources.GetObject("u_EditCredentialsLink.ImageIndex")));
			this.u_EditCredentialsLink.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_EditCredentialsLink.ImeMode")));
			this.u_EditCredentialsLink.LinkArea = ((System.Windows.Forms.LinkArea)(resources.GetObject("u_EditCredentialsLink.LinkArea")));
			this.u_EditCredentialsLink.LinkColor = System.Drawing.SystemColors.HotTrack;
			this.u_EditCredentialsLink.Location = ((System.Drawing.Point)(resources.GetObject("u_EditCredentialsLink.Location")));
			this.u_EditCredentialsLink.MultiLine = false;
			this.u_EditCredentialsLink.Name = "u_EditCredentialsLink";
			this.u_EditCredentialsLink.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_EditCredentialsLink.RightToLeft")));
			this.u_EditCredentialsLink.ShowTruncatedTextToolTip = true;
			this.u_EditCredentialsLink.Size = ((System.Drawing.Size)(resources.GetObject("u_EditCredentialsLink.Size")));
			this.u_EditCredentialsLink.TabIndex = ((int)(resources.GetObject("u_EditCredentialsLink.TabIndex")));
			this.u_EditCredentialsLink.TabStop = true;
			this.u_EditCredentialsLink.Text = resources.GetString("u_EditCredentialsLink.Text");
			this.u_EditCredentialsLink.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_EditCredentialsLink.TextAlign")));
			this.u_EditCredentialsLink.ToolTip = null;
			this.u_EditCredentialsLink.TruncatedToolTipText = resources.GetString("u_EditCredentialsLink.TruncatedToolTipText");
			this.u_EditCredentialsLink.UnTruncatedToolTipText = resources.GetString("u_EditCredentialsLink.UnTruncatedToolTipText");
			this.u_EditCredentialsLink.UText = resources.GetString("u_EditCredentialsLink.UText");
			this.u_EditCredentialsLink.Visible = ((bool)(resources.GetObject("u_EditCredentialsLink.Visible")));
			this.u_EditCredentialsLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnEditCredentialsLinkClickedHandler);
			// 
			// CompanyKnowledgeInformationControl
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.SystemColors.Window;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.u_EditCredentialsLink);
			this.Controls.Add(this.u_ConnectedAsLabel);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "CompanyKnowledgeInformationControl";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ResumeLayout(false);

		}

		/* getters and setters */
		public string ServerName
		{
			get { return m_serverName; }
			set { m_serverName = value; }
		}

		public string DatabaseName
		{
			get { return m_databaseName; }
			set { m_databaseName = value; }
		}

		/* event handlers */

		/// <summary>
		/// Method for informing any listeners to the EditCredential event
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnEditCredentials(EventArgs e)
		{
			// Raising the event with no subscribers would throw NullReferenceException, so it is
			// raised only when a handler is attached.
			if(EditCredentials != null)
			{
				EditCredentials(this, e);
			}
		}

		/// <summary>
		/// Handler for when the edit credentials link is clicked
		/// </summary>
		/// <param name="send"></param>
		/// <param name="e"></param>
		private void OnEditCredentialsLinkClickedHandler(object send, LinkLabelLinkClickedEventArgs e)
		{
			// The link-specific arguments are dropped, so subscribers receive this control as
			// sender and EventArgs.Empty.
			OnEditCredentials(EventArgs.Empty);
		}
		}
}
