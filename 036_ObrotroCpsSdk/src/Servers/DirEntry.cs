using Obrotro.CpsSdk.Base;
using System.Runtime.Serialization;
using System;
using System.Collections.Generic;

namespace Obrotro.CpsSdk.Servers
{
    /// <summary>
    /// Represents an item in the server farm hierarchy.
    /// </summary>
    [Serializable]
    public class DirEntry : Base.PropertyObject
    {
        /// <summary>The attribute values under the names that other versions of the farm extension use.</summary>
        public static class AttributeValues
        {
            public const DirEntryAttributes ATTR_DIRECTORY = DirEntryAttributes.Folder;
        }

        // attributes
        private string m_search = "\\*";
        // other attributes
        private string m_name = "";
        /// <summary>
        /// The full path, built by the constructor from the parent path and this entry's name,
        /// joined with a backslash.
        /// </summary>
        private string m_path = "";
        // attributes
        private DirEntryAttributes m_attributes;

        /// <summary>
        /// May be null, in which case QueryIconStreams returns null instead of querying.
        /// </summary>
        private Server m_server;

        /// <summary>
        /// Normalises the incoming path to the parent folder before appending the name. Callers may
        /// pass the parent, the parent with a trailing wildcard, or the entry's own path.
        /// Comparisons ignore case and culture. With name "Word": "Apps", "Apps\*" and "Apps\Word"
        /// all give "Apps\Word", while "Word" or null gives "Word".
        /// </summary>
        internal DirEntry(Server server, string path, XmlDataObj obj)
        {
            if (obj == null) throw new ArgumentNullException("obj");
            m_server = server;

            m_name = obj.GetStringProperty("Name");

            if (path != null)
            {
                // This is checked first, so a path equal to the name yields just the name rather
                // than the name twice.
                if (string.Compare(path, m_name, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                {
                    path = "";
                }
                else if (path.EndsWith(m_search, StringComparison.InvariantCultureIgnoreCase))
                {
                    // Strips only the trailing "\*" wildcard, leaving the folder path.
                    path = path.Remove(path.Length - m_search.Length);
                }
                else if (path.EndsWith("\\" + m_name, StringComparison.InvariantCultureIgnoreCase))
                {
                    // When a separator is present, one extra character is removed so that the
                    // backslash before the name goes as well.
                    if (path.Contains("\\"))
                    {
                        // add one more to remove the "\\" as well
                        path = path.Remove(path.Length - (m_name.Length + 1));
                    }
                    else
                    {
                        // the frist time
                        path = path.Remove(path.Length - (m_name.Length));
                    }
                }
            }
            m_path = string.IsNullOrEmpty(path) ? m_name : path + "\\" + m_name;

            // The enum cast does not validate, so undefined bit values are kept as they are.
            m_attributes = (DirEntryAttributes)obj.GetIntProperty("Attributes");
        }

        /// <summary>
        /// Initializes a new instance of the Obrotro.CpsSdk.Servers.DirEntry class.
        /// </summary>
        protected DirEntry()
        {
        }

        /// <summary>
        /// Initializes a new instance of the Obrotro.CpsSdk.Servers.DirEntry
        /// class with serialized data.
        /// </summary>
        /// <param name="info">The information needed to serialize or deserialize an object. This parameters is provided by ISerializable.</param>
        /// <param name="context">The source and destination of a given serialized stream. This parameters is provided by ISerializable.</param>
        protected DirEntry(SerializationInfo info, StreamingContext context) : base(info, context)
        { }

        /// <summary>
        /// Gets the name of the folder, property, server, datastore or service connection.
        /// </summary>
        [PropertyGroup(0x0000)]
        public virtual string Name { get { return m_name; } }
        /// <summary>
        /// Gets the full path of this directory entry, relative to the farm.
        /// </summary>
        [PropertyGroup(0x0000)]
        public virtual string Path { get { return m_path; } }
        /// <summary>
        /// Gets the attributes of this directory entry.
        /// </summary>
        [PropertyGroup(0x0000)]
        public virtual DirEntryAttributes Attributes { get { return m_attributes; } }

        /// <summary>
        /// Queries the server for icon data.
        /// </summary>
        /// <returns>A byte array containing the icon data, or null failure.</returns>
        [System.Runtime.InteropServices.ComVisible(false)]
        public virtual byte[][] QueryIconStreams() 
        {
            if (m_server == null)
                return null;
            // The built path is what the server is queried with, so it must be in the normalised
            // form.
            return m_server.QueryIconStreams(m_path); 
        }

        /// <summary>
        /// Populates a SerializationInfo with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The System.Runtime.Serialization.SerializationInfo to populate with data.</param>
        /// <param name="context">The destination (see System.Runtime.Serialization.StreamingContext) for this serialization.</param>
        [System.Security.Permissions.SecurityPermissionAttribute(
            System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
    }
}
