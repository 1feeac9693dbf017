using System;
using System.ComponentModel;
using System.Text;

using NetRadePkg;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.App;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.Core.Interfaces;

namespace Obrotro.CMI.PSE.Cmo.Fta
{
    /// <summary>
    /// .NET class for a single FTA data item
    /// </summary>
    [Serializable]
    public class FtaCmo : CmoBase, IBackgroundLoader, IRefreshable
    {
        /// <summary>
        /// Backing Data for all Fta Cmos
        /// </summary>
        private NetRadePkg.FtaData m_fta;

        /// <summary>
        /// This fta will look-like fta.Extensions[m_extensionIdx]
        /// </summary>
        private int m_extensionIdx;

        /// <summary>
        /// Collection of Apps is part of the private data structure in this release
        /// </summary>
        private CollectionOfICmo m_apps;

        /// <summary>
        /// Standard constructor
        /// </summary>
        /// <param name="farm">Farm that these CMOs should be associated with</param>
        /// <param name="fta">Backing data that this object represents</param>
        /// <param name="extensionIdx">Index of the extension this object represents</param>
        /// <param name="apps">Applications associated with the FTA</param>
        internal FtaCmo(FarmCmo farm, FtaData fta, int extensionIdx, CollectionOfICmo apps)
            : base(farm, FtaCmoType.Instance, IsTransientObject.Yes)
        {
            // fta is shared by the sibling rows built for its other extensions. extensionIdx must
            // lie within fta.Extensions, or Name and FileExtension throw when read.
            this.m_fta = fta;
            this.m_extensionIdx = extensionIdx;
            m_apps = apps;
        }

        #region Implementation: CboBase

        /// <summary>
        /// Preferred identifier for this type
        /// </summary>
        public override CmoIdentifier CmoIdentifier
        {
            get { return new FtaCmoIdentifier(this); }
        }
        #endregion //Implementation: CboBase

        #region Implementation: CmoBase

        /// <summary>
        /// Unique identifier
        /// </summary>
        public override string Name
        {
            // The extension at the stored index. With Extensions {".txt", ".log"} and index 1 this
            // gives ".log".
            get { return m_fta.Extensions[m_extensionIdx]; }
        }

        /// <summary>
        /// Gets the associated apps
        /// </summary>
        public CollectionOfICmo Apps
        {
            get { return m_apps; }
        }
        #endregion //Implementation: CmoBase        

        [CmiDetailColumn (0, 100, "$FtaExtension", true)]
        public string FileExtension
        {
            get { return m_fta.Extensions[m_extensionIdx]; }
        }
        [CmiDetailColumn (1, 100, "$FtaDescription", true)]
        public string Description
        {
            get { return m_fta.Description; }
        }
        [CmiDetailColumn (2, 100, "$FtaApplications", true)]
        public string Applications
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                bool first = true;
                AppCmo app;
                // Every entry must be an AppCmo, or the cast throws. Two apps give "A, B", and an
                // empty collection gives an empty string.
                foreach (ICmo iApp in m_apps)
                {
                    app = (AppCmo)iApp;
                    if (!first)
                    {
                        sb.Append(", ");
                    }
                    sb.Append(app.Name);
                    first = false;
                }
                return sb.ToString();
            }
        }      

        #region Implementation: IRefreshable
        /// <summary>
        /// Refresh the CMO's data
        /// </summary>
        /// <returns>false, if the FTA is no longer available</returns>
        public bool Refresh()
        {
            // Always reports the FTA as still available; no FTA data is read again here.
            UpdateTasks();
            return true;
        }
        #endregion

        #region Implementation: IBackgroundLoader

        /// <summary>
        /// Always succeeds, since all data is supplied in the constructor.
        /// </summary>
        public bool LoadBackgroundData(bool recursively)
        {

            // No data to retrieve in the background yet, because the objects are always available.
            return true;
        }

       

        /// <summary>
        /// Gets a value determining if a task should be included in the cmo's task
        /// </summary>
        /// <param name="task">The task for determining if it can be included</param>
        protected override bool IncludeTask(TaskBase task)
        {
            return true;
        }

        #endregion //Implementation: IBackgroundLoader
    }
}
