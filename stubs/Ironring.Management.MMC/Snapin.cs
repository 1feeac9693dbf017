// Stands in for Ironring.Management.MMC, the outside library that ties a .NET snap-in to the
// Microsoft Management Console (MMC), a host program that does not run here. It holds the members
// that the console's extensions call: the snap-in base class, its registration attributes, the
// About component and the scope node, as plain classes keeping their values in memory.
using System;
using System.Drawing;

namespace Ironring.Management.MMC
{
    /// <summary>
    /// Base of an extension snap-in. MMC hands the snap-in the console's object, which
    /// reaches the extension through InitialiseExtension.
    /// </summary>
    public abstract class ExtensionBase
    {
        private string m_helpFileName;
        private string m_linkedHelpFileNames;

        /// <summary>The snap-in's help file, as MMC shows it.</summary>
        public string HelpFileName
        {
            get { return m_helpFileName; }
            set { m_helpFileName = value; }
        }

        /// <summary>The help files that the snap-in's help links to.</summary>
        public string LinkedHelpFileNames
        {
            get { return m_linkedHelpFileNames; }
            set { m_linkedHelpFileNames = value; }
        }

        private readonly System.Collections.Generic.List<Icon> m_images = new System.Collections.Generic.List<Icon>();

        /// <summary>The images added for the snap-in's nodes, in the order of their indexes.</summary>
        public System.Collections.Generic.IList<Icon> Images
        {
            get { return m_images; }
        }

        /// <summary>Adds an image for the snap-in's nodes; its index is the number of images before it.</summary>
        public int AddImage(Icon icon, bool lowColour)
        {
            m_images.Add(icon);
            return m_images.Count - 1;
        }

        /// <summary>Called with the console's object once the snap-in is loaded.</summary>
        protected abstract void InitialiseExtension(object context);

        /// <summary>
        /// What MMC does when it scopes the extension in below a node of the type it imports: hands it
        /// the object that the node's snap-in publishes.
        /// </summary>
        public void Initialise(object context)
        {
            InitialiseExtension(context);
        }
    }

    /// <summary>
    /// The About component of a snap-in: the text and images MMC shows for it.
    /// </summary>
    public class About
    {
        private string m_description;
        private string m_provider;
        private string m_version;
        private Icon m_mainIconIco;
        private Icon m_smallOpenImageIco;
        private Icon m_smallClosedImageIco;
        private Icon m_largeImageIco;

        public string Description { get { return m_description; } set { m_description = value; } }
        public string Provider { get { return m_provider; } set { m_provider = value; } }
        public string Version { get { return m_version; } set { m_version = value; } }
        public Icon MainIconIco { get { return m_mainIconIco; } set { m_mainIconIco = value; } }
        public Icon SmallOpenImageIco { get { return m_smallOpenImageIco; } set { m_smallOpenImageIco = value; } }
        public Icon SmallClosedImageIco { get { return m_smallClosedImageIco; } set { m_smallClosedImageIco = value; } }
        public Icon LargeImageIco { get { return m_largeImageIco; } set { m_largeImageIco = value; } }
    }

    /// <summary>
    /// A node of MMC's scope tree, with the indexes of its images.
    /// </summary>
    public class BaseNode
    {
        private int m_smallImageIndex;
        private int m_largeImageIndex;
        private int m_closedImageIndex;
        private int m_openImageIndex;

        public int SmallImageIndex { get { return m_smallImageIndex; } set { m_smallImageIndex = value; } }
        public int LargeImageIndex { get { return m_largeImageIndex; } set { m_largeImageIndex = value; } }
        public int ClosedImageIndex { get { return m_closedImageIndex; } set { m_closedImageIndex = value; } }
        public int OpenImageIndex { get { return m_openImageIndex; } set { m_openImageIndex = value; } }
    }

    /// <summary>
    /// Registers a class as a snap-in with MMC: its name, provider, version and resource file.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class SnapinInAttribute : Attribute
    {
        private readonly string m_name;
        private readonly string m_provider;
        private readonly bool m_standAlone;
        private readonly string m_version;
        private readonly string m_resourceDll;
        private readonly int m_resourceId;

        public SnapinInAttribute(string name, string provider, bool standAlone, string version, string resourceDll, int resourceId)
        {
            m_name = name;
            m_provider = provider;
            m_standAlone = standAlone;
            m_version = version;
            m_resourceDll = resourceDll;
            m_resourceId = resourceId;
        }

        public string Name { get { return m_name; } }
        public string Provider { get { return m_provider; } }
        public bool StandAlone { get { return m_standAlone; } }
        public string Version { get { return m_version; } }
        public string ResourceDll { get { return m_resourceDll; } }
        public int ResourceId { get { return m_resourceId; } }
    }

    /// <summary>
    /// Names the MMC node type that a snap-in extends.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class SnapinImportAttribute : Attribute
    {
        private readonly string m_nodeType;
        private readonly string m_extensionType;

        public SnapinImportAttribute(string nodeType, string extensionType)
        {
            m_nodeType = nodeType;
            m_extensionType = extensionType;
        }

        public string NodeType { get { return m_nodeType; } }
        public string ExtensionType { get { return m_extensionType; } }
    }

    /// <summary>
    /// Names the snap-in class that an About component belongs to.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class AboutSnapinAttribute : Attribute
    {
        private readonly Type m_snapinType;

        public AboutSnapinAttribute(Type snapinType)
        {
            m_snapinType = snapinType;
        }

        public Type SnapinType { get { return m_snapinType; } }
    }
}
