using System;
using System.Collections.Specialized;
using System.Timers;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Assembly;

namespace Obrotro.CMI.PSE.BaseClasses
{
    /// <summary>
    /// provides context information to a cmo query.  It is a helper object used by
    /// Extension.CreateView.
    /// </summary>
    public class CreateViewContext : IDisposable
    {
        private Extension m_extension;
        private CollectionOfICmo m_matchingCmos;
        private CollectionOfICmo m_queryCmos;
        private ISearchProgressService m_searchProgressService;
        private readonly ISearchContext2 m_searchContext;
        private System.Timers.Timer m_timer;
        private SearchStatus m_abortStatus;

        /// <summary>
        /// constructs a context from which query information can be derrived.
        /// this method is never called in data model v1.  it is a data model
        /// v2 only construct and is available for the convenience of implementers.
        /// </summary>
        /// <param name="ctx">search context from which all search parameters can be derived</param>
        /// <param name="extension"></param>
        public CreateViewContext(ISearchContext2 ctx, ICmiExtension extension)
        {
            if (ctx == null)
                throw new ArgumentNullException("ctx");

            m_searchContext = ctx;

            // m_matchingCmos also serves as the lock for itself and m_abortStatus. It is never
            // reassigned, and all the locking depends on that.
            m_matchingCmos = new CollectionOfICmo();
            m_queryCmos = (CollectionOfICmo)ctx.Roots.GetRoots(extension);
            m_searchProgressService = (ISearchProgressService)ctx.GetService(typeof(ISearchProgressService));
            m_extension = (Extension)extension;

            //Configure dynamic nodes based on whether search UI has provided a place
            //for search progress messages.
            if (m_searchProgressService == null)
            {
                // Will wind up creating one dynamic container which contains all
                // of the results in a single container, regardless of CMO type.
                m_abortStatus = SearchStatus.NotAbortable;
            }
            else
            {
                m_abortStatus = SearchStatus.Running;

                // The interval is in milliseconds. Elapsed fires on a thread-pool thread
                // repeatedly until Dispose stops it, so this handler competes with query threads
                // for the lock.
                m_timer = new System.Timers.Timer(2000); // Two second update frequency
                m_timer.AutoReset = true;
                m_timer.Elapsed += new ElapsedEventHandler(UpdateTimerFired);
                m_timer.Start();
            }
        }

        private void UpdateTimerFired(System.Object sender, ElapsedEventArgs e)
        {
            CollectionOfICmo cmos;

            lock (m_matchingCmos) 
            {
                // Once aborted, no further batches are sent to the progress service.
                if (m_abortStatus == SearchStatus.Abort) 
                {
                    return;
                }
                // A snapshot is taken and the list cleared under the lock, so each match is sent
                // once and Update can run without blocking AddMatchingCmo.
                cmos = new CollectionOfICmo(m_matchingCmos);
                m_matchingCmos.Clear();
            }

            // The node creation/update is performed without locking the source
            // data structure so that the query thread(s) can continue to work
            // instead of blocking on the lock for the entire duration of the
            // update process. This implies that any nodes in this list {{or
            // their children}} MUST NOT BE ALTERED by the query thread(s)
            // after having been "flagged for displaying". As a "proofreading"
            // note, this implies that any intermediate containers {{eg.
            // ServerFolders}} which will be disposed of (rather than flagged
            // for display) cannot BE THE TARGET OF A LIST JOIN on this list or
            // any list in their respecitive sublist tree (or anything could
            // happen, especially if a query thread was in the midst of adding
            // items).
            if (m_searchProgressService.Update(cmos)) 
            {
                // A true result from Update is treated as the user aborting. Later AddMatchingCmo
                // calls then drop their cmo and report Abort.
                lock (m_matchingCmos) 
                {
                    m_abortStatus = SearchStatus.Abort;
                    m_matchingCmos.Clear();
                }
            }
        }

        public Extension Extension { get { return m_extension; } }

        public CollectionOfICmo QueryCmos
        {
            get { return m_queryCmos; }
        }

        /// <summary>
        /// Add a matching Cmo, and get latest search status.
        /// </summary>
        /// <param name="cmo">a matching cmo</param>
        /// <returns>SearchStatus indicating if the query should be running,
        /// aborted, or not abortable</returns>
        public SearchStatus AddMatchingCmo(ICmo cmo)
        {
            // The status is read inside the same lock as the add, so the caller sees exactly the
            // status that decided whether its cmo was kept.
            SearchStatus st; 

            lock(m_matchingCmos) 
            {
                if (m_abortStatus != SearchStatus.Abort) 
                {
                    m_matchingCmos.Add(cmo);
                }
                st = m_abortStatus;
            }

            return st;
        }

        /// <summary>
        /// Returns the search status
        /// </summary>
        public SearchStatus UserAborted 
        { 
            get { return m_abortStatus;  } 
        }

        /// <summary>
        /// populates the background data for all cmos found in a particular query.  this
        /// functionality is used to optimize the query itself, as it loads all data needed for 
        /// a particular set of cmos only one time.
        /// </summary>
        public void LoadCmoBackgroundData()
        {
            // NOTE: IMPORTANT - if we start passing in anything other than the matching
            // CMOs, we need to make sure that we call UpdateCmos in the same way as the
            // timer -- see comment in UpdateTimerFired, above.
            CollectionOfICmo cmos;

            lock (m_matchingCmos)
            {
                cmos = new CollectionOfICmo(m_matchingCmos);
            }

            Extension.UpdateCmos(cmos);
        }

        /// <summary>
        /// provides a list of visible columns configured for a particular CMO
        /// </summary>
        /// <param name="cmoType">type of a CMO whose visible columns should be retrieved</param>
        /// <returns>a collection of column names</returns>
        public StringCollection GetVisibleColumnsFor(string cmoType)
        {
            return m_searchContext.GetVisibleColumnsFor(cmoType);
        }

        #region IDisposable Members

        public void Dispose() 
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The timer is stopped first so no new periodic batch starts while the remaining
                // matches are flushed.
                if (m_timer != null)
                    m_timer.Stop();

                lock (m_matchingCmos)
                {
                    if (m_abortStatus != SearchStatus.Abort)
                    {
                        // Final flush of matches not yet sent. Without a progress service the
                        // status goes straight to Abort. With one, a true result from Update also
                        // marks Abort.
                        if (m_searchProgressService == null || m_searchProgressService.Update(m_matchingCmos))
                        {
                            m_abortStatus = SearchStatus.Abort;
                        }
                        m_matchingCmos.Clear();
                    }
                }

                // Disposed only after the flush, outside the lock.
                if (m_timer != null)
                    m_timer.Dispose();
            }
        }

        /// <summary>
        /// Passes false, so finalization neither touches the timer nor flushes matches.
        /// </summary>
        ~CreateViewContext()
        {
            Dispose(false);
        }
        #endregion
    }
}
