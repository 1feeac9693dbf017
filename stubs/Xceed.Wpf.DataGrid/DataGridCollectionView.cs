// Stand-in for Xceed.Wpf.DataGrid.DataGridCollectionView (Xceed DataGrid for WPF): a collection view
// over a list that also describes the items' properties (one DataGridItemProperty per public
// property of the item type) and carries the auto-filter settings; the view work is WPF's
// ListCollectionView. Also the grid's Licenser, which keeps the key it is given.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Data;

namespace Xceed.Wpf.DataGrid
{
    public static class Licenser
    {
        // Kept as given; this stand-in checks no key.
        public static string LicenseKey { get; set; }
    }

    /// <summary>
    /// How the auto filters of several columns combine: off, or all must hold (And).
    /// Include and Enabled are other spellings of And.
    /// </summary>
    public enum AutoFilterMode
    {
        None,
        And,
        Include = And,
        Enabled = And
    }

    /// <summary>
    /// Which items the distinct values of the auto filter are gathered from: all, or only those
    /// the other filters leave. TopLevelAndView and Enabled are other spellings of Filtered.
    /// </summary>
    public enum DistinctValuesConstraint
    {
        All,
        Filtered,
        TopLevelAndView = Filtered,
        Enabled = Filtered
    }

    /// <summary>One property of the items: its name, its title, and whether its distinct values are gathered for the auto filter.</summary>
    public class DataGridItemProperty
    {
        public DataGridItemProperty(string name, Type dataType)
        {
            Name = name;
            Title = name;
            DataType = dataType;
            CalculateDistinctValues = true;
        }

        public string Name { get; private set; }
        public object Title { get; set; }
        public Type DataType { get; private set; }
        public bool CalculateDistinctValues { get; set; }
    }

    public class DataGridItemPropertyCollection : KeyedCollection<string, DataGridItemProperty>
    {
        protected override string GetKeyForItem(DataGridItemProperty item)
        {
            return item.Name;
        }
    }

    public class DataGridCollectionView : ListCollectionView
    {
        private readonly DataGridItemPropertyCollection itemProperties = new DataGridItemPropertyCollection();

        public DataGridCollectionView(IEnumerable collection)
            : base(collection as IList ?? ToList(collection))
        {
            Type itemType = null;
            Type listType = collection.GetType();
            foreach (Type type in listType.GetInterfaces())
            {
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(System.Collections.Generic.IEnumerable<>))
                    itemType = type.GetGenericArguments()[0];
            }
            if (itemType == null && Count > 0)
                itemType = GetItemAt(0).GetType();
            if (itemType != null)
            {
                foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(itemType))
                    itemProperties.Add(new DataGridItemProperty(property.Name, property.PropertyType));
            }
            AutoFilterMode = AutoFilterMode.None;
            DistinctValuesConstraint = DistinctValuesConstraint.All;
        }

        public DataGridItemPropertyCollection ItemProperties
        {
            get { return itemProperties; }
        }

        public AutoFilterMode AutoFilterMode { get; set; }

        public DistinctValuesConstraint DistinctValuesConstraint { get; set; }

        private static IList ToList(IEnumerable source)
        {
            ArrayList list = new ArrayList();
            foreach (object item in source)
                list.Add(item);
            return list;
        }
    }
}
