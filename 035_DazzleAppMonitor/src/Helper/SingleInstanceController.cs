namespace Dazzle.AppMonitor.Helper
{
    using System;
    using System.Threading;
    using Dazzle.DB;

    /// <summary>
    ///   Single instance enforcing code for the plugin hosting process 
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "sysMessageWnd", Justification = "Not fixed for SP1")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Can't do much to reduce coupling")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "Obrotro", Justification = "Naming convention")]
    public class SingleInstanceController : IDisposable
    {
        /// <summary>
        /// Object like "Local\\{544D55D9-E274-4cd4-AEFA-5822D3F20BF8}"
        /// </summary>
        private static readonly Mutex appMutex = new Mutex(false, @"Local\{544D55D9-E274-4cd4-AEFA-5822D3F20BF8}");
        
        /// <summary> Is 1st instance </summary> 
        private readonly bool hasMutex;

        /// <summary>
        /// Initializes a new instance of the SingleInstanceController class.
        /// </summary>
        public SingleInstanceController()
        {
            // Any existing DazzleMain window makes this a second instance without touching the
            // mutex.
            try
            {
                // we don't need the mutex if we have a dazzle main window open...
                if (IPC.FindDazzleWindows().Count > 0)
                {
                    hasMutex = false;
                }
                else
                {
                    // With a zero timeout this never blocks; it returns false at once if another
                    // process in the same session owns the Local mutex.
                    hasMutex = appMutex.WaitOne(TimeSpan.Zero, true);
                }
            }
            catch (AbandonedMutexException e)
            {
                // The previous owner exited without releasing; the wait still acquired the mutex.
                Tracer.Misc.Error(e, "IsFirstInstance");
                hasMutex = true;
            }
            catch (Exception e)
            {
                // Any other exception leaves hasMutex false, so IsFirstInstance reports false and
                // Dispose releases nothing.
                Tracer.Misc.Error(e, "IsFirstInstance");

                // if there is some kind of failure assume only one instance
                hasMutex = false;
            }
        }

        /// <summary> Checks if only 1 instance is running.  </summary>
        public bool IsFirstInstance
        {
            get
            {
                return this.hasMutex;
            }
        }

        /// <summary>
        /// Cleanup on exit
        /// </summary>
        public void Dispose()
        {
            if (this.hasMutex)
            {
                // The mutex is static and must be released on the thread that acquired it.
                appMutex.ReleaseMutex();
            }
        }
    }
}
