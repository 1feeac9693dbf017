/*
 * Two wizard and editor pages for a report specification. SpecName copies the specification's name
 * and description into text boxes when it is built. On validation it writes them back, and it
 * trims and checks the name with the specification's ValidateName only when name editing is
 * allowed. Arguments hosts a control supplied by a category, fills the page with it, takes its
 * page titles from attributes on the category's type, and hands validation to it. Arguments stores
 * the last validation error in a field, and OnValidationFailed reads the error left by the
 * preceding ValidatePage call.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.CMI.ReportCentre;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentreExtension;
using Obrotro.CMI.ReportCentreExtension.Localisation;
using Obrotro.CMI.ReportCentreExtension.UI;
using Obrotro.CMI.ReportCentreExtension.UI.Wizard;

using Obrotro.CMI.ReportCentreExtension.UI.Controls;
using Obrotro.CMI.ReportCentre.Interface.CustomUI;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.ReportCentreExtension.UI.Wizard.Pages
{
	/// <summary>
	/// A page that requests the name and description of the report specification.
	/// </summary>
	internal class SpecName : EditorPage
	{
		#region Instance Variables
		private System.Windows.Forms.TextBox u_nameTextBox;
		private System.Windows.Forms.TextBox u_descriptionTextBox;
		private System.Windows.Forms.Label u_descriptionLabel;
		private System.Windows.Forms.Label u_nameLabel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Defaults to true, so the designer constructor gives an editable name. The context
		/// constructor overwrites it before the page loads.
		/// </summary>
		private bool m_bAllowNameEdit = true;
		#endregion

		#region Constructors and Destructors
		/// <summary> 
		/// Default constructor required for design view.
		/// </summary>
		public SpecName() : base()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			// Fills whatever container hosts the page; InitializeComponent sets no Dock for the
			// page itself.
			this.Dock = System.Windows.Forms.DockStyle.Fill;
		}

		/// <summary>
		/// Constructor that provides the data context
		/// </summary>
		/// <param name="contex">the data context for the wizard</param>
		/// <param name="bAllowNameEdit">whether the name may be edited</param>
		public SpecName(Context contex, bool bAllowNameEdit): this()
		{
			Context = contex;
			// Stored before Load fires, so SpecName_Load and OnWizardActivate both see the
			// caller's choice.
			m_bAllowNameEdit = bAllowNameEdit;
			
			// populate name and description
			u_nameTextBox.Text = SpecContext.Specification.Name;
			// The text boxes start from the specification's current values, so untouched fields
			// are written back unchanged by ValidatePage.
			u_descriptionTextBox.Text = SpecContext.Specification.Description;			
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Public Overrides
		/// <summary>
		/// Sets the focus and the maximum name length.
		/// </summary>
		public override void OnWizardActivate() 
		{
			if (m_bAllowNameEdit)
			{
				u_nameTextBox.Focus();
				// MaxLength limits typing only. Text already loaded from the specification is not
				// shortened, and ValidateName still checks it.
				u_nameTextBox.MaxLength = SpecContext.Specification.MaxSpecNameLength;
			}
			else
				u_descriptionTextBox.Focus();
			
		}

		/// <summary>
		/// Validates the name of the report specification.
		/// </summary>
		public override bool ValidatePage()
		{
			// The description is stored on every validation, even when the name is locked or
			// rejected.
			SpecContext.Specification.Description = u_descriptionTextBox.Text;
			if (m_bAllowNameEdit)
			{
				// Whitespace is trimmed first, so "  Sales " is stored and checked as "Sales". The
				// name is written before ValidateName runs, so a rejected name stays on the
				// specification until the user corrects it.
				SpecContext.Specification.Name = u_nameTextBox.Text.Trim();
				// ValidateName signals success with null; any other value is the message shown to
				// the user.
				string errorMessage = SpecContext.Specification.ValidateName();
				if ( errorMessage != null ) 
				{
					CtxMessageBox.Show(errorMessage, LocalisedString.Load("ReportCentre_Global_","$MessageDialogCaption"),
						CtxButton.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
					// Focus returns to the name box so the user can correct the rejected name.
					u_nameTextBox.Focus();
					return false;
				}
				else
					return true;
			}
			else
				return true;
		}
		#endregion

		#region Instance Methods

		/// <summary>
		/// Load runs after InitializeComponent has applied the Enabled value from resources, so
		/// this setting wins.
		/// </summary>
		private void SpecName_Load(object sender, System.EventArgs e)
		{			
			// Disables the name textbox when the name may not be edited
			u_nameTextBox.Enabled = m_bAllowNameEdit;
		}
		#endregion

		

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SpecName));
			this.u_nameTextBox = new System.Windows.Forms.TextBox();
			this.u_descriptionTextBox = new System.Windows.Forms.TextBox();
			this.u_descriptionLabel = new System.Windows.Forms.Label();
			this.u_nameLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// u_nameTextBox
			// 
			this.u_nameTextBox.AccessibleDescription = resources.GetString("u_nameTextBox.AccessibleDescription");
			this.u_nameTextBox.AccessibleName = resources.GetString("u_nameTextBox.AccessibleName");
			this.u_nameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_nameTextBox.Anchor")));
			this.u_nameTextBox.AutoSize = ((bool)(resources.GetObject("u_nameTextBox.AutoSize")));
			this.u_nameTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_nameTextBox.BackgroundImage")));
			this.u_nameTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_nameTextBox.Dock")));
			this.u_nameTextBox.Enabled = ((bool)(resources.GetObject("u_nameTextBox.Enabled")));
			this.u_nameTextBox.Font = ((System.Drawing.Font)(resources.GetObject("u_nameTextBox.Font")));
			this.u_nameTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_nameTextBox.ImeMode")));
			this.u_nameTextBox.Location = ((System.Drawing.Point)(resources.GetObject("u_nameTextBox.Location")));
			this.u_nameTextBox.MaxLength = ((int)(resources.GetObject("u_nameTextBox.MaxLength")));
			this.u_nameTextBox.Multiline = ((bool)(resources.GetObject("u_nameTextBox.Multiline")));
			this.u_nameTextBox.Name = "u_nameTextBox";
			this.u_nameTextBox.PasswordChar = ((char)(resources.GetObject("u_nameTextBox.PasswordChar")));
			this.u_nameTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_nameTextBox.RightToLeft")));
			this.u_nameTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("u_nameTextBox.ScrollBars")));
			this.u_nameTextBox.Size = ((System.Drawing.Size)(resources.GetObject("u_nameTextBox.Size")));
			this.u_nameTextBox.TabIndex = ((int)(resources.GetObject("u_nameTextBox.TabIndex")));
			this.u_nameTextBox.Text = resources.GetString("u_nameTextBox.Text");
			this.u_nameTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("u_nameTextBox.TextAlign")));
			this.u_nameTextBox.Visible = ((bool)(resources.GetObject("u_nameTextBox.Visible")));
			this.u_nameTextBox.WordWrap = ((bool)(resources.GetObject("u_nameTextBox.WordWrap")));
			// 
			// u_descriptionTextBox
			// 
			this.u_descriptionTextBox.AcceptsReturn = true;
			this.u_descriptionTextBox.AccessibleDescription = resources.GetString("u_descriptionTextBox.AccessibleDescription");
			this.u_descriptionTextBox.AccessibleName = resources.GetString("u_descriptionTextBox.AccessibleName");
			this.u_descriptionTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_descriptionTextBox.Anchor")));
			this.u_descriptionTextBox.AutoSize = ((bool)(resources.GetObject("u_descriptionTextBox.AutoSize")));
			this.u_descriptionTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_descriptionTextBox.BackgroundImage")));
			this.u_descriptionTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_descriptionTextBox.Dock")));
			this.u_descriptionTextBox.Enabled = ((bool)(resources.GetObject("u_descriptionTextBox.Enabled")));
			this.u_descriptionTextBox.Font = ((System.Drawing.Font)(resources.GetObject("u_descriptionTextBox.Font")));
			this.u_descriptionTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_descriptionTextBox.ImeMode")));
			this.u_descriptionTextBox.Location = ((System.Drawing.Point)(resources.GetObject("u_descriptionTextBox.Location")));
			this.u_descriptionTextBox.MaxLength = ((int)(resources.GetObject("u_descriptionTextBox.MaxLength")));
			this.u_descriptionTextBox.Multiline = ((bool)(resources.GetObject("u_descriptionTextBox.Multiline")));
			this.u_descriptionTextBox.Name = "u_descriptionTextBox";
			this.u_descriptionTextBox.PasswordChar = ((char)(resources.GetObject("u_descriptionTextBox.PasswordChar")));
			this.u_descriptionTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_descriptionTextBox.RightToLeft")));
			this.u_descriptionTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("u_descriptionTextBox.ScrollBars")));
			this.u_descriptionTextBox.Size = ((System.Drawing.Size)(resources.GetObject("u_descriptionTextBox.Size")));
			this.u_descriptionTextBox.TabIndex = ((int)(resources.GetObject("u_descriptionTextBox.TabIndex")));
			this.u_descriptionTextBox.Text = resources.GetString("u_descriptionTextBox.Text");
			this.u_descriptionTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("u_descriptionTextBox.TextAlign")));
			this.u_descriptionTextBox.Visible = ((bool)(resources.GetObject("u_descriptionTextBox.Visible")));
			this.u_descriptionTextBox.WordWrap = ((bool)(resources.GetObject("u_descriptionTextBox.WordWrap")));
			// 
			// u_descriptionLabel
			// 
			this.u_descriptionLabel.AccessibleDescription = resources.GetString("u_descriptionLabel.AccessibleDescription");
			this.u_descriptionLabel.AccessibleName = resources.GetString("u_descriptionLabel.AccessibleName");
			this.u_descriptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_descriptionLabel.Anchor")));
			this.u_descriptionLabel.AutoSize = ((bool)(resources.GetObject("u_descriptionLabel.AutoSize")));
			this.u_descriptionLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_descriptionLabel.Dock")));
			this.u_descriptionLabel.Enabled = ((bool)(resources.GetObject("u_descriptionLabel.Enabled")));
			this.u_descriptionLabel.Font = ((System.Drawing.Font)(resources.GetObject("u_descriptionLabel.Font")));
			this.u_descriptionLabel.Image = ((System.Drawing.Image)(resources.GetObject("u_descriptionLabel.Image")));
			this.u_descriptionLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_descriptionLabel.ImageAlign")));
			this.u_descriptionLabel.ImageIndex = ((int)(resources.GetObject("u_descriptionLabel.ImageIndex")));
			this.u_descriptionLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_descriptionLabel.ImeMode")));
			this.u_descriptionLabel.Location = ((System.Drawing.Point)(resources.GetObject("u_descriptionLabel.Location")));
			this.u_descriptionLabel.Name = "u_descriptionLabel";
			this.u_descriptionLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_descriptionLabel.RightToLeft")));
			this.u_descriptionLabel.Size = ((System.Drawing.Size)(resources.GetObject("u_descriptionLabel.Size")));
			this.u_descriptionLabel.TabIndex = ((int)(resources.GetObject("u_descriptionLabel.TabIndex")));
			this.u_descriptionLabel.Text = resources.GetString("u_descriptionLabel.Text");
			this.u_descriptionLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_descriptionLabel.TextAlign")));
			this.u_descriptionLabel.Visible = ((bool)(resources.GetObject("u_descriptionLabel.Visible")));
			// 
			// u_nameLabel
			// 
			this.u_nameLabel.AccessibleDescription = resources.GetString("u_nameLabel.AccessibleDescription");
			this.u_nameLabel.AccessibleName = resources.GetString("u_nameLabel.AccessibleName");
			this.u_nameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_nameLabel.Anchor")));
			this.u_nameLabel.AutoSize = ((bool)(resources.GetObject("u_nameLabel.AutoSize")));
			this.u_nameLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_nameLabel.Dock")));
			this.u_nameLabel.Enabled = ((bool)(resources.GetObject("u_nameLabel.Enabled")));
			this.u_nameLabel.Font = ((System.Drawing.Font)(resources.GetObject("u_nameLabel.Font")));
			this.u_nameLabel.Image = ((System.Drawing.Image)(resources.GetObject("u_nameLabel.Image")));
			this.u_nameLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_nameLabel.ImageAlign")));
			this.u_nameLabel.ImageIndex = ((int)(resources.GetObject("u_nameLabel.ImageIndex")));
			this.u_nameLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_nameLabel.ImeMode")));
			this.u_nameLabel.Location = ((System.Drawing.Point)(resources.GetObject("u_nameLabel.Location")));
			this.u_nameLabel.Name = "u_nameLabel";
			this.u_nameLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_nameLabel.RightToLeft")));
			this.u_nameLabel.Size = ((System.Drawing.Size)(resources.GetObject("u_nameLabel.Size")));
			this.u_nameLabel.TabIndex = ((int)(resources.GetObject("u_nameLabel.TabIndex")));
			this.u_nameLabel.Text = resources.GetString("u_nameLabel.Text");
			this.u_nameLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_nameLabel.TextAlign")));
			this.u_nameLabel.Visible = ((bool)(resources.GetObject("u_nameLabel.Visible")));
			// 
			// SpecName
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.SystemColors.Control;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.u_nameTextBox);
			this.Controls.Add(this.u_descriptionTextBox);
			this.Controls.Add(this.u_nameLabel);
			this.Controls.Add(this.u_descriptionLabel);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "SpecName";
			this.PageDescriptionEditor = resources.GetString("$this.PageDescriptionEditor");
			this.PageDescriptionWizard = resources.GetString("$this.PageDescriptionWizard");
			this.PageStepDescription = resources.GetString("$this.PageStepDescription");
			this.PageTitleEditor = resources.GetString("$this.PageTitleEditor");
			this.PageTitleWizard = resources.GetString("$this.PageTitleWizard");
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Load += new System.EventHandler(this.SpecName_Load);
			this.ResumeLayout(false);

		}
		#endregion
	}

	/// <summary>
	/// A page that displays argument information.
	/// </summary>
	internal class Arguments : EditorPage
	{
		#region Instance Variables
		/// <summary>
		/// Result of the last ValidatePage call. It is null after a pass or after the user chooses
		/// to continue.
		/// </summary>
		private ValidationError m_validationError;
		/// <summary>
		/// The hosted control. It must implement ICustomUI, and also ICategoryDescriptor for
		/// Category and ValidatePage to work.
		/// </summary>
		private System.Windows.Forms.Control m_customUI;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		#endregion

		#region Constructors and Destructors
		/// <summary> 
		/// Default constructor required for design view.
		/// </summary>
		public Arguments() : base()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		/// <summary>
		/// Hosts the category's custom UI and takes the page texts from its category.
		/// </summary>
		public Arguments(Context context, System.Windows.Forms.Control customUI): this()
		{
			Context = context;
			m_customUI = customUI;
			m_customUI.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Controls.Add(m_customUI);
			ICustomUI icuC = m_customUI as ICustomUI;
			icuC.AllowNavigation += new NavigationHandler(AllowNavigation);
			// These titles replace the resource strings set by InitializeComponent, which ran
			// first through this(). They are read from attributes on the category's runtime type.
			Type instCat = icuC.Category.GetType();
			PageTitleEditor = EditorDescriptionAttribute.GetLocalisedName(instCat);
			PageDescriptionEditor = EditorDescriptionAttribute.GetLocalisedDescription(instCat);
			PageTitleWizard = WizardDescriptionAttribute.GetLocalisedName(instCat);
			PageDescriptionWizard = WizardDescriptionAttribute.GetLocalisedDescription(instCat);
			PageStepDescription = WizardDescriptionAttribute.GetLocalisedStepDescription(instCat);
		}
		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Instance Properties

		/// <summary>
		/// Null when the hosted control does not implement ICategoryDescriptor.
		/// </summary>
		public ICategoryDescriptor Category
		{
			get { return m_customUI as ICategoryDescriptor; }
		}
		#endregion

		#region Public Overrides
		/// <summary>
		/// Enables navigation and activates the custom UI.
		/// </summary>
		public override void OnWizardActivate()
		{
			// Next is enabled again on each activation, before the custom UI's own activation
			// runs.
			EnableNext(true);
			(m_customUI as ICustomUI).OnActivate();
		}

		/// <summary>
		/// Validate this object.
		/// </summary>
		public override bool ValidatePage()
		{
			// The check depends on the specification's report type; a null result means the
			// arguments are acceptable.
			m_validationError = (m_customUI as ICategoryDescriptor).Validate(SpecContext.Specification.ReportType);
			if (m_validationError != null && m_validationError.CanContinue )
			{
				// A continuable error asks Yes or No, with No as the default. Yes clears the error
				// so the page passes; No keeps the error and the page fails.
				CtxButton result = CtxMessageBox.Show(m_validationError.Description + "\n\n" +
					LocalisedString.Load("ReportCentre_Error_", "$AskContinue"),
					LocalisedString.Load("ReportCentre_Global_", "$MessageDialogCaption"),
					CtxButton.YesNo, CtxButton.No, System.Windows.Forms.MessageBoxIcon.Exclamation);

				if(result == CtxButton.Yes)
					m_validationError=null;
			}
			// An error with CanContinue false skips the prompt and returns false here, leaving the
			// error for OnValidationFailed.
			return m_validationError == null;
		}

		/// <summary>
		/// Collects all custom UI controls within a control, including the control itself
		/// </summary>
		/// <param name="controlsToValidate">the list the controls are added to</param>
		/// <param name="theControl">the control to search</param>
		private void gatherCustomControls( System.Collections.ArrayList controlsToValidate, Control theControl )
		{
			// Children are visited before the control itself, so nested custom controls are added
			// ahead of their containers.
			foreach( Control thisControl  in theControl.Controls )
			{
				gatherCustomControls( controlsToValidate, thisControl);
			}

			if (theControl is ICustomUI)
				controlsToValidate.Add(theControl);
		}

		public override void OnValidationFailed()
		{
			// Only non-continuable errors are shown here. Continuable ones were already asked
			// about in ValidatePage, so declining that prompt shows nothing more.
			if (m_validationError != null && !m_validationError.CanContinue )
			{
				CtxMessageBox.Show(m_validationError.Description,
					LocalisedString.Load("ReportCentre_Global_", "$MessageDialogCaption"),
					CtxButton.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
			}
		}

		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Arguments));
			// 
			// Arguments
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.SystemColors.Control;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "Arguments";
			this.PageDescriptionEditor = resources.GetString("$this.PageDescriptionEditor");
			this.PageDescriptionWizard = resources.GetString("$this.PageDescriptionWizard");
			this.PageStepDescription = resources.GetString("$this.PageStepDescription");
			this.PageTitleEditor = resources.GetString("$this.PageTitleEditor");
			this.PageTitleWizard = resources.GetString("$this.PageTitleWizard");
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
		}
		#endregion
	}
}
