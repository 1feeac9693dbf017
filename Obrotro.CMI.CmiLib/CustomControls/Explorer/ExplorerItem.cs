using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Obrotro.CMI.CmiLib.CustomControls.Explorer
{
    /// <summary>
    /// One entry of an explorer control: its text, icons, tooltip, the values of its detail columns
    /// and where its icon stands in the icon view.
    /// </summary>
    public class ExplorerItem : IComparable
    {
        private string m_text = string.Empty;
        private Image m_smallImage;
        private Image m_largeImage;
        private string m_toolTipText;
        private Point m_imageLocation = Point.Empty;
        private ListViewItem m_listViewItem;

        public ExplorerItem()
        {
        }

        public ExplorerItem(string text, Image smallImage, Image largeImage)
        {
            m_text = text;
            m_smallImage = smallImage;
            m_largeImage = largeImage;
        }

        public virtual string Text
        {
            get { return m_text; }
            set { m_text = value; }
        }

        public virtual Image SmallImage
        {
            get { return m_smallImage; }
            set { m_smallImage = value; }
        }

        public virtual Image LargeImage
        {
            get { return m_largeImage; }
            set { m_largeImage = value; }
        }

        public virtual string ToolTipText
        {
            get { return m_toolTipText; }
            set { m_toolTipText = value; }
        }

        /// <summary>
        /// Where the item's icon stands in an icon view: where it is shown now, or where it is to be
        /// placed when the explorer next shows it.
        /// </summary>
        public Point ImageLocation
        {
            get
            {
                if (m_listViewItem != null && m_listViewItem.ListView != null &&
                    (m_listViewItem.ListView.View == View.LargeIcon || m_listViewItem.ListView.View == View.SmallIcon))
                {
                    return m_listViewItem.Position;
                }
                return m_imageLocation;
            }
            set { m_imageLocation = value; }
        }

        /// <summary>The text of the item's detail column of that property; none by default.</summary>
        public virtual string GetDetail(string propertyName)
        {
            return string.Empty;
        }

        /// <summary>Items order by their text, whatever its case.</summary>
        public virtual int CompareTo(object obj)
        {
            ExplorerItem other = obj as ExplorerItem;
            return other == null ? 1 : string.Compare(Text, other.Text, StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>The row that shows the item; set by the explorer.</summary>
        internal ListViewItem ListViewItem
        {
            get { return m_listViewItem; }
            set
            {
                if (m_listViewItem != null && value == null && m_listViewItem.ListView != null)
                {
                    m_imageLocation = ImageLocation;
                }
                m_listViewItem = value;
            }
        }
    }

    /// <summary>
    /// The items of an explorer control: each change is shown at once, or at the end of an update.
    /// </summary>
    public class ExplorerItemCollection : CollectionBase
    {
        private readonly EventHandler m_changed;

        public ExplorerItemCollection(EventHandler changed)
        {
            m_changed = changed;
        }

        public ExplorerItem this[int index]
        {
            get { return (ExplorerItem)List[index]; }
        }

        public int Add(ExplorerItem item)
        {
            return List.Add(item);
        }

        public void AddRange(ICollection items)
        {
            foreach (ExplorerItem item in items)
            {
                InnerList.Add(item);
            }
            Changed();
        }

        public void Remove(ExplorerItem item)
        {
            List.Remove(item);
        }

        public bool Contains(ExplorerItem item)
        {
            return List.Contains(item);
        }

        public int IndexOf(ExplorerItem item)
        {
            return List.IndexOf(item);
        }

        /// <summary>Orders the items with the comparer, or by their own order when it is null.</summary>
        public void Sort(IComparer comparer)
        {
            InnerList.Sort(comparer);
            Changed();
        }

        /// <summary>Orders the items without showing them again; the explorer shows them next.</summary>
        internal void SortInPlace()
        {
            InnerList.Sort();
        }

        protected override void OnValidate(object value)
        {
            if (!(value is ExplorerItem))
            {
                throw new ArgumentException("An explorer holds explorer items only.", "value");
            }
        }

        protected override void OnInsertComplete(int index, object value)
        {
            Changed();
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            ((ExplorerItem)value).ListViewItem = null;
            Changed();
        }

        protected override void OnSetComplete(int index, object oldValue, object newValue)
        {
            ((ExplorerItem)oldValue).ListViewItem = null;
            Changed();
        }

        protected override void OnClear()
        {
            foreach (ExplorerItem item in InnerList)
            {
                item.ListViewItem = null;
            }
        }

        protected override void OnClearComplete()
        {
            Changed();
        }

        private void Changed()
        {
            if (m_changed != null)
            {
                m_changed(this, EventArgs.Empty);
            }
        }
    }
}
