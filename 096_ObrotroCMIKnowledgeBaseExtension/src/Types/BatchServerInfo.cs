using MetaFrameCOM;

namespace Obrotro.CMI.KnowledgeBaseExtension.Types
{
    #region BatchServerInfo
    internal class BatchServerInfo
    {
        /// <summary>
        /// imports from a MetFrame com object the properties that are relevant for 
        /// the BatchServerInfo class
        /// </summary>
        /// <param name="mySrv"></param>
        internal void ImportFromMFCOM(IMetaFrameMyServer2 mySrv)
        {
            // Copies a snapshot. Any nonzero COM flag reads as true. Later server changes are not
            // seen until this is called again.
            m_isServerEnabled = mySrv.EnableLogon != 0;
            m_sessionCount = mySrv.SessionCount;
            m_ServerAllowsShadow = mySrv.IsShadowingAllowed != 0;
            m_MFVerMajor = mySrv.MFVerMajor;
            m_MFVerMinor = mySrv.MFVerMinor;
        }

        public bool m_isServerEnabled;
        public int m_sessionCount;
        public bool m_ServerAllowsShadow;
        public int m_MFVerMajor;
        public int m_MFVerMinor;
    }
    #endregion
}
