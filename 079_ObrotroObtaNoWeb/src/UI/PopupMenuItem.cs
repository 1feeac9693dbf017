using System;
using System.Web;
using System.Web.UI;
using System.Collections;
using System.ComponentModel;

namespace Obrotro.ObtaNo.Web.UI {
    
    /// <summary>
    /// Represents a menu item (command, link, or submenu) within a PopupMenu.
    /// </summary>
    public class PopupMenuItem : Control {
        
        /// <summary>Text to display.  Required.</summary>
        private string _caption;

        /// <summary>Href/image to display to the left of the text.</summary>
        private string _image;

        /// <summary>JavaScript to execute on the client when the item is selected.</summary>
        private string _onClientClick;

        /// <summary>ID of the DIV element containing the submenu items (if appropriate)</summary>
        private string _subMenuId;

        /// <summary>Text to display as a tooltip.  Optional.</summary>
        private string _title;

        /// <summary>Comma-separated list of visible submenu items when this one is selected.</summary>
        private string _visibleSubs;

        /// <summary>
        /// The parameterless constructor lets the item be declared in page markup. Every field
        /// starts null, so the item renders nothing until Caption is set.
        /// </summary>
        public PopupMenuItem() : this(null, null, null, null, null)
        {
        }

        public PopupMenuItem(string caption) : this(caption, null, null, null, null)
        {
        }

        public PopupMenuItem(string caption, string title) : this(caption, title, null, null, null)
        {
        }

        public PopupMenuItem(string caption, string title, string image) : this(caption, title, image, null, null)
        {
        }

        public PopupMenuItem(string caption, string title, string image, string onClientClick) : this(caption, title, image, onClientClick, null)
        {
        }

        /// <summary>
        /// All the shorter constructors chain here with nulls for the omitted values.
        /// VisibleSubMenuItems has no constructor parameter and can only be set through its
        /// property.
        /// </summary>
        public PopupMenuItem(string caption, string title, string image, string onClientClick, string subMenuId)
        {
            _caption = caption;
            _title = title;
            _image = image;
            _onClientClick = onClientClick;
            _subMenuId = subMenuId;
        }

        [DefaultValue(null)]
        public string Caption {
            get { return _caption; }
            set { _caption = value; }
        }

        [DefaultValue(null)]
        public string Image {
            get { return _image; }
            set { _image = value; }
        }

        /// <summary>
        /// A caption of exactly "-" turns the item into a separator bar. Render then ignores Image,
        /// Title, OnClientClick and the submenu settings for that item.
        /// </summary>
        public bool IsSeperator {
            get { return ("-" == this.Caption); }
        }

        [DefaultValue(null)]
        public string OnClientClick {
            get { return _onClientClick; }
            set { _onClientClick = value; }
        }

        [DefaultValue(null)]
        public string SubMenuId {
            get { return _subMenuId; }
            set { _subMenuId = value; }
        }

        [DefaultValue(null)]
        public string Title {
            get { return _title; }
            set { _title = value; }
        }

        [DefaultValue(null)]
        public string VisibleSubMenuItems {
            get { return _visibleSubs; }
            set { _visibleSubs = value; }
        }

        /// <summary>
        /// Each item is emitted as one table row, so the owning menu must write these items inside
        /// a table. A null or empty caption produces no output at all. This check runs before the
        /// separator test, so a separator still needs its "-" caption.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            // Ignore items with no caption
            if (this.Caption == null || this.Caption.Length == 0)
            {
                return;
            }

            // Check for seperators
            if (this.IsSeperator)
            {
                // Separator bars are just table rows with a single div with a matching background color
                writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                // This is added after the row tag is opened, so valign lands on the cell rather
                // than the row.
                writer.AddAttribute(HtmlTextWriterAttribute.Valign, "middle");
                writer.RenderBeginTag(HtmlTextWriterTag.Td);
                
                // HACKHACK: Have to use DIV and IMG to get a tiny vertical height on all browsers
                writer.AddStyleAttribute(HtmlTextWriterStyle.Height, "1px");
                writer.AddStyleAttribute(HtmlTextWriterStyle.Width, "100%");
                writer.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, "#A6A6A6");
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                writer.AddAttribute(HtmlTextWriterAttribute.Height, "1");
                // HACKHACK: Have to have a real image or empty string here, a.k.a. not null
                writer.AddAttribute(HtmlTextWriterAttribute.Src, "/_common/images/ts.gif");
                // Tags close innermost first: the img here, then the div, cell and row below.
                // Removing one of the three closing calls leaves the table malformed.
                writer.RenderBeginTag(HtmlTextWriterTag.Img);
                writer.RenderEndTag();

                writer.RenderEndTag();
                writer.RenderEndTag();
                writer.RenderEndTag();
            }
            else
            {
                // Check for sub menus
                bool hasSub = false;
                // Attributes added before RenderBeginTag attach to the next tag opened. These
                // mouse handlers therefore go on the row element, while class, title and onclick
                // below go on the cell.
                if (null != this.SubMenuId && 0 < this.SubMenuId.Length)
                {
                    string subItems = this.VisibleSubMenuItems;
                    if (null == subItems)
                    {
                        // The second script argument is the comma-separated list of submenu items.
                        // It is always passed quoted, and empty when no list was given.
                        subItems = string.Empty;
                    }
                    writer.AddAttribute("onmouseover", string.Format("dpRollOnSub(this, '{0}', '{1}');", this.SubMenuId, subItems));
                    writer.AddAttribute("onmouseout", "dpRollOutSub(this);");
                    writer.AddAttribute("onblur", "dpBlur();");
                    hasSub = true;
                }
                else
                {
                    writer.AddAttribute("onmouseover", "dpRollOn(this);");
                    writer.AddAttribute("onmouseout", "dpRollOut(this);");
                }
                
                // Render normal menu items within their own table row
                writer.RenderBeginTag(HtmlTextWriterTag.Tr);

                writer.AddAttribute(HtmlTextWriterAttribute.Class, "mitem");

                if (this.Title != null && this.Title.Length > 0)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Title, this.Title);
                }
            
                if (this.OnClientClick != null && this.OnClientClick.Length > 0)
                {
                    // dpHide runs before the item's own script. The item script is appended
                    // unchanged, so it must be a complete JavaScript statement on its own.
                    writer.AddAttribute(HtmlTextWriterAttribute.Onclick, "dpHide();" + this.OnClientClick);
                }
            
                writer.RenderBeginTag(HtmlTextWriterTag.Td);

                // Leave a little bit of space at the left
                writer.Write("&nbsp;");

                // Optionally use an image
                if (! string.IsNullOrEmpty(this.Image))
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Align, "absmiddle");
                    writer.AddAttribute(HtmlTextWriterAttribute.Border, "0");
                    writer.AddAttribute(HtmlTextWriterAttribute.Src, this.Image);
                    writer.RenderBeginTag(HtmlTextWriterTag.Img);
                    writer.RenderEndTag();

                    // Show a little space between the image and the text
                    writer.Write("&nbsp;");
                }
                
                // Caption for the actual menu item
                writer.Write(this.Caption);
            
                // Optional "submenu event" arrow
                if (hasSub)
                {
                    // Show a little space after the caption
                    writer.Write("&nbsp;&nbsp;");
                    writer.AddAttribute(HtmlTextWriterAttribute.Align, "absmiddle");
                    writer.AddAttribute(HtmlTextWriterAttribute.Border, "0");
                    // Unlike the separator image, this path is prefixed with the application root
                    // from UrlUtility.AppPath.
                    writer.AddAttribute(HtmlTextWriterAttribute.Src, UrlUtility.AppPath() + "/_common/images/arrowrt.gif");
                    writer.RenderBeginTag(HtmlTextWriterTag.Img);
                    writer.RenderEndTag();
                }

                // Leave a little bit of space at the right
                writer.Write("&nbsp;");

                writer.RenderEndTag();
                writer.RenderEndTag();
            }
        }
    }
    
    /// <summary>
    /// A collection of PopupMenuItem objects held as the child controls of a PopupMenu.
    /// </summary>
    public class PopupMenuItemCollection : ICollection {
        
        /// <summary>
        /// The collection keeps no list of its own. Every operation reads or changes the owner's
        /// Controls, so controls added to the owner directly are counted, enumerated and copied
        /// here too.
        /// </summary>
        private PopupMenu _owner;

        internal PopupMenuItemCollection(PopupMenu owner)
        {
            _owner = owner;
        }

        public int Count  {
            get {
                // HasControls is checked first so that reading Count on an empty menu does not go
                // through the Controls property. An empty menu reports 0.
                if (_owner.HasControls()) {
                    return _owner.Controls.Count;
                }
                else {
                    return 0;
                }
            }
        }

        public bool IsSynchronized {
            get { return false; }
        }

        public object SyncRoot {
            get { return this; }
        }

        public void Add(PopupMenuItem menuItem) {
            // An index of -1 makes ControlCollection.AddAt append the item after all existing
            // children.
            Insert(-1, menuItem);
        }

        public void Clear() {
            // Clearing an owner that has no children is a no-op.
            if (_owner.HasControls()) {
                _owner.Controls.Clear();
            }
        }

        /// <summary>
        /// Items are copied in control order starting at index. The array needs room for Count
        /// elements from there, or SetValue throws partway through.
        /// </summary>
        public void CopyTo(Array array, int index) {
            IEnumerator enumerator = GetEnumerator();
            while (enumerator.MoveNext()) {
                array.SetValue(enumerator.Current, index++);
            }
        }

        public IEnumerator GetEnumerator() {
            return _owner.Controls.GetEnumerator();
        }

        public void Insert(int index, PopupMenuItem menuItem) {
            _owner.Controls.AddAt(index, menuItem);
        }

        public void Remove(PopupMenuItem menuItem) {
            _owner.Controls.Remove(menuItem);
        }

        public void RemoveAt(int index) {
            _owner.Controls.RemoveAt(index);
        }
    }
}
