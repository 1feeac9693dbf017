// Stand-in for Xceed.Wpf.DataGrid.Views and Xceed.Wpf.DataGrid.ThemePack (Xceed DataGrid for
// WPF): the view settings the grid keeps, and the theme objects a view holds.
using System.Collections.ObjectModel;
using System.Windows;

namespace Xceed.Wpf.DataGrid.Views
{
    public abstract class Theme
    {
    }

    public class ViewBase
    {
        private readonly ObservableCollection<DataTemplate> fixedHeaders = new ObservableCollection<DataTemplate>();

        public ViewBase()
        {
            // The group-by area and the column manager row stand at the top of a new view.
            fixedHeaders.Add(new DataTemplate());
            fixedHeaders.Add(new DataTemplate());
        }

        public Theme Theme { get; set; }

        public ObservableCollection<DataTemplate> FixedHeaders
        {
            get { return fixedHeaders; }
        }
    }

    public class TableView : ViewBase
    {
        public TableView()
        {
            ShowRowSelectorPane = true;
            VerticalGridLineThickness = 1;
            HorizontalGridLineThickness = 1;
        }

        public bool ShowScrollTip { get; set; }
        public bool ShowRowSelectorPane { get; set; }
        public double VerticalGridLineThickness { get; set; }
        public double HorizontalGridLineThickness { get; set; }
        public int FixedColumnCount { get; set; }
    }
}

namespace Xceed.Wpf.DataGrid.ThemePack
{
    public class Office2007BlackTheme : Xceed.Wpf.DataGrid.Views.Theme
    {
    }
}
