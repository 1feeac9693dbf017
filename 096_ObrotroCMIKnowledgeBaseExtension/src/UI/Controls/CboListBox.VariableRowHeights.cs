using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

namespace Obrotro.CMI.KnowledgeBaseExtension.UI.Controls
{
    /// <summary>
    /// A listbox specialized to display a list of cbos
    /// </summary>
    public class CboListBox : ListBox
    {
        private static int c_verticalPadding = 1;
        private static int c_horizontalPadding = 1;
        private static Size c_imageSize = new Size(16, 16);
        private Image m_defaultIcon;
        private Image m_defaultIcon16Colors;

        //** Note: ListBoxItem struct is located further down this file
        
        /// <summary>
        /// Create a new instance of this class
        /// </summary>
        public CboListBox()
        {
            // Variable mode makes the list call OnMeasureItem for each item, so rows can grow with
            // the font's text height.
            this.DrawMode = DrawMode.OwnerDrawVariable;
        }

        /// <summary>
        /// The currently selected Cbo, or null if nothing is selected
        /// </summary>
        public Obrotro.CMI.CmiInterface.ICbo SelectedCbo
        {
            get
            {
                // Also returns null when the selected entry was added directly through Items
                // rather than through AddCbo.
                if ((this.SelectedIndex >= 0) && (this.Items[this.SelectedIndex] is ListBoxItem))
                {
                    return ((ListBoxItem)Items[this.SelectedIndex]).Cbo;
                }
                return null;
            }
        }

        /// <summary>
        /// A collection of all selected Cbos
        /// </summary>
        public Obrotro.CMI.CmiInterface.ICbo[] SelectedCbos
        {
            get
            {
                Obrotro.CMI.CmiInterface.CollectionOfICbo selectedCbos = new Obrotro.CMI.CmiInterface.CollectionOfICbo();
                // Entries that are not ListBoxItem are skipped, so the result can be shorter than
                // SelectedIndices.
                foreach (int i in SelectedIndices)
                {
                    if ((i >= 0) && (Items[i] is ListBoxItem))
                    {
                        selectedCbos.Add(((ListBoxItem)Items[i]).Cbo);
                    }
                }

                // Copied into a new array on each call, so callers cannot change the list through
                // the result.
                Obrotro.CMI.CmiInterface.ICbo[] returnValue = new Obrotro.CMI.CmiInterface.ICbo[selectedCbos.Count];
                selectedCbos.CopyTo(returnValue, 0);
                return returnValue;
            }
        }

        /// <summary>
        /// A collection of all Cbos in the list
        /// </summary>
        public Obrotro.CMI.CmiInterface.ICbo[] Cbos
        {
            get
            {
                Obrotro.CMI.CmiInterface.CollectionOfICbo cbos = new Obrotro.CMI.CmiInterface.CollectionOfICbo();
                // Every entry must be a ListBoxItem here: the foreach casts each item, and any
                // other type throws InvalidCastException.
                foreach (ListBoxItem item in Items)
                {
                    cbos.Add(item.Cbo);
                }

                Obrotro.CMI.CmiInterface.ICbo[] returnValue = new Obrotro.CMI.CmiInterface.ICbo[cbos.Count];
                cbos.CopyTo(returnValue, 0);
                return returnValue;
            }
        }
       
        /// <summary>
        /// The default icon for this conception. Used whenever no icon has been provided for the cbo being drawn.
        /// </summary>
        public Image DefaultIcon
        {
            get
            {
                return m_defaultIcon;
            }
            set
            {
                m_defaultIcon = value;
            }
        }

        /// <summary>
        /// The default icon for this conception. Used whenever no icon has been provided for the cbo being drawn and
        /// the low resolution colour mode is on.
        /// </summary>
        public System.Drawing.Image DefaultIcon16Colors
        {
            get
            {
                return m_defaultIcon16Colors;
            }
            set
            {
                m_defaultIcon16Colors = value;
            }
        }

        /// <summary>
        /// Method to add a Cbo. Returns the index of the newly added Cbo
        /// </summary>
        /// <param name="cbo"></param>
        /// <returns></returns>
        public int AddCbo(Obrotro.CMI.CmiInterface.ICbo cbo)
        {
            // The icon is resolved once, at the time the item is added. A later change of colour
            // mode or of the default icons does not affect items already in the list.
            return this.Items.Add(new ListBoxItem(cbo, this.getIcon(cbo)));
        }

        /// <summary>
        /// Method to remove a cbo
        /// </summary>
        /// <param name="cbo"></param>
        public void RemoveCbo(Obrotro.CMI.CmiInterface.ICbo cbo)
        {
            // ListBox matches items with Equals, not CompareTo. Struct equality compares both the
            // cbo and the icon, so the item is found only if getIcon returns the same image it
            // returned when the item was added.
            this.Items.Remove(new ListBoxItem(cbo, this.getIcon(cbo)));
        }

        /// <summary>
        /// Method to check if a cbo is present
        /// </summary>
        /// <param name="cbo"></param>
        /// <returns></returns>
        public bool Contains(Obrotro.CMI.CmiInterface.ICbo cbo)
        {
            // Uses the same matching rule as RemoveCbo: the cbo and the resolved icon must both
            // match the stored item.
            return this.Items.Contains(new ListBoxItem(cbo, this.getIcon(cbo)));
        }

        #region Overrides
        /// <summary>
        /// Can return null when the default icon for the active colour mode is unset. OnDrawItem
        /// then skips the icon but keeps the gap for it.
        /// </summary>
        private Image getIcon(Obrotro.CMI.CmiInterface.ICbo cbo)
        {
            // use the low res colors if settings say so, and an icon has been provided
            if (Obrotro.WinFormsControls.ObrotroColors.LowResColorMode)
            {
                if (cbo.SmallIcon16Colors == null)
                {
                    return this.DefaultIcon16Colors;

                }
                else
                {
                    return cbo.SmallIcon16Colors;
                }
            }
            else
            {
                if (cbo.SmallIcon == null)
                {
                    return this.DefaultIcon;
                }
                return cbo.SmallIcon;
            }
        }

        /// <summary>
        /// Method to provide custom drawing
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if ((e.Index >= 0) && (e.Index < Items.Count))
            {
                object item = Items[e.Index];
                if (item is ListBoxItem)
                {
                    ListBoxItem boxItem = (ListBoxItem)item;

                    {
                        e.DrawBackground();
                        e.DrawFocusRectangle();
                        // The image is scaled into a 16x16 box inset one pixel from the row's
                        // top-left corner.
                        if( boxItem.Icon != null)
                            e.Graphics.DrawImage(boxItem.Icon, new Rectangle(e.Bounds.Left+c_horizontalPadding, e.Bounds.Top+c_verticalPadding, c_imageSize.Width, c_imageSize.Height) );
                        Brush brush = new SolidBrush(e.ForeColor);
                        try
                        {
                            // The text starts after the left padding, the icon and a two-pixel
                            // gap. Example: Bounds.Left 0 gives x = 1 + 16 + 2 = 19.
                            e.Graphics.DrawString(boxItem.Cbo.Name, e.Font, brush, new PointF(e.Bounds.Left+c_horizontalPadding+c_imageSize.Width+(2*c_horizontalPadding), e.Bounds.Top+c_verticalPadding));
                        }
                        finally
                        {
                            // A new brush is created on every paint, so it is released here even
                            // if DrawString throws.
                            if (brush != null)
                                brush.Dispose();
                        }
                    }
                }
                else
                    base.OnDrawItem(e);
            }
            else
                base.OnDrawItem(e);
        }
                
        /// <summary>
        /// Method to provide custom measurement
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            if ((e.Index >= 0) && (e.Index < Items.Count))
            {
                object item = Items[e.Index];
                if (item is ListBoxItem)
                {
                    ListBoxItem boxItem = (ListBoxItem)item;

                    {
                        SizeF size = e.Graphics.MeasureString(boxItem.Cbo.Name, this.Font);
                        // Example: text 60 pixels wide gives 1 + 16 + 2 + 60 = 79.
                        e.ItemWidth = c_horizontalPadding + c_imageSize.Height + (2 * c_horizontalPadding) + (int)size.Width;
                        // The row fits the taller of the icon and the text, plus one pixel above
                        // and below. Example: text 13 high gives max(16, 13) + 2 = 18.
                        e.ItemHeight = (int)Math.Max(c_imageSize.Height, size.Height) + (2 * c_verticalPadding);
                    }
                }
                else
                    base.OnMeasureItem(e);
            }
            else
                base.OnMeasureItem(e);
        }
        #endregion

        /// <summary>
        /// Stored by value in the Items collection. Its Equals comes from the struct's fields,
        /// which is what Remove and Contains rely on.
        /// </summary>
        private struct ListBoxItem : IComparable
        {
            private Obrotro.CMI.CmiInterface.ICbo m_cbo;
            private Image m_icon;

            public ListBoxItem(Obrotro.CMI.CmiInterface.ICbo cbo, Image icon)
            {
                m_cbo = cbo;
                m_icon = icon;
            }

            public override string ToString()
            {
                // The list's accessibility and keyboard search use this text, so m_cbo must not be
                // null.
                return m_cbo.Name;
            }

            /// <summary>
            /// The cbo
            /// </summary>
            public Obrotro.CMI.CmiInterface.ICbo Cbo
            {
                get
                {
                    return m_cbo;
                }
            }

            /// <summary>
            /// The icon
            /// </summary>
            public Image Icon
            {
                get
                {
                    return m_icon;
                }
            }

            #region IComparable Members

            int IComparable.CompareTo(object obj)
            {
                return this.CompareTo((ListBoxItem)obj);
            }

            public int CompareTo(ListBoxItem item)
            {
                // we are only interested in the cbo. 
                if (this.Cbo == item.Cbo)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }

            #endregion
        }
    }
}
