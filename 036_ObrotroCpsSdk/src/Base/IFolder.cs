namespace Obrotro.CpsSdk.Base {
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Interface indicating that the object represents a farm management &amp; configuration
    /// folder.
    /// </summary>
    [ComVisible( false )]
    public interface IFolder {
        /// <summary>
        /// Gets the distinguished name of the folder.
        /// </summary>
        string DN { get; }

        /// <summary>
        /// Gets the set of keys of sub-folders contained within the folder.
        /// </summary>
        StringCollection SubFolderKeys { get; }

        /// <summary>
        /// Gets the set of keys of child items contained within the folder.
        /// </summary>
        StringCollection ChildItemKeys { get; }

        /// <summary>
        /// Gets the .NET object type of the child objects.
        /// </summary>
        Type ChildItemType { get; }
    }
}
