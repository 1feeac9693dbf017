/*
 * Lists the report types known to the librarian in a drop-down it draws itself, and when one is
 * picked builds a fresh report specification holding a new instance of that type. The wizard's
 * argument pages are then replaced with pages generated for the new report. The combo box is
 * filled on Load, choosing an item shows its localised description and resizes the description box
 * to fit, and validation keeps the user here when the chosen type needs discovery that has not
 * been run. Layout code ties the combo item height to its font and moves the description box by
 * the same amount.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.Reflection;
using System.Resources;

using Obrotro.CMI.ReportCentreExtension.Localisation;

using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.ReportCentreExtension.UI.Wizard.Pages
{
    /// <summary>
    /// The user selects the report type here.
    /// </summary>
    internal class SelectReportType : EditorPage
    {
        /// <summary>
        /// Used when we need to add new wizard pages
        /// </summary>
        protected Obrotro.WinFormsControls.Wizard.WizardBase m_wizard;

        #region Auto-generated policy code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ComboBox u_reportTypeComboBox;
        private System.Windows.Forms.Label u_reportTypeLabel;
        private System.Windows.Forms.GroupBox u_descriptionGroupBox;
        private Obrotro.WinFormsControls.Forms.TLabel u_descriptionLabel;

        #endregion

        /// <summary>
        /// Default constructor
        /// </summary>
        public SelectReportType()
        {
            // Call designer-generated stuff
            InitializeComponent();

            // Needs the controls created by InitializeComponent, and fits the description box to
            // the designer text before any report is chosen.
            ResizeDescription();
        }

        /// <summary>
        /// Construct with a context and the owning wizard
        /// </summary>
        public SelectReportType(Context context, Obrotro.WinFormsControls.Wizard.WizardBase wizard) : this()
        {
            // The chained this() call has already run InitializeComponent. AddWizardSteps and the
            // selection handler use m_wizard, so the page must be built through this constructor
            // before a report type is chosen.
            this.Context = context; // useful to have the context pointer here.
            m_wizard = wizard;
        }

        /// <summary>
        /// Load the ComboBox with a list of report types
        /// </summary>
        /// <remarks>
        /// We iterate over the list of available report types. To add a new report
        /// just write the report type including doing the attributes.
        /// </remarks>
        void LoadComboBox()
        {
            // Cleared first so that loading again does not add duplicate entries.
            u_reportTypeComboBox.Items.Clear();

            // loop over the available types. 
            foreach (Type nextType in CMOTypes.ReportType.Librarian.Instance.Types)
            {
                // Items hold localised names rather than types; the selection handler maps a name
                // back to its type by comparing against these same names, so if two types share a
                // name the first one listed wins.
                string name = Obrotro.CMI.ReportCentre.Interface.DescriptionAttribute.GetLocalisedName(nextType);

                u_reportTypeComboBox.Items.Add(name);

                // if the next one is selected then select it here
                if ((SpecContext.Specification.ReportType != null) && (SpecContext.Specification.ReportType.GetType() == nextType))
                {
                    // Setting SelectedItem raises SelectedIndexChanged, so preselecting here also
                    // runs the selection handler, which replaces the specification with a fresh
                    // one of the same type.
                    u_reportTypeComboBox.SelectedItem = name;
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container exists only if designer components were added, hence the null check.
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Enable the next button if we are being activated.
        /// </summary>
        public override void OnWizardActivate()
        {
            // Next is enabled on activation only if an item is already chosen, for example when
            // the user comes back to this page.
            base.EnableNext(u_reportTypeComboBox.SelectedItem != null);
        }

        /// <summary>
        /// Add the editorpages for the selected report to the wizard.
        /// </summary>
        /// <remarks>
        /// 1) If we already have editor pages for a report that belong here, remove them.
        /// We know they belong if they are of type Arguments.
        /// 2) Get the list of report pages for the current report.
        /// 3). Add these in their appropriate place in the sequence.
        /// </remarks>
        private void AddWizardSteps()
        {
            // index at which the report's own pages are inserted.
            int marshalledPageStartIndex = 0;
            // Pages are gathered first and removed after the loop, because removing them inside
            // the foreach would change the collection being enumerated.
            Obrotro.WinFormsControls.Wizard.CollectionOfWizardPage 
                marshalledPagesToRemove = new Obrotro.WinFormsControls.Wizard.CollectionOfWizardPage();
            // Stays false when no Arguments page exists; otherwise the Disabled flag of the last
            // Arguments page found is carried over to the new pages.
            bool disabledState = false;

            // 1) remove all existing pages.
            foreach (Obrotro.WinFormsControls.Wizard.WizardPage extWizardPage in m_wizard.Pages)
            {
                WizardPage nextPage = (WizardPage)extWizardPage;

                // is this the set parameters page. If so we know index everything after here down
                if (nextPage.EditorPage is SetReportParameters)
                {
                    // New pages go right after the parameters page, for example at indices 4, 5
                    // and so on when that page sits at index 3. With no such page the index stays
                    // 0 and the pages are added at the front.
                    marshalledPageStartIndex = m_wizard.Pages.IndexOf(nextPage) + 1;
                }

                // is it an arguments page
                if (nextPage.EditorPage is Arguments)
                {
                    // store the state of the arguments page since we use it on other pages.
                    disabledState = nextPage.Disabled;
                    // remove it
                    marshalledPagesToRemove.Add(nextPage);
                }
            }

            // removed the collected ones, but not in the foreach loop
            if (marshalledPagesToRemove.Count > 0)
            {
                foreach (Obrotro.WinFormsControls.Wizard.WizardPage removePage in marshalledPagesToRemove)
                {
                    WizardPage nextPage = (WizardPage)removePage;
                    m_wizard.RemoveWizardPage(nextPage);
                }
                // Steps are refreshed only when something was actually removed.
                m_wizard.UpdateButtonsAndSteps();
            }

            // 2) get the marshalling pages for this report.
            ReportTypePageMarshaller marshalledPages = new ReportTypePageMarshaller(this.SpecContext.Specification.ReportType);

            // add the pages in.
            foreach (Control nextMarshalledPage in marshalledPages.Pages)
            {
                // Each control supplied by the marshaller is wrapped in an Arguments editor page
                // bound to the current specification, then in a wizard page.
                Arguments nextArgument = new Arguments(this.SpecContext, nextMarshalledPage);
                WizardPage wizardarg = new WizardPage(nextArgument);

                // Indent 2 nests these steps under the parameters step in the step list.
                wizardarg.PageStepIndent = 2;
                wizardarg.Disabled = disabledState;

                // Advancing the index after each insert keeps the marshaller's order.
                m_wizard.AddWizardPage(marshalledPageStartIndex, wizardarg);
                marshalledPageStartIndex++;
            }

            m_wizard.UpdateButtonsAndSteps();
        }

        /// <summary>
        /// Resize the description box
        /// </summary>
        private void ResizeDescription()
        {
            // The gap between the top of the group box and the label.
            int gap = u_descriptionGroupBox.Height - u_descriptionLabel.Height;

            // Get the complete height of the text
            Graphics gfx = u_descriptionLabel.CreateGraphics();
            // Measuring with the label width gives the height of the wrapped text. For example, 40
            // pixels of text with a 14-pixel font gives 40 + 7 + 2 = 49, and the box becomes 49
            // plus the gap between box and label.
            SizeF fontSize = gfx.MeasureString(u_descriptionLabel.UText, u_descriptionLabel.Font, u_descriptionLabel.Width);

            // The height of the font in pixels.
            int pixelHeight = fontSize.ToSize().Height + u_descriptionLabel.Font.Height / 2;

            // Hack 2 to compensate for font metric differences in different languages.
            pixelHeight += 2;

            // resize the group box
            u_descriptionGroupBox.Height = pixelHeight + gap; 
        }

        /// <summary>
        /// Validate
        /// </summary>
        public override bool ValidatePage()
        {
            object chosen = u_reportTypeComboBox.SelectedItem;

            // The specification name is cleared on every validation.
            SpecContext.Specification.Name = "";
            
            // check that if we are selecting indirect practices or applications that discovery
            // has been run.
            bool discoveryRun = Context.Extension.DiscoveryHasBeenRun;

            // Reads the report type of the current specification, so it depends on a report type
            // having been chosen. Types marked with a selection-type attribute can be used only
            // after discovery has run.
            if (Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector.SelectionTypeAttribute.HasSelectionTypeAttribute(SpecContext.Specification.ReportType.GetType()) &&
                (discoveryRun == false))
            {
                CtxMessageBox.Show(
                    LocalisedString.Load("ReportCentre_Global_", "$Wizard_RequiresDiscovery"),
                    LocalisedString.Load("ReportCentre_Global_", "$MessageDialogCaption"),
                    CtxButton.OK, MessageBoxIcon.Hand
                    );
                // Returning false keeps the wizard on this page.
                return false;
            }

            return true;
        }

        private void SelectReportType_Load(object sender, EventArgs e)
        {
            // Runs on Load, after the constructor has set the context, so SpecContext can be read
            // while the list is filled.
            LoadComboBox();
        }

        private void u_reportTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // set the description.
            string chosen = u_reportTypeComboBox.SelectedItem as string;

            // The chosen string is matched against each type's localised name to find the type it
            // came from.
            foreach (Type nextReportType in CMOTypes.ReportType.Librarian.Instance.Types)
            {
                // match it
                if (chosen == Obrotro.CMI.ReportCentre.Interface.DescriptionAttribute.GetLocalisedName(nextReportType))
                {
                    u_descriptionLabel.UText = Obrotro.CMI.ReportCentre.Interface.DescriptionAttribute.GetLocalisedDescription(nextReportType);
                    // The label takes the group box caption as its accessible name.
                    u_descriptionLabel.AccessibleName = u_descriptionGroupBox.Text;

                    // do the resize based on the report type
                    ResizeDescription();

                    // enable the next button
                    EnableNext(true);

                    // set the wait cursor
                    Cursor.Current = Cursors.WaitCursor;

                    // we need a new specification
                    u_descriptionGroupBox.Visible = false;
                    // Every selection starts a new specification, which drops any settings made
                    // for the previously chosen report. The report type is created through its
                    // public parameterless constructor; if it has none, GetConstructor returns
                    // null and the Invoke call throws.
                    SpecContext.Specification = new ReportSpecification();
                    SpecContext.Specification.ReportType = nextReportType.GetConstructor(System.Type.EmptyTypes).Invoke(null) as Obrotro.CMI.ReportCentre.Interface.IReportType;
                    // TheNewSpecification refers to the same object as Specification.
                    SpecContext.TheNewSpecification = SpecContext.Specification;

                    // Must come after ReportType is assigned, because the page marshaller is built
                    // from it.
                    AddWizardSteps();
                    // The title combines the default wizard title with the new report type's name.
                    m_wizard.Title = LocalisedString.Load("ReportCentre_Global_", "$Wizard_CompositeTitle", SpecContext.WizardDefaultTitle, SpecContext.Specification.ReportTypeName);
                    m_wizard.UpdateButtonsAndSteps();

                    u_descriptionGroupBox.Visible = true;
                    
                    // restore the cursor
                    Cursor.Current = Cursors.Default;

                    // Stops at the first matching name.
                    break;
                }
            }
        }

        private void u_reportTypeComboBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            // highlight colours
            Brush backgroundColor, foreGroundColor;

            // A focused item is drawn in the system highlight colours; every other item uses the
            // combo box's own colours.
            if ((e.State & DrawItemState.Focus) == 0)
            {
                backgroundColor = new SolidBrush(u_reportTypeComboBox.BackColor);
                foreGroundColor = new SolidBrush(u_reportTypeComboBox.ForeColor);
            }
            else
            {
                backgroundColor = new SolidBrush(SystemColors.Highlight);
                foreGroundColor = new SolidBrush(SystemColors.HighlightText);
            }

            // do a fill
            string value = null;
            // Index -1 is the closed box with no selection; it shows a localised prompt, which
            // also becomes the accessible name until an item is drawn.
            if (e.Index == -1)
            {
                value = LocalisedString.Load("ReportCentre_Global_", "$SelectReportType");

                u_reportTypeComboBox.AccessibleName = value;
            }
            else
            {
                // For a real item, the drawn text is the stored localised name.
                value = u_reportTypeComboBox.Items[e.Index].ToString();

                u_reportTypeComboBox.AccessibleName = string.Empty;
            }

            // The background is filled before the text so that earlier drawing in the item bounds
            // is covered.
            e.Graphics.FillRectangle(backgroundColor, e.Bounds);

            // draw the content excplicitly rather that relying on DrawStyle.OwnerDrawVariable as that
            // uses the passed bounding size but *doesn't* draw the text right.
            e.Graphics.DrawString(value, u_reportTypeComboBox.Font, foreGroundColor, new System.Drawing.Point(2, e.Bounds.Y));

            // clean up
            backgroundColor.Dispose(); backgroundColor = null;
            // New brushes are made on every draw, so both are disposed here.
            foreGroundColor.Dispose(); foreGroundColor = null;
        }

        private void ListItemFontChanged(object sender, EventArgs e)
        {
            // A font change alters the item height, so the layout is worked out again.
            AdjustLayout();
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // Layout is adjusted once the control exists, after the base handling.
            AdjustLayout();
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
		System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SelectReportType));
		this.u_reportTypeComboBox = new System.Windows.Forms.ComboBox();
		this.u_reportTypeLabel = new System.Windows.Forms.Label();
		this.u_descriptionGroupBox = new System.Windows.Forms.GroupBox();
		this.u_descriptionLabel = new Obrotro.WinFormsControls.Forms.TLabel();
		this.u_descriptionGroupBox.SuspendLayout();
		this.SuspendLayout();
		// 
		// u_reportTypeComboBox
		// 
		this.u_reportTypeComboBox.AccessibleDescription = resources.GetString("u_reportTypeComboBox.AccessibleDescription");
		this.u_reportTypeComboBox.AccessibleName = resources.GetString("u_reportTypeComboBox.AccessibleName");
		this.u_reportTypeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_reportTypeComboBox.Anchor")));
		this.u_reportTypeComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_reportTypeComboBox.BackgroundImage")));
		this.u_reportTypeComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_reportTypeComboBox.Dock")));
		this.u_reportTypeComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
		this.u_reportTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.u_reportTypeComboBox.Enabled = ((bool)(resources.GetObject("u_reportTypeComboBox.Enabled")));
		this.u_reportTypeComboBox.Font = ((System.Drawing.Font)(resources.GetObject("u_reportTypeComboBox.Font")));
		this.u_reportTypeComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_reportTypeComboBox.ImeMode")));
		this.u_reportTypeComboBox.IntegralHeight = ((bool)(resources.GetObject("u_reportTypeComboBox.IntegralHeight")));
		this.u_reportTypeComboBox.ItemHeight = ((int)(resources.GetObject("u_reportTypeComboBox.ItemHeight")));
		this.u_reportTypeComboBox.Location = ((System.Drawing.Point)(resources.GetObject("u_reportTypeComboBox.Location")));
		this.u_reportTypeComboBox.MaxDropDownItems = ((int)(resources.GetObject("u_reportTypeComboBox.MaxDropDownItems")));
		this.u_reportTypeComboBox.MaxLength = ((int)(resources.GetObject("u_reportTypeComboBox.MaxLength")));
		this.u_reportTypeComboBox.Name = "u_reportTypeComboBox";
		this.u_reportTypeComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_reportTypeComboBox.RightToLeft")));
		this.u_reportTypeComboBox.Size = ((System.Drawing.Size)(resources.GetObject("u_reportTypeComboBox.Size")));
		this.u_reportTypeComboBox.TabIndex = ((int)(resources.GetObject("u_reportTypeComboBox.TabIndex")));
		this.u_reportTypeComboBox.Text = resources.GetString("u_reportTypeComboBox.Text");
		this.u_reportTypeComboBox.Visible = ((bool)(resources.GetObject("u_reportTypeComboBox.Visible")));
		this.u_reportTypeComboBox.FontChanged += new System.EventHandler(this.ListItemFontChanged);
		this.u_reportTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.u_reportTypeComboBox_SelectedIndexChanged);
		this.u_reportTypeComboBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.u_reportTypeComboBox_DrawItem);
		// 
		// u_reportTypeLabel
		// 
		this.u_reportTypeLabel.AccessibleDescription = resources.GetString("u_reportTypeLabel.AccessibleDescription");
		this.u_reportTypeLabel.AccessibleName = resources.GetString("u_reportTypeLabel.AccessibleName");
		this.u_reportTypeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_reportTypeLabel.Anchor")));
		this.u_reportTypeLabel.AutoSize = ((bool)(resources.GetObject("u_reportTypeLabel.AutoSize")));
		this.u_reportTypeLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_reportTypeLabel.Dock")));
		this.u_reportTypeLabel.Enabled = ((bool)(resources.GetObject("u_reportTypeLabel.Enabled")));
		this.u_reportTypeLabel.Font = ((System.Drawing.Font)(resources.GetObject("u_reportTypeLabel.Font")));
		this.u_reportTypeLabel.Image = ((System.Drawing.Image)(resources.GetObject("u_reportTypeLabel.Image")));
		this.u_reportTypeLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_reportTypeLabel.ImageAlign")));
		this.u_reportTypeLabel.ImageIndex = ((int)(resources.GetObject("u_reportTypeLabel.ImageIndex")));
		this.u_reportTypeLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_reportTypeLabel.ImeMode")));
		this.u_reportTypeLabel.Location = ((System.Drawing.Point)(resources.GetObject("u_reportTypeLabel.Location")));
		this.u_reportTypeLabel.Name = "u_reportTypeLabel";
		this.u_reportTypeLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_reportTypeLabel.RightToLeft")));
		this.u_reportTypeLabel.Size = ((System.Drawing.Size)(resources.GetObject("u_reportTypeLabel.Size")));
		this.u_reportTypeLabel.TabIndex = ((int)(resources.GetObject("u_reportTypeLabel.TabIndex")));
		this.u_reportTypeLabel.Text = resources.GetString("u_reportTypeLabel.Text");
		this.u_reportTypeLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_reportTypeLabel.TextAlign")));
		this.u_reportTypeLabel.Visible = ((bool)(resources.GetObject("u_reportTypeLabel.Visible")));
		// 
		// u_descriptionGroupBox
		// 
		this.u_descriptionGroupBox.AccessibleDescription = resources.GetString("u_descriptionGroupBox.AccessibleDescription");
		this.u_descriptionGroupBox.AccessibleName = resources.GetString("u_descriptionGroupBox.AccessibleName");
		this.u_descriptionGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_descriptionGroupBox.Anchor")));
		this.u_descriptionGroupBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_descriptionGroupBox.BackgroundImage")));
		this.u_descriptionGroupBox.Controls.Add(this.u_descriptionLabel);
		this.u_descriptionGroupBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_descriptionGroupBox.Dock")));
		this.u_descriptionGroupBox.Enabled = ((bool)(resources.GetObject("u_descriptionGroupBox.Enabled")));
		this.u_descriptionGroupBox.Font = ((System.Drawing.Font)(resources.GetObject("u_descriptionGroupBox.Font")));
		this.u_descriptionGroupBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_descriptionGroupBox.ImeMode")));
		this.u_descriptionGroupBox.Location = ((System.Drawing.Point)(resources.GetObject("u_descriptionGroupBox.Location")));
		this.u_descriptionGroupBox.Name = "u_descriptionGroupBox";
		this.u_descriptionGroupBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_descriptionGroupBox.RightToLeft")));
		this.u_descriptionGroupBox.Size = ((System.Drawing.Size)(resources.GetObject("u_descriptionGroupBox.Size")));
		this.u_descriptionGroupBox.TabIndex = ((int)(resources.GetObject("u_descriptionGroupBox.TabIndex")));
		this.u_descriptionGroupBox.TabStop = false;
		this.u_descriptionGroupBox.Text = resources.GetString("u_descriptionGroupBox.Text");
		this.u_descriptionGroupBox.Visible = ((bool)(resources.GetObject("u_descriptionGroupBox.Visible")));
		// 
		// u_descriptionLabel
		// 
		this.u_descriptionLabel.AccessibleDescription = resources.GetString("u_descriptionLabel.AccessibleDescription");
		this.u_descriptionLabel.AccessibleName = resources.GetString("u_descriptionLabel.AccessibleName");
		this.u_descriptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_descriptionLabel.Anchor")));
		this.u_descriptionLabel.AutoScroll = ((bool)(resources.GetObject("u_descriptionLabel.AutoScroll")));
		this.u_descriptionLabel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_descriptionLabel.AutoScrollMargin")));
		this.u_descriptionLabel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_descriptionLabel.AutoScrollMinSize")));
		this.u_descriptionLabel.BackColor = System.Drawing.SystemColors.Control;
		this.u_descriptionLabel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_descriptionLabel.BackgroundImage")));
		this.u_descriptionLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_descriptionLabel.Dock")));
		this.u_descriptionLabel.Enabled = ((bool)(resources.GetObject("u_descriptionLabel.Enabled")));
		this.u_descriptionLabel.Font = ((System.Drawing.Font)(resources.GetObject("u_descriptionLabel.Font")));
		this.u_descriptionLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_descriptionLabel.ImeMode")));
		this.u_descriptionLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
		this.u_descriptionLabel.Location = ((System.Drawing.Point)(resources.GetObject("u_descriptionLabel.Location")));
		this.u_descriptionLabel.MultiLine = true;
		this.u_descriptionLabel.Name = "u_descriptionLabel";
		this.u_descriptionLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_descriptionLabel.RightToLeft")));
		this.u_descriptionLabel.Size = ((System.Drawing.Size)(resources.GetObject("u_descriptionLabel.Size")));
		this.u_descriptionLabel.TabIndex = ((int)(resources.GetObject("u_descriptionLabel.TabIndex")));
		this.u_descriptionLabel.TruncatedToolTipText = resources.GetString("u_descriptionLabel.TruncatedToolTipText");
		this.u_descriptionLabel.UnTruncatedToolTipText = resources.GetString("u_descriptionLabel.UnTruncatedToolTipText");
		this.u_descriptionLabel.UText = resources.GetString("u_descriptionLabel.UText");
		this.u_descriptionLabel.Visible = ((bool)(resources.GetObject("u_descriptionLabel.Visible")));
		// 
		// SelectReportType
		// 
		this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
		this.AccessibleName = resources.GetString("$this.AccessibleName");
		this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
		this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
		this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
		this.BackColor = System.Drawing.SystemColors.Control;
		this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
		this.Controls.Add(this.u_descriptionGroupBox);
		this.Controls.Add(this.u_reportTypeLabel);
		this.Controls.Add(this.u_reportTypeComboBox);
		this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
		this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
		this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
		this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
		this.Name = "SelectReportType";
		this.PageDescriptionEditor = resources.GetString("$this.PageDescriptionEditor");
		this.PageDescriptionWizard = resources.GetString("$this.PageDescriptionWizard");
		this.PageStepDescription = resources.GetString("$this.PageStepDescription");
		this.PageTitleEditor = resources.GetString("$this.PageTitleEditor");
		this.PageTitleWizard = resources.GetString("$this.PageTitleWizard");
		this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
		this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
		this.Load += new System.EventHandler(this.SelectReportType_Load);
		this.u_descriptionGroupBox.ResumeLayout(false);
		this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Adjust the list items and the description to the combo box font
        /// </summary>
        private void AdjustLayout()
        {
            // Adjust the items in the list to the font height
            int newHeight = u_reportTypeComboBox.Font.Height + 1;
            // For example, with a font height of 15 the new item height is 16; if the old one was
            // 13, the increment is 3.
            int increment = newHeight - u_reportTypeComboBox.ItemHeight;
            u_reportTypeComboBox.ItemHeight = newHeight;

            // Shift the description elements
            u_descriptionGroupBox.Location = new Point(u_descriptionGroupBox.Location.X, u_descriptionGroupBox.Location.Y + increment);
            // The box moves down and shrinks by the same increment, so its bottom edge stays in
            // place; a negative increment moves it up and makes it taller.
            u_descriptionGroupBox.Height -= increment;
        }
    }
}
