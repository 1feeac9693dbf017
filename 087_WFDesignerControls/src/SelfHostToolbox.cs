/*
 * Models a toolbox as a tree of named categories, where each node is a list of toolbox items that
 * also holds child categories and a link back to its parent. A tree view can read a node's folder
 * icon, its mixed child nodes and items, and its cached expanded state. Two comparers order items
 * by name and categories with the MySnippets and WorkflowControl resource names first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using System.Runtime.InteropServices;


using Obrotro.WorkflowStudio.Helpers;

namespace WFDesignerControls
{
    /// <summary>
    /// A node is both the list of its own items and the owner of its child nodes; the parent link
    /// is set only by the constructor.
    /// </summary>
    public class SelfHostToolboxItemList : List<SelfHostToolboxItem>
    {
        private SelfHostToolboxItemList parentList;
        private string name = "";
        private ImageSource glyph;
        /// <summary>
        /// Starts as an empty list, so Children works before any child is added; the setter
        /// replaces the whole list.
        /// </summary>
        private List<SelfHostToolboxItemList> childLists = new List<SelfHostToolboxItemList>();
        private bool isExpandedCached;

        public SelfHostToolboxItemList(string name, SelfHostToolboxItemList parentList)
        {
            this.name = name;
            this.parentList = parentList;
        }

        public SelfHostToolboxItemList ParentList
        {
            get { return this.parentList; }
        }

        /// <summary>
        /// Builds a slash-separated path by prefixing each ancestor's name and skipping ancestors
        /// with an empty name. For example, an unnamed root, then "Tools", then "Basic" gives
        /// "Basic" a FullName of "Tools/Basic".
        /// </summary>
        public string FullName
        {
            get
            {
                string retVal = name;
                SelfHostToolboxItemList walker = parentList;
                while (walker != null)
                {
                    if (walker.name.Length > 0)
                    {
                        retVal = walker.name + "/" + retVal;
                    }
                    walker = walker.ParentList;
                }
                return retVal;
            }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// Each read makes a new ImageSource from a bitmap resource, using the snippets folder
        /// image when Name equals the MySnippets resource string and the tree folder image
        /// otherwise.
        /// </summary>
        public virtual ImageSource Glyph
        {
            get
            {
                System.Drawing.Bitmap bmp = null;
                if (Name == global::Obrotro.WorkflowStudio.WFSResources.Properties.Resources.MySnippets)
                {
                    bmp = global::WFDesignerControls.Properties.Resources.MySnippetsFolder;
                }
                else
                {
                    bmp = global::WFDesignerControls.Properties.Resources.TreeFolder;
                }

                // GetHbitmap creates a GDI bitmap handle that the garbage collector does not free,
                // so the finally block releases it with DeleteObject and disposes the source
                // bitmap even if the conversion throws.
                IntPtr hBitmap = bmp.GetHbitmap();
                try
                {
                    glyph = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, System.Windows.Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                }
                finally
                {
                    DeleteObject(hBitmap);
                    bmp.Dispose();
                }

                return glyph;
            }
        }

        public List<SelfHostToolboxItemList> ChildLists
        {
            get {return childLists;}
            set { childLists = value; }
        }

        /// <summary>
        /// Returns a new list each call, with child categories first and then this node's own
        /// items, so a tree shows folders above items.
        /// </summary>
        public List<Object> Children
        {
            get
            {
                List<Object> retVal = new List<object>();
                foreach (SelfHostToolboxItemList list in childLists)
                {
                    retVal.Add(list);
                }
                foreach (SelfHostToolboxItem item in this)
                {
                    retVal.Add(item);
                }
                return retVal;
            }
        }

        public bool IsExpandedCached
        {
            get{return isExpandedCached;}
            set{isExpandedCached = value;}
        }
    }

    public class SelfHostToolboxItemComparer : IComparer<SelfHostToolboxItem>
    {
        /// <summary>
        /// Orders by name with the culture-sensitive String.Compare; a null name sorts before any
        /// other name.
        /// </summary>
        public int Compare(SelfHostToolboxItem x, SelfHostToolboxItem y)
        {
            return String.Compare(x.Name, y.Name);
        }
    }

    public class SelfHostToolboxItemListComparer : IComparer<SelfHostToolboxItemList>
    {
        /// <summary>
        /// Puts the MySnippets category first, then WorkflowControl, then sorts the rest by name.
        /// For example, "Alpha", WorkflowControl and MySnippets sort as MySnippets,
        /// WorkflowControl, "Alpha". When both names are equal to the same special name, the result
        /// is 0.
        /// </summary>
        public int Compare(SelfHostToolboxItemList x, SelfHostToolboxItemList y)
        {
            if (x.Name == global::Obrotro.WorkflowStudio.WFSResources.Properties.Resources.MySnippets)
            {
                if (x.Name == y.Name)
                {
                    return 0;
                }
                return -1;
            }
            if (y.Name == global::Obrotro.WorkflowStudio.WFSResources.Properties.Resources.MySnippets)
            {
                if (x.Name == y.Name)
                {
                    return 0;
                }
                return 1;
            }

            if (x.Name == global::Obrotro.WorkflowStudio.WFSResources.Properties.Resources.WorkflowControl)
            {
                if (x.Name == y.Name)
                {
                    return 0;
                }
                return -1;
            }
            if (y.Name == global::Obrotro.WorkflowStudio.WFSResources.Properties.Resources.WorkflowControl)
            {
                if (x.Name == y.Name)
                {
                    return 0;
                }
                return 1;
            }
            // Only categories that are neither special name reach this plain name comparison.
            return String.Compare(x.Name, y.Name);
        }
    }
}
