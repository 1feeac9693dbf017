using System.Runtime.InteropServices;
using Obrotro.CpsSdk.Sessions;

namespace Obrotro.CpsSdk.ComInterop
{
    /// <summary>
    /// <para>Represents a strongly typed collection of AppFolder objects.</para>
    /// </summary>
    /// <remarks>
    /// It is similar to a .NET Framework collection, but provides a 
    /// simpler structure based on AppFolder. Use this class to get and perform
    /// bulk operations on a collection of folders.
    /// </remarks>
    [ProgId("Obrotro.CpsSdk.AppFolderCollection")]
    public class AppFolderCollectionWrapper : KeyedObjectCollectionWrapper
    {
        /// <summary>
        /// Same object as WrappedCollection, held with its concrete type so the folder methods need
        /// no cast.
        /// </summary>
        private AppFolderCollection m_wrappedCollection;
        #region Constructors
        /// <summary>
        /// The public parameterless constructor lets COM clients create the wrapper by its ProgId.
        /// It starts with an empty AppFolderCollection.
        /// </summary>
        public AppFolderCollectionWrapper()
            : base(new AppFolderCollection())
        {
            m_wrappedCollection = (AppFolderCollection)WrappedCollection;
        }

        /// <summary>
        /// Shares the given collection rather than copying it, so changes made through either side
        /// are seen by both.
        /// </summary>
        internal AppFolderCollectionWrapper(AppFolderCollection collectionToWrap)
            : base(collectionToWrap)
        {
            m_wrappedCollection = collectionToWrap;
        }
        #endregion

        #region Methods

        /// <summary>
        /// <para>Queries the Farm for all sessions associated with the folders in 
        /// the current AppFolderCollection object, and returns them as a SessionCollection.</para>
        /// </summary>
        /// <returns>Session information for all sessions associated with the folders.</returns>
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Obrotro.CpsSdk.ComInterop.WrapperMarshaler")]
        public SessionCollection QuerySessions()
        {
            // The custom marshaler on the return value hands COM callers a wrapper instead of the
            // managed collection.
            return m_wrappedCollection.QuerySessions();
        }

        /// <summary>
        /// <para>Queries the Farm for a sesssion count of all sessions associated with the folders in 
        /// the current AppFolderCollection object, and returns that count.</para>
        /// </summary>
        /// <returns>Session count for all sessions associated with the folders.</returns>
        public int QuerySessionCount()
        {
            return m_wrappedCollection.QuerySessionCount();
        }
        
        #endregion
    }
}
