using System;
using Obrotro.CpsSdk.Base;
using System.Collections.Generic;

namespace Obrotro.CpsSdk.Servers
{
    /// <summary>
    /// Represents a collection of DirEntry objects.
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DirEntryCollection : Base.PropertyObjectCollection<DirEntry>
    {
        // constructs the collection internally
        internal static DirEntryCollection Create()
        {
            DirEntryCollection coll = new DirEntryCollection();
            // Entries are added after creation, so the collection must not be fixed-size.
            coll.SetFixedSize(false);
            return coll;
        }

        /// <summary>
        /// Initializes a new instance of the Obrotro.CpsSdk.Servers.DirEntryCollection class.
        /// </summary>
        protected DirEntryCollection()
        {
        }

        // initializes the collection internally
        internal void InitCollection(Server server, string path, List<XmlDataObj> objs)
        {
            // Replaces any earlier contents. If a DirEntry constructor throws partway through, the
            // entries added before it remain in the collection.
            this.ClearItems();
            foreach (XmlDataObj obj in objs) Add(new DirEntry(server, path, obj));
        }
    }
}
