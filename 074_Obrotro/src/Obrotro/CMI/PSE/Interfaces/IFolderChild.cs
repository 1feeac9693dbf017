using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core.Interfaces;

namespace Obrotro.CMI.PSE.Interfaces
{
    /// <summary>
    /// Interface for an object that is contained in a folder.
    /// </summary>
    public interface IFolderChild : ICmoInFarm, ICmo, ICbo, IHasFarm, IBackgroundLoader
    {
        CmoTypeBase ParentFolderType { get; }
        /// <summary>
        /// ParentFolder has a setter, while ParentFolderType and Node are read-only.
        /// </summary>
        IFolderCmo ParentFolder { get; set; }
        CmoTreeNode Node { get; }
    }
}
