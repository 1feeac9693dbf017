using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.CmiLib.CustomControls.PropertyEditor
{
    /// <summary>
    /// A page of a property dialog or of a wizard. The dialog calls PageActivate when the page is
    /// shown and PageValidate before it is left; a page that returns false stays.
    /// </summary>
    public class PageBase : UserControl, IEditorPage
    {
        private string m_pageID;
        private string m_parentPageID;
        private string m_propertyPageTitle = string.Empty;
        private string m_propertyPageDescription = string.Empty;
        private string m_wizardHeaderDescription = string.Empty;
        private string m_wizardPageDescription = string.Empty;
        private string m_wizardPageTitle = string.Empty;
        private string m_wizardStepCaption = string.Empty;
        private EditorSize m_parentSize = EditorSize.Medium;
        private int m_pagePriority;
        private int m_pageStepIndent;
        private bool m_subSectionHeader;
        private bool m_disposeOnClose = true;
        private bool m_isDirty;
        private IEditorBase m_hostDialog;

        public PageBase()
            : this(null, null)
        {
        }

        public PageBase(string pageId)
            : this(null, pageId)
        {
        }

        /// <summary>A page shown below the page with the parent id in a property dialog's tree.</summary>
        public PageBase(string parentPageId, string pageId)
        {
            m_parentPageID = parentPageId;
            m_pageID = pageId ?? Guid.NewGuid().ToString();
            Size = new Size(456, 300);
        }

        /// <summary>Raised when IsDirty changes.</summary>
        public event EventHandler DirtyChanged;

        [Browsable(false)]
        public string PageID
        {
            get { return m_pageID; }
            set { m_pageID = value; }
        }

        [Browsable(false)]
        public string ParentPageID
        {
            get { return m_parentPageID; }
            set { m_parentPageID = value; }
        }

        [Localizable(true)]
        public string PropertyPageTitle
        {
            get { return m_propertyPageTitle; }
            set { m_propertyPageTitle = value ?? string.Empty; }
        }

        [Localizable(true)]
        public string PropertyPageDescription
        {
            get { return m_propertyPageDescription; }
            set { m_propertyPageDescription = value ?? string.Empty; }
        }

        [Localizable(true)]
        public string WizardHeaderDescription
        {
            get { return m_wizardHeaderDescription; }
            set { m_wizardHeaderDescription = value ?? string.Empty; }
        }

        [Localizable(true)]
        public string WizardPageDescription
        {
            get { return m_wizardPageDescription; }
            set { m_wizardPageDescription = value ?? string.Empty; }
        }

        [Localizable(true)]
        public string WizardPageTitle
        {
            get { return m_wizardPageTitle; }
            set { m_wizardPageTitle = value ?? string.Empty; }
        }

        /// <summary>The page's name in a wizard's list of steps.</summary>
        [Localizable(true)]
        public string WizardStepCaption
        {
            get { return m_wizardStepCaption; }
            set { m_wizardStepCaption = value ?? string.Empty; }
        }

        /// <summary>The size of dialog the page needs.</summary>
        public EditorSize ParentSize
        {
            get { return m_parentSize; }
            set { m_parentSize = value; }
        }

        /// <summary>Orders the pages of a property dialog: lower comes first.</summary>
        public int PagePriority
        {
            get { return m_pagePriority; }
            set { m_pagePriority = value; }
        }

        /// <summary>How far the page's caption is indented in a wizard's list of steps.</summary>
        public int PageStepIndent
        {
            get { return m_pageStepIndent; }
            set { m_pageStepIndent = value; }
        }

        /// <summary>Whether the page heads a section of the steps that follow it in a wizard's list of steps.</summary>
        public bool SubSectionHeader
        {
            get { return m_subSectionHeader; }
            set { m_subSectionHeader = value; }
        }

        /// <summary>Whether the dialog disposes of the page when it closes.</summary>
        [Browsable(false)]
        public bool DisposeOnClose
        {
            get { return m_disposeOnClose; }
            set { m_disposeOnClose = value; }
        }

        /// <summary>Whether the page holds changes not yet applied; setting it enables the dialog's Apply.</summary>
        [Browsable(false)]
        public virtual bool IsDirty
        {
            get { return m_isDirty; }
            set
            {
                bool changed = m_isDirty != value;
                m_isDirty = value;
                if (value && m_hostDialog != null)
                {
                    m_hostDialog.EnableButton(EditorButton.Apply, true);
                }
                if (changed && DirtyChanged != null)
                {
                    DirtyChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>The dialog that shows the page, or null before it is added to one.</summary>
        [Browsable(false)]
        public IEditorBase HostDialog
        {
            get { return m_hostDialog; }
        }

        public void SetParent(IEditorBase host)
        {
            m_hostDialog = host;
        }

        /// <summary>Called when the page is shown, with how it was reached.</summary>
        public virtual void PageActivate(EditorNavigation navigation)
        {
        }

        /// <summary>Called before the page is left; false keeps the page.</summary>
        public virtual bool PageValidate(EditorNavigation navigation)
        {
            return true;
        }

        /// <summary>Puts the focus on the page's first control.</summary>
        public virtual void SetPageFocus()
        {
            SelectNextControl(null, true, true, true, false);
        }

        /// <summary>Called when help is asked for on the page.</summary>
        public virtual void OnHelp(HelpEventArgs helpEvent)
        {
            base.OnHelpRequested(helpEvent);
        }

        protected override void OnHelpRequested(HelpEventArgs hevent)
        {
            OnHelp(hevent);
        }

        public override string ToString()
        {
            return m_wizardPageTitle.Length > 0 ? m_wizardPageTitle : m_propertyPageTitle;
        }
    }
}
