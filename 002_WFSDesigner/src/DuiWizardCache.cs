/*
 * Holds state for a wizard such as RunWizard: whether the workflow has parameters, the main
 * window, whether it updates rather than runs, and the editable property items.
 */
using System.Collections.ObjectModel;
using System.Windows;
using UIHelper;
using WFSDesignerLibrary;



namespace WFSDesigner
{
    public class DuiWizardCache
    {
        public bool HasParameters
        {
            get;
            set;
        }
        public MainWindow MainWindow { get; set; }
        public bool IsUpdateMode { get; set; }

        ObservableCollection<PropertyItem> propertyItems = new ObservableCollection<PropertyItem>();

        public ObservableCollection<PropertyItem> PropertyItems
        {
            get { return propertyItems; }
            // Assigning replaces the whole collection, so code still holding the old instance no
            // longer sees changes.
            set { propertyItems = value; }
        }
    }
}
