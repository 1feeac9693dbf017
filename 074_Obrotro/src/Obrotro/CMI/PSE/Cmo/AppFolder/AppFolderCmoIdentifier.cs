using Obrotro.CMI.PSE.BaseClasses;

namespace Obrotro.CMI.PSE.Cmo.AppFolder
{
    /// <summary>
    /// Create new CMO id for AppFolder.
    /// </summary>
    public class AppFolderCmoIdentifier : CmoBaseIdentifier
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="cmo"><see cref="Obrotro.CMI.PSE.Cmo.AppFolder.AppFolderCmo"/></param>
        public AppFolderCmoIdentifier(AppFolderCmo cmo) : base(CmoTypeName.APPFOLDER, cmo)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="farmName">Farm name <see cref="Farm.FarmCmo"/>.</param>
        /// <param name="uid">AppFolder UID.</param>
        public AppFolderCmoIdentifier(string farmName, long uid) : base(CmoTypeName.APPFOLDER, farmName, uid)
        {
        }

        /// <summary>
        /// Constructor that uses CMO's GOID
        /// </summary>
        /// <param name="goid">AppFolder goid.</param>
        public AppFolderCmoIdentifier(string goid) : base(CmoTypeName.APPFOLDER, goid)
        {
        }
    }
}
