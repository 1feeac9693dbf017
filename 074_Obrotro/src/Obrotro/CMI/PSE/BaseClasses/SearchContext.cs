using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

using Obrotro.CMI.PSE.Assembly;
using Obrotro.CMI.PSE.Cmo.App;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.Cmo.Server;
using Obrotro.CMI.PSE.Cmo.Zone;
using Obrotro.CMI.PSE.Interfaces;

using Timer=System.Timers.Timer;

using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.PSE.BaseClasses
{
    /// <summary>
    /// Collects matches from a search and hands them to the progress service in batches: on every
    /// timer tick, and once more on dispose.
    /// </summary>
    public class SearchContext : IDisposable
    {
        private Timer m_timer;
        private SearchStatus m_abortStatus;

        private Extension m_extension;
        private CollectionOfICmo m_matchingCmos =
            new CollectionOfICmo();
        private ISearchProgressService m_searchProgressService;
        private ISearchContext2 m_searchContext;

        public SearchContext(ISearchContext2 ctx, ICmiExtension extension)
        {
            if (ctx == null)
                throw new ArgumentNullException("ctx");

            m_extension = (Extension) extension;
            m_searchProgressService =
                (ISearchProgressService)
                ctx.GetService(typeof (ISearchProgressService));
            m_searchContext = ctx;

            // Without a progress service the context starts aborted and no timer runs.
            // AddMatchingCmo then drops every match and returns Abort, so a search stops at its
            // first match.
            if (m_searchProgressService == null)
            {
                m_abortStatus = SearchStatus.Abort;
                return;
            }

            m_abortStatus = SearchStatus.Complete;
            // The timer fires every 2000 ms on a thread-pool thread, which is why access to
            // m_matchingCmos is locked.
            m_timer = new Timer(2000);
            m_timer.AutoReset = true;
            m_timer.Elapsed +=
                new System.Timers.ElapsedEventHandler(UpdateTimerFired);
            m_timer.Start();
        }

        private void UpdateTimerFired(object sender, System.Timers.ElapsedEventArgs e)
        {
            CollectionOfICmo cmos;
            lock (m_matchingCmos)
            {
                if (m_abortStatus == SearchStatus.Abort)
                    return;

                // The batch is copied and the list emptied under the lock. Update runs outside the
                // lock, so AddMatchingCmo is not held up while the console updates.
                cmos = new CollectionOfICmo(m_matchingCmos);
                m_matchingCmos.Clear();
            }

            // A true result from Update is treated as the user aborting, and matches gathered
            // since then are discarded.
            if (m_searchProgressService.Update(cmos))
            {
                lock (m_matchingCmos)
                {
                    m_abortStatus = SearchStatus.Abort;
                    m_matchingCmos.Clear();
                }
            }
        }

        /// <summary>
        /// the extension for which we are searching
        /// </summary>
        public Extension Extension
        {
            get { return m_extension; }
        }

        /// <summary>
        /// string we are searching for
        /// </summary>
        public String SearchingFor
        {
            get { return m_searchContext.TheMatchString; }
        }

        /// <summary>
        /// the root nodes in the right pane
        /// (may be an empty list if the user has selected the extension root node)
        /// </summary>
        public CollectionOfICmo Roots
        {
            get
            {
                CollectionOfICmo roots =
                    new CollectionOfICmo();
                ICollection tmpRoots =
                    m_searchContext.Roots.GetRoots(Extension);
                foreach (object o in tmpRoots)
                {
                    ICmoInFarm cmoInFarm =
                        o as ICmoInFarm;
                    if (cmoInFarm != null)
                        roots.Add(cmoInFarm);
                }
                return roots;
            }
        }

        /// <summary>
        /// register cmo, that matches the search criteria.
        /// </summary>
        public SearchStatus AddMatchingCmo(ICmo cmo)
        {
            SearchStatus retVal;
            lock (m_matchingCmos)
            {
                // After an abort the match is dropped, and the returned status tells the caller to
                // stop.
                if (m_abortStatus != SearchStatus.Abort)
                {
                    m_matchingCmos.Add(cmo);
                }
                retVal = m_abortStatus;
            }
            return retVal;
        }

        /// <summary>
        /// tells us, wether the searching was aborted by the user
        /// otherwise Complet
        /// </summary>
        public SearchStatus UserAborted
        {
            get { return m_abortStatus; }
        }

        /// <summary>
        /// allows the searching user to tell us wheth the columns need to be shown
        /// </summary>
        /// <param name="cmoType">
        /// the result of calling cmo.Type.Replace(" ", ""), where cmo is the ICmo, that 
        /// has been retured to us by calling context.AddMatchingCmo()
        /// </param>
        public StringCollection GetVisibleColumnsFor(string cmoType)
        {
            return m_searchContext.GetVisibleColumnsFor(cmoType);
        }


        #region IDisposable Members
        public void Dispose()
        {
            // Dispose of the managed and unmanaged resources
            Dispose(true);

            // Tell the GC that the Finalize process no longer needs to be run for this object.
            GC.SuppressFinalize(this);
        }

        // This Dispose method is called either by the user's code or by the 
        // Finalize method. 
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The timer is stopped before the final flush so that no tick sends a batch
                // alongside it.
                if (m_timer != null)
                    m_timer.Stop();
                lock (m_matchingCmos)
                {
                    if (m_abortStatus != SearchStatus.Abort)
                    {
                        // Sends whatever the timer has not yet delivered. A true result marks the
                        // context aborted.
                        if (m_searchProgressService == null ||
                            m_searchProgressService.Update(m_matchingCmos))
                        {
                            m_abortStatus = SearchStatus.Abort;
                        }
                        m_matchingCmos.Clear();
                    }
                }
                if (m_timer != null)
                    m_timer.Dispose();
            }
        }

        // Use C# destructor syntax for finalization code.
        // This destructor will run only if the Dispose method 
        // does not get called. 
        // It gives your base class the opportunity to finalize. 
        // Do not provide destructors in types derived from this class.
        ~SearchContext()
        {
            // All cleanup sits under the disposing branch, so finalization does nothing, and the
            // timer is not touched from here.
            Dispose(false);
        }

        #endregion
    }
}
