/*
 * Renders a popup menu as a div with the class "mskin" that wraps a table holding the child
 * PopupMenuItem controls. ParseChildren makes nested markup fill MenuItems. The custom control
 * collection throws on any child that is not a PopupMenuItem. The div's mouse, key and blur
 * handlers call client functions (dpClearHide, dpKeyDown, dpBlur, dpDynaHide) that must be loaded
 * on the page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Obrotro.ObtaNo.Web.UI
{
    /// <summary>
    /// Nested markup is parsed as property content and goes into MenuItems, not into literal child
    /// controls.
    /// </summary>
    [ParseChildren(true, "MenuItems")]
    
    public class PopupMenu : Control
    {
        private PopupMenuItemCollection _menuItems;

        public PopupMenu()
        {
        }

        /// <summary>
        /// Created on first access with this control as owner, so that the collection can reach the
        /// menu.
        /// </summary>
        public PopupMenuItemCollection MenuItems
        {
            get
            {
                if (_menuItems == null)
                {
                    _menuItems = new PopupMenuItemCollection(this);
                }
                return _menuItems;
            }
        }

        /// <summary>
        /// Replaces the standard collection so that every added child passes the type check.
        /// </summary>
        protected override ControlCollection CreateControlCollection()
        {
            return new PopupMenuItemControlCollection(this);
        }

        protected class PopupMenuItemControlCollection : ControlCollection
        {
            internal PopupMenuItemControlCollection(Control owner) : base(owner) {}

            /// <summary>
            /// Both Add and AddAt check the type, so neither path can insert another kind of
            /// control.
            /// </summary>
            public override void Add(Control child) 
            {
                CheckChildType(child);
                base.Add(child);
            }

            public override void AddAt(int index, Control child) 
            {
                CheckChildType(child);
                base.AddAt(index, child);
            }

            private void CheckChildType(Control child)
            {
                if (!(child is PopupMenuItem))
                {
                    // The message names the rejected child's type.
                    throw new ArgumentException(String.Format("PopupMenu cannot have child of type: {0}", child.GetType().Name.ToString()));
                }
            }
        }


        protected override void Render(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "mskin");
            writer.AddAttribute("onmouseover", "dpClearHide();");
            writer.AddAttribute("onkeydown", "dpKeyDown();");
            writer.AddAttribute("onblur", "dpBlur();");
            writer.AddAttribute("onmouseout", "dpDynaHide();");

            //disable text selection inside the menu
            writer.AddAttribute("onselectstart", "window.event.returnValue = false;return false;");
            // The div's id is the server ID as written, not ClientID, so client script must look
            // it up by that plain ID.
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ID);
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.RenderBeginTag(HtmlTextWriterTag.Table);
            // Each PopupMenuItem writes its own markup inside the table; the end tags then close
            // the table and the div, in that order.
            RenderChildren(writer);
            writer.RenderEndTag();
            writer.RenderEndTag();
        }
    }
}
