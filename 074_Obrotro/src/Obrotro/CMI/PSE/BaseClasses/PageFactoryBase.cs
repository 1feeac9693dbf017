using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.PSE.Assembly;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.CommonUI.Controls;
using Obrotro.CMI.PSE.Core.ServiceManager;
using ServiceManager = Obrotro.CMI.PSE.Core.ServiceManager;

namespace Obrotro.CMI.PSE.BaseClasses
{
    /// <summary>Generically setup a list of pages, creating those pages that need to be
    /// created.  Very basic in nature because there is no way for a page to easily
    /// tell the factory what it needs to get instantiated.  Pages can either be
    /// instantiated explicitly by the factory or using the dynamic (hook from the
    /// parent) mechanism.  The benefit of using a factory is not being in charge
    /// of the pages object.  Consumers should be able to cache these page, which
    /// is OK since pages are stateless.</summary>
    public abstract class PageFactoryBase
    {
        #region Member Variables

        /// <summary>Maintain the list of pages.</summary>
        List<PageBase> m_pages;

        /// <summary>Protect the list of pages.</summary>
        ReadOnlyCollection<PageBase> m_pages_ro;

        /// <summary>The category pages for which pages have been seen.
        /// These will be created as needed, even if no child pages are created
        /// below the category.</summary>
        Dictionary<string, CategoryPageBase> m_pendingCategoryPages;

        /// <summary>Create and store the step indents.</summary>
        Dictionary<string, int> m_pageIndents;

        /// <summary>Member variable to store the property editor.</summary>
        IPropertyDialog m_editor;

        /// <summary>
        /// Only the wizard constructor sets this cache, so AddPage(Type) and GetPage work only on a
        /// factory built that way.
        /// </summary>
        readonly IDictionary<Type, ValidatingPageBase> m_pageCache;

        #endregion Member Variables

        /// <summary>
        /// This model is passed to CanIncludePage and assigned to every page that is added.
        /// </summary>
        protected abstract PropertyModelBase DataModel { get; }

        /// <summary>Construct page list for a property dialog; it is left to derived
        /// class to create the contents of the list.</summary>
        protected PageFactoryBase(IPropertyDialog editor)
        {
            // A non-null editor selects property dialog mode: pages are handed to the editor, and
            // already-present page IDs are skipped.
            m_editor = editor;
        }

        /// <summary>Construct page list for a wizard; it is left to derived class
        /// to create the contents of the list.</summary>
        protected PageFactoryBase(IDictionary<Type, ValidatingPageBase> pageCache)
        {
            // The editor stays null here, which selects wizard mode: pages get step indents, and
            // category pages become header pages in the list.
            m_pageCache = pageCache;
        }

        #region Properties

        /// <summary>Return the list of pages.</summary>
        public ReadOnlyCollection<PageBase> Pages
        {
            get
            {
                // Built once, on first read. All the collections must exist before CreatePages
                // runs, because AddPage and AddCategoryPage write into them.
                if (m_pages == null)
                {
                    ServiceManager.Services.Tracer.Main.Info("PageFactoryBase.get_Pages creating pages");

                    // Prepare the result list.
                    m_pages = new List<PageBase>();
                    // The wrapper is a view over m_pages, so pages that CreatePages adds
                    // afterwards show through it.
                    m_pages_ro = new ReadOnlyCollection<PageBase>(m_pages);

                    // Create the pending category pages.
                    m_pendingCategoryPages = new Dictionary<string, CategoryPageBase>();

                    // Create step indentation state.
                    m_pageIndents = new Dictionary<string, int>();

                    // Create the page controls.
                    CreatePages();
                }

                return m_pages_ro;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>Add a page to the wizard or property dialog; only if it is
        /// compatible with the current edition/version.  Unsupported pages will
        /// be represented by an "unsupported" page.  Pages are created on demand and
        /// cached to avoid creating them again next time their containing Task is launched.</summary>
        protected CategoryPageBase AddCategoryPage(CategoryPageBase page)
        {
            // Check for null.
            if (page == null)
            {
                throw new ArgumentNullException("page");
            }

            // Fall through.
            return AddCategoryPage(page.ParentPageId, page);
        }

        /// <summary>Add a page to the wizard or property dialog; only if it is
        /// compatible with the current edition/version.  Unsupported pages will
        /// be represented by an "unsupported" page.  The parent page is determined
        /// by the explicit, parent page ID.</summary>
        protected CategoryPageBase AddCategoryPage(string parentPageId, CategoryPageBase page)
        {
            // Check for null.
            if (page == null)
            {
                throw new ArgumentNullException("page");
            }

            // Store the parent page's ID
            page.ParentPageId = parentPageId;

            // Delay the processing if this is a property dialog
            if (m_editor == null || !m_editor.ContainsPage(page.PageId))
            {
                // Category pages are only queued here. They are emitted when an added page names
                // them as parent, so a category no page reaches is never shown. A duplicate PageId
                // makes Dictionary.Add throw.
                m_pendingCategoryPages.Add(page.PageId, page);
            }

            // The same instance is returned so that callers can keep it and read its PageId for
            // child pages.
            return page;
        }

        /// <summary>Add a page to the wizard or property dialog; only if it is
        /// compatible with the current edition/version.  Unsupported pages will
        /// be represented by an "unsupported" page.  The parent page is determined
        /// by the dynamic page hookup mechanism in the PSE framework.  Pages are created on demand and
        /// cached to avoid creating them again next time their containing Task is launched.</summary>
        protected void AddPage(ValidatingPageBase page)
        {
            if (page == null) throw new ArgumentNullException("page");
            // This uses the page's own parent ID; a null value falls back to DynamicParentId in
            // the overload.
            AddPage(page.ParentPageID, page);
        }

        /// <summary>Add a page to the wizard or property dialog; only if it is
        /// compatible with the current edition/version.  Unsupported pages will
        /// be represented by an "unsupported" page.  The parent page is determined
        /// by the dynamic page hookup mechanism in the PSE framework.  Pages are created on demand and
        /// cached to avoid creating them again next time their containing Task is launched.</summary>
        protected void AddPage(Type pageType)
        {
            // In wizard mode the cached instance is reused, so the same page object comes back on
            // every launch.
            AddPage(GetPage(pageType));
        }

        /// <summary>Add a page to the wizard or property dialog; only if it is
        /// compatible with the current edition/version.  Unsupported pages will
        /// be represented by an "unsupported" page.  The parent page is determined
        /// by the explicit, parent page ID.  Pages are created on demand and
        /// cached to avoid creating them again next time their containing Task is launched.</summary>
        protected void AddPage(string parentPageId, ValidatingPageBase page)
        {
            // The dialog already holds this page ID, so the page is neither re-added to the editor
            // nor listed in m_pages.
            if (m_editor != null && m_editor.ContainsPage(page.PageID))
            {
                return;
            }

            // A page that rejects the model is dropped without a placeholder.
            if (page.CanIncludePage(DataModel))
            {
                // Setup model.
                string reason;
                // Any exception from assigning the model is turned into the reason text for the
                // placeholder page.
                bool supportsEdition = SetModel(page, out reason);

                if (parentPageId == null)
                {
                    // An explicit parent wins. Only null falls back to the dynamic parent; an
                    // empty string does not.
                    parentPageId = page.DynamicParentId;
                }
                // If the page requires a specific edition/version, create an "unsupported page".
                if (!supportsEdition)
                {
                    // The placeholder is built from the original page before that page is
                    // disposed.
                    ValidatingPageBase page2 = UnloadablePropertyPage.Create(page, reason);
                    if (m_pageCache != null)
                    {
                        m_pageCache.Remove(new KeyValuePair<Type, ValidatingPageBase>(page.GetType(), page));
                    }
                    page.Dispose();

                    page = page2;
                }

                // If there is a parent page, ensure it has been created.
                AddCategoryPageIfPending(parentPageId);

                // Add it to the list of pages.
                if (m_editor != null)
                {
                    // Null and empty both mean a top-level page.
                    if (string.IsNullOrEmpty(parentPageId))
                    {
                        m_editor.AddPage(page);
                    }
                    else
                    {
                        m_editor.AddPage(parentPageId, page);
                    }
                }
                else
                {
                    // The indent depends on the parent's recorded indent. The parent category was
                    // added just above, so its indent already exists.
                    SetPageStepIndent(page, parentPageId);
                }
                // The page is listed in both modes, so Pages matches what was handed to the
                // editor.
                m_pages.Add(page);
            }
        }

        /// <summary>Set the model to a page.  Returns false if the page does not
        /// support editions.</summary>
        protected bool SetModel(ValidatingPageBase page, out string reason)
        {
            // Check for null.
            if (page == null)
            {
                throw new ArgumentNullException("page");
            }

            // Indicate the model edition or not.  (Check for exceptions here.)
            try
            {
                // The page reacts to this assignment, for example by creating its bindings;
                // failures here mean the page cannot work with this model.
                page.DataModel = DataModel;
                reason = null;
                return true;
            }
            catch (Exception e)
            {
                reason = ServiceManager.Services.Exception.GetExceptionString(e);
                return false;
            }
        }

        /// <summary>Add a page to the list, if it is pending.</summary>
        void AddCategoryPageIfPending(string pageId)
        {
            // Check for null.
            if (string.IsNullOrEmpty(pageId))
            {
                return;
            }

            // See if the page is pending.
            CategoryPageBase page;
            // Ancestors are added before this category, so the editor or indent table already
            // knows the parent. The entry is removed only after the recursion, so parent chains
            // must not loop. Removal ensures each category is added at most once.
            if (m_pendingCategoryPages.TryGetValue(pageId, out page))
            {
                // Recurse the stack.
                AddCategoryPageIfPending(page.ParentPageId);

                // Add the page to the property dialog/wizard.
                if (m_editor != null)
                {
                    m_editor.AddCategoryPage(page.ParentPageId, pageId, page.Title, page.Description);
                }
                else
                {
                    // In wizard mode the category becomes a header-only page with the same ID, so
                    // its children can find its indent.
                    ValidatingPageBase categoryPage = new ValidatingPageBase(page.PageId);
                    categoryPage.WizardPageTitle = page.Title;
                    categoryPage.WizardStepCaption = page.Title;
                    categoryPage.WizardPageDescription = page.Description;
                    categoryPage.SubSectionHeader = true;
                    SetPageStepIndent(categoryPage, page.ParentPageId);
                    m_pages.Add(categoryPage);
                }

                // Clear the pending page.
                m_pendingCategoryPages.Remove(pageId);
            }
        }

        private void SetPageStepIndent(ValidatingPageBase page, string parentPageId)
        {
            int indent = 0;
            // On a miss, TryGetValue leaves 0. A top-level page gets 0, its child 1, and a
            // grandchild 2; an unknown parent also gives 0.
            if (!string.IsNullOrEmpty(parentPageId) && m_pageIndents.TryGetValue(parentPageId, out indent))
            {
                indent++;
            }

            page.PageStepIndent = indent;
            // The page records its own indent so that its children step one further. A repeated ID
            // overwrites the earlier value.
            m_pageIndents[page.PageID] = indent;
        }

        private ValidatingPageBase GetPage(Type pageType)
        {
            ValidatingPageBase page;
            
            // Keyed by type, so one instance per type is shared by every factory given the same
            // dictionary.
            if (m_pageCache.TryGetValue(pageType, out page))
            {
                return page;
            }

            // pageType needs a public parameterless constructor and must derive from
            // ValidatingPageBase; otherwise the Invoke or the cast throws.
            ConstructorInfo pageConstructor = pageType.GetConstructor(Type.EmptyTypes);
            page = (ValidatingPageBase)pageConstructor.Invoke(null);
            m_pageCache.Add(pageType, page);
            return page;
        }

        /// <summary>Subclass must create the pages.</summary>
        protected abstract void CreatePages();

        #endregion Methods
    }
}
