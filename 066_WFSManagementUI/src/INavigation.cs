using System.Windows;

namespace WFSManagementUI
{
    /// <summary>Raised by a group's navigation control when its selected item changes.</summary>
    public delegate void SelectedItemChanged(object sender, RoutedEventArgs e);

    /// <summary>
    /// The navigation control of a group of the outlook bar: the main window activates and
    /// deactivates it with its group, expands or collapses it, and selects an item in it.
    /// </summary>
    public interface INavigation
    {
        event SelectedItemChanged SelectedItemChanged;

        void ActivateGroup();

        void DeactivateGroup();

        void SetExpansionState(bool expanded);

        void SelectItem(object itemData);
    }
}
