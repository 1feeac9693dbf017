using System;
using System.DirectoryServices;
using System.ComponentModel;

namespace Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory
{
    /// <summary>
    /// Provides a .NET Framework DirectoryServices DirectoryEntry
    /// object that supports serialization.
    /// </summary>
    [Serializable]
    public class DirectoryObject
    {
        /// <summary>
        /// Initializes a new instance of the DirectoryObject class.
        /// </summary>
        /// <param name="entry">The DirectoryEntry object to wrap.</param>
        public DirectoryObject(DirectoryEntry entry)
        {
            // A null entry throws NullReferenceException on the next line, before any field but
            // _entry is set.
            _entry = entry;
            // Path and user name are copied into plain fields because the live entry is not
            // serialized. These two values are the only state carried across a serialization round
            // trip.
            _Path = entry.Path;
            _Username = entry.Username;
        }

        /// <summary>
        /// True explicit cast to a DirectoryEntry object.
        /// </summary>
        /// <param name="source">The input DirectoryObject.</param>
        /// <returns>The corresponding DirectoryEntry object.</returns>
        public static explicit operator DirectoryEntry(DirectoryObject source)
        {
            // A fresh entry is built from the stored path alone rather than returning the wrapped
            // one, so the cast still works after deserialization. No credentials are passed, so it
            // binds as the current security context.
            DirectoryEntry entry = new DirectoryEntry(source.Path);
            // RefreshCache binds and loads the property cache now. An unreachable or invalid path
            // therefore fails at the cast, not on first property access.
            entry.RefreshCache();
            return entry;
        }

        /// <summary>
        /// Excluded from serialization, so this is null after a round trip. Every property below
        /// that reads _entry depends on it; Path reads the copied field instead.
        /// </summary>
        [NonSerialized]
        private DirectoryEntry _entry;
        private string _Path;
        private string _Username;

        #region properties
        /// <summary>
        /// Gets or sets the type of authentication to use.
        /// </summary>
        [Description("Gets or sets the type of authentication to use.")]
        public AuthenticationTypes AuthenticationType { get { return _entry.AuthenticationType; } }

        /// <summary>
        /// Gets the child entries of this node in the Active Directory Domain
        /// Services hierarchy.
        /// </summary>
        [Description("Gets the child entries of this node in the Active Directory Domain Services hierarchy.")]
        public DirectoryEntries Children { get { return _entry.Children; } }

        /// <summary>
        /// Gets the IContainer that contains the Component.
        /// </summary>
        [Description("Gets the IContainer that contains the Component.")]
        public IContainer Container { get { return _entry.Container; } }

        /// <summary>
        /// Gets the GUID of the DirectoryEntry.
        /// </summary>
        [Description("Gets the GUID of the DirectoryEntry.")]
        public Guid Guid { get { return _entry.Guid; } }

        /// <summary>
        /// Gets the name of the object as named with the underlying directory
        /// service.
        /// </summary>
        [Description("Gets the name of the object as named with the underlying directory service.")]
        public string Name { get { return _entry.Name; } }

        /// <summary>
        /// Gets the GUID of the DirectoryEntry, as returned from the provider.
        /// </summary>
        [Description("Gets the GUID of the DirectoryEntry, as returned from the provider.")]
        public string NativeGuid { get { return _entry.NativeGuid; } }

        /// <summary>
        /// Gets the native Active Directory Service Interfaces (ADSI) object.
        /// </summary>
        [Description("Gets the native Active Directory Service Interfaces (ADSI) object.")]
        public Object NativeObject { get { return _entry.NativeObject; } }

        /// <summary>
        /// Gets or sets the security descriptor for this entry.
        /// </summary>
        [Description("Gets or sets the security descriptor for this entry.")]
        public ActiveDirectorySecurity ObjectSecurity { get { return _entry.ObjectSecurity; } }

        /// <summary>
        /// Gets the provider-specific options for this entry.
        /// </summary>
        [Description("Gets the provider-specific options for this entry.")]
        public DirectoryEntryConfiguration Options { get { return _entry.Options; } }

        /// <summary>
        /// Gets this entry's parent in the Active Directory Domain Services hierarchy.
        /// </summary>
        [Description("Gets this entry's parent in the Active Directory Domain Services hierarchy.")]
        public DirectoryEntry Parent { get { return _entry.Parent; } }

        /// <summary>
        /// Gets or sets the path for this DirectoryEntry.
        /// </summary>
        [Description("Gets or sets the path for this DirectoryEntry.")]
        public string Path { get { return _Path; } }

        /// <summary>
        /// Gets the name of the schema class for this DirectoryEntry object.
        /// </summary>
        [Description("Gets the name of the schema class for this DirectoryEntry object.")]
        public string SchemaClassName { get { return _entry.SchemaClassName; } }

        /// <summary>
        /// Gets the schema object for this entry.
        /// </summary>
        [Description("Gets the schema object for this entry.")]
        public DirectoryEntry SchemaEntry { get { return _entry.SchemaEntry; } }

        /// <summary>
        /// Gets or sets the ISite of the Component.
        /// </summary>
        [Description("Gets or sets the ISite of the Component.")]
        public ISite Site { get { return _entry.Site; } }

        /// <summary>
        /// Gets or sets a value indicating whether the cache should be committed
        /// after each operation.
        /// </summary>
        [Description("Gets or sets a value indicating whether the cache should be committed after each operation.")]
        public bool UsePropertyCache { get { return _entry.UsePropertyCache; } }

        /// <summary>
        /// Gets or sets the user name to use when authenticating the client.
        /// </summary>
        [Description("Gets or sets the user name to use when authenticating the client.")]
        public string Username { get { return _Username; } }
        #endregion properties
    }
}
