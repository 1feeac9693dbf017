using System;
using System.Threading;
using System.Collections;
using System.Timers;
using Obrotro.CMI.DWExtension.Types;
using Obrotro.CMI.DWExtension.Controls;
using Server = Obrotro.CMI.DWExtension.CmoTypes.Server;
using Obrotro.CMI.DWExtension.WMI;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.DWExtension.WMI
{
    /// <summary>
    /// Manages the registering of and "threading" of updates for active content bars.
    /// </summary>
    internal class ActiveContentManager
    {
        #region Member Variables

        /// <summary>
        /// A one-second timer wakes a background thread, which asks every provider to read. Each
        /// provider decides for itself whether its interval has passed.
        /// </summary>
        Thread m_ReaderThread;
        System.Timers.Timer m_UpdateTimer = new System.Timers.Timer();
        /// <summary>
        /// Auto-reset: several Set calls made before the thread wakes lead to a single pass.
        /// </summary>
        AutoResetEvent m_ResetEvent = new AutoResetEvent(false);
        ReaderWriterLock m_rwl = new ReaderWriterLock();

        /// <summary>
        /// Keyed by control. A control has at most one provider per side.
        /// </summary>
        Hashtable m_LeftActiveContentList = new Hashtable();
        Hashtable m_RightActiveContentList = new Hashtable();

        #endregion

        /// <summary>
        /// Creates a new instance of the ActiveContentManager class and statrts the LoadThread to continually
        /// poll for updates.
        /// </summary>
        public ActiveContentManager()
        {
            // Setup the cycle timer and the reader thread.
            m_UpdateTimer.Elapsed += new ElapsedEventHandler(this.TimerEventProcessor);
            // 1000 ms, so no bar is read more often than once a second, whatever its
            // RefreshInterval.
            m_UpdateTimer.Interval = 1000;

            m_ReaderThread = new Thread(this.ReadThreadProc);
            // Background, so this never-ending loop does not keep the process alive.
            m_ReaderThread.IsBackground = true;

            // And turn them on.
            m_UpdateTimer.Start();
            m_ReaderThread.Start();
        }

        /// <summary>
        /// Continually checks data sources to see if the underlying data in an Active Content Control
        /// has updated.
        /// </summary>
        void ReadThreadProc()
        {
            while (true)
            {
                m_ResetEvent.WaitOne();
                // Any exception, including a list changed by register or unregister during
                // enumeration, abandons the rest of this pass. The next tick starts again.
                try
                {
                    // One timestamp for the whole pass, so every provider is compared against the
                    // same time.
                    long timeNow = DateTime.Now.Ticks;

                    foreach (ActiveContentDataProvider dataProvider in m_LeftActiveContentList.Values)
                    {
                        dataProvider.Read(timeNow);
                    }

                    foreach (ActiveContentDataProvider dataProvider in m_RightActiveContentList.Values)
                    {
                        dataProvider.Read(timeNow);
                    }
                }
                catch (Exception)
                {
                    // Screen final exceptions to ensure that the thread is always running
                    // regardless of problems.
                }
            }
        }

        /// <summary>
        /// Timer event handler to allow signalling of the reader thread
        /// </summary>
        void TimerEventProcessor(Object Object, ElapsedEventArgs e)
        {
            // Runs on a timer thread and only signals. All reading happens on the reader thread.
            m_ResetEvent.Set();
        }

        /// <summary>
        /// Flags the reader thread to refresh all it's tasks.
        /// </summary>
        public void Refresh()
        {
            // Zeroes every due time and then signals, so reads start now rather than at the next
            // tick. Providers still waiting on a reply are skipped.
            foreach (ActiveContentDataProvider dataProvider in m_LeftActiveContentList.Values)
            {
                dataProvider.RequestRefresh();
            }

            foreach (ActiveContentDataProvider dataProvider in m_RightActiveContentList.Values)
            {
                dataProvider.RequestRefresh();
            }

            // Set the signal, this will prompt the reader thread
            // to refresh it's data and hence it's tasks.
            m_ResetEvent.Set();
        }

        /// <summary>
        /// Registers an Active Content Control with the reader thread to have
        /// it's data update cycle, the control is not automatically updated and
        /// will not reflect the underlying data until .Refresh is called.
        /// </summary>
        /// <param name="control">The active content control to register.</param>
        /// <param name="server">A cMO representing the server to get data from.</param>
        /// <param name="bar">The settings of the active content control.</param>
        /// <param name="left">A bool representing whether this bar is the left bar (true) or the right (false)</param>
        public void RegisterActiveContentControl(ServerActiveContentControl control, Server.Cmo server, ActiveContentBarSettings bar, bool left)
        {
            // A repeated registration is ignored and the first settings stay in force. Use
            // UpdateActiveContentControl to change them.
            if (left)
            {
                if (!m_LeftActiveContentList.ContainsKey(control))
                {
                    m_LeftActiveContentList[control] = new ActiveContentDataProvider(server, control, bar, left);
                }
            }
            else
            {
                if (!m_RightActiveContentList.ContainsKey(control))
                {
                    m_RightActiveContentList[control] = new ActiveContentDataProvider(server, control, bar, left);
                }
            }

        }

        /// <summary>
        /// Removes an Active Content Control from the reader thread.
        /// </summary>
        /// <param name="control">The control to remove.</param>
        public void UnregisterActiveContentControl(ServerActiveContentControl control)
        {
            // A control can be registered on both sides, so both lists are checked.
            if (m_LeftActiveContentList.ContainsKey(control))
            {
                ActiveContentDataProvider dataProvider = m_LeftActiveContentList[control] as ActiveContentDataProvider;
                // Stopped before removal so that a pass already holding this provider starts no
                // new read.
                dataProvider.Stop();

                m_LeftActiveContentList.Remove(control);
            }
            if (m_RightActiveContentList.ContainsKey(control))
            {
                ActiveContentDataProvider dataProvider = m_RightActiveContentList[control] as ActiveContentDataProvider;
                dataProvider.Stop();

                m_RightActiveContentList.Remove(control);
            }
        }

        /// <summary>
        /// Updates the active Content Control underlying data provider from a
        /// specified ActiveContentBarSettings - This handles updates to and
        /// from the data provider during a refresh.
        /// </summary>
        /// <param name="control">The control to update.</param>
        /// <param name="bar">The ActiveContentBarSettings to update from.</param>
        /// <param name="left">A bool stating whether this bar is the left or right bar.</param>
        /// <returns>The useage of this function is to indicate whether the underlying
        /// ActiveContentBarSettings where updated, it will also update the control heights
        /// immediatly in the event the Maximum/Minimum changes.
        ///
        /// Typical usage is to call updateBar to apply the user visual settings - and to
        /// call .Refresh if the ActiveContentBarSettings where updated.
        /// </returns>
        public bool UpdateActiveContentControl(ServerActiveContentControl control, ActiveContentBarSettings bar, bool left)
        {
            // Stays false when the control is not registered on that side. A change of interval
            // alone also returns false.
            bool retVal = false;

            if (left)
            {
                if (m_LeftActiveContentList.ContainsKey(control))
                {
                    ActiveContentDataProvider dataProvider = m_LeftActiveContentList[control] as ActiveContentDataProvider;
                    retVal = dataProvider.UpdateConfiguration(bar);
                }
            }
            else
            {
                if (m_RightActiveContentList.ContainsKey(control))
                {
                    ActiveContentDataProvider dataProvider = m_RightActiveContentList[control] as ActiveContentDataProvider;
                    retVal = dataProvider.UpdateConfiguration(bar);
                }
            }

            return retVal;
        }
    }
}
