// Stand-in for Xceed.Wpf.DataGrid.Settings (Xceed DataGrid for WPF): the serializable store of a
// grid's user settings.
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Xceed.Wpf.DataGrid.Settings
{
    [Flags]
    public enum UserSettings
    {
        None = 0,
        ColumnWidths = 1,
        ColumnVisibilities = 2,
        ColumnPositions = 4,
        SortOrder = 8,
        All = ColumnWidths | ColumnVisibilities | ColumnPositions | SortOrder
    }

    public class ColumnSettings
    {
        public string FieldName { get; set; }
        public double? Width { get; set; }
        public bool? Visible { get; set; }
        public int? VisiblePosition { get; set; }
        public ListSortDirection? SortDirection { get; set; }
    }

    public class SettingsRepository
    {
        private List<ColumnSettings> columns = new List<ColumnSettings>();

        public List<ColumnSettings> Columns
        {
            get { return columns; }
            set { columns = value; }
        }
    }
}
