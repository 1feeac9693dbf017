using System.Runtime.InteropServices;

namespace Obrotro.CpsSdk.Base {
    /// <summary>
    /// Moving an object means changing the key of its parent folder.
    /// </summary>
    [ComVisible( false )]
    public interface IMoveable {
        /// <summary>
        /// Sets or retrieves the key of the folder that contains this object.
        /// </summary>
        string ParentFolderKey { get; set; }
    }
}
