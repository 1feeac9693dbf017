/*
 * Builds the task pane from menu items and clears it again. CreateGroup copies each leaf MenuItem
 * into a new TaskGroup, gives it a styled text header and a tooltip, and appends the group
 * followed by a spacer. ClearGroups first removes the command bindings whose command owner type
 * has the given name, then empties every group and the list itself.
 */
namespace WFSManagementUI
{
    using System;
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media.Animation;

    using Obrotro.WorkflowStudio.Helpers;
    using UIHelper;

    /// <summary>
    /// Interaction logic for TaskControl.xaml
    /// </summary>
    public partial class TaskControl : UserControl
    {
        #region Constructors
        public TaskControl()
        {
            this.InitializeComponent();
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// A null task list produces an empty group. Entries that are not MenuItems are ignored,
        /// and menu items with sub-items are copied but never added. Each call adds two entries to
        /// GroupItems: the group and a spacer.
        /// </summary>
        public void CreateGroup(string name, string title, ObservableCollection<object> tasks)
        {
            TaskGroup group = new TaskGroup();
            group.Name = name;
            group.Expander.Header = title;

            if (null != tasks)
            {
                foreach (object item in tasks)
                {
                    if (item is MenuItem)
                    {
                        MenuItem sourceMenuItem = (MenuItem)item;
                        MenuItem menuItem = TaskHelpers.CopyMenuItemAsTaskControlMenuItem(sourceMenuItem);
                        
                        // The cast requires the source header to be a string; any other header
                        // throws InvalidCastException.
                        string menuText = (string)sourceMenuItem.Header;
                        System.Windows.Controls.TextBlock textBlock = new System.Windows.Controls.TextBlock();
                        textBlock.Style = (Style)this.FindResource("MenuItemHoverText");
                        textBlock.Text = menuText;
                        menuItem.Header = textBlock;
                        menuItem.ToolTip = menuText;
                        // Cleared so the copied item shows no keyboard shortcut text next to its
                        // label.
                        menuItem.InputGestureText = "";
                        menuItem.CommandParameter = sourceMenuItem.CommandParameter;

                        //logic change to not show menu with sub items in TaskBar control
                        if(sourceMenuItem.Items.Count==0)
                            group.AddItem(menuItem);
                    }
                }
            }
            this.GroupItems.Items.Add(group);

            // Create Spacer between Task Groups
            this.GroupItems.Items.Add(new SpacerControl());
        }

        /// <summary>
        /// Walks from the last binding to the first, so RemoveAt never shifts an entry that has not
        /// been checked yet. Only RoutedUICommand bindings are matched, by a case-insensitive
        /// comparison of the owner type's short name, so types with the same name in different
        /// namespaces both match.
        /// </summary>
        public void ClearBindingsForType(CommandBindingCollection bindingCollection, Type ownerType)
        {
            if (bindingCollection.Count == 0)
            {
                return;
            }
            bool reachedEnd = false;
            int i = bindingCollection.Count - 1;
            int start = i;
            while (false == reachedEnd)
            {
                CommandBinding binding = bindingCollection[start];
                if (binding.Command is RoutedUICommand)
                {
                    RoutedUICommand uiCommand = (RoutedUICommand)binding.Command;
                    if (String.Compare(uiCommand.OwnerType.Name, ownerType.Name, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        bindingCollection.RemoveAt(start);
                    }
                }

                start--;
                if (start < 0)
                {
                    reachedEnd = true;
                    break;
                }
            }
        }

        public void ClearGroups(CommandBindingCollection bindingCollection, Type ownerType)
        {
            // Bindings are cleared even though the GroupItems null check below may fail.
            ClearBindingsForType(bindingCollection, ownerType);
            if (null != this.GroupItems)
            {
                foreach (object o in this.GroupItems.Items)
                {
                    if (o is TaskGroup)
                    {
                        TaskGroup group = (TaskGroup)o;
                        // Removes each group's children before the groups and spacers themselves
                        // are dropped from the list.
                        group.GroupItems.Children.Clear();
                    }
                }
            }
            this.GroupItems.Items.Clear();
        }
        #endregion
    }
}
