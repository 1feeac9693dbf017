/*
 * Renders a miniature page outline whose labels name the parts of a screen. A label is shown bold
 * in the active colour or regular in grey, to mark which parts belong to the selected screen.
 * Setting Screen stores it and rebuilds the whole state through PopulateFromData, while setting
 * HighlightHeader or HighlightFooter only reapplies the header and footer labels. Every state
 * change goes through ActivateLabel and DeactivateLabel, which share the two fonts and two colours
 * held in fields.
 */
namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Resources;
	using Obrotro.CMI.WIExt.Forms.Controls;
	using Obrotro.CMI.WIExt.WIForms.CustomiseAppearance;
	using System.ComponentModel;
	using Obrotro.CMI.WIExt.Resources;
	using UITests.Support;

	using Screen = Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Screen;

	[UITestsIgnoreClass( IgnoreCategory.TabOrder )]
	public class MiniOverview : UserControl
	{
		#region Fields
		private Screen screen;
		/// <summary>
		/// The two fonts differ only in weight: regular marks an inactive label, bold an active
		/// one.
		/// </summary>
		private Font normalFont = new Font( "Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (System.Byte)(0));
		private Font highlightFont = new Font( "Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (System.Byte)(0));
		private Color inactiveColor = SystemColors.GrayText;
		private Color activeColor = SystemColors.ControlText;
		private bool highlightHeader;
		private bool highlightFooter;
		private IContainer components;
		private Panel u_panel1;
		private Label u_welcomeLabel;
		private SeparatorBar u_mainBottomBar;
		private Label u_systemMessageLabel;
		private Label u_labelFooter;
		private Label u_labelNavigationBar;
		private SeparatorBar u_separatorBarHeader;
		private Label u_labelHeader;
		private SeparatorBar u_separatorBarNavigationBar;
		private Label u_labelTitle;
		private Label u_labelButton;
		#endregion

		public MiniOverview()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Hidden from the designer property grid; assigning it, even the same value, resets the
		/// labels via PopulateFromData.
		/// </summary>
		[Browsable(false)]
		internal virtual Screen Screen
		{
			get
			{
				return screen;
			}
			set
			{
				screen = value;
				PopulateFromData();
			}
		}

		[
			Category("Appearance"),
			Description("If the header should be highlighted.")
		] public virtual bool HighlightHeader
		{
			get
			{
				return this.highlightHeader;
			}
			set
			{
				highlightHeader = value;
				SetupHeaderAndFooter();
			}
		}

		[
			Category("Appearance"),
			Description("If the footer should be highlighted.")
		] public virtual bool HighlightFooter
		{
			get
			{
				return this.highlightFooter;
			}
			set
			{
				highlightFooter = value;
				SetupHeaderAndFooter();
			}
		}

		#region methods
		/// <summary>
		/// Order matters. SetupDefault first returns the five page labels to grey and hides the
		/// button, so the page setup that follows only has to activate its own labels; without it,
		/// labels from a previous screen would stay bold. For Login, the title, welcome and system
		/// message end up bold with the message centred, while the button stays hidden. A null
		/// screen leaves the default state.
		/// </summary>
		protected virtual void PopulateFromData()
		{
			SetupHeaderAndFooter();

			SetupDefault();
			
			if( screen != null )
			{
				if( screen == Screen.PreLogin )
				{
					SetupPreLoginPage();
				}
				else if( screen == Screen.Login )
				{
					SetupLoginPage();
				}
				else if( screen == Screen.App )
				{
					SetupApplicationsPage();
				}
				else if( screen == Screen.Messages )
				{
					SetupMessagesPage();
				}
			}
		}

		private void DeactivateLabel( Label label )
		{
			DeactivateLabel( label, true );
		}

		/// <summary>
		/// The visible flag lets a page hide a label outright rather than grey it; the one-argument
		/// overload keeps it shown.
		/// </summary>
		private void DeactivateLabel( Label label, bool visible )
		{
			label.ForeColor = inactiveColor;
			label.Visible = visible;
			label.Font = normalFont;
		}

		private void ActivateLabel( Label label )
		{
			label.ForeColor = activeColor;
			label.Visible = true;
			label.Font = highlightFont;				
		}

		private void SetupDefault()
		{
			DeactivateLabel( u_labelTitle );
			DeactivateLabel( u_labelNavigationBar );
			DeactivateLabel( u_welcomeLabel );
			DeactivateLabel( u_labelButton, false );
			DeactivateLabel( u_systemMessageLabel );

			// Reset here because the login page switches the message to centred alignment.
			u_systemMessageLabel.TextAlign = ContentAlignment.MiddleLeft;
		}

		private void SetupPreLoginPage()
		{
			ActivateLabel( u_labelTitle );
			ActivateLabel( u_welcomeLabel );
			ActivateLabel( u_labelButton );
			// The system message is hidden on this page, while the button, hidden by default, is
			// shown.
			DeactivateLabel( u_systemMessageLabel, false );
		}

		private void SetupLoginPage()
		{
			ActivateLabel( u_labelTitle );
			u_labelTitle.TextAlign = ContentAlignment.MiddleCenter;
			ActivateLabel( u_welcomeLabel );
			ActivateLabel( u_systemMessageLabel );
			u_systemMessageLabel.TextAlign = ContentAlignment.MiddleCenter;
		}

		private void SetupApplicationsPage()
		{
			ActivateLabel( u_labelTitle );
			ActivateLabel( u_welcomeLabel );
			ActivateLabel( u_systemMessageLabel );
			u_systemMessageLabel.TextAlign = ContentAlignment.MiddleLeft;
		}

		private void SetupMessagesPage()
		{
			ActivateLabel( u_labelTitle );
			ActivateLabel( u_welcomeLabel );
			DeactivateLabel( u_systemMessageLabel, false );
		}

		/// <summary>
		/// Depends only on the two highlight flags, so it can run alone from their setters without
		/// touching the page labels.
		/// </summary>
		private void SetupHeaderAndFooter()
		{
			if( this.highlightHeader )
			{
				ActivateLabel( u_labelHeader );
			}
			else
			{
				DeactivateLabel( u_labelHeader );
			}

			if( this.highlightFooter )
			{
				ActivateLabel( u_labelFooter );
			}
			else
			{
				DeactivateLabel( u_labelFooter );
			}
		}
		#endregion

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
			System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(MiniOverview));
			this.u_panel1 = new System.Windows.Forms.Panel();
			this.u_labelButton = new System.Windows.Forms.Label();
			this.u_labelTitle = new System.Windows.Forms.Label();
			this.u_systemMessageLabel = new System.Windows.Forms.Label();
			this.u_labelNavigationBar = new System.Windows.Forms.Label();
			this.u_separatorBarNavigationBar = new Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar();
			this.u_separatorBarHeader = new Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar();
			this.u_labelHeader = new System.Windows.Forms.Label();
			this.u_labelFooter = new System.Windows.Forms.Label();
			this.u_mainBottomBar = new Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar();
			this.u_welcomeLabel = new System.Windows.Forms.Label();
			this.u_panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// u_panel1
			// 
			this.u_panel1.BackColor = System.Drawing.SystemColors.Window;
			this.u_panel1.Controls.Add(this.u_labelButton);
			this.u_panel1.Controls.Add(this.u_labelTitle);
			this.u_panel1.Controls.Add(this.u_systemMessageLabel);
			this.u_panel1.Controls.Add(this.u_labelNavigationBar);
			this.u_panel1.Controls.Add(this.u_separatorBarNavigationBar);
			this.u_panel1.Controls.Add(this.u_separatorBarHeader);
			this.u_panel1.Controls.Add(this.u_labelHeader);
			this.u_panel1.Controls.Add(this.u_labelFooter);
			this.u_panel1.Controls.Add(this.u_mainBottomBar);
			this.u_panel1.Controls.Add(this.u_welcomeLabel);
			resources.ApplyResources(this.u_panel1, "u_panel1");
			this.u_panel1.ForeColor = System.Drawing.Color.Black;
			this.u_panel1.Name = "u_panel1";
			// 
			// u_labelButton
			// 
			resources.ApplyResources(this.u_labelButton, "u_labelButton");
			this.u_labelButton.Name = "u_labelButton";
			// 
			// u_labelTitle
			// 
			resources.ApplyResources(this.u_labelTitle, "u_labelTitle");
			this.u_labelTitle.BackColor = System.Drawing.Color.Transparent;
			this.u_labelTitle.Name = "u_labelTitle";
			// 
			// u_systemMessageLabel
			// 
			resources.ApplyResources(this.u_systemMessageLabel, "u_systemMessageLabel");
			this.u_systemMessageLabel.BackColor = System.Drawing.Color.Transparent;
			this.u_systemMessageLabel.Name = "u_systemMessageLabel";
			// 
			// u_labelNavigationBar
			// 
			resources.ApplyResources(this.u_labelNavigationBar, "u_labelNavigationBar");
			this.u_labelNavigationBar.BackColor = System.Drawing.Color.Transparent;
			this.u_labelNavigationBar.Name = "u_labelNavigationBar";
			// 
			// u_separatorBarNavigationBar
			// 
			resources.ApplyResources(this.u_separatorBarNavigationBar, "u_separatorBarNavigationBar");
			this.u_separatorBarNavigationBar.BackColor = System.Drawing.Color.Transparent;
			this.u_separatorBarNavigationBar.Name = "u_separatorBarNavigationBar";
			this.u_separatorBarNavigationBar.TabStop = false;
			// 
			// u_separatorBarHeader
			// 
			resources.ApplyResources(this.u_separatorBarHeader, "u_separatorBarHeader");
			this.u_separatorBarHeader.BackColor = System.Drawing.Color.Transparent;
			this.u_separatorBarHeader.Name = "u_separatorBarHeader";
			this.u_separatorBarHeader.TabStop = false;
			// 
			// u_labelHeader
			// 
			resources.ApplyResources(this.u_labelHeader, "u_labelHeader");
			this.u_labelHeader.BackColor = System.Drawing.Color.Transparent;
			this.u_labelHeader.Name = "u_labelHeader";
			// 
			// u_labelFooter
			// 
			resources.ApplyResources(this.u_labelFooter, "u_labelFooter");
			this.u_labelFooter.BackColor = System.Drawing.Color.Transparent;
			this.u_labelFooter.Name = "u_labelFooter";
			// 
			// u_mainBottomBar
			// 
			resources.ApplyResources(this.u_mainBottomBar, "u_mainBottomBar");
			this.u_mainBottomBar.BackColor = System.Drawing.Color.Transparent;
			this.u_mainBottomBar.Name = "u_mainBottomBar";
			this.u_mainBottomBar.TabStop = false;
			// 
			// u_welcomeLabel
			// 
			resources.ApplyResources(this.u_welcomeLabel, "u_welcomeLabel");
			this.u_welcomeLabel.BackColor = System.Drawing.Color.Transparent;
			this.u_welcomeLabel.Name = "u_welcomeLabel";
			// 
			// MiniOverview
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Controls.Add(this.u_panel1);
			this.Name = "MiniOverview";
			this.u_panel1.ResumeLayout(false);
			this.u_panel1.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
