using System.Runtime.InteropServices;

using Obrotro.CpsSdk.ComInterop;

namespace Obrotro.CpsSdk.ComInterop
{
    /// <summary>
    /// Represents a collection of sessions.
    /// </summary>
    [ProgId("Obrotro.CpsSdk.SessionCollection")]
    public class SessionCollectionWrapper : KeyedObjectCollectionWrapper
    {
        /// <summary>
        /// Same object as WrappedCollection, held with its concrete type so the session methods
        /// need no cast.
        /// </summary>
        private SessionCollection m_wrappedCollection;
        #region Constructors
        
        /// <summary>
        /// Both constructors are internal, so COM clients cannot create this wrapper directly. They
        /// get it from the library, for example as the result of QuerySessions.
        /// </summary>
        internal SessionCollectionWrapper()
            : base(new SessionCollection())
        {
            m_wrappedCollection = (SessionCollection)WrappedCollection;
        }

        /// <summary>
        /// Shares the given collection rather than copying it, so closing sessions here acts on the
        /// caller's collection.
        /// </summary>
        internal SessionCollectionWrapper(SessionCollection collectionToWrap)
            : base(collectionToWrap)
        {
            m_wrappedCollection = collectionToWrap;
        }
        #endregion

        #region Methods

        /// <summary>
        /// <para>Terminates all sessions in the collection.</para>
        /// </summary>
        /// <remarks>
        /// <para>
        /// This function is identical to Session.Logoff.
        /// </para>
        /// </remarks>
        public virtual void Logoff()
        {
            m_wrappedCollection.Logoff();
        }

        /// <summary>
        /// <para>Resets all sessions in the collection.</para>
        /// </summary>
        public virtual void Reset()
        {
            m_wrappedCollection.Reset();
        }

        /// <summary>
        /// <para>Disconnects all sessions in the collection.</para>
        /// </summary>
        public virtual void Disconnect()
        {
            m_wrappedCollection.Disconnect();
        }

        #endregion
    }
}
