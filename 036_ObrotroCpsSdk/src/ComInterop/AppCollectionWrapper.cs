using System.Runtime.InteropServices;

using Obrotro.CpsSdk.ComInterop;
using Obrotro.CpsSdk.Exceptions;

namespace Obrotro.CpsSdk.ComInterop
{
    /// <summary>
    /// <para>Represents a strongly typed collection of App objects.</para>
    /// </summary>
    /// <remarks>
    /// It is similar to a .NET Framework collection, but provides a 
    /// simpler structure based on App. Use this class to get and perform
    /// bulk operations on a collection of applications in MetaFrame Presentation
    /// Server.
    /// </remarks>
    [ProgId("Obrotro.CpsSdk.ApplicationCollection")]
    public class AppCollectionWrapper : KeyedObjectCollectionWrapper
    {
        /// <summary>
        /// Same object as WrappedCollection, held with its concrete type so the application methods
        /// need no cast.
        /// </summary>
        private AppCollection m_wrappedCollection;

        #region Constructors
        /// <summary>
        /// The public parameterless constructor lets COM clients create the wrapper through its
        /// ProgId. It starts with an empty AppCollection.
        /// </summary>
        public AppCollectionWrapper()
            : base(new AppCollection())
        {
            m_wrappedCollection = (AppCollection)WrappedCollection;
        }

        /// <summary>
        /// Shares the given collection rather than copying it, so changes made through either side
        /// are seen by both.
        /// </summary>
        internal AppCollectionWrapper(AppCollection collectionToWrap)
            : base(collectionToWrap)
        {
            m_wrappedCollection = collectionToWrap;
        }
        #endregion

        #region Methods
        /// <summary>
        /// <para>Queries the Farm for all sessions associated with the applications in 
        /// the current AppCollection object, and returns them as a SessionCollection.</para>
        /// </summary>
        /// <returns>Session information for all sessions associated with the applications.</returns>
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Obrotro.CpsSdk.ComInterop.WrapperMarshaler")]
        public SessionCollection QuerySessions()
        {
            // The custom marshaler on the return value hands COM callers a wrapper instead of the
            // managed collection.
            return m_wrappedCollection.QuerySessions();
        }

        /// <summary>
        /// <para>Queries the Farm for a sesssion count of all sessions associated with the applications in 
        /// the current AppCollection object, and returns that count.</para>
        /// </summary>
        /// <returns>Session count for all sessions associated with the applications.</returns>
        public int QuerySessionCount()
        {
            // Passes straight through, so an empty collection yields 0 without contacting the
            // farm.
            return m_wrappedCollection.QuerySessionCount();
        }
        #endregion
    }
}
