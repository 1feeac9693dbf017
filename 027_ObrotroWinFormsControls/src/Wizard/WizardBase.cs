/*
 * A Windows Forms dialog that holds an ordered collection of WizardPage controls and shows one of
 * them at a time in a page panel, with Back, Next, Finish, Cancel and Help buttons around it. Each
 * page links to its neighbours through NextPageIndex and PrevPageIndex, and the add and remove
 * methods shift these links so they keep matching positions in the collection. On Load the form
 * scales any pages not yet displayed, creates the bold font that marks it as loaded, shows the
 * page at Current, and builds the steps list. The navigation handlers first ask the current page
 * for consent, then skip placeholder or disabled pages, and then run SetButtons, ShowPage,
 * OnActivate and BuildSteps in that order. BuildSteps also rewrites the caption as the title
 * followed by "(n/m)".
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Obrotro.WinFormsControls.Wizard
{
	public class WizardBase : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label u_separatorLabel;
		private System.Windows.Forms.Panel u_buttonsPanel;
		private System.Windows.Forms.Button u_backButton;
		private System.Windows.Forms.Button u_finishButton;
		private System.Windows.Forms.Button u_nextButton;
		private System.Windows.Forms.Button u_cancelButton;
		private System.Windows.Forms.Panel u_helpPanel;
		private System.Windows.Forms.Button u_helpButton;
		private System.Windows.Forms.PictureBox u_headerIcon;
		private System.Windows.Forms.PictureBox u_stripePictureBox;
		private System.Windows.Forms.PictureBox u_logoPictureBox;
		private Obrotro.WinFormsControls.Forms.TLabel u_descriptionLabel;
		private Obrotro.WinFormsControls.Forms.TLabel u_titleLabel;
		private System.Windows.Forms.Panel u_pagePanel;
		private System.Windows.Forms.Panel u_stepsPanel;
		private System.Windows.Forms.Panel u_stepTextPanel;
		private System.Windows.Forms.Label u_stepLabel;
		private System.Windows.Forms.Label u_previousStepLabel;
		private System.Windows.Forms.Label u_currentStepLabel;
		private System.Windows.Forms.Label u_stepDividerLabel;
		private System.Windows.Forms.Label u_stepsLabel;		
		/// <summary>
		/// BuildSteps uses the images in this list by index: 0 for an ordinary step, 1 for the
		/// current step, and 2 for earlier steps that were really visited.
		/// </summary>
		private System.Windows.Forms.ImageList u_imageList;
		private System.Windows.Forms.Label u_dividerLabel;
		private System.Windows.Forms.Panel u_bottomPanel;
		private System.Windows.Forms.Panel u_headerPanel;
		private System.Windows.Forms.Panel u_descriptionPanel;
		private System.Windows.Forms.Panel u_midPanel;
		/// <summary>
		/// The HeaderImage and IntroImage setters copy their images from u_defaultIcon and the
		/// three default graphics below.
		/// </summary>
		private System.Windows.Forms.PictureBox u_defaultIcon;
		private System.Windows.Forms.PictureBox u_introGraphic;
		private System.Windows.Forms.PictureBox u_defaultGraphic;
		private System.Windows.Forms.PictureBox u_defaultGraphicSmall;
		private System.Windows.Forms.PictureBox u_defaultGraphicLarge;
		private System.Windows.Forms.VScrollBar u_vScrollBar1;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Pages are kept in wizard order, and every NextPageIndex and PrevPageIndex value is a
		/// position in this collection.
		/// </summary>
		private CollectionOfWizardPage m_myPages;
		private WizardPage m_currentPage;
		/// <summary>
		/// Navigation keeps this index in step with m_currentPage, but the Current setter changes
		/// only the index; the page it names is looked up on Load or when a page is added at that
		/// index.
		/// </summary>
		private int m_currentIndex = 0;
		/// <summary>
		/// This stays null until WizardBase_Load runs, and IsLoaded reads that to tell whether the
		/// form has loaded.
		/// </summary>
		private Font m_boldFont;
		private WizardSize m_wizardSize;
		private bool m_showHelp = true;
		private bool m_showSteps = true;
		private bool m_showStepNumbers = false;
		private Image m_customHeaderImage = null;
		private Image m_customIntroGraphic = null;
		private WizardGraphic m_headerImage = WizardGraphic.Default;
		private WizardGraphic m_introImage = WizardGraphic.Default;
		private string m_title = "not titled";
		/// <summary>
		/// Holds the design-time scale base, read right after InitializeComponent, and later used
		/// as the divisor for page scale factors.
		/// </summary>
		private Size m_OriginalAutoScaleSize;
		public WizardBase ()
		{
			// InitializeComponent must run first, because everything below reads controls that it
			// creates.
			InitializeComponent ();
			m_OriginalAutoScaleSize = this.AutoScaleBaseSize;
			m_myPages = new CollectionOfWizardPage ();
			// m_headerImage starts as Default, so this copies the default icon into the header.
			if ( HeaderImage == WizardGraphic.Default )
			{
				u_headerIcon.Image = u_defaultIcon.Image;
			}
			if ( IntroImage == WizardGraphic.Default )
			{
				// Assigning the property to itself runs its setter, which picks the default intro
				// graphic that matches the current WizardSize.
				IntroImage = IntroImage;
			}
		}
		protected override void Dispose ( bool disposing )
		{
			if ( disposing )
			{
				if ( components != null )
				{
					components.Dispose ();
				}
			}
			base.Dispose ( disposing );
		}
		/// <summary>
		/// Setting this resizes the form through SetSize, and SetSize also chooses the intro
		/// graphic again for the new size.
		/// </summary>
		[ Category ( "Wizard" ), Description ( "Standard sizes for the wizard.  It can be overridden via the Size property." ), DefaultValue ( WizardSize.Normal ) ]
		public WizardSize WizardSize
		{
			get { return this.m_wizardSize; }
			set { this.m_wizardSize = value; this.SetSize ( this.m_wizardSize ); }
		}
		[ Category ( "Wizard" ), Description ( "Whether to auto-number the steps." ), DefaultValue ( false ) ]
		public bool ShowStepNumbers
		{
			get { return this.m_showStepNumbers; }
			set { this.m_showStepNumbers = value; }
		}
		/// <summary>
		/// The setter also sets the caption, but BuildSteps later overwrites the caption with a
		/// step counter; m_title keeps the bare title for that.
		/// </summary>
		[ Category ( "Wizard" ), Description ( "The title of the wizard" ), DefaultValue ( "not titled" ) ]
		public string Title
		{
			get { return this.m_title; }
			set { this.m_title = this.Text = value; }
		}
		[ Category ( "Wizard" ), Description ( "Whether to show the Help button along the bottom." ), DefaultValue ( true ) ]
		public bool ShowHelp
		{
			get { return this.m_showHelp; }
			set { this.m_showHelp = value; this.u_helpPanel.Visible = this.m_showHelp; }
		}
		/// <summary>
		/// ShowPage overrides this setting on intro or final pages and shows the steps panel there
		/// anyway.
		/// </summary>
		[ Category ( "Wizard" ), Description ( "Whether to show the Steps area" ), DefaultValue ( true ) ]
		public bool ShowSteps
		{
			get { return this.m_showSteps; }
			set { this.m_showSteps = this.u_stepsPanel.Visible = value; }
		}
		/// <summary>
		/// A new image appears at once only when HeaderImage is Custom; otherwise it is stored
		/// until HeaderImage is switched to Custom.
		/// </summary>
		[ Category ( "Wizard" ), Description ( "Custom image in the upper right corner of the header" ), DefaultValue ( (Image)null ) ]
		public Image CustomHeaderImage
		{
			get { return this.m_customHeaderImage; }
			set { m_customHeaderImage = value; if ( m_headerImage == WizardGraphic.Custom ) u_headerIcon.Image = m_customHeaderImage; }
		}
		[ Category ( "Wizard" ), Description ( "Custom image on the left side on an Intro/Final page" ), DefaultValue ( (Image)null ) ]
		public Image CustomIntroImage
		{
			get { return this.m_customIntroGraphic; }
			set { m_customIntroGraphic = value; if ( m_introImage == WizardGraphic.Custom ) u_introGraphic.Image = m_customIntroGraphic; }
		}
		/// <summary>
		/// An unlisted enum value falls into the None branch and hides the icon.
		/// </summary>
		[ Category ( "Wizard" ), Description ( "Which image (if any) to use on the right corner of the header." ), DefaultValue ( WizardGraphic.Default ) ]
		public WizardGraphic HeaderImage
		{
			get { return this.m_headerImage; }
			set
			{
				m_headerImage = value;
				switch ( m_headerImage )
				{
					case WizardGraphic.Default:
						u_headerIcon.Image = u_defaultIcon.Image;
						u_headerIcon.Visible = true;
						break;
					case WizardGraphic.Custom:
						u_headerIcon.Image = m_customHeaderImage;
						u_headerIcon.Visible = true;
						break;
					default:
					case WizardGraphic.None:
						u_headerIcon.Image = null;
						u_headerIcon.Visible = false;
						break;
				}
			}
		}
		/// <summary>
		/// This changes only the image; ShowPage decides whether the intro graphic is visible. In
		/// Default mode a Small or Large wizard gets its own graphic, and every other size uses
		/// u_defaultGraphic.
		/// </summary>
		[ Category ( "Wizard" ), Description ( "Which image (if any) to use on the left side on an Intro/Final page" ), DefaultValue ( WizardGraphic.Default ) ]
		public WizardGraphic IntroImage
		{
			get { return this.m_introImage; }
			set
			{
				this.m_introImage = value;
				switch ( m_introImage )
				{
					case WizardGraphic.Default:
						{
							u_introGraphic.Image = this.u_defaultGraphic.Image;
							if ( this.WizardSize == WizardSize.Small )
								u_introGraphic.Image = u_defaultGraphicSmall.Image;
							else if ( this.WizardSize == WizardSize.Large )
								u_introGraphic.Image = u_defaultGraphicLarge.Image;
						}
						break;
					case WizardGraphic.Custom:
						{
							u_introGraphic.Image = this.m_customIntroGraphic;
						}
						break;
					default:
					case WizardGraphic.None:
						{
							u_introGraphic.Image = null;
						}
						break;
				}
			}
		}
		public CollectionOfWizardPage Pages
		{
			get { return this.m_myPages; }
		}
		/// <summary>
		/// Setting this does not change CurrentPage or what is on screen.
		/// </summary>
		public int Current
		{
			get { return this.m_currentIndex; }
			set { this.m_currentIndex = value; }
		}
		public WizardPage CurrentPage
		{
			get { return m_currentPage; }
			set { m_currentPage = value; }
		}
		/// <summary>
		/// This turns true once WizardBase_Load has created the bold font.
		/// </summary>
		public bool IsLoaded
		{
			get { return this.m_boldFont != null; }
		}
		#region Designer generated code
		/// <summary>
		/// The designer-built layout; positions, sizes and texts are loaded from the form's
		/// resources through ApplyResources.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardBase));
			this.u_bottomPanel = new System.Windows.Forms.Panel();
			this.u_separatorLabel = new System.Windows.Forms.Label();
			this.u_headerPanel = new System.Windows.Forms.Panel();
			this.u_buttonsPanel = new System.Windows.Forms.Panel();
			this.u_backButton = new System.Windows.Forms.Button();
			this.u_finishButton = new System.Windows.Forms.Button();
			this.u_nextButton = new System.Windows.Forms.Button();
			this.u_cancelButton = new System.Windows.Forms.Button();
			this.u_helpPanel = new System.Windows.Forms.Panel();
			this.u_helpButton = new System.Windows.Forms.Button();
			this.u_descriptionPanel = new System.Windows.Forms.Panel();
			this.u_headerIcon = new System.Windows.Forms.PictureBox();
			this.u_stripePictureBox = new System.Windows.Forms.PictureBox();
			this.u_logoPictureBox = new System.Windows.Forms.PictureBox();
			this.u_descriptionLabel = new Obrotro.WinFormsControls.Forms.TLabel();
			this.u_titleLabel = new Obrotro.WinFormsControls.Forms.TLabel();
			this.u_dividerLabel = new System.Windows.Forms.Label();
			this.u_defaultIcon = new System.Windows.Forms.PictureBox();
			this.u_midPanel = new System.Windows.Forms.Panel();
			this.u_pagePanel = new System.Windows.Forms.Panel();
			this.u_stepsPanel = new System.Windows.Forms.Panel();
			this.u_introGraphic = new System.Windows.Forms.PictureBox();
			this.u_stepTextPanel = new System.Windows.Forms.Panel();
			this.u_stepLabel = new System.Windows.Forms.Label();
			this.u_previousStepLabel = new System.Windows.Forms.Label();
			this.u_currentStepLabel = new System.Windows.Forms.Label();
			this.u_defaultGraphic = new System.Windows.Forms.PictureBox();
			this.u_defaultGraphicLarge = new System.Windows.Forms.PictureBox();
			this.u_defaultGraphicSmall = new System.Windows.Forms.PictureBox();
			this.u_vScrollBar1 = new System.Windows.Forms.VScrollBar();
			this.u_stepDividerLabel = new System.Windows.Forms.Label();
			this.u_stepsLabel = new System.Windows.Forms.Label();
			this.u_imageList = new System.Windows.Forms.ImageList(this.components);
			this.u_bottomPanel.SuspendLayout();
			this.u_headerPanel.SuspendLayout();
			this.u_buttonsPanel.SuspendLayout();
			this.u_helpPanel.SuspendLayout();
			this.u_descriptionPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.u_headerIcon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.u_stripePictureBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.u_logoPictureBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.u_defaultIcon)).BeginInit();
			this.u_midPanel.SuspendLayout();
			this.u_stepsPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.u_introGraphic)).BeginInit();
			this.u_stepTextPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.u_defaultGraphic)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.u_defaultGraphicLarge)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.u_defaultGraphicSmall)).BeginInit();
			this.SuspendLayout();
			// 
			// u_bottomPanel
			// 
			this.u_bottomPanel.CausesValidation = false;
			this.u_bottomPanel.Controls.Add(this.u_separatorLabel);
			this.u_bottomPanel.Controls.Add(this.u_headerPanel);
			resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
			this.u_bottomPanel.Name = "u_bottomPanel";
			// 
			// u_separatorLabel
			// 
			this.u_separatorLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this.u_separatorLabel, "u_separatorLabel");
			this.u_separatorLabel.Name = "u_separatorLabel";
			// 
			// u_headerPanel
			// 
			this.u_headerPanel.CausesValidation = false;
			this.u_headerPanel.Controls.Add(this.u_buttonsPanel);
			this.u_headerPanel.Controls.Add(this.u_helpPanel);
			resources.ApplyResources(this.u_headerPanel, "u_headerPanel");
			this.u_headerPanel.Name = "u_headerPanel";
			// 
			// u_buttonsPanel
			// 
			this.u_buttonsPanel.CausesValidation = false;
			this.u_buttonsPanel.Controls.Add(this.u_backButton);
			this.u_buttonsPanel.Controls.Add(this.u_finishButton);
			this.u_buttonsPanel.Controls.Add(this.u_nextButton);
			this.u_buttonsPanel.Controls.Add(this.u_cancelButton);
			resources.ApplyResources(this.u_buttonsPanel, "u_buttonsPanel");
			this.u_buttonsPanel.Name = "u_buttonsPanel";
			// 
			// u_backButton
			// 
			resources.ApplyResources(this.u_backButton, "u_backButton");
			this.u_backButton.CausesValidation = false;
			this.u_backButton.Name = "u_backButton";
			this.u_backButton.Click += new System.EventHandler(this.u_backButton_Click);
			// 
			// u_finishButton
			// 
			resources.ApplyResources(this.u_finishButton, "u_finishButton");
			this.u_finishButton.Name = "u_finishButton";
			this.u_finishButton.Click += new System.EventHandler(this.u_finishButton_Click);
			// 
			// u_nextButton
			// 
			resources.ApplyResources(this.u_nextButton, "u_nextButton");
			this.u_nextButton.Name = "u_nextButton";
			this.u_nextButton.Click += new System.EventHandler(this.u_nextButton_Click);
			// 
			// u_cancelButton
			// 
			resources.ApplyResources(this.u_cancelButton, "u_cancelButton");
			this.u_cancelButton.CausesValidation = false;
			this.u_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.u_cancelButton.Name = "u_cancelButton";
			this.u_cancelButton.Click += new System.EventHandler(this.u_cancelButton_Click);
			// 
			// u_helpPanel
			// 
			this.u_helpPanel.CausesValidation = false;
			this.u_helpPanel.Controls.Add(this.u_helpButton);
			resources.ApplyResources(this.u_helpPanel, "u_helpPanel");
			this.u_helpPanel.Name = "u_helpPanel";
			// 
			// u_helpButton
			// 
			resources.ApplyResources(this.u_helpButton, "u_helpButton");
			this.u_helpButton.CausesValidation = false;
			this.u_helpButton.Name = "u_helpButton";
			this.u_helpButton.Click += new System.EventHandler(this.u_helpButton_Click);
			// 
			// u_descriptionPanel
			// 
			this.u_descriptionPanel.BackColor = SystemColors.Window;
			this.u_descriptionPanel.Controls.Add(this.u_headerIcon);
			this.u_descriptionPanel.Controls.Add(this.u_stripePictureBox);
			this.u_descriptionPanel.Controls.Add(this.u_logoPictureBox);
			this.u_descriptionPanel.Controls.Add(this.u_descriptionLabel);
			this.u_descriptionPanel.Controls.Add(this.u_titleLabel);
			this.u_descriptionPanel.Controls.Add(this.u_dividerLabel);
			this.u_descriptionPanel.Controls.Add(this.u_defaultIcon);
			resources.ApplyResources(this.u_descriptionPanel, "u_descriptionPanel");
			this.u_descriptionPanel.Name = "u_descriptionPanel";
			// 
			// u_headerIcon
			// 
			resources.ApplyResources(this.u_headerIcon, "u_headerIcon");
			this.u_headerIcon.Name = "u_headerIcon";
			this.u_headerIcon.TabStop = false;
			// 
			// u_stripePictureBox
			// 
			resources.ApplyResources(this.u_stripePictureBox, "u_stripePictureBox");
			this.u_stripePictureBox.Name = "u_stripePictureBox";
			this.u_stripePictureBox.TabStop = false;
			// 
			// u_logoPictureBox
			// 
			resources.ApplyResources(this.u_logoPictureBox, "u_logoPictureBox");
			this.u_logoPictureBox.Name = "u_logoPictureBox";
			this.u_logoPictureBox.TabStop = false;
			// 
			// u_descriptionLabel
			// 
			resources.ApplyResources(this.u_descriptionLabel, "u_descriptionLabel");
			this.u_descriptionLabel.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
			this.u_descriptionLabel.BackColor = SystemColors.Window;
			this.u_descriptionLabel.ForeColor = SystemColors.WindowText;
			this.u_descriptionLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.u_descriptionLabel.Name = "u_descriptionLabel";
			this.u_descriptionLabel.TruncatedToolTipText = null;
			this.u_descriptionLabel.UnTruncatedToolTipText = null;
			// 
			// u_titleLabel
			// 
			resources.ApplyResources(this.u_titleLabel, "u_titleLabel");
			this.u_titleLabel.BackColor = SystemColors.Window;
			this.u_titleLabel.ForeColor = SystemColors.WindowText;
			this.u_titleLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.u_titleLabel.Name = "u_titleLabel";
			this.u_titleLabel.TruncatedToolTipText = null;
			this.u_titleLabel.UnTruncatedToolTipText = null;
			// 
			// u_dividerLabel
			// 
			this.u_dividerLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this.u_dividerLabel, "u_dividerLabel");
			this.u_dividerLabel.Name = "u_dividerLabel";
			// 
			// u_defaultIcon
			// 
			resources.ApplyResources(this.u_defaultIcon, "u_defaultIcon");
			this.u_defaultIcon.Name = "u_defaultIcon";
			this.u_defaultIcon.TabStop = false;
			// 
			// u_midPanel
			// 
			this.u_midPanel.Controls.Add(this.u_pagePanel);
			this.u_midPanel.Controls.Add(this.u_stepsPanel);
			resources.ApplyResources(this.u_midPanel, "u_midPanel");
			this.u_midPanel.Name = "u_midPanel";
			// 
			// u_pagePanel
			// 
			resources.ApplyResources(this.u_pagePanel, "u_pagePanel");
			this.u_pagePanel.Name = "u_pagePanel";
			// 
			// u_stepsPanel
			// 
			this.u_stepsPanel.BackColor = SystemColors.Window;
			this.u_stepsPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.u_stepsPanel.Controls.Add(this.u_introGraphic);
			this.u_stepsPanel.Controls.Add(this.u_stepTextPanel);
			this.u_stepsPanel.Controls.Add(this.u_stepDividerLabel);
			this.u_stepsPanel.Controls.Add(this.u_stepsLabel);
			resources.ApplyResources(this.u_stepsPanel, "u_stepsPanel");
			this.u_stepsPanel.Name = "u_stepsPanel";
			// 
			// u_introGraphic
			// 
			resources.ApplyResources(this.u_introGraphic, "u_introGraphic");
			this.u_introGraphic.Name = "u_introGraphic";
			this.u_introGraphic.TabStop = false;
			// 
			// u_stepTextPanel
			// 
			resources.ApplyResources(this.u_stepTextPanel, "u_stepTextPanel");
			this.u_stepTextPanel.Controls.Add(this.u_stepLabel);
			this.u_stepTextPanel.Controls.Add(this.u_previousStepLabel);
			this.u_stepTextPanel.Controls.Add(this.u_currentStepLabel);
			this.u_stepTextPanel.Controls.Add(this.u_defaultGraphic);
			this.u_stepTextPanel.Controls.Add(this.u_defaultGraphicLarge);
			this.u_stepTextPanel.Controls.Add(this.u_defaultGraphicSmall);
			this.u_stepTextPanel.Controls.Add(this.u_vScrollBar1);
			this.u_stepTextPanel.Name = "u_stepTextPanel";
			// 
			// u_stepLabel
			// 
			resources.ApplyResources(this.u_stepLabel, "u_stepLabel");
			this.u_stepLabel.Name = "u_stepLabel";
			// 
			// u_previousStepLabel
			// 
			resources.ApplyResources(this.u_previousStepLabel, "u_previousStepLabel");
			this.u_previousStepLabel.Name = "u_previousStepLabel";
			// 
			// u_currentStepLabel
			// 
			resources.ApplyResources(this.u_currentStepLabel, "u_currentStepLabel");
			this.u_currentStepLabel.Name = "u_currentStepLabel";
			// 
			// u_defaultGraphic
			// 
			resources.ApplyResources(this.u_defaultGraphic, "u_defaultGraphic");
			this.u_defaultGraphic.Name = "u_defaultGraphic";
			this.u_defaultGraphic.TabStop = false;
			// 
			// u_defaultGraphicLarge
			// 
			resources.ApplyResources(this.u_defaultGraphicLarge, "u_defaultGraphicLarge");
			this.u_defaultGraphicLarge.Name = "u_defaultGraphicLarge";
			this.u_defaultGraphicLarge.TabStop = false;
			// 
			// u_defaultGraphicSmall
			// 
			resources.ApplyResources(this.u_defaultGraphicSmall, "u_defaultGraphicSmall");
			this.u_defaultGraphicSmall.Name = "u_defaultGraphicSmall";
			this.u_defaultGraphicSmall.TabStop = false;
			// 
			// u_vScrollBar1
			// 
			resources.ApplyResources(this.u_vScrollBar1, "u_vScrollBar1");
			this.u_vScrollBar1.Name = "u_vScrollBar1";
			// 
			// u_stepDividerLabel
			// 
			resources.ApplyResources(this.u_stepDividerLabel, "u_stepDividerLabel");
			this.u_stepDividerLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.u_stepDividerLabel.Name = "u_stepDividerLabel";
			// 
			// u_stepsLabel
			// 
			resources.ApplyResources(this.u_stepsLabel, "u_stepsLabel");
			this.u_stepsLabel.ForeColor = SystemColors.WindowText;
			this.u_stepsLabel.Name = "u_stepsLabel";
			// 
			// u_imageList
			// 
			this.u_imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("u_imageList.ImageStream")));
			this.u_imageList.TransparentColor = Color.Transparent;
			this.u_imageList.Images.SetKeyName(0, "");
			this.u_imageList.Images.SetKeyName(1, "");
			this.u_imageList.Images.SetKeyName(2, "");
			// 
			// WizardBase
			// 
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.u_cancelButton;
			this.Controls.Add(this.u_midPanel);
			this.Controls.Add(this.u_descriptionPanel);
			this.Controls.Add(this.u_bottomPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WizardBase";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.WizardBase_Load);
			this.u_bottomPanel.ResumeLayout(false);
			this.u_headerPanel.ResumeLayout(false);
			this.u_buttonsPanel.ResumeLayout(false);
			this.u_helpPanel.ResumeLayout(false);
			this.u_descriptionPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.u_headerIcon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.u_stripePictureBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.u_logoPictureBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.u_defaultIcon)).EndInit();
			this.u_midPanel.ResumeLayout(false);
			this.u_stepsPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.u_introGraphic)).EndInit();
			this.u_stepTextPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.u_defaultGraphic)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.u_defaultGraphicLarge)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.u_defaultGraphicSmall)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// A null page throws ArgumentException; any other page is removed by its position.
		/// </summary>
		public void RemoveWizardPage ( WizardPage wizardPage )
		{
			if ( wizardPage == null )
			{
				throw new ArgumentException ( "Can't null page" );
			}
			this.RemoveWizardPage ( m_myPages.IndexOf ( wizardPage ) );
		}
		/// <summary>
		/// The current page cannot be removed.
		/// </summary>
		public void RemoveWizardPage ( int index )
		{
			if ( index == m_currentIndex )
			{
				throw new ArgumentException ( "Can't remove current page" );
			}
			int i;
			// Shifts the links of the removed page and every later page down by one. For example,
			// removing index 2 of five pages moves the pages at 3 and 4, whose next links 4 and 5
			// become 3 and 4 and whose previous links 2 and 3 become 1 and 2, matching their new
			// positions 2 and 3.
			for ( i = index; i < m_myPages.Count; i++ )
			{
				m_myPages[i].NextPageIndex--;
				m_myPages[i].PrevPageIndex--;
			}

			WizardPage removePage = m_myPages[index];
			m_myPages.RemoveAt ( index );
			// Keeps m_currentIndex pointing at the same page after the removal.
			if ( index < m_currentIndex )
			{
				m_currentIndex--;
			}
			// The removed page is detached and disposed, so the caller cannot use it again.
			removePage.Visible = false;
			removePage.SetParent ( null );
			u_pagePanel.Controls.Remove ( removePage );
			removePage.Dispose ();
		}
		/// <summary>
		/// Inserting at the current index throws.
		/// </summary>
		public void AddWizardPage ( int index, WizardPage wizardPage )
		{
			if ( index == m_currentIndex )
			{
				throw new ArgumentException ( "Can't replace current page" );
			}
			// Pages added before Load are scaled in WizardBase_Load, so only pages added later are
			// scaled here. For example, a base size of 5x13 that is now 6x15 gives factors 1.2 and
			// about 1.154.
			if ( this.IsLoaded )
			{
				Size size = this.AutoScaleBaseSize;
				wizardPage.Scale ( ( ( float ) size.Width ) / ( ( float ) m_OriginalAutoScaleSize.Width ), ( ( float ) size.Height ) / ( ( float ) m_OriginalAutoScaleSize.Height ) );
			}
			// Shifts the links of pages at and after the insert point up by one. For example,
			// inserting at 1 into three pages moves old pages 1 and 2 to positions 2 and 3, with
			// next links 3 and 4 and previous links 1 and 2.
			for ( int i = index; i < m_myPages.Count; i++ )
			{
				m_myPages[i].NextPageIndex++;
				m_myPages[i].PrevPageIndex++;
			}
			m_myPages.Insert ( index, wizardPage );
			wizardPage.SetParent ( this );
			// The new page links to its neighbours; at index 0 its previous link becomes -1, which
			// marks it as the first page.
			wizardPage.NextPageIndex = index + 1;
			wizardPage.PrevPageIndex = index - 1;
			wizardPage.Dock = DockStyle.Fill;
			if ( index == m_currentIndex )
			{
				m_currentPage = m_myPages[m_currentIndex];
				ShowPage ();
			}
		}
		/// <summary>
		/// Appends a page. The old last page already had NextPageIndex equal to the old Count, so
		/// it now points at this page, and the new page's next link of Count marks it as the last
		/// one.
		/// </summary>
		public void AddWizardPage ( WizardPage wizardPage )
		{
			if ( this.IsLoaded )
			{
				Size size = this.AutoScaleBaseSize;
				wizardPage.Scale ( ( ( float ) size.Width ) / ( ( float ) m_OriginalAutoScaleSize.Width ), ( ( float ) size.Height ) / ( ( float ) m_OriginalAutoScaleSize.Height ) );
			}
			m_myPages.Add ( wizardPage );
			int index = m_myPages.IndexOf ( wizardPage );
			wizardPage.NextPageIndex = index + 1;
			wizardPage.PrevPageIndex = index - 1;
			wizardPage.SetParent ( this );
			wizardPage.Dock = DockStyle.Fill;
			// A page that lands at the current index becomes the current page and is shown at
			// once, even before Load.
			if ( index == m_currentIndex )
			{
				m_currentPage = m_myPages[m_currentIndex];
				ShowPage ();
			}
		}
		/// <summary>
		/// Does nothing while the button is hidden. Disabling the button clears AcceptButton when
		/// this button held it, and enabling the button claims AcceptButton only when no other
		/// button has it.
		/// </summary>
		public void SetBackEnabled ( bool enabled )
		{
			if ( u_backButton.Visible )
			{
				u_backButton.Enabled = enabled;
				if ( AcceptButton == u_backButton && !u_backButton.Enabled )
				{
					AcceptButton = null;
				}
				if ( AcceptButton == null && u_backButton.Enabled )
				{
					AcceptButton = u_backButton;
				}
			}
		}
		public void SetNextEnabled ( bool enabled )
		{
			if ( u_nextButton.Visible )
			{
				u_nextButton.Enabled = enabled;
				if ( AcceptButton == u_nextButton && !u_nextButton.Enabled )
				{
					AcceptButton = null;
				}

				if ( AcceptButton == null && u_nextButton.Enabled )
				{
					AcceptButton = u_nextButton;
				}
			}
		}
		public void SetFinishEnabled ( bool enabled )
		{
			if ( u_finishButton.Visible )
			{
				u_finishButton.Enabled = enabled;
				if ( AcceptButton == u_finishButton && !u_finishButton.Enabled )
				{
					AcceptButton = null;
				}
				if ( AcceptButton == null && u_finishButton.Enabled )
				{
					AcceptButton = u_finishButton;
				}
			}
		}
		/// <summary>
		/// Cancel stays the form's CancelButton, so AcceptButton is not involved here.
		/// </summary>
		public void SetCancelEnabled ( bool enabled )
		{
			if ( u_cancelButton.Visible )
			{
				u_cancelButton.Enabled = enabled;
			}
		}
		public void SetHelpEnabled ( bool enabled )
		{
			if ( u_helpButton.Visible )
			{
				u_helpButton.Enabled = enabled;
			}
		}
		/// <summary>
		/// Pages can call this after changing flags that affect navigation or the step list; it
		/// needs a non-null current page.
		/// </summary>
		public void UpdateButtonsAndSteps ()
		{
			SetButtons ();
			BuildSteps ();
		}
		public void SetFinishText ( string t )
		{
			u_finishButton.Text = t;
		}
        /// <summary>
        /// Builds outline numbers. Indents 0, 1, 1, 0 give "1.", "1.1.", "1.2." and "2.". For the
        /// last one the list [1,2] becomes [2,2], yields "2.", and is trimmed to [2]. Jumping from
        /// [1] to indent 2 pads the list with zeros and yields "1.0.1.".
        /// </summary>
        private string GetStepNumber(int indent, System.Collections.ArrayList stepIndexes)
        {
            if ((indent + 1) > stepIndexes.Count)
            {
                // Need to grow it out another level
                for (int index = (indent + 1) - stepIndexes.Count; index > 0; index--)
                {
                    stepIndexes.Add(0);
                }
            }

            // Increment the step number at this indent level
            stepIndexes[indent] = (int)stepIndexes[indent] + 1;

            // The information is stored in the array so now build the string to represent it
            string sIndex = "";
            for (int index = 0; index < stepIndexes.Count && index <= indent; index++)
            {
                sIndex = sIndex + stepIndexes[index].ToString() + ".";
            }

            // Clean up the array so it's not carrying unused index information around
            if ((indent + 1) < stepIndexes.Count)
            {
                stepIndexes.RemoveRange(indent + 1, stepIndexes.Count - (indent + 1));
            }

            return sIndex;
        }
		/// <summary>
		/// Rebuilds every step control on each call. It walks back through PrevPage until
		/// PrevPageIndex is negative to find the first page, then lays out steps forward through
		/// NextPage.
		/// </summary>
		private void BuildSteps ()
		{
			if ( this.ShowSteps )
			{
				u_stepTextPanel.SuspendLayout ();
				u_stepTextPanel.Controls.Clear ();
				WizardPage target = m_currentPage;
				while ( target != null &&
						target.PrevPageIndex >= 0 )
				{
					target = target.PrevPage;
				}

				// Leaves room for the 16-pixel icon; each PageStepIndent level adds 8 more pixels
				// of indent.
				int spacing = 17;
				int left = 0;
				int indent = spacing;
				int top = 0;
				bool foundCurrentStep = false;

				int scrollYPos = 0;
				int xpos = 0;
				int ypos = 0;

				// This array will store information about the levels of steps that 
				// have been displayed so far.  
				ArrayList previousStepIndexes = new System.Collections.ArrayList();
				previousStepIndexes.Add(0);

				// AutoScrollPosition reports negative offsets. Starting top at that value places
				// the new controls relative to the scrolled view, and scrollYPos holds the
				// positive scroll amount.
				Point scrollPos = u_stepTextPanel.AutoScrollPosition;
				xpos = scrollPos.X;
				scrollPos = u_stepTextPanel.AutoScrollPosition;
				ypos = scrollPos.Y;
				top = ypos;
				scrollYPos = -ypos;

				while ( target != null &&
						target.NextPageIndex <= m_myPages.Count )
				{
					Label stepStyle = new Label ();
					stepStyle.AutoSize = true;
					Label step = new Label ();
					PictureBox icon = new PictureBox ();
					indent = spacing + target.PageStepIndent * 8 + xpos;
					icon.Width = icon.Height = 16;

					stepStyle.Text = GetStepNumber(target.PageStepIndent, previousStepIndexes);

					stepStyle.Font = this.Font;
					step.Font = this.Font;
					step.Text = target.PageStepDescription;
					stepStyle.ForeColor = step.ForeColor = SystemColors.WindowText;
					if ( step.Text.Length == 0 )
					{
						step.Text = target.PageTitle;
					}
					icon.Image = u_imageList.Images[0];
					icon.AccessibleName = u_stepLabel.AccessibleName;
					// The current step is bold with image 1. Later steps stay normal unless
					// disabled, and earlier steps are grey, getting image 2 only if they were
					// neither disabled nor placeholders.
					if ( target == m_currentPage )
					{
						step.Font = m_boldFont;
						icon.Image = u_imageList.Images[1];
						icon.AccessibleName = u_currentStepLabel.AccessibleName;
						foundCurrentStep = true;
					}
					else if ( foundCurrentStep )
					{
						if ( target.Disabled )
						{
							stepStyle.ForeColor = step.ForeColor = SystemColors.GrayText;
						}
					}
					else
					{
						stepStyle.ForeColor = step.ForeColor = SystemColors.GrayText;
						if ( !target.Disabled && !target.Placeholder )
						{
							icon.Image = u_imageList.Images[2];
							icon.AccessibleName = u_previousStepLabel.AccessibleName;
						}
					}
					stepStyle.Location = new Point ( indent, top );
					// With numbering shown, the description starts 4 pixels after the number
					// label.
					if ( m_showStepNumbers )
						indent = stepStyle.Location.X + stepStyle.Width + 4;
					// The width leaves room for the scroll bar; MeasureString wraps the text at
					// this width to find the label's height.
					int width = u_stepTextPanel.Width - indent - u_vScrollBar1.Width;
					Graphics g = step.CreateGraphics ();
					SizeF s = g.MeasureString ( step.Text, step.Font, width );
					g.Dispose ();
					step.SetBounds ( indent, top, width, ( int ) s.Height );
					icon.SetBounds ( left, top, 16, 16 );
					u_stepTextPanel.Controls.Add ( icon );
					if ( m_showStepNumbers )
						u_stepTextPanel.Controls.Add ( stepStyle );
					u_stepTextPanel.Controls.Add ( step );
					if ( target == m_currentPage )
					{
						// When the current step lies outside the visible area, its top is added to
						// the scroll amount so the panel scrolls to it.
						if ( ( top + step.Height ) > u_stepTextPanel.Height || top < 0 )
						{
							scrollYPos += top;
						}
					}
					top += step.Height + 10;
					target = target.NextPage;
				}
				u_stepTextPanel.AutoScrollPosition = new Point ( u_stepTextPanel.AutoScrollPosition.X, scrollYPos );
				u_stepTextPanel.ResumeLayout ( true );
			}

			// The counter runs even when the steps area is hidden. Placeholders are not counted:
			// for pages A, placeholder, B, C with C current, the caption ends "(3/3)". With no
			// current page it reads "(0/0)".
			int numberOfPages = 0;
			int currentStepNumber = 0;
			WizardPage page = m_currentPage;
			while ( page != null && page.PrevPageIndex >= 0 )
			{
				page = page.PrevPage;
			}

			while ( page != null && page.NextPageIndex <= m_myPages.Count )
			{
				if ( m_currentPage == page )
				{
					currentStepNumber = numberOfPages + 1; // Page numbers are NOT zero based.
				}
				if ( !page.Placeholder )
				{
					numberOfPages++;
				}
				page = page.NextPage;
			}
			this.Text = m_title + " (" + currentStepNumber + "/" + numberOfPages + ")";
		}
		/// <summary>
		/// Sets fixed pixel sizes; any other value leaves the size unchanged, and IntroImage is
		/// then applied again for the new size.
		/// </summary>
		private void SetSize ( WizardSize e )
		{
			switch ( e )
			{
				case WizardSize.Normal:
					this.Size = new Size ( 640, 480 );
					break;
				case WizardSize.Small:
					this.Size = new Size ( 480, 400 );
					break;
				case WizardSize.Large:
					this.Size = new Size ( 680, 600 );
					break;
				default:
					break;
			}
			IntroImage = IntroImage;
		}
		/// <summary>
		/// First page: Back is hidden, and Next shows if more pages follow, otherwise Finish, so a
		/// single page gets Finish. Last page: Back and Finish. Otherwise: Back and Next. Back is
		/// enabled again every time, but Next and Finish keep their enabled state, and only an
		/// enabled button becomes AcceptButton. This needs a non-null current page.
		/// </summary>
		protected void SetButtons ()
		{
			if ( m_currentPage.PrevPageIndex < 0 )
			{
				u_backButton.Visible = false;
				u_backButton.Enabled = false;
				u_nextButton.Visible = m_currentPage.NextPageIndex < m_myPages.Count;
				u_finishButton.Visible = !u_nextButton.Visible;
				if ( u_nextButton.Visible && u_nextButton.Enabled )
				{
					AcceptButton = u_nextButton;
				}
				else if ( u_finishButton.Visible && u_finishButton.Enabled )
				{
					AcceptButton = u_finishButton;
				}
				else
				{
					AcceptButton = null;
				}
			}
			else
			{
				if ( m_currentPage.NextPageIndex >= m_myPages.Count )
				{
					u_backButton.Visible = true;
					u_backButton.Enabled = true;
					u_nextButton.Visible = false;
					u_finishButton.Visible = true;
					if ( u_finishButton.Visible && u_finishButton.Enabled )
					{
						AcceptButton = u_finishButton;
					}
					else
					{
						AcceptButton = null;
					}
				}
				else
				{
					u_backButton.Visible = true;
					u_backButton.Enabled = true;
					u_nextButton.Visible = true;
					u_finishButton.Visible = false;
					if ( u_nextButton.Visible && u_nextButton.Enabled )
					{
						AcceptButton = u_nextButton;
					}
					else
					{
						AcceptButton = null;
					}
				}
			}
		}
		#region Virtuals
		/// <summary>
		/// The Cancel button carries DialogResult.Cancel, so resetting the result to None keeps a
		/// modal dialog open when the page refuses to cancel.
		/// </summary>
		protected virtual void u_cancelButton_Click ( object sender, System.EventArgs e )
		{
			if ( m_myPages.Count == 0 || m_currentPage.OnWizardCancel () )
			{
				Dispose ( true );
			}
			else
			{
				this.DialogResult = DialogResult.None;
			}
		}
		/// <summary>
		/// Setting DialogResult to OK closes a modal dialog; if the page refuses, the dialog stays
		/// open.
		/// </summary>
		protected virtual void u_finishButton_Click ( object sender, System.EventArgs e )
		{
			if ( m_myPages.Count == 0 || m_currentPage.OnWizardFinish () )
			{
				this.DialogResult = DialogResult.OK;
			}
		}
		protected virtual void u_helpButton_Click ( object sender, System.EventArgs e )
		{
			if ( m_myPages.Count > 0 )
			{
				m_currentPage.OnWizardHelp ();
			}
		}
		/// <summary>
		/// The page may veto the move. The handler then keeps stepping back past placeholder or
		/// disabled pages and passes the saved PrevPageIndex to the page it left through
		/// SetPrevPage. SetButtons runs before ShowPage so that ShowPage focuses the button that
		/// has just become visible.
		/// </summary>
		protected virtual void u_backButton_Click ( object sender, System.EventArgs e )
		{
			if ( m_currentPage.OnWizardBack () )
			{
				WizardPage pagePrevious = m_currentPage;
				int pagePreviousPrevIndex = pagePrevious.PrevPageIndex;
				m_currentIndex = m_currentPage.PrevPageIndex;
				m_currentPage = m_myPages[m_currentIndex];
				while ( m_currentPage.Placeholder || m_currentPage.Disabled )
				{
					m_currentIndex = m_currentPage.PrevPageIndex;
					m_currentPage = m_myPages[m_currentIndex];
				}
				SetButtons ();
				ShowPage ();

				pagePrevious.SetPrevPage ( pagePreviousPrevIndex );
				m_currentPage.OnActivate ();
				BuildSteps ();
			}
		}
		/// <summary>
		/// Skips forward past placeholder or disabled pages but stops at the last page even if that
		/// page is one of them. The saved NextPageIndex is handed back to the page it left after
		/// the new page is shown.
		/// </summary>
		protected virtual void u_nextButton_Click ( object sender, System.EventArgs e )
		{
			if ( m_currentPage.OnWizardNext () )
			{
				WizardPage pagePrevious = m_currentPage;
				int pagePreviousNextIndex = pagePrevious.NextPageIndex;
				m_currentIndex = m_currentPage.NextPageIndex;
				m_currentPage = m_myPages[m_currentIndex];
				while ( ( m_currentPage.Placeholder || m_currentPage.Disabled ) && m_currentPage.NextPageIndex < m_myPages.Count )
				{
					m_currentIndex = m_currentPage.NextPageIndex;
					m_currentPage = m_myPages[m_currentIndex];
				}
				SetButtons ();
				ShowPage ();

				pagePrevious.SetNextPage ( pagePreviousNextIndex );
				m_currentPage.OnActivate ();
				BuildSteps ();
			}
		}
		#endregion
		/// <summary>
		/// These give subclasses direct access to the navigation buttons.
		/// </summary>
		protected Button Back
		{
			get { return this.u_backButton; }
		}
		protected Button Next
		{
			get { return this.u_nextButton; }
		}
		protected Button Cancel
		{
			get { return this.u_cancelButton; }
		}
		/// <summary>
		/// Returns early when the page is already displayed, so calling it again is cheap;
		/// otherwise it clears the panel and adds the current page.
		/// </summary>
		protected void ShowPage ()
		{
			if ( m_currentPage == null || u_pagePanel.Controls.Contains ( m_currentPage ) )
			{
				return;
			}

			u_pagePanel.SuspendLayout ();
			u_pagePanel.Controls.Clear ();
			if ( u_nextButton.Visible )
			{
				u_nextButton.Focus ();
			}
			// When both buttons are visible, Finish receives focus last and so keeps it.
			if ( u_finishButton.Visible )
			{
				u_finishButton.Focus ();
			}
			u_pagePanel.Controls.Add ( m_currentPage );
			m_currentPage.BringToFront ();
			m_currentPage.SetPageFocus ();
			m_currentPage.Visible = true;

			u_titleLabel.UText = m_currentPage.PageTitle;
			u_descriptionLabel.UText = m_currentPage.PageDescription;
			u_titleLabel.AccessibleName = u_titleLabel.UText;
			u_descriptionLabel.AccessibleName = u_descriptionLabel.UText;
			// An empty description is taken out of the tab order.
			if ( u_descriptionLabel.UText == null || u_descriptionLabel.UText == "" )
				u_descriptionLabel.TabStop = false;
			else
				u_descriptionLabel.TabStop = true;
			// Intro and final pages hide the header, fill the steps panel with the intro graphic,
			// and force that panel visible.
			u_descriptionPanel.Visible = !m_currentPage.IntroFinal;
			u_introGraphic.Visible = m_currentPage.IntroFinal;
			u_introGraphic.Dock = DockStyle.Fill;
			if ( m_currentPage.IntroFinal == true )
			{
				u_stepsPanel.Visible = true;
			}
			else
			{
				u_stepsPanel.Visible = m_showSteps;
			}

			u_pagePanel.ResumeLayout ( true );
		}
		private void WizardBase_Load ( object sender, System.EventArgs e )
		{
			Size size = this.AutoScaleBaseSize;
			float factorWidth = ( ( float ) size.Width ) / ( ( float ) m_OriginalAutoScaleSize.Width );
			float factorHeight = ( ( float ) size.Height ) / ( ( float ) m_OriginalAutoScaleSize.Height );
			// Pages not yet in the page panel are scaled by the ratio of the current base size to
			// the design base; the page already displayed is left as it is.
			foreach ( Control page in m_myPages )
			{
				if ( !u_pagePanel.Controls.Contains ( page ) )
				{
					page.Scale ( factorWidth, factorHeight );
				}
			}

			// Creating the bold font makes IsLoaded true, so pages added after this point are
			// scaled in AddWizardPage. It has to exist before BuildSteps, which uses it to mark
			// the current step.
			m_boldFont = new Font ( Font, Font.Style | FontStyle.Bold );
			if ( m_myPages.Count != 0 )
			{
				m_currentPage = m_myPages[m_currentIndex];
				SetButtons ();
				ShowPage ();
			}
			u_titleLabel.Font = m_boldFont;
			u_stepsLabel.Font = m_boldFont;
			BuildSteps ();
			if ( m_myPages.Count != 0 )
			{
				// The first page is activated only after its buttons, the page and the steps are
				// in place.
				m_currentPage.OnActivate ();
			}
		}
	}
}
