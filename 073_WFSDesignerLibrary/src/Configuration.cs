/*
 * Defines configuration elements and keyed collections that store recent projects, referenced
 * assemblies and toolbox items in an application configuration file through System.Configuration.
 * When a section is read, each collection creates its own element type and keys it by a property:
 * project file path, assembly name, or assembly name plus type name. Each collection overrides the
 * single-argument BaseAdd and passes false for throwIfExists, so a plain Add does not throw when
 * the key already exists. Toolbox item elements work out their display data on demand through
 * reflection: assembly location, tree path, short name, namespace, version, culture and a WPF
 * icon. The toolbox collection can remove items, or only hide them, when their assembly name
 * matches a full strong name or a name/version prefix.
 */
namespace WFSDesignerLibrary
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using Obrotro.WorkflowStudio.WFSResources.Properties;
    using System.IO;
    using System.Workflow.ComponentModel.Design;
    using System.Windows.Media;
    using System.Drawing;
    using System.Windows.Media.Imaging;
    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.Helpers;
    using System.Reflection;

    /// <summary>
    /// Recent projects keyed by ProjectFilePath, stored as a BasicMap, so entries appear as
    /// RecentProjectElement tags with no add/remove/clear directives.
    /// </summary>
    public class RecentProjectConfigCollection : ConfigurationElementCollection
    {
        public RecentProjectConfigCollection() { }
       
        protected override ConfigurationElement CreateNewElement()
        {
            return new RecentProjectConfigurationElement();
        }

        /// <summary>
        /// Because the key is the file path, two elements with the same path map to one entry.
        /// </summary>
        protected override object GetElementKey(ConfigurationElement element)
        {
            RecentProjectConfigurationElement ele = (RecentProjectConfigurationElement)element;
            string key = ele.ProjectFilePath;
            return key;
        }

        public override ConfigurationElementCollectionType CollectionType
        {
            get
            {
                return ConfigurationElementCollectionType.BasicMap;
            }
        }

        protected override string ElementName
        {
            get
            {
                return "RecentProjectElement";
            }
        }

        /// <summary>
        /// The setter replaces in place: it removes any element already at the index, then inserts
        /// the new one at that same position.
        /// </summary>
        public RecentProjectConfigurationElement this[int index]
        {
            get
            {
                return (RecentProjectConfigurationElement)BaseGet(index);
            }
            set
            {
                if (BaseGet(index) != null)
                {
                    BaseRemoveAt(index);
                }
                BaseAdd(index, value);
            }
        }

        public void Add(RecentProjectConfigurationElement element)
        {
            BaseAdd(element);            
        }

        public void Add(int index, RecentProjectConfigurationElement element)
        {
            BaseAdd(index, element);
        }

        public void RemoveAt(int index)
        {
            BaseRemoveAt(index);
        }

        public void Remove(object key)
        {
            BaseRemove(key);
        }

        /// <summary>
        /// Reached by Add(element); passing false means an existing key does not raise an
        /// exception.
        /// </summary>
        protected override void BaseAdd(ConfigurationElement element)
        {
            base.BaseAdd(element, false);
        }

        /// <summary>
        /// Compares by reference, not by key: the casts to object force identity comparison, so a
        /// different element with the same ProjectFilePath gives false.
        /// </summary>
        public bool Contains(RecentProjectConfigurationElement element)
        {
            bool bRtn = false;
            foreach (RecentProjectConfigurationElement e in this)
            {
                if ((object)e == (object)element)
                {
                    bRtn = true;
                    break;
                }
            }
            return bRtn;
        }
    }

    /// <summary>
    /// One assembly entry; AssemblyName is required and is the element's key.
    /// </summary>
    public class AssemblyConfigurationElement : ConfigurationElement
    {
        public AssemblyConfigurationElement() { }

        [ConfigurationProperty("AssemblyName", IsRequired = true, IsKey = true)]
        public string AssemblyName 
        {
            get
            {
                return (string)this["AssemblyName"];
            }
            set
            {
                this["AssemblyName"] = value;
            }
        }
    }

    /// <summary>
    /// Assembly entries keyed by AssemblyName, stored as a BasicMap of AssemblyElement tags.
    /// </summary>
    public class AssemblyConfigCollection : ConfigurationElementCollection
    {
        public AssemblyConfigCollection()
        {
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new AssemblyConfigurationElement();
        }

        protected override Object GetElementKey(ConfigurationElement element)
        {
            return ((AssemblyConfigurationElement)element).AssemblyName;
        }

        public override ConfigurationElementCollectionType CollectionType
        {
            get
            {
                return ConfigurationElementCollectionType.BasicMap;
            }
        }

        protected override string ElementName
        {
            get
            {
                return "AssemblyElement";
            }
        }

        public AssemblyConfigurationElement this[int index]
        {
            get
            {
                return (AssemblyConfigurationElement)BaseGet(index);
            }
            set
            {
                if (BaseGet(index) != null)
                {
                    BaseRemoveAt(index);
                }
                BaseAdd(index, value);
            }
        }

        public void Add(AssemblyConfigurationElement asm)
        {
            BaseAdd(asm);
        }

        protected override void BaseAdd(ConfigurationElement element)
        {
            base.BaseAdd(element, false);
        }

    }

    /// <summary>
    /// One toolbox item: Name is the namespace-qualified type name and AssemblyName is an assembly
    /// display name; the remaining properties are derived from these two.
    /// </summary>
    public class ToolBoxItemConfigurationElement : ConfigurationElement
    {
        public ToolBoxItemConfigurationElement() { }

        /// <summary>
        /// Cache for Path; it stays null until an assembly load succeeds.
        /// </summary>
        private string path;

        [ConfigurationProperty("Name", IsRequired = true)]
        public string Name
        {
            get
            {
                return (string)this["Name"];
            }
            set
            {
                this["Name"] = value;
            }
        }

        [ConfigurationProperty("AssemblyName", IsRequired = true)]
        public string AssemblyName
        {
            get
            {
                return (string)this["AssemblyName"];
            }
            set
            {
                this["AssemblyName"] = value;
            }
        }

        /// <summary>
        /// Loads the assembly once and caches its Location. On failure it traces the exception with
        /// event id 8307 and returns null, so the next read tries the load again.
        /// </summary>
        public string Path
        {
            get
            {
                try
                {
                    if (path == null)
                    {
                        Assembly asm = Assembly.Load(AssemblyName);
                        path = asm.Location;
                    }
                }
                catch (Exception ex)
                {
                    TraceHelper.TraceException(SourceNameConstants.DUI, System.Diagnostics.TraceEventType.Error, ex, 8307);
                }
                return path;
            }
        }

        [ConfigurationProperty("ShowInToolBox", IsRequired = true)]
        public bool ShowInToolBox
        {
            get
            {
                return (bool)this["ShowInToolBox"];
            }
            set
            {
                this["ShowInToolBox"] = value;
            }
        }

        [ConfigurationProperty("ToolBoxPath", IsRequired = true)]
        public string ToolBoxPath
        {
            get
            {
                return (string)this["ToolBoxPath"];
            }
            set
            {
                this["ToolBoxPath"] = value;
            }
        }

        /// <summary>
        /// Uses the configured ToolBoxPath when it is non-empty; otherwise it resolves the type and
        /// takes TreePath from its ActivityTreePathAttribute. If the type or attribute is absent,
        /// the empty configured value is returned unchanged.
        /// </summary>
        public string ResolvedToolBoxPath
        {
            get
            {
                string rtn = ToolBoxPath;
                if (string.IsNullOrEmpty(rtn))
                {
                    // Builds an assembly-qualified name such as "A.B.MyActivity,MyAsm,
                    // Version=..." so the type loads from the named assembly.
                    Type t = Type.GetType(Name + "," + AssemblyName);
                    if (t != null)
                    {
                        object[] attributes = t.GetCustomAttributes(true);
                        foreach (Attribute a in attributes)
                        {
                            // Exact type check, so an attribute deriving from
                            // ActivityTreePathAttribute is not matched.
                            if (a.GetType() == typeof(ActivityTreePathAttribute))
                            {
                                rtn = ((ActivityTreePathAttribute)a).TreePath;
                                break;
                            }
                        }                    
                    }
                }
                return rtn;
            }
        }

        /// <summary>
        /// Text after the last dot, e.g. "A.B.MyActivity" gives "MyActivity"; a Name without dots
        /// is returned whole.
        /// </summary>
        public string ShortName
        {
            get
            {
                string tname = Name;
                int index = Name.LastIndexOf(".");
                if (index >= 0)
                {
                    tname = Name.Substring(index + 1);
                }
                return tname;
            }
        }

        /// <summary>
        /// Text before the last dot, e.g. "A.B.MyActivity" gives "A.B"; a Name without dots gives
        /// an empty string.
        /// </summary>
        public string NameSpace
        {
            get
            {
                string ns = "";
                int index = Name.LastIndexOf(".");
                if (index >= 0)
                {
                    ns = Name.Substring(0, index);
                }                
                return ns;
            }
        }

        public string AssemblyShortNameWithVersion
        {
            get
            {
                string rtn = "";
                System.Reflection.AssemblyName an = new System.Reflection.AssemblyName(AssemblyName);

                rtn = an.Name + "(" + an.Version.ToString() + ")";
                return rtn;
            }
        }

        /// <summary>
        /// When the loaded location lies under %SystemRoot%\assembly, the global assembly cache
        /// folder, the localized GlobalAssemblyCache text is shown instead of the raw path; a null
        /// Path stays null.
        /// </summary>
        public string FriendlyPath
        {
            get
            {
                string path = Path;
                if (path != null && path.StartsWith(System.IO.Path.Combine(Environment.GetEnvironmentVariable("SystemRoot"), "assembly")))
                {
                    path = Resources.GlobalAssemblyCache;
                }
                return path;
            }
        }

       public string Version
        {
            get
            {
                string rtn = "";
                System.Reflection.AssemblyName an = new System.Reflection.AssemblyName(AssemblyName);
                rtn = an.Version.ToString();
                return rtn;
            }
        }

        /// <summary>
        /// Display name of the culture parsed from AssemblyName.
        /// </summary>
        public string Language
        {
            get
            {
                string rtn = "";
                System.Reflection.AssemblyName an = new System.Reflection.AssemblyName(AssemblyName);
                rtn = an.CultureInfo.DisplayName;
                return rtn;
            }
        }

        /// <summary>
        /// Frees the GDI bitmap handle that Bitmap.GetHbitmap allocates.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// Reads the type's ToolboxBitmapAttribute through TypeDescriptor and takes its small image
        /// (false means not large). It converts that GDI+ bitmap to a WPF BitmapSource via an
        /// HBITMAP, and returns null when the type cannot be resolved or has no such attribute.
        /// </summary>
        public ImageSource ItemImageSource
        {
            get
            {
                ImageSource rtn = null;
                Type t = Type.GetType(Name + "," + AssemblyName);
                if (t == null)
                {
                    return rtn;
                }
                System.Drawing.ToolboxBitmapAttribute attr = (System.Drawing.ToolboxBitmapAttribute)System.ComponentModel.TypeDescriptor.GetAttributes(t)[typeof(System.Drawing.ToolboxBitmapAttribute)];

                if (attr != null)
                {
                    Bitmap thumbnail = (Bitmap)attr.GetImage(t, false);
                    IntPtr hBitmap = thumbnail.GetHbitmap();
                    try
                    {
                        rtn = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                    }
                    finally
                    {
                        // The caller owns the HBITMAP from GetHbitmap; releasing it in finally
                        // frees it even when conversion throws, so repeated reads don't accumulate
                        // GDI handles.
                        DeleteObject(hBitmap);
                    }
                }

                return rtn;
            }
        }
    }

    /// <summary>
    /// Toolbox items keyed by assembly name plus type name; unlike the other two collections it
    /// uses AddRemoveClearMap.
    /// </summary>
    public class ToolBoxItemConfigCollection : ConfigurationElementCollection
    {
        public ToolBoxItemConfigCollection()
        {
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new ToolBoxItemConfigurationElement();
        }

        protected override Object GetElementKey(ConfigurationElement element)
        {
            ToolBoxItemConfigurationElement elem = (ToolBoxItemConfigurationElement)element;
            string key = elem.AssemblyName + ":" + elem.Name;
            return key;
        }

        public override ConfigurationElementCollectionType CollectionType
        {
            get
            {
                return ConfigurationElementCollectionType.AddRemoveClearMap;
            }
        }

        protected override string ElementName
        {
            get
            {
                return "ToolBoxItemElement";
            }
        }

        public ToolBoxItemConfigurationElement this[int index]
        {
            get
            {
                return (ToolBoxItemConfigurationElement)BaseGet(index);
            }
            set
            {
                if (BaseGet(index) != null)
                {
                    BaseRemoveAt(index);
                }
                BaseAdd(index, value);
            }
        }

        public int IndexOf(ToolBoxItemConfigurationElement asm)
        {
            return BaseIndexOf(asm);
        }

        /// <summary>
        /// Acts only if the element is in the collection, then removes by its computed key, so it
        /// removes whatever entry holds that key.
        /// </summary>
        public void Remove(ToolBoxItemConfigurationElement asm)
        {
            if (BaseIndexOf(asm) >= 0)
            {
                BaseRemove(this.GetElementKey(asm));
            }
        }

        public void Add(ToolBoxItemConfigurationElement asm)
        {
            BaseAdd(asm);
        }

        protected override void BaseAdd(ConfigurationElement element)
        {
            base.BaseAdd(element, false);
        }

        /// <summary>
        /// Same identity test as the recent-project collection: an equal but separate element is
        /// not found.
        /// </summary>
        public bool Contains(ToolBoxItemConfigurationElement element)
        {
            bool bRtn = false;
            foreach (ToolBoxItemConfigurationElement e in this)
            {
                if ((object)e == (object)element)
                {
                    bRtn = true;
                    break;
                }
            }
            return bRtn;
        }

        /// <summary>
        /// Returns false for a null or blank name. Otherwise it builds a prefix from the
        /// EnglishOnly format strings, name only when version is blank or name with version
        /// otherwise, and reports whether any item's AssemblyName starts with it, ignoring case.
        /// </summary>
        public bool Contains(string name, string version)
        {
            bool bRtn = false;

            if (name == null || name.Trim().Length == 0)
            {
                return false;
            }

            foreach (ToolBoxItemConfigurationElement e in this)
            {
                string sn = null;
                if (version == null || version.Trim().Length == 0)
                {
                    sn = string.Format(EnglishOnly.SN_START_NAMEONLY_FORMAT, name.Trim());
                }
                else
                {
                    sn = string.Format(EnglishOnly.SN_START_FORMAT, name.Trim(), version.Trim());
                }

                if (e.AssemblyName.StartsWith(sn, StringComparison.OrdinalIgnoreCase))
                {
                    bRtn = true;
                    break;
                }
            }
            return bRtn;
        }

        /// <summary>
        /// Does nothing when both snName and name are blank. A non-blank snName must equal
        /// AssemblyName exactly, ignoring case; otherwise a prefix is built from name and version
        /// as in Contains. hideOnly clears ShowInToolBox and keeps the entry; otherwise matches are
        /// removed.
        /// </summary>
        public void Remove(string snName, string name, string version, bool hideOnly)
        {
            if ((snName == null || snName.Trim().Length == 0) && (name == null || name.Trim().Length == 0))
            {
                return;
            }

            string tempSN = null;
            if ((snName == null || snName.Trim().Length == 0))
            {
                if (version == null || version.Trim().Length == 0)
                {
                    tempSN = string.Format(EnglishOnly.SN_START_NAMEONLY_FORMAT, name.Trim());
                }
                else
                {
                    tempSN = string.Format(EnglishOnly.SN_START_FORMAT, name.Trim(), version.Trim());
                }
            }

            // Matches are collected first and removed after the loop, so the collection is not
            // changed while it is being enumerated.
            List<ToolBoxItemConfigurationElement> results = new List<ToolBoxItemConfigurationElement>();
            foreach (ToolBoxItemConfigurationElement e in this)
            {
                if (snName != null && snName.Trim().Length > 0)
                {
                    if (string.Compare(e.AssemblyName, snName, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        if (hideOnly)
                        {
                            e.ShowInToolBox = false;
                        }
                        else
                        {
                            results.Add(e);
                        }
                    }
                }
                else
                {
                    if (e.AssemblyName.StartsWith(
                        tempSN,
                        StringComparison.OrdinalIgnoreCase))
                    {
                        if (hideOnly)
                        {
                            e.ShowInToolBox = false;
                        }
                        else
                        {
                            results.Add(e);
                        }
                    }
                }
            }

            // Each removal goes through Remove(element), which deletes by the element's computed
            // key.
            foreach (ToolBoxItemConfigurationElement e in results)
            {
                Remove(e);
            }

        }
    }
}
