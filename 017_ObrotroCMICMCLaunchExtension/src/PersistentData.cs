using System;
using System.Collections.Specialized;

namespace Obrotro.CMI.CMCLaunchExtension
{
    /// <summary>
    /// All and any data that needs to be persisted with a root node.
    /// I.e. they are loaded and saved with user data such as user name.
    /// Data within this class must be serializable.
    /// </summary>
    [Serializable]
    public class PersistentData
    {
        /// <summary>
        /// Holds the collection it was given, not a copy, and may be null if null was passed.
        /// </summary>
        private StringCollection m_recentServers;
        public StringCollection RecentServers
        {
            get
            {
                return this.m_recentServers;
            }
        }

        internal PersistentData(StringCollection recentServers)
        {
            this.m_recentServers = recentServers;
        }
    }
}
