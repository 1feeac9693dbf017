/*
 * A user control that shows an activity bar and a message while company knowledge loads from a
 * server. Assigning ServerName rebuilds the message from a localised template, and an empty name
 * gets a generic message instead. Selectable switches whether the control can take focus.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.KnowledgeBaseExtension.Localisation;

namespace Obrotro.CMI.KnowledgeBaseExtension.UI.Controls
{
	/// <summary>
	/// Shows an activity bar and a message while company knowledge is loaded from a server.
	/// </summary>
	public class CompanyKnowledgeLoadProgress : System.Windows.Forms.UserControl
	{
		private Obrotro.WinFormsControls.Forms.ActivityBar u_activityBar;
		private Obrotro.WinFormsControls.Forms.TLabel u_labelMessage;
	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.Container components = null;

		// member variables
		private string m_databaseServer = "UNKNOWN";

		public CompanyKnowledgeLoadProgress()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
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
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CompanyKnowledgeLoadProgress));
			this.u_activityBar = new Obrotro.WinFormsControls.Forms.ActivityBar();
			this.u_labelMessage = new Obrotro.WinFormsControls.Forms.TLabel();
			this.SuspendLayout();
			// 
			// u_activityBar
			// 
			this.u_activityBar.AccessibleDescription = resources.GetString("u_activityBar.AccessibleDescription");
			this.u_activityBar.AccessibleName = resources.GetString("u_activityBar.AccessibleName");
			this.u_activityBar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_activityBar.Anchor")));
			this.u_activityBar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_activityBar.BackgroundImage")));
			this.u_activityBar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_activityBar.Dock")));
			this.u_activityBar.Enabled = ((bool)(resources.GetObject("u_activityBar.Enabled")));
			this.u_activityBar.Font = ((System.Drawing.Font)(resources.GetObject("u_activityBar.Font")));
			this.u_activityBar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_activityBar.ImeMode")));
			this.u_activityBar.Location = ((System.Drawing.Point)(resources.GetObject("u_activityBar.Location")));
			this.u_activityBar.Name = "u_activityBar";
			this.u_activityBar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_activityBar.RightToLeft")));
			this.u_activityBar.Size = ((System.Drawing.Size)(resources.GetObject("u_activityBar.Size")));
			this.u_activityBar.TabIndex = ((int)(resources.GetObject("u_activityBar.TabIndex")));
			this.u_activityBar.TabStop = false;
			this.u_activityBar.Text = resources.GetString("u_activityBar.Text");
			this.u_activityBar.Visible = ((bool)(resources.GetObject("u_activityBar.Visible")));
			// 
			// u_labelMessage
			// 
			this.u_labelMessage.AccessibleDescription = resources.GetString("u_labelMessage.AccessibleDescription");
			this.u_labelMessage.AccessibleName = resources.GetString("u_labelMessage.AccessibleName");
			this.u_labelMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_labelMessage.Anchor")));
			this.u_labelMessage.AutoScroll = ((bool)(resources.GetObject("u_labelMessage.AutoScroll")));
			this.u_labelMessage.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_labelMessage.AutoScrollMargin")));
			this.u_labelMessage.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_labelMessage.AutoScrollMinSize")));
			this.u_labelMessage.BackColor = System.Drawing.SystemColors.Window;
			this.u_labelMessage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_labelMessage.BackgroundImage")));
			this.u_labelMessage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_labelMessage.Dock")));
			this.u_labelMessage.Enabled = ((bool)(resources.GetObject("u_labelMessage.Enabled")));
			this.u_labelMessage.Font = ((System.Drawing.Font)(resources.GetObject("u_labelMessage.Font")));
			this.u_labelMessage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_labelMessage.ImeMode")));
			this.u_labelMessage.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.u_labelMessage.Location = ((System.Drawing.Point)(resources.GetObject("u_labelMessage.Location")));
			this.u_labelMessage.Name = "u_labelMessage";
			this.u_labelMessage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_labelMessage.RightToLeft")));
			this.u_labelMessage.Size = ((System.Drawing.Size)(resources.GetObject("u_labelMessage.Size")));
			this.u_labelMessage.TabIndex = ((int)(resources.GetObject("u_labelMessage.TabIndex")));
			this.u_labelMessage.TruncatedToolTipText = resources.GetString("u_labelMessage.TruncatedToolTipText");
			this.u_labelMessage.UnTruncatedToolTipText = resources.GetString("u_labelMessage.UnTruncatedToolTipText");
			this.u_labelMessage.UText = resources.GetString("u_labelMessage.UText");
			this.u_labelMessage.Visible = ((bool)(resources.GetObject("u_labelMessage.Visible")));
			// 
			// CompanyKnowledgeLoadProgress
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.SystemColors.Window;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.u_labelMessage);
			this.Controls.Add(this.u_activityBar);
			this.DockPadding.Bottom = 4;
			this.DockPadding.Left = 4;
			this.DockPadding.Right = 4;
			this.DockPadding.Top = 16;
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "CompanyKnowledgeLoadProgress";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ResumeLayout(false);

		}

		/* getters and setters */
		public string ServerName
		{
			get { return m_databaseServer; }
			set
			{
				m_databaseServer = value;
				// In the designer only the field is stored, and the label keeps its resource text.
				if (!this.DesignMode)
				{
					// no server known, so show the generic message
					if (String.Compare(m_databaseServer, "") == 0)
					{
						// For an empty name the generic message is shown and the method returns
						// early. A null name is not equal to "", so it goes on to the format step
						// and fills the slot with an empty string.
						u_labelMessage.UText = LocalisedString.Load( "KnowledgeCenterExtension_Global_", "$CompanyKnowledgeUnknownServer" );
						return;
					}

					// fill in the server name in the progress message
					string message = LocalisedString.Load( "KnowledgeCenterExtension_Global_", "$CompanyKnowledgeLoadProgress" );
					u_labelMessage.UText = String.Format(message, m_databaseServer);
				}
			}
		}

		public bool Selectable
		{
			// The Selectable control style decides whether the control can receive focus.
			get { return this.GetStyle(ControlStyles.Selectable); }
			set { this.SetStyle(ControlStyles.Selectable, value); }
		}
	}
}
