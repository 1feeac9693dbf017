/*
 * Wraps a monitoring profiles folder as a folder object. It holds a numeric UID, a folderDN string
 * and a display name, plus a farm reference that is assigned later through IHasFarm. The
 * constructor rejects a null folderDN but accepts a null name, and the setters afterwards accept
 * any value. The folder never reports children.
 */
namespace Obrotro.CMI.PSE.Cmo.MonitoringFolder
{
    using System;
    using System.Collections;

    using Obrotro.CMI.PSE.Cmo.Farm;
    using Obrotro.CMI.PSE.Interfaces;

    /// <summary>
    /// Represents the monitoring profiles folder by encapsulating a monitoring profiles node
    /// from CPS.
    /// </summary>
    public class MonitoringProfilesFolderCmo : IBaseFolderCmo, IHasFarm
    {
        #region constructors
        public MonitoringProfilesFolderCmo(long folderUID, string folderDN, string name)
        {
            if (folderDN == null)
                throw new ArgumentNullException("folderDN");

            m_FolderUID = folderUID;
            m_folderDN = folderDN;
            m_name = name;
        }
        #endregion

        #region properties

        #region IHasFarm members
        /// <summary>
        /// Null until some caller assigns it, because the constructor does not set the farm.
        /// </summary>
        public FarmCmo Farm
        {
            get { return m_farm; }
            set { m_farm = value; }
        }
        #endregion

        public string FolderName
        {
            get
            {
                return m_name;
            }
            set
            {
                m_name = value;
            }
        }

        public string FolderDN
        {
            get
            {
                return m_folderDN;
            }
            set
            {
                m_folderDN = value;
            }
        }

        public long UID
        {
            get
            {
                return m_FolderUID;
            }
        }

        public IEnumerable SubFolders
        {
            get
            {
                // A fresh empty ArrayList is returned on every read, so enumerating it yields no
                // items and anything added to it is not kept.
                return new ArrayList();
            }
        }
        #endregion

        #region data members
        private long m_FolderUID;
        private FarmCmo m_farm;
        private string m_name;
        private string m_folderDN;
        #endregion
    }
}
