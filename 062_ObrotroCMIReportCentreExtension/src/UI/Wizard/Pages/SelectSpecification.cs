/*
 * Lets the user either start a new report specification or reuse one saved for the current report
 * type, and keeps the shared SpecContext in step with that choice. OnWizardActivate fills the
 * drop-down through LoadComboBox, which preselects the current specification's name if it is
 * stored and otherwise checks the new option; UpdateState then enables controls, gates Next,
 * reloads the chosen specification into SpecContext and disables or re-enables the wizard pages of
 * four types. ValidatePage records the choice, and the owner-drawn combo box shows a localised
 * placeholder when nothing is selected.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.WinFormsControls.Forms;
using Obrotro.WinFormsControls.Wizard;
using Obrotro.CMI.ReportCentreExtension.Localisation;


namespace Obrotro.CMI.ReportCentreExtension.UI.Wizard.Pages
{
    /// <summary>
    /// Wizard page for selecting a report specification.
    /// </summary>
    internal class SelectSpecification : EditorPage
    {
        /// <summary>
        /// The wizard that the editor page is hosted in.
        /// </summary>
        protected WizardBase m_wizard;

        /// <summary>
        /// Contains the combo box default value.
        /// </summary>
        private string m_comboBoxDefaultValue;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox m_descriptionGroupBox;
        private System.Windows.Forms.RadioButton m_newSpecificationRadioButton;
        private System.Windows.Forms.RadioButton m_existingSpecificationRadioButton;
        private TLabel m_DescriptionLabel;
        private System.Windows.Forms.ComboBox m_specificationComboBox;

        #region constructor/destructor
        /// <summary>
        /// Constructor
        /// </summary>
        public SelectSpecification()
        {
            InitializeComponent();
            // InitializeComponent must run first because it creates both controls; stripping the
            // mnemonic ampersand turns a caption like "&Existing" into "Existing", though the
            // combo box's DrawItem handler later overwrites this accessible name.
            m_specificationComboBox.AccessibleName = m_existingSpecificationRadioButton.Text.Replace("&", "");
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="context"></param>
        /// <param name="wizard"></param>
        public SelectSpecification(Context context, WizardBase wizard)
            : this()
        {
            this.Context = context;
            // DisableWizardSteps iterates m_wizard.Pages, so a page built with the parameterless
            // constructor has no wizard and must not be activated.
            m_wizard = wizard;
        }

        /// <summary>
        /// Dispose of resources.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion


        #region EditorPage events		

        /// <summary>
        /// Called when the wizard is activated.
        /// </summary>
        public override void OnWizardActivate()
        {
            // LoadComboBox may change the radio buttons and selection, which fire handlers that
            // call UpdateState; the explicit call afterwards covers the case where no change event
            // fired, for example when the same item stays selected.
            LoadComboBox();
            UpdateState();

            if (m_newSpecificationRadioButton.Checked)
                m_newSpecificationRadioButton.Focus();
            else
                m_specificationComboBox.Focus();
        }

        /// <summary>
        /// Called when the wizard is validated.
        /// </summary>
        /// <returns></returns>
        public override bool ValidatePage()
        {
            // Always succeeds, because UpdateState already disables Next whenever the existing
            // option is checked without a selection.
            this.SpecContext.NewSpecification = m_newSpecificationRadioButton.Checked;

            return true;
        }
        #endregion



        /// <summary>
        /// Occurs when the form is loaded.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectSpecification_Load(object sender, System.EventArgs e)
        {
            // Next starts enabled only when the combo already holds a selection; UpdateState
            // recomputes this on activation.
            EnableNext(m_specificationComboBox.SelectedItem != null);
        }

        /// <summary>
        /// Occurs when the selected index is changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_specificationComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            UpdateState();
        }

        /// <summary>
        /// Occurs when the Checked value is changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_newSpecificationRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            // While the existing option is checked, UpdateState replaces SpecContext.Specification
            // with a loaded one, so switching back restores the new specification before
            // UpdateState runs on it.
            if (m_newSpecificationRadioButton.Checked)
            {
                // Have to re-assign the specification in context so that the ReportType and any other stuff moved by the selection list is restored
                this.SpecContext.Specification = this.SpecContext.TheNewSpecification;
            }
            UpdateState();
        }

        /// <summary>
        /// Occurs when the Checked value is changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_existingSpecificationRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            // Toggling the radio pair raises CheckedChanged on both buttons, so UpdateState can
            // run twice for one click; each run only recomputes state.
            UpdateState();
        }



        /// <summary>
        /// Update the controls in the page.
        /// </summary>
        private void UpdateState()
        {
            // Arguments, SetReportParameters, PublishingOptions and OptionalSpecName pages are only used while creating a new specification
            DisableWizardSteps(m_existingSpecificationRadioButton.Checked);

            // Next is enabled when the new option is checked, or when the existing option is
            // checked and an item is selected; existing plus no selection is the only case that
            // disables it.
            bool noSelection = m_specificationComboBox.SelectedItem == null;

            // We can only click next if something is selected.
            EnableNext(!m_existingSpecificationRadioButton.Checked || !noSelection);

            if (m_existingSpecificationRadioButton.Checked)
            {
                m_specificationComboBox.Enabled = true;
                m_descriptionGroupBox.Enabled = true;

                // The reload keys on the report type of whatever specification is current, so the
                // type carries over from the new specification to the loaded one, and each
                // selection change swaps in a fresh object from storage.
                if (!noSelection)
                {
                    // Have to reload the specification
                    this.SpecContext.Specification = ReportSpecification.Load(SpecContext.Specification.ReportTypeClassName, m_specificationComboBox.SelectedItem as string);
                    
                    m_DescriptionLabel.UText = this.SpecContext.Specification.Description;                  
                }
                else
                {
                    // No selection means nothing to describe, so any previous description is
                    // cleared.
                    m_DescriptionLabel.UText = "";
                }
            }
            else
            {
                // The selected item is kept while disabled, so switching back to the existing
                // option reloads it immediately.
                m_specificationComboBox.Enabled = false;
                m_descriptionGroupBox.Enabled = false;
            }                                             
        }

        /// <summary>
        /// Calling wizard.UpdateButtonsAndSteps() slowes things down so we update it only if required.
        /// ie only update if the disabled state of Arguments, SetReportParameters, PublishingOptions or OptionalSpecName changes.
        /// </summary>
        /// <param name="disable"></param>
        private void DisableWizardSteps(bool disable)
        {
            // Tracks whether any page's Disabled flag actually changed; for example, selecting
            // several existing specifications in a row passes true each time, but only the first
            // call flips the pages and refreshes the wizard.
            bool update = false;

            foreach (WizardPage page in m_wizard.Pages)
            {
                WizardPage wizardPage = page;
                if (wizardPage.EditorPage is Arguments ||
                    wizardPage.EditorPage is SetReportParameters ||
                    wizardPage.EditorPage is PublishingOptions ||
                    wizardPage.EditorPage is OptionalSpecName)
                {
                    // Pages already in the wanted state are left untouched so they do not set the
                    // update flag.
                    if (wizardPage.Disabled != disable)
                    {
                        update = true;
                        wizardPage.Disabled = disable;
                    }
                }
            }

            if (update)
            {
                m_wizard.UpdateButtonsAndSteps();
            }
        }


        /// <summary>
        /// Load the combo box with a list of report specifications.
        /// </summary>
        private void LoadComboBox()
        {
            m_specificationComboBox.Items.Clear();

            // Load a list of report specifications
            ReportSpecification[] specifications = ReportSpecification.GetSpecifications(SpecContext.Specification.ReportTypeClassName);

            foreach (ReportSpecification specification in specifications)
            {
                m_specificationComboBox.Items.Add(specification.Name);
            }

            // With no stored specifications the placeholder reads as "none found" and the existing
            // option is disabled; the IndexOf lookup below then returns -1 and checks the new
            // option.
            if (m_specificationComboBox.Items.Count == 0)
            {
                m_comboBoxDefaultValue = LocalisedString.Load("ReportCentre_Global_", "$NoSpecificationFound");
                m_existingSpecificationRadioButton.Enabled = false;
                m_specificationComboBox.Enabled = false;
                m_descriptionGroupBox.Enabled = false;
            }
            else
            {
                m_comboBoxDefaultValue = LocalisedString.Load("ReportCentre_Global_", "$SelectSpecification");
                m_existingSpecificationRadioButton.Enabled = true;
                m_specificationComboBox.Enabled = true;
                m_descriptionGroupBox.Enabled = true;
            }
            
			// Items hold specification names, so the match is by name; a specification without a
			// name is looked up as the empty string.
			int indexOfExistingSpecification = m_specificationComboBox.Items.IndexOf(SpecContext.Specification.Name == null ? "" : SpecContext.Specification.Name);
			
			// For example, a fresh unnamed specification or a name not stored under this report
			// type gives -1, so the page falls back to creating a new one; the existing button is
			// unchecked before the new one is checked.
			if (indexOfExistingSpecification == -1) 
			{
				// Specification is not in the list, so start with a new one
				m_existingSpecificationRadioButton.Checked = false;
				m_newSpecificationRadioButton.Checked = true;
			}
			else
			{
				// Existing user specification
				m_specificationComboBox.SelectedIndex = indexOfExistingSpecification;
			}
        }

        /// <summary>
        /// Override to show a default value everytime an item is drawn.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_specificationComboBox_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {

            // Set the backcolor and forecolor assuming no item is selected
            Brush backcolor;
            Brush forecolor;

            // Three colour cases: grey on control colour when disabled, the combo's own colours
            // when the item lacks focus, and highlight colours when it has focus.
            if (!m_specificationComboBox.Enabled)
            {
                backcolor = new SolidBrush(SystemColors.Control);
                forecolor = new SolidBrush(SystemColors.GrayText);
            }
            else if ((e.State & DrawItemState.Focus) == 0)
            {
                backcolor = new SolidBrush(m_specificationComboBox.BackColor);
                forecolor = new SolidBrush(m_specificationComboBox.ForeColor);
            }
            else
            {
                backcolor = new SolidBrush(SystemColors.Highlight);
                forecolor = new SolidBrush(SystemColors.HighlightText);
            }

            string itemString;
            // Index -1 is the edit area with no selection, so the placeholder from LoadComboBox is
            // drawn and exposed as the accessible name; a real item clears that name again.
            if (e.Index == -1)
            {
                itemString = m_comboBoxDefaultValue;
                m_specificationComboBox.AccessibleName = itemString;
            }
            else
            {
                itemString = m_specificationComboBox.Items[e.Index].ToString();
                m_specificationComboBox.AccessibleName = string.Empty;
            }

            // Draw the background Color
            e.Graphics.FillRectangle(backcolor, e.Bounds);

            // Draw the item.
            e.Graphics.DrawString(itemString, m_specificationComboBox.Font, forecolor, new Point(2, e.Bounds.Y));

            // Dispose of the brushes
            backcolor.Dispose();
            backcolor = null;
            forecolor.Dispose();
            forecolor = null;
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SelectSpecification));
            this.m_specificationComboBox = new System.Windows.Forms.ComboBox();
            this.m_descriptionGroupBox = new System.Windows.Forms.GroupBox();
            this.m_DescriptionLabel = new TLabel();
            this.m_newSpecificationRadioButton = new System.Windows.Forms.RadioButton();
            this.m_existingSpecificationRadioButton = new System.Windows.Forms.RadioButton();
            this.m_descriptionGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_specificationComboBox
            // 
            this.m_specificationComboBox.AccessibleDescription = resources.GetString("u_specificationComboBox.AccessibleDescription");
            this.m_specificationComboBox.AccessibleName = resources.GetString("u_specificationComboBox.AccessibleName");
            this.m_specificationComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_specificationComboBox.Anchor")));
            this.m_specificationComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_specificationComboBox.BackgroundImage")));
            this.m_specificationComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_specificationComboBox.Dock")));
            this.m_specificationComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.m_specificationComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_specificationComboBox.Enabled = ((bool)(resources.GetObject("u_specificationComboBox.Enabled")));
            this.m_specificationComboBox.Font = ((System.Drawing.Font)(resources.GetObject("u_specificationComboBox.Font")));
            this.m_specificationComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_specificationComboBox.ImeMode")));
            this.m_specificationComboBox.IntegralHeight = ((bool)(resources.GetObject("u_specificationComboBox.IntegralHeight")));
            this.m_specificationComboBox.ItemHeight = ((int)(resources.GetObject("u_specificationComboBox.ItemHeight")));
            this.m_specificationComboBox.Location = ((System.Drawing.Point)(resources.GetObject("u_specificationComboBox.Location")));
            this.m_specificationComboBox.MaxDropDownItems = ((int)(resources.GetObject("u_specificationComboBox.MaxDropDownItems")));
            this.m_specificationComboBox.MaxLength = ((int)(resources.GetObject("u_specificationComboBox.MaxLength")));
            this.m_specificationComboBox.Name = "u_specificationComboBox";
            this.m_specificationComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_specificationComboBox.RightToLeft")));
            this.m_specificationComboBox.Size = ((System.Drawing.Size)(resources.GetObject("u_specificationComboBox.Size")));
            this.m_specificationComboBox.TabIndex = ((int)(resources.GetObject("u_specificationComboBox.TabIndex")));
            this.m_specificationComboBox.Text = resources.GetString("u_specificationComboBox.Text");
            this.m_specificationComboBox.Visible = ((bool)(resources.GetObject("u_specificationComboBox.Visible")));
            this.m_specificationComboBox.FontChanged += new System.EventHandler(this.SpecificationItemFontChanged);
            this.m_specificationComboBox.SelectedIndexChanged += new System.EventHandler(this.m_specificationComboBox_SelectedIndexChanged);
            this.m_specificationComboBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.m_specificationComboBox_DrawItem);
            // 
            // m_descriptionGroupBox
            // 
            this.m_descriptionGroupBox.AccessibleDescription = resources.GetString("u_descriptionGroupBox.AccessibleDescription");
            this.m_descriptionGroupBox.AccessibleName = resources.GetString("u_descriptionGroupBox.AccessibleName");
            this.m_descriptionGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_descriptionGroupBox.Anchor")));
            this.m_descriptionGroupBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_descriptionGroupBox.BackgroundImage")));
            this.m_descriptionGroupBox.Controls.Add(this.m_DescriptionLabel);
            this.m_descriptionGroupBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_descriptionGroupBox.Dock")));
            this.m_descriptionGroupBox.Enabled = ((bool)(resources.GetObject("u_descriptionGroupBox.Enabled")));
            this.m_descriptionGroupBox.Font = ((System.Drawing.Font)(resources.GetObject("u_descriptionGroupBox.Font")));
            this.m_descriptionGroupBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_descriptionGroupBox.ImeMode")));
            this.m_descriptionGroupBox.Location = ((System.Drawing.Point)(resources.GetObject("u_descriptionGroupBox.Location")));
            this.m_descriptionGroupBox.Name = "u_descriptionGroupBox";
            this.m_descriptionGroupBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_descriptionGroupBox.RightToLeft")));
            this.m_descriptionGroupBox.Size = ((System.Drawing.Size)(resources.GetObject("u_descriptionGroupBox.Size")));
            this.m_descriptionGroupBox.TabIndex = ((int)(resources.GetObject("u_descriptionGroupBox.TabIndex")));
            this.m_descriptionGroupBox.TabStop = false;
            this.m_descriptionGroupBox.Text = resources.GetString("u_descriptionGroupBox.Text");
            this.m_descriptionGroupBox.Visible = ((bool)(resources.GetObject("u_descriptionGroupBox.Visible")));
            // 
            // m_DescriptionLabel
            // 
            this.m_DescriptionLabel.AccessibleDescription = resources.GetString("u_DescriptionLabel.AccessibleDescription");
            this.m_DescriptionLabel.AccessibleName = resources.GetString("u_DescriptionLabel.AccessibleName");
            this.m_DescriptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_DescriptionLabel.Anchor")));
            this.m_DescriptionLabel.AutoScroll = ((bool)(resources.GetObject("u_DescriptionLabel.AutoScroll")));
            this.m_DescriptionLabel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_DescriptionLabel.AutoScrollMargin")));
            this.m_DescriptionLabel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_DescriptionLabel.AutoScrollMinSize")));
            this.m_DescriptionLabel.BackColor = System.Drawing.SystemColors.Control;
            this.m_DescriptionLabel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_DescriptionLabel.BackgroundImage")));
            this.m_DescriptionLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_DescriptionLabel.Dock")));
            this.m_DescriptionLabel.DockPadding.All = 8;
            this.m_DescriptionLabel.Enabled = ((bool)(resources.GetObject("u_DescriptionLabel.Enabled")));
            this.m_DescriptionLabel.Font = ((System.Drawing.Font)(resources.GetObject("u_DescriptionLabel.Font")));
            this.m_DescriptionLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_DescriptionLabel.ImeMode")));
            this.m_DescriptionLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.m_DescriptionLabel.Location = ((System.Drawing.Point)(resources.GetObject("u_DescriptionLabel.Location")));
            this.m_DescriptionLabel.MultiLine = true;
            this.m_DescriptionLabel.Name = "u_DescriptionLabel";
            this.m_DescriptionLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_DescriptionLabel.RightToLeft")));
            this.m_DescriptionLabel.Size = ((System.Drawing.Size)(resources.GetObject("u_DescriptionLabel.Size")));
            this.m_DescriptionLabel.TabIndex = ((int)(resources.GetObject("u_DescriptionLabel.TabIndex")));
            this.m_DescriptionLabel.TruncatedToolTipText = resources.GetString("u_DescriptionLabel.TruncatedToolTipText");
            this.m_DescriptionLabel.UnTruncatedToolTipText = resources.GetString("u_DescriptionLabel.UnTruncatedToolTipText");
            this.m_DescriptionLabel.UText = resources.GetString("u_DescriptionLabel.UText");
            this.m_DescriptionLabel.Visible = ((bool)(resources.GetObject("u_DescriptionLabel.Visible")));
            // 
            // m_newSpecificationRadioButton
            // 
            this.m_newSpecificationRadioButton.AccessibleDescription = resources.GetString("u_newSpecificationRadioButton.AccessibleDescription");
            this.m_newSpecificationRadioButton.AccessibleName = resources.GetString("u_newSpecificationRadioButton.AccessibleName");
            this.m_newSpecificationRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_newSpecificationRadioButton.Anchor")));
            this.m_newSpecificationRadioButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("u_newSpecificationRadioButton.Appearance")));
            this.m_newSpecificationRadioButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_newSpecificationRadioButton.BackgroundImage")));
            this.m_newSpecificationRadioButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_newSpecificationRadioButton.CheckAlign")));
            this.m_newSpecificationRadioButton.Checked = true;
            this.m_newSpecificationRadioButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_newSpecificationRadioButton.Dock")));
            this.m_newSpecificationRadioButton.Enabled = ((bool)(resources.GetObject("u_newSpecificationRadioButton.Enabled")));
            this.m_newSpecificationRadioButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_newSpecificationRadioButton.FlatStyle")));
            this.m_newSpecificationRadioButton.Font = ((System.Drawing.Font)(resources.GetObject("u_newSpecificationRadioButton.Font")));
            this.m_newSpecificationRadioButton.Image = ((System.Drawing.Image)(resources.GetObject("u_newSpecificationRadioButton.Image")));
            this.m_newSpecificationRadioButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_newSpecificationRadioButton.ImageAlign")));
            this.m_newSpecificationRadioButton.ImageIndex = ((int)(resources.GetObject("u_newSpecificationRadioButton.ImageIndex")));
            this.m_newSpecificationRadioButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_newSpecificationRadioButton.ImeMode")));
            this.m_newSpecificationRadioButton.Location = ((System.Drawing.Point)(resources.GetObject("u_newSpecificationRadioButton.Location")));
            this.m_newSpecificationRadioButton.Name = "u_newSpecificationRadioButton";
            this.m_newSpecificationRadioButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_newSpecificationRadioButton.RightToLeft")));
            this.m_newSpecificationRadioButton.Size = ((System.Drawing.Size)(resources.GetObject("u_newSpecificationRadioButton.Size")));
            this.m_newSpecificationRadioButton.TabIndex = ((int)(resources.GetObject("u_newSpecificationRadioButton.TabIndex")));
            this.m_newSpecificationRadioButton.TabStop = true;
            this.m_newSpecificationRadioButton.Text = resources.GetString("u_newSpecificationRadioButton.Text");
            this.m_newSpecificationRadioButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_newSpecificationRadioButton.TextAlign")));
            this.m_newSpecificationRadioButton.Visible = ((bool)(resources.GetObject("u_newSpecificationRadioButton.Visible")));
            this.m_newSpecificationRadioButton.CheckedChanged += new System.EventHandler(this.m_newSpecificationRadioButton_CheckedChanged);
            // 
            // m_existingSpecificationRadioButton
            // 
            this.m_existingSpecificationRadioButton.AccessibleDescription = resources.GetString("u_existingSpecificationRadioButton.AccessibleDescription");
            this.m_existingSpecificationRadioButton.AccessibleName = resources.GetString("u_existingSpecificationRadioButton.AccessibleName");
            this.m_existingSpecificationRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_existingSpecificationRadioButton.Anchor")));
            this.m_existingSpecificationRadioButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("u_existingSpecificationRadioButton.Appearance")));
            this.m_existingSpecificationRadioButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_existingSpecificationRadioButton.BackgroundImage")));
            this.m_existingSpecificationRadioButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_existingSpecificationRadioButton.CheckAlign")));
            this.m_existingSpecificationRadioButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_existingSpecificationRadioButton.Dock")));
            this.m_existingSpecificationRadioButton.Enabled = ((bool)(resources.GetObject("u_existingSpecificationRadioButton.Enabled")));
            this.m_existingSpecificationRadioButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_existingSpecificationRadioButton.FlatStyle")));
            this.m_existingSpecificationRadioButton.Font = ((System.Drawing.Font)(resources.GetObject("u_existingSpecificationRadioButton.Font")));
            this.m_existingSpecificationRadioButton.Image = ((System.Drawing.Image)(resources.GetObject("u_existingSpecificationRadioButton.Image")));
            this.m_existingSpecificationRadioButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_existingSpecificationRadioButton.ImageAlign")));
            this.m_existingSpecificationRadioButton.ImageIndex = ((int)(resources.GetObject("u_existingSpecificationRadioButton.ImageIndex")));
            this.m_existingSpecificationRadioButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_existingSpecificationRadioButton.ImeMode")));
            this.m_existingSpecificationRadioButton.Location = ((System.Drawing.Point)(resources.GetObject("u_existingSpecificationRadioButton.Location")));
            this.m_existingSpecificationRadioButton.Name = "u_existingSpecificationRadioButton";
            this.m_existingSpecificationRadioButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_existingSpecificationRadioButton.RightToLeft")));
            this.m_existingSpecificationRadioButton.Size = ((System.Drawing.Size)(resources.GetObject("u_existingSpecificationRadioButton.Size")));
            this.m_existingSpecificationRadioButton.TabIndex = ((int)(resources.GetObject("u_existingSpecificationRadioButton.TabIndex")));
            this.m_existingSpecificationRadioButton.Text = resources.GetString("u_existingSpecificationRadioButton.Text");
            this.m_existingSpecificationRadioButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_existingSpecificationRadioButton.TextAlign")));
            this.m_existingSpecificationRadioButton.Visible = ((bool)(resources.GetObject("u_existingSpecificationRadioButton.Visible")));
            this.m_existingSpecificationRadioButton.CheckedChanged += new System.EventHandler(this.m_existingSpecificationRadioButton_CheckedChanged);
            // 
            // SelectSpecification
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.m_existingSpecificationRadioButton);
            this.Controls.Add(this.m_newSpecificationRadioButton);
            this.Controls.Add(this.m_descriptionGroupBox);
            this.Controls.Add(this.m_specificationComboBox);
            this.DockPadding.Left = 16;
            this.DockPadding.Right = 16;
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "SelectSpecification";
            this.PageDescriptionEditor = resources.GetString("$this.PageDescriptionEditor");
            this.PageDescriptionWizard = resources.GetString("$this.PageDescriptionWizard");
            this.PageStepDescription = resources.GetString("$this.PageStepDescription");
            this.PageTitleEditor = resources.GetString("$this.PageTitleEditor");
            this.PageTitleWizard = resources.GetString("$this.PageTitleWizard");
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.Load += new System.EventHandler(this.SelectSpecification_Load);
            this.m_descriptionGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Occur when the this control is created
        /// Adjust layout.
        /// </summary>
		protected override void OnCreateControl()
		{
			// The base call runs first so the control exists before its layout is adjusted.
			base.OnCreateControl ();

			AdjustLayout();
		}

        /// <summary>
        /// Adjust items' height in combo box
        /// Align ComboBox and Description box
        /// </summary>
		private void AdjustLayout()
		{
		    // For example, Font.Height 13 gives an item height of 14; if the designer height was
		    // 16, diff is -2, so the description box moves up 2 pixels and grows by 2, keeping its
		    // bottom edge fixed.
		    int newItemHeight = this.m_specificationComboBox.Font.Height + 1;  // set item height to text height + 1 pixel padding
			int diff = newItemHeight - this.m_specificationComboBox.ItemHeight;

			this.m_specificationComboBox.ItemHeight = newItemHeight;
			// The move and the resize cancel out at the bottom edge: the new Y plus the new height
			// equals the old Y plus the old height.
			this.m_descriptionGroupBox.Location = new Point( this.m_descriptionGroupBox.Location.X, m_descriptionGroupBox.Location.Y + diff);
			this.m_descriptionGroupBox.Height -= diff;
		}

        /// <summary>
		/// Handle the event of the font changed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		private void SpecificationItemFontChanged(object sender, System.EventArgs args)
		{
            // diff is measured against the current ItemHeight, so a repeat call with an unchanged
            // font gives diff 0 and moves nothing.
            AdjustLayout();
		}
    }
}
