/*
 * Supplies the page list for the wizard that changes an app's mode or protocol. The constructor
 * snapshots the app's original protocol types and subscribes to the model's events. A
 * page-sequence change rebuilds the wizard page list, and an AppName change raises the object-name
 * notification. Pages are kept in a cache keyed by type across rebuilds and disposed with the
 * manager. OnClose detaches the event handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Interfaces;

namespace Obrotro.CMI.PSE.Cmo.App.PropertyPages.PageFactories
{
    /// <summary>
    /// This is the page manager used when changing an app mode or protocol.
    /// </summary>
    public class AppChangeTypePageManager : PageManagerBase
    {
        /// <summary>
        /// This holds the protocol types as they were when the wizard opened, so the factory can
        /// compare them with the types the user is now choosing.
        /// </summary>
        private System.Collections.ObjectModel.ReadOnlyCollection<Obrotro.CpsSdk.Common.AppProtocolTypes> m_originalType;
        /// <summary>
        /// The factory reuses pages from this cache on each rebuild; this manager disposes them.
        /// </summary>
        private IDictionary<Type, ValidatingPageBase> m_pageCache = new Dictionary<Type, ValidatingPageBase>();

        public static AppChangeTypePageManager CreateInstance(IDataModel dataModel)
        {
            return new AppChangeTypePageManager((AppDataModel)dataModel);
        }

        protected AppChangeTypePageManager(AppDataModel dataModel)
            : base(dataModel)
        {
            // The types are copied into a new list, so later edits to the model's AppTypes do not
            // change this snapshot.
            m_originalType = new System.Collections.ObjectModel.ReadOnlyCollection<Obrotro.CpsSdk.Common.AppProtocolTypes>(new List<Obrotro.CpsSdk.Common.AppProtocolTypes>(dataModel.AppTypes));
            dataModel.PageSequenceChange += OnPageSequenceChange;
            dataModel.PropertyChanged += OnPropertyChanged;
        }

        void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "AppName")
            {
                OnObjectNameChanged(this);
            }
        }

        void OnPageSequenceChange(object sender, EventArgs e)
        {
            UpdateWizardPageList();
        }

        #region Overrides

        protected override System.Collections.ObjectModel.ReadOnlyCollection<PageBase> GetPages()
        {
            // A new factory is created on each call, but the shared cache lets existing page
            // instances be reused.
            return AppChangeTypePageFactory.CreateInstance(m_pageCache, AppDataModel, m_originalType).Pages;
        }

        public override void OnClose()
        {
            // Unsubscribing here stops the data model from calling back into a manager whose
            // wizard has closed.
            AppDataModel.PageSequenceChange -= OnPageSequenceChange;
            AppDataModel.PropertyChanged -= OnPropertyChanged;
            base.OnClose();
        }

        public override string ObjectName
        {
            get
            {
                return AppDataModel.AppName;
            }
        }

        private AppDataModel AppDataModel
        {
            get { return (AppDataModel)DataModel; }
        }

        #endregion
        
        #region Dispose

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    // Pages are disposed only on explicit disposal; the finally block lets base
                    // disposal run even if a page's Dispose throws.
                    foreach (ValidatingPageBase pageBase in m_pageCache.Values)
                    {
                        pageBase.Dispose();
                    }
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        #endregion
    }
}
