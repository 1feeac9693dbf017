using System;

using Obrotro.CpsSdk.Base;

namespace Obrotro.CpsSdk.Servers
{
    /// <summary>
    /// Flags, so an entry can carry several attributes. For example, a hidden folder is Folder |
    /// Hidden, which is 0x000A.
    /// </summary>
    [Flags]
    public enum DirEntryAttributes
    {
        // Constants -------------------------------------------------------------

        /// <summary>
        /// No Attribute
        /// </summary>
        None = 0x0000,

        /// <summary>
        /// Normal file
        /// </summary>
        Normal = 0x0001,

        /// <summary>
        /// Folder/Directory
        /// </summary>
        Folder = 0x0002,

        /// <summary>
        /// Drive letter
        /// </summary>
        Drive = 0x0004,

        /// <summary>
        /// Hidden
        /// </summary>
        Hidden = 0x0008,

        /// <summary>
        /// Special folder link
        /// </summary>
        Link = 0x0010
    }
}
