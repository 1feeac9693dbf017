using System.Runtime.InteropServices;

using Obrotro.CpsSdk;
using Obrotro.CpsSdk.ComInterop;
using Obrotro.CpsSdk.Sessions;

namespace Obrotro.CpsSdk.ComInterop
{
    /// <summary>
    /// <para>Represents a strongly typed collection of ServerFolder objects.</para>
    /// </summary>
    /// <remarks>
    /// It is similar to a .NET Framework collection, but provides a 
    /// simpler structure based on ServerFolder. 
    /// </remarks>
    [ProgId("Obrotro.CpsSdk.ServerFolderCollection")]
    public class ServerFolderCollectionWrapper : KeyedObjectCollectionWrapper
    {
        /// <summary>
        /// Same object as WrappedCollection, held with its concrete type so the folder methods need
        /// no cast.
        /// </summary>
        private ServerFolderCollection m_wrappedCollection;
        #region Constructors

        /// <summary>
        /// Constructor. Sets up the wrapped ServerFolder collection.
        /// </summary>
        public ServerFolderCollectionWrapper()
            : base(new ServerFolderCollection())
        {
            // Reached through the public parameterless constructor, which lets COM clients create
            // the wrapper by its ProgId. It starts with an empty collection.
            m_wrappedCollection = (ServerFolderCollection)WrappedCollection;
        }

        /// <summary>
        /// Constructor. Wraps a pre-setup ServerFolderCollection.
        /// </summary>
        /// <param name="collectionToWrap">Wrapped ServerFolderCollection to expose.</param>
        internal ServerFolderCollectionWrapper(ServerFolderCollection collectionToWrap)
            : base(collectionToWrap)
        {
            // Shares the given collection rather than copying it, so changes made through either
            // side are seen by both.
            m_wrappedCollection = collectionToWrap;
        }
        
        #endregion

        #region Methods

        /// <summary>
        /// <para>Queries the Farm for all sessions associated with the folders in 
        /// the current ServerFolderCollection object, and returns them as a SessionCollection.</para>
        /// </summary>
        /// <returns>Session information for all sessions associated with the folders.</returns>
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Obrotro.CpsSdk.ComInterop.WrapperMarshaler")]
        public SessionCollection QuerySessions()
        {
            // Only the overload without includeSubfolders is exposed here, so COM callers always
            // query just the listed folders.
            return m_wrappedCollection.QuerySessions();
        }

        /// <summary>
        /// <para>Queries the Farm for a sesssion count of all sessions associated with the folders in 
        /// the current ServerFolderCollection object, and returns that count.</para>
        /// </summary>
        /// <returns>Session count for all sessions associated with the folders.</returns>
        public int QuerySessionCount()
        {
            // Subfolders are never counted through this wrapper, because the includeSubfolders
            // overload is not exposed.
            return m_wrappedCollection.QuerySessionCount();
        }

        #endregion
    }
}
