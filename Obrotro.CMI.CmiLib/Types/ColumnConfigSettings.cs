using System;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.CmiLib.Types
{
    /// <summary>
    /// The columns a view shows, in their order, and the columns it sorts by; saved with the view.
    /// </summary>
    [Serializable]
    public class ColumnConfigSettings : IColumnConfigSettings, IColumnConfig
    {
        private readonly CollectionOfIColumnConfigItem m_items = new CollectionOfIColumnConfigItem();
        private int m_primarySortColumn;
        private int m_secondarySortColumn = -1;
        private SortOrder m_sortOrder = SortOrder.None;

        public CollectionOfIColumnConfigItem Items
        {
            get { return m_items; }
        }

        /// <summary>The column sorted by first.</summary>
        public int PrimarySortColumn
        {
            get { return m_primarySortColumn; }
        }

        /// <summary>The column that orders rows equal in the first; -1 for none.</summary>
        public int SecondarySortColumn
        {
            get { return m_secondarySortColumn; }
        }

        public SortOrder SortOrder
        {
            get { return m_sortOrder; }
        }

        public void SetSorting(int primaryColumn, int secondaryColumn, SortOrder order)
        {
            m_primarySortColumn = primaryColumn;
            m_secondarySortColumn = secondaryColumn;
            m_sortOrder = order;
        }
    }
}
