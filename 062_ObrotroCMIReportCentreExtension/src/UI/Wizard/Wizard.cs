namespace Obrotro.CMI.ReportCentreExtension.UI.Wizard {
	using System;
	using System.ComponentModel;
    using System.Windows.Forms;
    using System.Threading;

    using Obrotro.CMI.ReportCentre.Interface;
	using Obrotro.CMI.ReportCentreExtension.Localisation;
	using Obrotro.CMI.ReportCentreExtension.ReportGenerator;
	using Obrotro.CMI.ReportCentreExtension.UI.Wizard.Pages;
	using Obrotro.WinFormsControls.Forms;
    using Obrotro.WinFormsControls.Wizard;

    /// <summary>
    /// The wizard for collecting specification information.
    /// </summary>
	class Wizard : Obrotro.WinFormsControls.Wizard.WizardBase {

		private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Set to true if the wizard is opened for a quick reportType run.
        /// </summary>
		private bool m_RunImmediately;

        /// <summary>
        /// The editing context for the report, protects the invariants of the specification
        /// and ensures that any mutations are only applied through the wizard.
        /// </summary>
		private SpecContext m_Context;

        /// <summary>
        /// Initializes a new instance of the Wizard class.
        /// </summary>
		public Wizard() {
			InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the Wizard class with a specified context and reportType type.
        /// </summary>
        /// <param name="context">The editing context for the report.</param>
        /// <param name="reportType">The new reportType type.</param>
        /// <param name="runReportWizard">If true the wizard is opened for a quick reportType run.</param>
		public Wizard(SpecContext context, IReportType reportType, bool runReportWizard) : this() {
            // The context always gets a fresh specification, replacing any it held.
            m_Context = context;
            m_Context.Specification = new ReportSpecification();
            if (reportType != null)
            {
                m_Context.Specification.ReportType = reportType;
                // TheNewSpecification is set here only when the report type is known up front.
                context.TheNewSpecification = m_Context.Specification;
            }

			Title = m_Context.WizardDefaultTitle;

            // Pages are added in step order: report type choice, specification choice (run mode),
            // parameters placeholder, argument pages, publishing options, name, summary.
            if (reportType == null)
            {
                SelectReportType selectReportTypePage = new SelectReportType(m_Context, this);
                if (runReportWizard)
                    selectReportTypePage.PageDescriptionWizard = LocalisedString.Load("ReportCentre_Global_", "$Wizard_SelectReportTypePageDescription_GenerateReport");
                else
                    selectReportTypePage.PageDescriptionWizard = LocalisedString.Load("ReportCentre_Global_", "$Wizard_SelectReportTypePageDescription_GenerateSpec");
                AddWizardPage(new WizardPage(selectReportTypePage));
            
            }

            if (runReportWizard)
            {
                AddWizardPage(new WizardPage(new SelectSpecification(m_Context, this)));
            }
            if (runReportWizard || reportType == null)
            {
                // Marked as a placeholder. It is added in run mode or when the report type is
                // chosen later.
                WizardPage wizardPage = new WizardPage(new SetReportParameters(context));
                wizardPage.Placeholder = true;
                AddWizardPage(wizardPage);
            }

            if (reportType != null)
            {
                // Argument pages are built here only when the report type is given, one page per
                // control the marshaller yields.
                ReportTypePageMarshaller ccType = new ReportTypePageMarshaller(m_Context.Specification.ReportType);
                foreach (Control control in ccType.Pages)
                {
                    Arguments arguments = new Arguments(m_Context, control);
                    WizardPage argumentsPage = new WizardPage(arguments);
                    // Inside this block reportType is never null, so the indent of 3 applies only
                    // in run mode.
                    if (runReportWizard || reportType == null)
                        argumentsPage.PageStepIndent = 3;

                    AddWizardPage(argumentsPage);
                }
            }

            AddWizardPage(new WizardPage(new PublishingOptions(m_Context)));

            // Run mode takes an optional name, so an unnamed specification can still be run.
            if (runReportWizard)
        		AddWizardPage(new WizardPage(new OptionalSpecName(m_Context)));
            else
        		AddWizardPage(new WizardPage(new SpecName(m_Context, true)));

            Summary summary = new Summary(m_Context, !runReportWizard);
            if (runReportWizard)
                summary.PageDescriptionWizard = LocalisedString.Load("ReportCentre_Global_", "$Wizard_SummaryPageDescription_GenerateReport");
            else
                summary.PageDescriptionWizard = LocalisedString.Load("ReportCentre_Global_", "$Wizard_SummaryPageDescription_GenerateSpec");
            AddWizardPage(new WizardPage(summary));
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; 
        /// otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.Resources.ResourceManager resources = new 
                System.Resources.ResourceManager(typeof(Wizard));
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.ControlBox = false;
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "Wizard";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowHelp = false;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.Title = "";
            this.WizardSize = Obrotro.WinFormsControls.Wizard.WizardSize.Standard;
        }

        /// <summary>
        /// Validates the pages in the wizard when it is to be closed.
        /// </summary>
        /// <param name="sender">The originator of the event.</param>
        /// <param name="args">Details about the event.</param>
        protected override void u_finishButton_Click( object sender, EventArgs args ) {
			// Commits only when there are no pages or the current page accepts Finish, and the
			// report type validates. DialogResult is set after ValidatedAction returns, so a throw
			// there leaves the wizard open.
			if ((Pages.Count == 0) || CurrentPage.OnWizardFinish()) {
				if (IsValid) {
					ValidatedAction();
					DialogResult = DialogResult.OK;
				}
			}
		}

        /// <summary>
        /// Once the source of the state change from the wizard has validated true, then the wizard 
        /// must call back here to commit its results from the wizard.
        /// </summary>
        protected virtual void ValidatedAction() {

            // Optionally publish the new specification
            if (m_Context.NewSpecification && m_Context.NamedSpecification) {
                // Saved only when the specification is new and named, so an unnamed run-now
                // specification is never written.
                m_Context.Specification.SaveToFile();
            }

            // Should we run the new specification and display the results ?
            if (m_Context.RunNow) {
                if (!m_Context.NamedSpecification) {
					// An unnamed specification takes its report type name, so the job carries a
					// name.
					m_Context.Specification.Name = m_Context.Specification.ReportTypeName;
                }
                Job job = new Job(m_Context.Specification);
                job.Run();
                // Blocks the calling thread for one second (1000 ms) before the jobs view is
                // activated.
                Thread.Sleep(1000);

                // After a run the jobs view is shown; otherwise the specifications view is shown.
                m_Context.Extension.RCCeo.JobsViewTask.ActivateTask();
            } else {
                m_Context.Extension.RCCeo.SpecificationsViewTask.ActivateTask();
            }
        }

        /// <summary>
        /// Gets the validity of the wizard state.
        /// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected virtual bool IsValid {
			get {
				ValidationError validationError = null;

				// Reading this property can show a message box. A continuable error passes after
				// the warning, with no question asked. The specification's report type must be
				// set.
				validationError = m_Context.Specification.ReportType.Validate();

                if (validationError != null)
                {
                    CtxMessageBox.Show(validationError.Description, LocalisedString.Load("ReportCentre_Global_", "$MessageDialogCaption"), 
                        CtxButton.OK, MessageBoxIcon.Warning);
                    if (validationError.CanContinue)
                        validationError = null;
                }

				return (validationError == null);
			}
		}

        /// <summary>
        /// Gets or sets the RunImmediately flag.
        /// </summary>
		public bool RunImmediately {
			get { return m_RunImmediately; }
			set { m_RunImmediately = value; }
		}
	}
} 
