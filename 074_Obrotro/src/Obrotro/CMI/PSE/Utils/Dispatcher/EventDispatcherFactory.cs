/*
 * Factory that supplies EventDispatcher as the IEventDispatcher implementation through
 * GenericClassFactory.
 */
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Interfaces;

namespace Obrotro.CMI.PSE.Utils.Dispatcher
{
    public class EventDispatcherFactory : GenericClassFactory<IEventDispatcher, EventDispatcher>
    {
        public EventDispatcherFactory() : base() { }
    }
}
