using System;
using System.Windows.Forms;
using System.Collections;
using System.Globalization;

namespace Obrotro.CMI.PSE.CommonUI.Controls
{
    /// <summary>
    /// Implementation of a generic <see cref="T:System.Collections.IComparer"/> that enables
    /// column sorting of <see cref="T:System.Windows.Forms.ListView"/> columns.
    /// Clicking a new column sorts it in ascending order; clicking the same column again
    /// reverses the sort direction.
    /// </summary>
    public class ListViewColumnSorter : IComparer
    {
        /// <summary>
        /// Declares which column of the list to sort on.
        /// </summary>
        private int ColumnToSort;
        /// <summary>
        /// Declares the order of sort (ascending or descending).
        /// </summary>
        private SortOrder OrderOfSort;
        /// <summary>
        /// This is used in the default comparison of the listviews data elements.
        /// </summary>
        private CaseInsensitiveComparer ObjectCompare;

        /// <summary>
        /// The list to re-sort after a header click.
        /// </summary>
        private ListView listView;

        /// <summary>
        /// Hook up a <see cref="ListView"/> to use this <see cref="ListViewColumnSorter"/>
        /// to do all of its sorting.
        /// </summary>
        public static void Attach(ListView lv)
        {
            // Installs the comparer and the header click handler together; Detach undoes both.
            ListViewColumnSorter lvcSorter = new ListViewColumnSorter(lv);
            lv.ListViewItemSorter = lvcSorter;
            lv.ColumnClick += new ColumnClickEventHandler(lvcSorter.listView_ColumnClick);
        }

        /// <summary>
        /// Unhooks a <see cref="ListView"/> from this <see cref="ListViewColumnSorter"/>
        /// </summary>
        public static void Detach(ListView lv)
        {
            if (lv == null) throw new ArgumentNullException("lv");

            ListViewColumnSorter lvcSorter = lv.ListViewItemSorter as ListViewColumnSorter;
            // A list with no sorter, or another kind of sorter, is left untouched.
            if (lvcSorter == null) return;

            lv.ListViewItemSorter = null;
            // A new delegate removes the old one because delegates compare equal by target and
            // method.
            lv.ColumnClick -= new ColumnClickEventHandler(lvcSorter.listView_ColumnClick);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ListViewColumnSorter"/> class.
        /// Initializes various elements
        /// </summary>
        private ListViewColumnSorter(ListView lv)
        {
            // Initialize the column, sort order, and ObjectCompare to the defaults.
            ColumnToSort = 0;
            // With None, Compare returns 0 for every pair, so items keep their order until a
            // header is clicked.
            OrderOfSort = SortOrder.None;
            // Ordering follows the current culture at the time the sorter is created.
            ObjectCompare = new CaseInsensitiveComparer(CultureInfo.CurrentCulture);
            listView = lv;
        }

        /// <summary>
        /// This method is inherited from the <see cref="IComparer"/> interface. It compares the two
        /// objects passed using a case insensitive comparison.
        /// </summary>
        /// <param name="x">First object to be compared</param>
        /// <param name="y">Second object to be compared</param>
        /// <returns>The result of the comparison</returns>
        public int Compare(object x, object y)
        {
            int compareResult;
            // Only ListViewItem objects are valid here; anything else throws InvalidCastException.
            ListViewItem listviewX = (ListViewItem)x;
            // An item with fewer subitems than the sort column throws ArgumentOutOfRangeException
            // below.
            ListViewItem listviewY = (ListViewItem)y;

            // Compare the two items
            compareResult = ObjectCompare.Compare(listviewX.SubItems[ColumnToSort].Text, listviewY.SubItems[ColumnToSort].Text);

            switch (OrderOfSort)
            {
                case SortOrder.Ascending:
                    // Ascending sort is selected, return normal result of compare operation
                    return compareResult;
                case SortOrder.Descending:
                    // Descending sort is selected, return negative result of compare operation
                    return (-compareResult);
                // Also reached for None, which keeps every pair equal.
                default:
                    // Return '0' to indicate they are equal
                    return 0;
            }
        }

        /// <summary>
        /// Specifies the column which will be sorted.
        /// </summary>
        public int SortColumn
        {
            set { ColumnToSort = value; }
            get { return ColumnToSort; }
        }

        /// <summary>
        /// Specifies the order in which to sort (i.e., 'Ascending').
        /// </summary>
        public SortOrder Order
        {
            set { OrderOfSort = value; }
            get { return OrderOfSort; }
        }

        /// <summary>
        /// This function handles how we respond to clicking on the columns of the listview.
        /// It will decide what to do based on whether we've clicked on a new column or on the
        /// same column.
        /// </summary>
        private void listView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (e == null) throw new ArgumentNullException("e");

            // Determine if clicked column is already the column that is being sorted.
            if (e.Column == SortColumn)
            {
                // Reverse the current sort direction for this column.
                Order = (Order == SortOrder.Ascending) ? SortOrder.Descending : SortOrder.Ascending;
            }
            else
            {
                // Set the column number that is to be sorted; default to ascending.
                SortColumn = e.Column;
                // A newly chosen column always starts ascending, whatever the previous direction
                // was.
                Order = SortOrder.Ascending;
            }

            // Perform the sort with these new sort options.
            listView.Sort();
        }
    }
}
