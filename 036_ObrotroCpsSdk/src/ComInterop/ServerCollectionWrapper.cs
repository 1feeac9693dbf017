using System.Runtime.InteropServices;

using Obrotro.CpsSdk.ComInterop;
using Obrotro.CpsSdk.Monitoring;

#if !COCOA_CODE
#endif

namespace Obrotro.CpsSdk.ComInterop
{
    /// <summary>
    /// <para>Represents a strongly typed collection of Server objects.</para>
    /// </summary>
    /// <remarks>
    /// It is similar to a .NET Framework collection, but provides a 
    /// simpler structure based on Server. 
    /// </remarks>
    [ProgId("Obrotro.CpsSdk.ServerCollection")]
    public class ServerCollectionWrapper : KeyedObjectCollectionWrapper
    {
        private ServerCollection m_wrappedCollection;
        #region Constructors

        /// <summary>
        /// Constructor. Sets up the wrapped Server collection.
        /// </summary>
        public ServerCollectionWrapper()
            : base(new ServerCollection())
        {
            m_wrappedCollection = (ServerCollection)WrappedCollection;
        }

        /// <summary>
        /// Constructor. Wraps a pre-setup ServerCollection.
        /// </summary>
        /// <param name="collectionToWrap">Wrapped ServerCollection to expose.</param>
        internal ServerCollectionWrapper(ServerCollection collectionToWrap)
            : base(collectionToWrap)
        {
            m_wrappedCollection = collectionToWrap;
        }
        
        #endregion

        #region Methods
        /// <summary>
        /// <para>Queries the Farm for all sessions associated with the servers in 
        /// the current ServerCollection object, and returns them as a SessionCollection.</para>
        /// </summary>
        /// <returns>Session information for all sessions associated with the servers.</returns>
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Obrotro.CpsSdk.ComInterop.WrapperMarshaler")] 
        public SessionCollection QuerySessions()
        {
            return m_wrappedCollection.QuerySessions();
        }

        /// <summary>
        /// <para>Queries the Farm for a sesssion count of all sessions associated with the servers in 
        /// the current ServerCollection object, and returns that count.</para>
        /// </summary>
        /// <returns>Session count for all sessions associated with the servers.</returns>
        public int QuerySessionCount()
        {
            return m_wrappedCollection.QuerySessionCount();
        }

        /// <summary>
        /// <para>Returns a ServerMetricCollector object that is pre-set to collect server
        /// metrics on the given server.  </para>
        /// </summary>
        /// <returns>The ServerMetricCollector object.</returns>
        /// <remarks>This method does not add the collector to the collection's associated
        /// IMetricCollectionService object.</remarks>
        public ServerMetricCollector GetMetricCollector()
        {
            return m_wrappedCollection.GetMetricCollector();
        }
        #endregion
    }
}
