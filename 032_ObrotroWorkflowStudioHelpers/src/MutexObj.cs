using System;
using System.Threading;

namespace Obrotro.WorkflowStudio.Helpers
{
    /// <summary>
    /// Holds a mutex for the lifetime of the instance: the constructor waits for it and Dispose
    /// releases it, so a using block guards the code inside it. A mutex left abandoned by another
    /// process counts as acquired.
    /// </summary>
    public sealed class MutexObj : IDisposable
    {
        private Mutex mutex;

        public MutexObj(Mutex mutex)
        {
            try
            {
                mutex.WaitOne();
            }
            catch (AbandonedMutexException)
            {
            }
            this.mutex = mutex;
        }

        public void Dispose()
        {
            if (mutex != null)
            {
                mutex.ReleaseMutex();
                mutex = null;
            }
        }
    }
}
