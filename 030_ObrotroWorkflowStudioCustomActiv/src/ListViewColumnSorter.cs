/*
 * Orders ListView items by the text of one subitem column. The comparison is case-insensitive and
 * uses the current culture, and the sign is reversed for descending order. SortColumn and Order
 * hold the settings that each Compare call reads.
 */
using System.Collections;
using System.Windows.Forms;

namespace Obrotro.WorkflowStudio.CustomActivities.UserInteraction.V2
{
    public class ListViewColumnSorter : IComparer
    {
        private int ColumnToSort;
        private SortOrder OrderOfSort;
        private CaseInsensitiveComparer ObjectCompare;

        public ListViewColumnSorter()
        {
            // With the defaults, the first column and no order, every comparison returns 0 until
            // Order is set.
            ColumnToSort = 0;
            OrderOfSort = SortOrder.None;
            ObjectCompare = new CaseInsensitiveComparer();
        }

        public int Compare(object x, object y)
        {
            int compareResult;            
            ListViewItem listviewX, listviewY;    

            // Both arguments must be ListViewItem instances, or the casts throw
            // InvalidCastException.
            listviewX = (ListViewItem)x;
            listviewY = (ListViewItem)y;

            // SortColumn must be a valid subitem index for both items, or the SubItems indexer
            // throws.
            compareResult = ObjectCompare.Compare(listviewX.SubItems[ColumnToSort].Text,
                listviewY.SubItems[ColumnToSort].Text);
            
            // Example: "apple" against "Banana" gives a negative result. Ascending keeps it,
            // Descending makes it positive, and None returns 0, so the items count as equal.
            if (OrderOfSort == SortOrder.Ascending)            
                return compareResult;            
            else if (OrderOfSort == SortOrder.Descending)             
                return (-compareResult);            
            else            
                return 0;           
        }

        public int SortColumn
        {
            set
            {
                ColumnToSort = value;
            }
            get
            {
                return ColumnToSort;
            }
        }

        public SortOrder Order
        {
            set
            {
                OrderOfSort = value;
            }
            get
            {
                return OrderOfSort;
            }
        }
    }
}
