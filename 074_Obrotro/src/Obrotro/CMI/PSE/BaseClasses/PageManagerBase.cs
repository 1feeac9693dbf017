using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.PSE.Assembly;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Interfaces;
using ServiceManager = Obrotro.CMI.PSE.Core.ServiceManager;

namespace Obrotro.CMI.PSE.BaseClasses
{
    /// <summary>A base class for all page managers.  Should always be
    /// subclassed.  The subclass constructor should initialize the data model
    /// as well as create a page factory to produce the list of pages.  Note the
    /// GetPage overload method that should be overriden in the event the
    /// subclass has pages that require some specific behavior from the editor (such
    /// as setting the forms mode to modal).</summary>
    public abstract class PageManagerBase : IPageManager, IDisposable
    {
        #region Member Variables

        /// <summary>
        /// This is changed only through the DataModel setter, which moves the CommittedEvent
        /// subscription along with it.
        /// </summary>
        private PropertyModelBase m_dataModel;

        private List<PageBase> m_pages;

        private ReadOnlyCollection<PageBase> m_pages_ro;

        #endregion Member Variables

        #region Construction

        protected PageManagerBase(PropertyModelBase dataModel)
        {
            // Create the Page lists.
            m_pages = new List<PageBase>();
            // The list is still empty when DataModel is first assigned below, so the setter
            // touches no pages at that point.
            m_pages_ro = new ReadOnlyCollection<PageBase>(m_pages);

            // Initialize the model.
            DataModel = dataModel;
        }

        #endregion Construction

        #region Properties

        /// <summary>The name of the object being edited.</summary>
        public abstract string ObjectName { get; }

        /// <summary>Implements IPageManager.PageList.  A list of pages
        /// used by the PropertyEditor/Wizard.</summary>
        public ReadOnlyCollection<PageBase> PageList
        {
            get
            {
                return m_pages_ro;
            }
        }

        /// <summary>This can never be null.  Property must be accessed using
        /// getter/setter to ensure that appropriate event handlers are setup.</summary>
        protected PropertyModelBase DataModel
        {
            get
            {
                return m_dataModel;
            }

            private set
            {
                // Unhook the old model first, so its later commits neither clear this manager's
                // dirty flags nor keep the manager referenced.
                if (m_dataModel != null)
                {
                    m_dataModel.CommittedEvent -= OnDataModelCommittedEvent;
                }

                m_dataModel = value;

                if (m_dataModel != null)
                {
                    m_dataModel.CommittedEvent += OnDataModelCommittedEvent;
                }

                // Since we are changing the datamodel and pages are already created
                // we need to explicitly change the editor so that it can be commit/undone
                if (PageList != null)
                {
                    // Pages created before the swap are pointed at the new model so that commit
                    // and undo act on it. PageList is null only after Dispose.
                    foreach (PageBase page in PageList)
                    {
                        ValidatingPageBase controlPage = page as ValidatingPageBase;
                        if (controlPage != null)
                        {
                            controlPage.DataModel = m_dataModel;
                        }
                    }
                }
            }
        }

        #endregion Properties

        #region Methods

        protected virtual void OnDataModelCommittedEvent(object sender, EventArgs e)
        {
            // A successful commit anywhere on the model, signalled through CommitSucceeded, clears
            // every page's dirty flag.
            IsDirty = false;
        }

        /// <summary>If the subclass does not require any fancy property editor
        /// pages (AddPages method), then the subclass may still need to set the pages
        /// using this method.  The last statement in the PageManager constructor
        /// should always be a call to this method.  Only used by PSE.</summary>
        protected virtual ReadOnlyCollection<PageBase> GetPages(IPropertyDialog editor)
        {
            // The base returns an empty, non-null list, so CreatePageList ends with no pages
            // rather than keeping the old ones.
            return Array.AsReadOnly(new PageBase[] { });
        }

        /// <summary>Overriden by subclass.</summary>
        protected virtual ReadOnlyCollection<PageBase> GetPages()
        {
            return Array.AsReadOnly(new PageBase[] { });
        }

        #endregion Methods

        #region Events

        public event EventHandler PageListChanged;

        public event EventHandler ObjectNameChanged;

        #endregion Events

        #region Implementation of IPageManager

        /// <summary>IPageManager.Commit.  Saves the modified object.</summary>
        public void Commit()
        {
            // If Commit throws, it has already rolled back and rethrown, so IsDirty is cleared
            // only on success.
            DataModel.Commit();
            IsDirty = false;
        }

        /// <summary>IPageManager.CreatePageList.  Constructs the page list, if
        /// editor is a propertydialog, then it proceeds with hooking all the pages
        /// together.</summary>
        public void CreatePageList(IPropertyDialog editor)
        {
            if (editor == null)
            {
                // Setup mode to use wizard pages.
                ServiceManager.Services.Tracer.Main.Info("PageManagerBase using wizard pages");
                // A null editor means a wizard.
                UpdateWizardPageList();
            }
            else
            {
                // Setup mode to use property sheet pages.
                ServiceManager.Services.Tracer.Main.Info("PageManagerBase using property sheet pages");
                ReadOnlyCollection<PageBase> pages = GetPages(editor);
                // A null result leaves the previous list in place.
                if (pages != null)
                {
                    // A new list and wrapper are created, so anyone holding the old PageList
                    // wrapper keeps seeing the old pages.
                    m_pages = new List<PageBase>(pages);
                    m_pages_ro = new ReadOnlyCollection<PageBase>(m_pages);
                }
            }
        }

        /// <summary>Live update of pages, recalculate the pages and notify
        /// listeners of the revised list of pages.
        /// Wizards use page list at startup.</summary>
        public void UpdateWizardPageList()
        {
            // Regenerate the page list.
            ServiceManager.Services.Tracer.Main.Info("PageManagerBase updating wizard pages");
            ReadOnlyCollection<PageBase> pages = GetPages();
            if (pages != null)
            {
                m_pages = new List<PageBase>(pages);
                m_pages_ro = new ReadOnlyCollection<PageBase>(m_pages);
            }

            // Notify listeners the list has been revised.
            ServiceManager.Services.Tracer.Main.Info("PageManagerBase notifying listeners of new pages");
            // This is raised even when GetPages returned null and the list did not change.
            OnPageListChanged(this);
            ServiceManager.Services.Tracer.Main.Info("PageManagerBase wizard pages complete");
        }
        /// <summary>IPageManager.IsDirty</summary>
        public bool IsDirty
        {
            get
            {
                if (PageList != null)
                {
                    foreach (PageBase page in PageList)
                    {
                        ValidatingPageBase controlPage = page as ValidatingPageBase;
                        if (controlPage != null)
                        {
                            if (controlPage.IsDirty)
                            {
                                // One dirty page makes the whole manager dirty. Pages that are not
                                // ValidatingPageBase are ignored.
                                return true;
                            }
                        }
                    }
                }

                // Didn't find a page that was dirty, return false.
                return false;
            }

            protected set
            {
                if (PageList != null)
                {
                    foreach (PageBase page in PageList)
                    {
                        ValidatingPageBase controlPage = page as ValidatingPageBase;
                        if (controlPage != null)
                        {
                            // Every validating page gets the same flag; there is no per-page
                            // selection.
                            controlPage.IsDirty = value;
                        }
                    }
                }
            }
        }

        /// <summary>IPageManager.OnClose.</summary>
        public virtual void OnClose()
        {
            // This assumes a model is set; the field is used directly.
            m_dataModel.CommittedEvent -= OnDataModelCommittedEvent;

            // Tell the model to restore its state
            if (IsDirty)
            {
                // Reverts the model to the saved memento without writing it back to the objects,
                // because RestoreState calls Rollback(false).
                DataModel.RestoreState();
            }
        }

        #endregion Implementation of IPageManager

        #region protected Methods

        protected void OnPageListChanged(object sender)
        {
            if (PageListChanged != null)
            {
                PageListChanged(sender, EventArgs.Empty);
            }
        }

        protected void OnObjectNameChanged(object sender)
        {
            if (ObjectNameChanged != null)
            {
                ObjectNameChanged(sender, EventArgs.Empty);
            }
        }

        #endregion protected Methods

        #region IDisposable Implementation

        protected virtual void Dispose(bool disposing)
        {
            if (disposing && PageList != null)
            {
                // Every page is cast to IDisposable as it is enumerated.
                foreach (IDisposable page in PageList)
                {
                    page.Dispose();
                }
                // Clearing the lists makes PageList null, so a second Dispose, and the null checks
                // elsewhere, skip the pages.
                m_pages = null;
                m_pages_ro = null;
            }
        }

        /// <summary>
        /// Dispose this instance
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~PageManagerBase()
        {
            // False here means pages are not touched from the finalizer.
            Dispose(false);
        }

        #endregion
    }
}
