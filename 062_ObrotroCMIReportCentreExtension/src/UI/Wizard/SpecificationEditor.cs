namespace Obrotro.CMI.ReportCentreExtension.UI.Wizard {
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Obrotro.CMI.ReportCentre.Interface;
	using Obrotro.CMI.ReportCentreExtension.Localisation;
	using Obrotro.CMI.ReportCentreExtension.UI.Wizard.Pages;
    using Obrotro.WinFormsControls.Forms;


    /// <summary>
    /// A tabbed editor for an existing report specification.
    /// </summary>
    class SpecificationEditor : TabEditor {

        /// <summary>
        /// The context within which this object is running.
        /// </summary>
        protected SpecContext m_Context;

        /// <summary>
        /// Designer container of this class, disposed here, while TabEditor disposes its own.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Initializes a new instance of the SpecificationEditor class.
        /// </summary>
        public SpecificationEditor() {
			InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the SpecificationEditor class
        /// with a specified context.
        /// </summary>
        /// <remarks>Builds the tab control for the specification editor
        /// with the standard set of tabs.</remarks>
        /// <param name="ctx">The context within which this object is
        /// running.</param>
        public SpecificationEditor(SpecContext ctx) : this() {
            // A context is required, because its Specification is read at once for the title and
            // the report type's tabs.
            if (ctx == null) {
                throw new ArgumentNullException();
            }

			m_Context = ctx; 

			this.Text = LocalisedString.Load("ReportCentre_Global_", "$Wizard_TabEditorTitle", 
				m_Context.Specification.Name);

			// Tab order is one Arguments tab per control the marshaller yields for the report
			// type, then publishing options, name and summary.
			ReportTypePageMarshaller ccType =
				new ReportTypePageMarshaller(m_Context.Specification.ReportType);
            foreach (Control control in ccType.Pages) {
                AddPage(new Arguments(m_Context, control));
            }
                
            AddPage(new PublishingOptions(m_Context));
            AddPage(new SpecName(m_Context, false));
            AddPage(new Summary(m_Context, false));
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; 
        /// otherwise, false.
        /// </param>
        protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.Resources.ResourceManager resources = new 
                System.Resources.ResourceManager(typeof(SpecificationEditor));
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "SpecificationEditor";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
        }
        /// <summary>
        /// Must be run on final closure of the dialog, it sanity checks the state of the
        /// pages within the form and assuming all is well commits the new values.
        /// </summary>
        protected override void OnAccept() {
			// The selected tab is checked first, since the others were checked when they were
			// left.
			if (!SelectedEditorPage.ValidatePage()) {
				SelectedEditorPage.OnValidationFailed();
				return;
            }

            ValidationError validationError = null;

            if (m_Context.Specification != null)
            {
                // Checks the report type as a whole, which can find a problem on a tab other than
                // the selected one.
                validationError = m_Context.Specification.ReportType.Validate();

                if (validationError != null)
                {
                    bool foundProblem = false;

                    if (validationError.InvalidProperty != null)
                    {
                        // The invalid property's category attribute names the category type whose
                        // Arguments tab holds it. Without the attribute, no tab is looked up.
                        ArgumentCategoryAttribute category = validationError.InvalidProperty.Attributes[typeof(ArgumentCategoryAttribute)] 
                            as ArgumentCategoryAttribute;

                        if (category != null)
                        {
                            Type categoryType = category.Category;
                            foreach (System.Windows.Forms.TabPage tabPage in TabControl.TabPages)
                            {
                                TabPage currentTabPage = tabPage.Controls[0] as TabPage;
                                EditorPage currentPageEditor = currentTabPage.EditorPage;

                                // This is an exact type match, so pages of any other type,
                                // including types derived from Arguments, are skipped.
                                if (currentPageEditor.GetType().Equals(typeof (Arguments)))
                                {
                                    // go over argument tabs and find the one with the right category.
                                    Arguments args = currentPageEditor as Arguments;
                                    // A tab matches when its category is of that type, or is a
                                    // DefaultPage wrapping a category of that type. The first
                                    // match ends the search.
                                    if (categoryType.Equals(args.Category.GetType()))
                                    {
                                        // check if it is the current tab, or change to the right tab.
                                        if (currentPageEditor.Equals(SelectedEditorPage))
                                        {
                                            // foundProblem is set only when the faulty tab is
                                            // already on screen.
                                            foundProblem = true;
                                        }
                                        else
                                        {
                                            // Changing tab raises Deselecting, which passes
                                            // because the selected page validated above. Focusing
                                            // the target tab raises Enter, which activates its
                                            // page.
                                            TabControl.SelectedTab = tabPage;
                                            tabPage.Focus();
                                        }
                                        break;
                                    }
                                    else if (args.Category.GetType().Equals(typeof(DefaultPage)) && categoryType.Equals(((args.Category as DefaultPage).Category).GetType()))
                                    {
                                        // check if it is the current tab, or change to the right tab.
                                        if (currentPageEditor.Equals(SelectedEditorPage))
                                        {
                                            foundProblem = true;
                                        }
                                        else
                                        {
                                            TabControl.SelectedTab = tabPage;
                                            tabPage.Focus();
                                        }
                                        break;
                                    }


                                }
                            }
                        }
                    }

                    // For a continuable error, the user is asked only when the faulty tab was not
                    // already selected. Otherwise the error is dropped and the save goes ahead.
                    if (validationError.CanContinue)
                    {
                        if (!foundProblem)
                        {
                            CtxButton choice = CtxMessageBox.Show(validationError.Description + "\n\n" + LocalisedString.Load("ReportCentre_Error_", "$AskContinue"),
                                LocalisedString.Load("ReportCentre_Global_", "$MessageDialogCaption"), CtxButton.YesNo,
                                CtxButton.No, MessageBoxIcon.Warning);
                            // No is the default button. Only a Yes answer clears the error, so only
                            // Yes saves and closes.
                            if (choice == CtxButton.Yes)
                                validationError = null;
                        }
                        else
                        {
                            validationError = null;
                        }
                    }
                    else
                    {
                        // A blocking error is only shown, and the dialog stays open, on the faulty
                        // tab if one was found.
                        CtxMessageBox.Show(validationError.Description, LocalisedString.Load("ReportCentre_Global_", "$MessageDialogCaption"),
                            CtxButton.OK, MessageBoxIcon.Warning);
                    }
                }
            }

            if (validationError == null)
            {
                // Saved before DialogResult is set, so a throwing SaveToFile leaves the dialog
                // open.
                m_Context.Specification.SaveToFile();
                DialogResult = DialogResult.OK;
                Close();
            }
            
        }

	}
}
