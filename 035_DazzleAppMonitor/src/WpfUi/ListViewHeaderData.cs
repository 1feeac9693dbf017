/*
 * Bindable data holder for a list view column header: its text, its sort order, whether to show a
 * sort indicator, and the column it refers to. It derives from FrameworkElement so the values are
 * dependency properties that XAML can set and bind.
 */
using System;
using System.Windows;

namespace Dazzle.AppMonitor.WpfUi
{
    public class ListViewHeaderData : FrameworkElement  {

       
        public static readonly DependencyProperty TextProperty = 
            DependencyProperty.Register("Text", typeof(String), typeof(ListViewHeaderData));

        /// <summary>
        /// Registered without metadata, so each property defaults to its type's default: SortOrder
        /// to the enum's zero value, ShowSort to false and Text to null.
        /// </summary>
        public static readonly DependencyProperty SortOrderProperty =
            DependencyProperty.Register("SortOrder", typeof(SortOrder), typeof(ListViewHeaderData));

        public static readonly DependencyProperty ShowSortProperty =
            DependencyProperty.Register("ShowSort", typeof(bool), typeof(ListViewHeaderData));

        public static readonly DependencyProperty ColumnProperty =
            DependencyProperty.Register("Column", typeof(SortListviewColumn), typeof(ListViewHeaderData));
        

        public string Text
        {
            get { return (String)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public SortOrder SortOrder
        {
            get { return (SortOrder)(GetValue(SortOrderProperty)); }
            set { SetValue(SortOrderProperty, value); }
        }

        public bool ShowSort
        {
            get { return (bool) (GetValue(ShowSortProperty)); }
            set { SetValue(ShowSortProperty, value); }
        }

        public SortListviewColumn Column
        {
            get { return (SortListviewColumn)(GetValue(ColumnProperty)); }
            set { SetValue(ColumnProperty, value); }
        }

    }
}
