/*
 * Lifecycle contract for services: initialize and unload calls, with Initialized, Unloading and
 * Unloaded events.
 */
using System;
using Obrotro.CMI.PSE.Core.ServiceManager;

namespace Obrotro.CMI.PSE.Core.Interfaces
{
    public interface IService
    {
        event EventHandler<InitializedEventArgs> Initialized;
        event EventHandler Unloading;
        event EventHandler Unloaded;

        void InitializeService();
        void UnloadService();
    }
}
