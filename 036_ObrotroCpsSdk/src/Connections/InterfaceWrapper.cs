using System;
using Obrotro.CpsSdk;

namespace Obrotro.CpsSdk.Connections
{
    /// <summary>
    /// Internal type. A simple disposable wrapper for interface pointers.
    /// </summary>
    internal class InterfaceWrapper<T> : IDisposable
    {
        /// <summary>
        /// Internal constructor that accepts a WrappedInterface 
        /// </summary>
        internal InterfaceWrapper(
            ComInterfaceProxy itf,
            ExceptionHandler exceptionHandler
            )
        {
            // The wrapper takes its own reference on the proxy. The caller still owns any
            // reference it already held and must release that one separately.
            m_itf = itf;
            m_itf.AddRef();

            m_excHandler = exceptionHandler;
        }

        /// <summary>
        /// Destructor (never call directly)
        /// </summary>
        ~InterfaceWrapper()
        {
            // tidy up
            Dispose(false);

        }

        /// <summary>
        /// This field holds the wrapped interface pointer.
        /// </summary>
        private readonly ComInterfaceProxy m_itf;

        private readonly ExceptionHandler m_excHandler;
    internal T Interface
    {
            get
            {
                // The proxy is cast on every read. An InvalidCastException surfaces here if T does
                // not match the wrapped interface.
                return (T)m_itf.Proxy; 
            }
        }

        /// <summary>
        /// Stores whether resources have been disposed.
        /// </summary>
        private bool m_disposed;

        #region IDisposable Implementation

        /// <summary>
        /// Implements IDisposable
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Implements IDisposable. Called by Dispose() or the destructor.
        /// </summary>
        /// <param name="disposing">Indicates the source of the call. False 
        /// will happen with finalization, otherwise user is doing it via
        /// Dispose()</param>
        protected void Dispose(bool disposing)
        {
            // This guard makes repeated Dispose calls harmless, so the reference is released at
            // most once.
            if (!m_disposed)
            {
                // dispose of all managed resources here
                if (disposing)
                {
                    // Release runs only on an explicit Dispose. The finalizer path only marks the
                    // object as disposed.
                    m_itf.Release();
                }

                m_disposed = true;

            }
        }
        #endregion
    }
}
