using System;
using Obrotro.CMI.PSE.Core.Interfaces;
using System.Runtime.CompilerServices;

namespace Obrotro.CMI.PSE.Core.ServiceManager
{
    /// <summary>
    /// Base for services with Initialized, Unloading and Unloaded events. Subclasses supply the
    /// work in InitializeServiceImp and UnloadServiceImp.
    /// </summary>
    public abstract class ServiceBase : IService
    {
        #region Initialized Event
        private EventHandler<InitializedEventArgs> initialized;

        public event EventHandler<InitializedEventArgs> Initialized
        {
            // Synchronized accessors lock on this instance, so concurrent subscribe and
            // unsubscribe calls do not lose handlers.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { initialized += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { initialized -= value; }
        }       

        /// <summary>
        /// Initialize the Service
        /// </summary>
        public void InitializeService()
        {
            bool successful = InitializeServiceImp();
            // Raised whether or not initialisation succeeded, so handlers must check Successful.
            OnInitialized(new InitializedEventArgs(successful));
        }

        protected abstract bool InitializeServiceImp();

        /// <summary>
        /// Raises the <see cref="E:Initialized"/> event.
        /// </summary>
        /// <param name="e">The <see cref="Obrotro.CMI.PSE.Core.Interfaces.InitializedEventArgs"/> instance containing the event data.</param>
        protected void OnInitialized(InitializedEventArgs e)
        {
            if (initialized != null)
            {
                initialized(this, e);
            }
        }

        #endregion

        #region Unloading Event

        private EventHandler unloading;

        public event EventHandler Unloading
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { unloading += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { unloading -= value; }
        }

        /// <summary>
        /// Raises the <see cref="E:Unloading"/> event.
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void OnUnloading(EventArgs e)
        {
            if (unloading != null)
            {
                unloading(this, e);
            }
        }

        #endregion

        #region Unloaded Event

        private EventHandler unloaded;

        public event EventHandler Unloaded
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { unloaded += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { unloaded -= value; }
        }

        /// <summary>
        /// Unload the Service
        /// </summary>
        public void UnloadService()
        {
            // Unloading is raised before the work and Unloaded after it. If UnloadServiceImp
            // throws, Unloaded is not raised.
            OnUnloading(EventArgs.Empty);

            UnloadServiceImp();

            OnUnloaded(EventArgs.Empty);
        }

        protected abstract void UnloadServiceImp();

        /// <summary>
        /// Raises the <see cref="E:Unloaded"/> event.
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void OnUnloaded(EventArgs e)
        {
            if (unloaded != null)
            {
                unloaded(this, e);
            }
        }

        #endregion
    }
}
