// Stand-in for the isolation environments (AIEs) of the farm's COM library: an environment lives in a
// folder (by the folder's DN), has a name and an id, and holds the applications installed into it.
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace MetaFrameCOM
{
    public partial class MetaFrameAIEClass
    {
        public string AIEName { get { return Get<string>(); } set { Set(value); } }
        public string ParentFolderDN { get { return Get<string>(); } set { Set(value); } }

        /// <summary>The environment's id; 0 until it is saved.</summary>
        public object AIEID { get { return new MetaFrameIDClass { ID64 = Id }; } }

        /// <summary>The applications installed into this environment.</summary>
        public object Applications
        {
            get
            {
                long id = Id;
                return All<MetaFrameAIEAppClass>(a => a.EnvironmentID64 == id).Cast<IMetaFrameAIEApp>().ToArray();
            }
        }
    }

    public partial class MetaFrameAIEAppClass
    {
        /// <summary>The id of the isolation environment the application is installed into.</summary>
        public long EnvironmentID64 { get { return Get<long>(); } set { Set(value); } }

        /// <summary>
        /// The application's icon. An application installed without one gives an icon object whose
        /// data cannot be read (reading it fails as the farm does).
        /// </summary>
        public IMetaFrameIcon IconObject
        {
            get { return Get<IMetaFrameIcon>() ?? new MissingIcon(AppName); }
            set { Set(value); }
        }

        private sealed class MissingIcon : IMetaFrameIcon
        {
            private readonly string m_appName;
            public MissingIcon(string appName) { m_appName = appName; }
            public byte[] IconStream
            {
                get { throw new COMException("The isolated application " + m_appName + " has no icon", FarmStore.E_FAIL); }
                set { throw new COMException("The isolated application " + m_appName + " has no icon to change", FarmStore.E_FAIL); }
            }
        }

        /// <summary>Writes the application to the farm.</summary>
        public void SaveData() { Save(); }
    }

    public partial class MetaFrameFolderClass
    {
        /// <summary>The isolation environments directly in this folder.</summary>
        public object IsolationEnvironments
        {
            get
            {
                string dn = FolderDN;
                return All<MetaFrameAIEClass>(e => string.Equals(e.ParentFolderDN, dn, StringComparison.OrdinalIgnoreCase))
                    .Cast<IMetaFrameAIE2>().ToArray();
            }
        }
    }
}
