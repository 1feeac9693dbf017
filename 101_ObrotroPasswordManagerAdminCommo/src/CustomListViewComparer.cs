/*
 * Orders ListView items by the text of one subitem column, reading that text as integers, dates or
 * case-insensitive strings according to SortType, in the SortOrder direction. Assigning Column
 * goes through SetNewColumn, which flips the direction when the same column is assigned again and
 * resets it to Ascending for a new one, so repeated header clicks alternate the order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Obrotro.PasswordManager.Admin.CommonControls
{
    public class CustomListViewComparer : ICustomListViewComparer, IComparer
    {
        private int m_column;
        private SortOrder m_sortOrder;
        private SortType m_sortType;

        #region Constructors
        public CustomListViewComparer()
            : this(SortOrder.Ascending)
        {
            // do nothing here
        }

        public CustomListViewComparer(SortOrder sortOrder)
        {
            // Column starts at 0, so this setter call flips the default None to Ascending.
            // SortOrder is assigned afterwards so that this flip does not replace the requested
            // order.
            Column = 0;
            SortOrder = sortOrder;
            SortType = SortType.String;  // by default assume the column contains string
        }
        #endregion

        #region ICustomListViewComparer Members
        public virtual int Column
        {
            get
            {
                return m_column;
            }
            set
            {
                SetNewColumn(value);
            }
        }

        public virtual SortOrder SortOrder
        {
            get
            {
                return m_sortOrder;
            }
            set
            {
                m_sortOrder = value;
            }
        }

        public virtual SortType SortType
        {
            get
            {
                return m_sortType;
            }
            set
            {
                m_sortType = value;
            }
        }

        public virtual int Compare(object x, object y)
        {
            ListViewItem lvi1 = (ListViewItem)x;
            ListViewItem lvi2 = (ListViewItem)y;

            // Both items need a subitem at m_column. Otherwise the indexer throws.
            string itemText1 = lvi1.SubItems[m_column].Text;
            string itemText2 = lvi2.SubItems[m_column].Text;

            // Two empty cells compare equal in every mode. A single empty cell in Numeric or Date
            // mode makes Parse throw.
            if (itemText1 == string.Empty && itemText2 == string.Empty)
                return 0;

            //this is a built in for numeric sorting. One can override the method for custom sorting type.
            if (SortType == SortType.Numeric)
            {
                // Integers are parsed with int.Parse, for example "12" and "7" give 5 ascending
                // and -5 descending.
                if (SortOrder == SortOrder.Ascending)
                    return int.Parse(itemText1) - int.Parse(itemText2);
                return int.Parse(itemText2) - int.Parse(itemText1);
            }

            //this is a built in for date sorting. One can override the method for custom sorting type.
            if (SortType == SortType.Date)
            {
                // Dates are parsed with DateTime.Parse under the current culture.
                if (SortOrder == SortOrder.Ascending)
                {
                    DateTime t1 = DateTime.Parse(itemText1);
                    return t1.CompareTo(DateTime.Parse(itemText2));
                }
                return DateTime.Parse(itemText2).CompareTo(DateTime.Parse(itemText1));
            }

            //otherwise, it is string compare.
            if (SortOrder == SortOrder.Ascending)
                return string.Compare(itemText1, itemText2, true);
            // Descending swaps the arguments instead of negating the result.
            return string.Compare(itemText2, itemText1, true);
        }

        #endregion

        protected virtual void SetNewColumn(int col)
        {
            // Assigning the same column again flips Ascending and Descending, and any other order
            // becomes Ascending. A new column always starts Ascending.
            if (m_column == col)
            {
                SortOrder = (SortOrder == SortOrder.Ascending) ? SortOrder.Descending : SortOrder.Ascending;
            }
            else
            {
                SortOrder = SortOrder.Ascending;
                m_column = col;
            }
        }
    }
}
