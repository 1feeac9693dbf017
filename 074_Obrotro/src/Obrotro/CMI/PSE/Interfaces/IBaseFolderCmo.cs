using System.Collections;

namespace Obrotro.CMI.PSE.Interfaces
{
    /// <summary>
    /// Common properties of every folder object in a farm.
    /// </summary>
    public interface IBaseFolderCmo : IHasFarm
    {
        string FolderName { get; }
        long UID { get; }
        string FolderDN { get; }
        /// <summary>
        /// SubFolders is an untyped IEnumerable, so callers must cast each element.
        /// </summary>
        IEnumerable SubFolders { get; }
    }
}
