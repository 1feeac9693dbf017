/*
 * Base control for pages shown either as a wizard step or as an editor tab, with separate titles
 * and descriptions for each mode, together with the state objects those pages share. A page gets
 * its WizardPage through SetWizardPage and its state through Context, whose setter calls the
 * OnContextChanged hook. Subclasses override OnWizardActivate, ValidatePage and
 * OnValidationFailed. Context holds the framework object, the extension and one flag for wizard or
 * editor mode. SpecContext adds flags and specifications for a report specification, and
 * ScheduleContext adds a schedule and a list of specifications.
 */
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Layout;

namespace Obrotro.CMI.ReportCentreExtension.UI.Wizard
{
    internal class EditorPage : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Null until SetWizardPage is called; while it is null, EnableNext does nothing.
        /// </summary>
        private WizardPage m_wizardPage;
        private string m_pageTitleWizard;
        private string m_pageTitleEditor;
        private string m_pageDescriptionWizard;
        private string m_pageDescriptionEditor;
        private string m_WizardPageStepDescription;        

        private Context m_Context;

        private System.ComponentModel.IContainer components;

        protected EditorPage()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
        }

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

        /// <summary>
        /// DefaultValue only guides the designer's serialization and reset; the field itself starts
        /// null until it is set.
        /// </summary>
        [Description("The title for the wizard page."),
        Category("Wizard"), Localizable(true),
        DefaultValue("Wizard title is not initialized")]
        public string PageTitleWizard
        {
            get
            {
                return m_pageTitleWizard;
            }

            set
            {
                m_pageTitleWizard = value;
            }
        }

        [Description("The title for the editor page."),
        Category("Editor"), Localizable(true),
        DefaultValue("Editor title is not set")]
        public string PageTitleEditor
        {
            get
            {
                return m_pageTitleEditor;
            }

            set
            {
                m_pageTitleEditor = value;
            }
        }

        [Description("The description for the wizard page."),
        Category("Wizard"), Localizable(true),
        DefaultValue("Description is not initialized")]
        public string PageDescriptionWizard
        {
            get
            {
                return m_pageDescriptionWizard;
            }

            set
            {
                m_pageDescriptionWizard = value;
            }
        }

        [Description("The step description for the wizard page."),
        Category("Wizard"), Localizable(true)]
        public string PageStepDescription
        {
            get
            {
                return m_WizardPageStepDescription;
            }

            set
            {
                m_WizardPageStepDescription = value;
            }
        }

        [Description("The description for the wizard page."),
        Category("Editor"), Localizable(true),
        DefaultValue("Description is not initialized")]
        public string PageDescriptionEditor
        {
            get
            {
                return m_pageDescriptionEditor;
            }

            set
            {
                m_pageDescriptionEditor = value;
            }
        }

        /// <summary>
        /// Browsable false and Hidden keep these run-time objects out of the property grid and out
        /// of designer-generated code.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public WizardPage WizardPage
        {
            get
            {
                return m_wizardPage;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Context Context
        {
            get
            {
                return m_Context;
            }
            // Stores first and then calls OnContextChanged, so subclasses see the new context when
            // they reload.
            set
            {
                m_Context = value;
                OnContextChanged();
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ScheduleContext ScheduleContext
        {
            get
            {
                // Null when the context is not a ScheduleContext, including when no context is
                // set.
                return m_Context as ScheduleContext;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SpecContext SpecContext
        {
            get
            {
                // Null when the context is not a SpecContext, including when no context is set.
                return m_Context as SpecContext;
            }
        }

        /// <summary>
        /// The sender is ignored; allow is passed straight to EnableNext.
        /// </summary>
        protected void AllowNavigation( object sender, bool allow )
        {
            EnableNext( allow );
        }

        protected void EnableNext( bool enable )
        {
            if ( null != m_wizardPage )
            {
                m_wizardPage.EnableNext( enable );
            }
        }

        public void SetWizardPage( WizardPage wizardPage )
        {
            m_wizardPage = wizardPage;
        }

        public virtual void OnWizardActivate()
        {
        }

        /// <summary>
        /// Accepts the page unless a subclass overrides it.
        /// </summary>
        public virtual bool ValidatePage()
        {
            return true;
        }

        public virtual void OnValidationFailed()
        {
        }

        /// <summary>
        /// Called by the Context setter after every assignment, even when the same object is
        /// assigned again.
        /// </summary>
        protected virtual void OnContextChanged()
        {
        }

        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(EditorPage));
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
            this.Name = "EditorPage";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
        }
    }

    /// <summary>
    /// Carries the state common to every page: the framework context object, the extension, and
    /// whether the pages are in the wizard.
    /// </summary>
    internal class Context
    {
        private object        m_FrameworkContext;
        private RCExtension   m_Extension;
        /// <summary>
        /// Starts false, so a new context counts as being in the editor.
        /// </summary>
        private bool          m_inWizard = false;

        public Context( object frameworkContext, RCExtension extension )
        {
            m_FrameworkContext = frameworkContext;
            m_Extension = extension;
        }

        public object FrameworkContext
        {
            get
            {
                return m_FrameworkContext;
            }
        }

        public RCExtension Extension
        {
            get
            {
                return m_Extension;
            }
        }

        public bool InWizard
        {
            get { return m_inWizard; }
            set	{ m_inWizard = value; }
        }

        /// <summary>
        /// The opposite view of m_inWizard; setting either property sets the other to its negation.
        /// </summary>
        public bool InEditor
        {
            get { return !m_inWizard; }
            set	{ m_inWizard = !value; }
        }
    }

    /// <summary>
    /// State for pages working on a report specification; the four flags start false and both
    /// specification fields start null.
    /// </summary>
    internal class SpecContext : Context
    {
        private bool m_viewJobs = false;
        private bool m_runNow = false;
        private bool m_newSpecification = false;
        private bool m_namedSpecification = false;
        private string m_wizardDefaultTitle;

        private ReportSpecification m_reportSpecification;
        /// <summary>
        /// Kept apart from m_reportSpecification; each is set only through its own property.
        /// </summary>
        private ReportSpecification m_theNewSpecification;

        public SpecContext( object frameworkContext, RCExtension extension ) : base( frameworkContext, extension )
		{
			m_viewJobs = false;
			m_runNow = false;
			m_newSpecification = false;
			m_namedSpecification = false;
		}

		public bool ViewJobs
		{
			get
			{
				return m_viewJobs;
			}
			set
			{
				m_viewJobs = value;
			}
		}

		public bool RunNow
		{
			get
			{
				return m_runNow;
			}
			set
			{
				m_runNow = value;
			}
		}

		public bool NewSpecification
		{
			get
			{
				return m_newSpecification;
			}
			set
			{
				m_newSpecification = value;
			}
		}

		public ReportSpecification TheNewSpecification
		{
			get
			{
				return m_theNewSpecification;
			}
			set
			{
				m_theNewSpecification = value;
			}
		}

		public bool NamedSpecification
		{
			get
			{
				return m_namedSpecification;
			}
			set
			{
				m_namedSpecification = value;
			}
		}

		public ReportSpecification Specification
		{
			get
			{
				return m_reportSpecification;
			}
			set
			{
				m_reportSpecification = value;
			}
		}

		public string WizardDefaultTitle
		{
			get
			{
				return m_wizardDefaultTitle;
			}
			set
			{
				m_wizardDefaultTitle = value;
			}
		}
	}

	internal class ScheduleContext : Context
	{
		private ReportSchedule m_reportSchedule;
        private string m_temporaryScheduleName;
        /// <summary>
        /// Null until Specifications is assigned; the constructor does not create it.
        /// </summary>
        private System.Collections.ArrayList m_specifications;
        

		public ScheduleContext( object frameworkContext, RCExtension extension, ReportSchedule reportSchedule ) : base( frameworkContext, extension )
		{
			m_reportSchedule = reportSchedule;
	    }

		public ReportSchedule Schedule
		{
			get
			{
				return m_reportSchedule;
			}
			set
			{
				m_reportSchedule = value;
			}
		}

        public ArrayList Specifications
        {
            get
            {
                return m_specifications;
            }
            set
            {
                m_specifications = value;
            }
        }
	}
}
