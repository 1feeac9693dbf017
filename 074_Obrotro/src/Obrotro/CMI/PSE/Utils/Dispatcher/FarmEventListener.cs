using System;

using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CpsSdk;
using Obrotro.CpsSdk.Events;

namespace Obrotro.CMI.PSE.Utils.Dispatcher
{
    /// <summary>
    /// Listens to the object events of one farm's connection and puts those of known object
    /// types on the dispatcher's queue, as CpsEventArgs for the farm's cmo. Events of other types
    /// are dropped.
    /// </summary>
    internal sealed class FarmEventListener : IDisposable
    {
        private FarmCmo m_farmCmo;
        private readonly CpsEventQueue m_eventQueue;
        private FarmConnection m_connection;

        public FarmEventListener(FarmCmo farmCmo, CpsEventQueue eventQueue)
        {
            if (farmCmo == null)
                throw new ArgumentNullException("farmCmo");
            if (eventQueue == null)
                throw new ArgumentNullException("eventQueue");

            m_farmCmo = farmCmo;
            m_eventQueue = eventQueue;
            m_connection = farmCmo.CpsFarm.FarmConnection;

            m_connection.ObjectAdded += OnObjectAdded;
            m_connection.ObjectDeleted += OnObjectDeleted;
            m_connection.ObjectChanged += OnObjectChanged;
            m_connection.ObjectMoved += OnObjectMoved;
        }

        /// <summary>The cmo the queued events name; a rediscovered farm replaces the old one.</summary>
        public FarmCmo FarmCmo
        {
            get { return m_farmCmo; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                m_farmCmo = value;
            }
        }

        private void OnObjectAdded(object source, ObjectAddedEventArgs args)
        {
            Enqueue(args, args.TypedKey, args.Key);
        }

        private void OnObjectDeleted(object source, ObjectDeletedEventArgs args)
        {
            Enqueue(args, args.TypedKey, args.Key);
        }

        private void OnObjectChanged(object source, ObjectChangedEventArgs args)
        {
            Enqueue(args, args.TypedKey, args.Key);
        }

        private void OnObjectMoved(object source, ObjectMovedEventArgs args)
        {
            Enqueue(args, args.TypedKey, args.Key);
        }

        private void Enqueue(object args, TypedKeyBase typedKey, string key)
        {
            Type type = (typedKey == null) ? null : typedKey.Type;
            if (type != null && CpsEventFactory.KnownType(type))
            {
                m_eventQueue.Enqueue(CpsEventFactory.CreateInstance(m_farmCmo, args, type));
            }
            else if (CpsEventFactory.KnownType(key))
            {
                m_eventQueue.Enqueue(CpsEventFactory.CreateInstance(m_farmCmo, args, key));
            }
        }

        public void Dispose()
        {
            if (m_connection == null)
                return;

            m_connection.ObjectAdded -= OnObjectAdded;
            m_connection.ObjectDeleted -= OnObjectDeleted;
            m_connection.ObjectChanged -= OnObjectChanged;
            m_connection.ObjectMoved -= OnObjectMoved;
            m_connection = null;
        }
    }
}
