using System;
using System.Threading;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Utils;
using ServiceManager = Obrotro.CMI.PSE.Core.ServiceManager;

namespace Obrotro.CMI.PSE.BaseClasses
{
    public abstract class PropertyModelBase : IDataModel, ISupportEditionChecks, IDisposable
    {
        private CollectionOfICmo m_cmos;
        private IMemento m_savedState;
        private bool m_cancelled;
        private bool m_hasRolledback;
        private EventHandler m_committedEvent;
        /// <summary>
        /// Starts signalled, is Reset when a Commit starts and Set when it ends. UserCanceled(true) waits on it, so
        /// it returns only when no Commit is in progress.
        /// </summary>
        private ManualResetEvent m_commitCompletedEvent = new ManualResetEvent(true);

        #region Construction

        protected PropertyModelBase(CollectionOfICmo cmos)
        {
            // An empty collection is rejected with the same exception as a null one.
            if (null == cmos || cmos.Count < 1)
            {
                throw new ArgumentNullException("cmos");
            }
            m_cmos = cmos;
        }

        public virtual void Initialize()
        {
            // Sets the baseline that RestoreState and Rollback return to. Before this runs,
            // SavedState is null and both do nothing.
            SaveState();
        }

        #endregion Construction

        #region Committed event

        public event EventHandler CommittedEvent
        {
            add { m_committedEvent += value; }
            remove { m_committedEvent -= value; }
        }

        protected void OnCommitted(EventArgs args)
        {
            if (m_committedEvent != null)
            {
                m_committedEvent(this, args);
            }
        }

        #endregion Committed event

        #region Properties

        /// <summary>True if the user canceled.</summary>
        public bool Canceled
        {
            get
            {
                return m_cancelled;
            }
        }

        protected CollectionOfICmo Cmos
        {
            get
            {
                return m_cmos;
            }
        }

        private IMemento SavedState
        {
            get
            {
                return m_savedState;
            }

            set
            {
                m_savedState = value;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>attempts to commit the stored memento. Rolls back if an error
        /// occurs.</summary>
        public void Commit()
        {
            try
            {
                m_commitCompletedEvent.Reset();
                // Reset for each attempt, so UserCanceled judges only the latest commit.
                m_hasRolledback = false;
                CommitMemento(false);
            }
            catch (Exception)
            {
                //Attempt a rollback
                Rollback();
                // Set after the rollback so that a cancel waiting on the event does not roll back
                // a second time.
                m_hasRolledback = true;
                throw;
            }
            finally
            {
                // Signalled on success and on failure, so a waiting cancel always resumes once
                // this commit ends.
                m_commitCompletedEvent.Set();
            }
        }

        public void Rollback()
        {
            Rollback(true);
        }

        public void CommitSucceeded()
        {
            /// Ensure the save button still reflects the saved state.
            SaveState();
            // The new baseline is saved first, so a later RestoreState returns to the committed
            // values, not the pre-edit ones.
            CommitedSuccessfully();
            OnCommitted(EventArgs.Empty);
       }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_commitCompletedEvent.Close();
            }
        }

        public virtual void UserCanceled(bool rollback)
        {
            m_cancelled = true;
            if (rollback)
            {
                ///if this is called while a commit has been started, we need to wait until
                ///it has finished.  
                m_commitCompletedEvent.WaitOne();
                // The failed Commit already rolled back, so this skips a second write.
                if (!m_hasRolledback)
                {
                    Rollback();
                }
            }
        }

        public virtual void DialogCanceled()
        {
        }

        public void SaveState()
        {
            SavedState = Memento;
        }

        public void RestoreState()
        {
            Rollback(false);
        }

        /// <summary>rollback the saved memento and opitionally writes the saved state
        /// back to the objects.</summary>
        void Rollback(bool requiresSaving)
        {
            try
            {
                if (SavedState != null)
                {
                    // Any failure here is only logged, so callers of Rollback and RestoreState
                    // never see it.
                    Memento = SavedState;
                    if (requiresSaving)
                    {
                        CommitMemento(true);
                    }
                }
            }
            /// We're rolling back, so there is nothing to do if it fails.
            catch (Exception e)
            {
                ServiceManager.Services.Exception.DumpException(e);
            }
        }

        #endregion Methods

        #region Additional Abstract Methods

        protected abstract IMemento Memento { get; set; }

        protected abstract void CommitMemento(bool rollingBack);

        /// <summary>Called after it is decided that the commit was good
        /// and the memento has been re-stored.</summary>
        protected abstract void CommitedSuccessfully();

        #endregion Additional Abstract Methods

        #region Implements IDisposeable

        /// <summary>
        /// Dispose this instance
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~PropertyModelBase()
        {
            Dispose(false);
        }

        #endregion

        #region Implements ISupportEditionChecks

        public abstract bool SupportsEdition(EditionVersion edition);

        #endregion Implements ISupportEditionChecks
    }
}
