/*
 * Models a node in a project tree that is XML-serializable and shown in WPF. Each entry carries a
 * path and a child collection held in a dependency property, so bindings see changes. The node's
 * icon is built from a GDI bitmap resource. A custom type descriptor limits the property grid to
 * Name and Path. ProjectFolder reuses all of this and swaps only the icon.
 */
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml.Serialization;
using System.ComponentModel;
using WFSDesignerLibrary.Properties;
using System.ComponentModel.Design;

namespace WFSDesignerLibrary
{
    /// <summary>
    /// XmlInclude lets XmlSerializer write and read these derived types when they appear as
    /// ProjectEntry, for example inside Files.
    /// </summary>
    [XmlInclude(typeof(ProjectFolder))]
    [XmlInclude(typeof(ProjectAssemblyReference))]
    [XmlInclude(typeof(ProjectRulesFile))]
    [XmlInclude(typeof(ProjectStrongNameKeyPairFile))]
    [XmlInclude(typeof(ProjectCodeFile))]
    [XmlInclude(typeof(ProjectXomlFile))]
    public class ProjectEntry : DependencyObject, ICustomTypeDescriptor
    {
        /// <summary>
        /// XmlSerializer needs this parameterless constructor; the new collection gives each
        /// instance its own Files.
        /// </summary>
        public ProjectEntry()
        {
            // Files is registered without metadata, so its default would be null; without this
            // line, adding a child would fail.
            Files = new ObservableCollection<ProjectEntry>();
        }

        /// <summary>
        /// Runs before any instance exists, so GetValue and SetValue in the constructors always
        /// find registered properties.
        /// </summary>
        static ProjectEntry()
        {
            PropertyMetadata metadata = new PropertyMetadata();
            metadata.DefaultValue = new ObservableCollection<ProjectEntry>();

            FilesProperty = DependencyProperty.Register(
                "Files",
                typeof(ObservableCollection<ProjectEntry>),
                typeof(ProjectEntry)
            );

            IsDirtyProperty = DependencyProperty.Register(
                "IsDirty",
                typeof(bool),
                typeof(ProjectEntry)
            );
        }

        private string path;

        /// <summary>
        /// The argument becomes Path, and Name is derived from it.
        /// </summary>
        public ProjectEntry(string path)
        {
            Files = new ObservableCollection<ProjectEntry>();
            Path = path;
            IsDirty = false;
        }

        /// <summary>
        /// Held in a dependency property so WPF bindings are told when it changes.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                return (bool)GetValue(IsDirtyProperty);
            }
            set
            {
                SetValue(IsDirtyProperty, value);
            }
        }

        /// <summary>
        /// Cache for the icon, refilled on every TreeImage read.
        /// </summary>
        protected ImageSource treeImage;

        [Browsable(false)]
        public ObservableCollection<ProjectEntry> Files
        {
            get { return (ObservableCollection<ProjectEntry>)GetValue(FilesProperty); }
            set { SetValue(FilesProperty, value); }
        }

        /// <summary>
        /// Not serialized, because it is derived from Path, which is.
        /// </summary>
        [XmlIgnore]
        [ReadOnly(true)]
        public virtual string Name
        { 
            get
            {
                return System.IO.Path.GetFileName(Path); 
            }
            // Replaces only the last segment. For example, with Path "C:\proj\a.cs", setting
            // "b.cs" gives "C:\proj\b.cs". With an empty Path, the value becomes the whole path.
            set
            {
                if (Path.Length > 0)
                {
                    Path = System.IO.Path.GetDirectoryName(Path) + @"\" + value;
                }
                else
                {
                    Path = value;
                }
            }
        }

        [ReadOnly(true)]
        public virtual string Path
        {
            get { return path; }
            set { path = value; }
        }

        public static readonly DependencyProperty FilesProperty;
        public static readonly DependencyProperty IsDirtyProperty;

        /// <summary>
        /// GDI handles are not freed by the garbage collector, so they are released by this call.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// Converts a resource bitmap for the tree, then frees its GDI handle and the bitmap.
        /// </summary>
        protected static ImageSource ToTreeImage(Bitmap bitmap)
        {
            using (bitmap)
            {
                IntPtr hBitmap = bitmap.GetHbitmap();
                try
                {
                    // Copies the pixels into a WPF BitmapSource, so the GDI handle is no longer
                    // needed afterwards. Int32Rect.Empty takes the whole bitmap.
                    return Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                }
                finally
                {
                    // Runs even if the conversion throws, so the handle from GetHbitmap never
                    // leaks.
                    DeleteObject(hBitmap);
                }
            }
        }

        #region ICustomTypeDescriptor Members

        [Browsable(false)]
        public virtual ImageSource TreeImage
        {
            get
            {
                treeImage = ToTreeImage(Resources.VSProject_genericfile);
                return treeImage;
            }
        }

        /// <summary>
        /// Makes the tree and lists show the file name rather than the type name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Passing true tells TypeDescriptor to skip this object's own ICustomTypeDescriptor;
        /// without it these calls would recurse back here.
        /// </summary>
        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        /// <summary>
        /// Limits the properties to Name and Path, so a property grid that asks with attributes
        /// hides IsDirty, Files and TreeImage.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            PropertyDescriptorCollection propInfo = TypeDescriptor.GetProperties(this, attributes, true);
            PropertyDescriptorCollection newPropInfo = new PropertyDescriptorCollection(null);

            newPropInfo.Add(propInfo["Name"]);
            newPropInfo.Add(propInfo["Path"]);

            return newPropInfo;
        }

        public PropertyDescriptorCollection GetProperties()
        {
            // This overload is not narrowed and returns every property.
            return TypeDescriptor.GetProperties(this, true);
        }

        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            // Edits in a property grid go straight to this entry.
            return this;
        }

        #endregion
    }

    /// <summary>
    /// A folder node: same path and child handling as ProjectEntry, with a folder icon in the tree.
    /// </summary>
    public class ProjectFolder : ProjectEntry
    {
        public ProjectFolder() : base()
        {
        }

        /// <summary>
        /// The name is stored as Path, just as with ProjectEntry.
        /// </summary>
        public ProjectFolder(string name) : base(name)
        { 

        }

        public override ImageSource TreeImage
        {
            get
            {
                treeImage = ToTreeImage(Resources.TreeFolder);
                return treeImage;
            }
        }
    }
}
