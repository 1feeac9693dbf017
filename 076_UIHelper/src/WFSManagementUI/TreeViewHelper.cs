/*
 * Static helpers for WPF tree views. The expand-and-select routines walk item containers level by
 * level; where a level's containers are not generated yet, they subscribe to the generator's
 * StatusChanged event and resume once generation completes. A read-only attached property marks
 * the single TreeViewItem the mouse is directly over. Class handlers on every TreeViewItem react
 * to mouse enter and leave by clearing the old item and raising a bubbling routed event from the
 * element under the mouse, and the first TreeViewItem that event reaches becomes the current item.
 * The SetSelectedItem extension overloads turn a path into steps and hand them to UIUtility.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Collections;
using System.IO;

namespace WFSManagementUI
{
    public static class TreeViewHelper
    {
        /// <summary>
        /// Shared by all tree views: the one item for which IsMouseDirectlyOverItem coerces to
        /// true.
        /// </summary>
        private static TreeViewItem _currentItem = null;
        /// <summary>
        /// The coerce callback computes the value, so invalidating the property on an item re-runs
        /// the comparison against _currentItem.
        /// </summary>
        private static readonly DependencyPropertyKey IsMouseDirectlyOverItemKey = DependencyProperty.RegisterAttachedReadOnly("IsMouseDirectlyOverItem", typeof(bool),
            typeof(TreeViewHelper), new FrameworkPropertyMetadata((PropertyChangedCallback)null, new CoerceValueCallback(CalculateIsMouseDirectlyOverItem)));
        public static readonly DependencyProperty IsMouseDirectlyOverItemProperty = IsMouseDirectlyOverItemKey.DependencyProperty;
        /// <summary>
        /// Bubbles up from the element under the mouse; the TreeViewItem class handler marks it
        /// handled at the first, innermost item.
        /// </summary>
        private static readonly RoutedEvent UpdateOverItemEvent = EventManager.RegisterRoutedEvent("UpdateOverItem", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(TreeViewHelper));

        private static void UIExpand(TreeViewItem treeViewItem)
        {
            treeViewItem.IsExpanded = true;
        }

        /// <summary>
        /// The first pass looks only at this level's direct items and selects, scrolls to and
        /// focuses a match whose container exists. The second pass expands each child that has
        /// items and searches it recursively. Returns true only when the item is found
        /// synchronously; a search deferred to a later StatusChanged returns false here even if it
        /// later succeeds.
        /// </summary>
        public static bool ExpandAndSelectItem(ItemsControl parentContainer, object itemToSelect)
        {
            foreach (object item in parentContainer.Items)
            {
                TreeViewItem container = parentContainer.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;
                
                // The match uses Equals on each tree item, so it follows the items' own equality.
                if(item.Equals(itemToSelect) && container != null)
                {
                    container.IsSelected = true;
                    container.BringIntoView();
                    container.Focus();
                    return true;
                }
            }

            foreach (object item in parentContainer.Items)
            {
                TreeViewItem currentContainer = parentContainer.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;

                if (currentContainer != null && currentContainer.Items.Count > 0)
                {
                    // Kept so that a branch opened only for the search can be restored after a
                    // synchronous miss.
                    bool expand = currentContainer.IsExpanded;
                    currentContainer.IsExpanded = true;
                    
                    if (currentContainer.ItemContainerGenerator.Status != GeneratorStatus.ContainersGenerated)
                    {
                        // Setting IsExpanded to true generates Containers, so the next time this code is hit
                        // the generator will be in the ContainersGenerated state

                        // The generator is not ready, try again when it is
                        EventHandler eh = null;
                        eh = new EventHandler(delegate
                        {
                            // StatusChanged also fires for other generator states, so the handler
                            // waits until generation is done.
                            if (currentContainer.ItemContainerGenerator.Status == GeneratorStatus.ContainersGenerated)
                            {
                                if (!ExpandAndSelectItem(currentContainer, itemToSelect))
                                {
                                    // Collapse entry if it doesn't find item
                                    currentContainer.IsExpanded = false;
                                }
                                // Unsubscribes once the deferred search has run, so it runs only
                                // once.
                                currentContainer.ItemContainerGenerator.StatusChanged -= eh;
                            }
                        });
                        currentContainer.ItemContainerGenerator.StatusChanged += eh;
                    }
                    else
                    {
                        //If it didn't find the item in the current level, collapse and move on
                        if (!ExpandAndSelectItem(currentContainer, itemToSelect))
                        {
                            // Restores the branch to the expanded state it had before the search.
                            currentContainer.IsExpanded = expand;
                        }
                        else
                        {
                            // Item found
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Expand all the nodes in a TreeView
        /// </summary>
        /// <param name="treeView">Parent TreeView</param>
        public static void ExpandAll(TreeView treeView)
        {
            ExpandAllInternal(treeView);
        }

        /// <summary>
        /// Expand all the nodes in a TreeViewItem
        /// </summary>
        /// <param name="treeViewItem">Parent TreeViewItem</param>
        public static void ExpandAll(ItemsControl treeViewItem)
        {
            ExpandAllInternal(treeViewItem);
        }

        /// <summary>
        /// Expands the given container, then each generated child container and, recursively, their
        /// children. A level whose containers are not generated yet is retried from a StatusChanged
        /// handler, so on a lazily built tree the expansion finishes over later layout passes
        /// rather than within this call.
        /// </summary>
        private static void ExpandAllInternal(ItemsControl treeViewThing)
        {
            TreeViewItem tvi = treeViewThing as TreeViewItem;

            if (treeViewThing.ItemContainerGenerator.Status == GeneratorStatus.ContainersGenerated)
            {

                if (tvi != null)
                {
                    //If it's a clone, it isn't in the tree. So we have to expand it manually
                    UIExpand(tvi);
                }
                for (int i = 0; i < treeViewThing.Items.Count; i++)
                {
                    // ContainerFromIndex gives null for items without a container, and those items
                    // are skipped.
                    var currentItemContainer = treeViewThing.ItemContainerGenerator.ContainerFromIndex(i);
                    tvi = currentItemContainer as TreeViewItem;
                    if (tvi == null)
                    {
                        continue;
                    }
                    UIExpand(tvi);
                    // Expanding first prompts the child to generate its containers; the recursive
                    // call then either proceeds at once or waits for that generation.
                    ExpandAllInternal(tvi);
                }
            }
            else
            {
                EventHandler changeWhenReadyMethod = null;
                changeWhenReadyMethod = delegate(object ds, EventArgs de)
                    {
                        if (treeViewThing.ItemContainerGenerator.Status == GeneratorStatus.ContainersGenerated)
                        {
                            // Removed before recursing so this handler cannot run twice for the
                            // same container.
                            treeViewThing.ItemContainerGenerator.StatusChanged -= changeWhenReadyMethod;
                            ExpandAllInternal(treeViewThing);
                        }
                    };

                treeViewThing.ItemContainerGenerator.StatusChanged += changeWhenReadyMethod;
            }
        }

        public static bool GetIsMouseDirectlyOverItem(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsMouseDirectlyOverItemProperty);
        }

        /// <summary>
        /// Compares by reference against the shared current item and ignores the incoming value.
        /// </summary>
        private static object CalculateIsMouseDirectlyOverItem(DependencyObject item, object value)
        {
            if (item == _currentItem)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Class handlers apply to every TreeViewItem. The mouse handlers pass true so that they
        /// also receive events already marked handled. The update handler does not, so once one
        /// item marks the event handled, its ancestors never see it.
        /// </summary>
        static TreeViewHelper()
        {
            EventManager.RegisterClassHandler(typeof(TreeViewItem), UIElement.MouseEnterEvent, new MouseEventHandler(OnMouseTransition), true);
            EventManager.RegisterClassHandler(typeof(TreeViewItem), UIElement.MouseLeaveEvent, new MouseEventHandler(OnMouseTransition), true);
            EventManager.RegisterClassHandler(typeof(TreeViewItem), UpdateOverItemEvent, new RoutedEventHandler(OnUpdateOverItem));
        }

        // This gets called when an ancestor has determined the correct valid over item
        static void OnUpdateOverItem(object sender, RoutedEventArgs args)
        {
            // The innermost item wins; invalidating its property re-runs the coerce callback,
            // which now returns true.
            _currentItem = sender as TreeViewItem;
            _currentItem.InvalidateProperty(IsMouseDirectlyOverItemProperty);
            // Stops the bubble so ancestor items keep false.
            args.Handled = true;
        }

        static void OnMouseTransition(object sender, MouseEventArgs args)
        {
            // Serializes updates of the shared static field.
            lock (IsMouseDirectlyOverItemProperty)
            {
                if (_currentItem != null)
                {
                    // Cleared before invalidating, so the coerce callback sees a different current
                    // item and returns false for the old one.
                    DependencyObject oldItem = _currentItem;
                    _currentItem = null;
                    oldItem.InvalidateProperty(IsMouseDirectlyOverItemProperty);
                }

                // The element under the mouse may be nested inside an item's template, and the
                // bubbling event carries the update up to the enclosing item.
                IInputElement overItem = Mouse.DirectlyOver;
                if (overItem != null)
                {
                    RoutedEventArgs newArgs = new RoutedEventArgs(UpdateOverItemEvent);
                    overItem.RaiseEvent(newArgs);
                }
            }
        }


        /// <summary>
        /// By default the path overloads convert items with ToString and split on the platform
        /// directory separator.
        /// </summary>
        public static void SetSelectedItem(this TreeView treeView, string path)
        {
            SetSelectedItem(treeView, path, item => item.ToString());
        }

        public static void SetSelectedItem(this TreeView treeView, string path, Func<object, string> convertMethod)
        {
            SetSelectedItem(treeView, path, convertMethod, Path.DirectorySeparatorChar);
        }

        public static void SetSelectedItem(this TreeView treeView, string path, char separatorChar)
        {
            SetSelectedItem(treeView, path, item => item.ToString(), separatorChar);
        }

        public static void SetSelectedItem(this TreeView treeView, string path, Func<object, string> convertMethod, char separatorChar)
        {
            // Empty steps are dropped, so a leading, trailing or doubled separator adds no step.
            // Example: "a/b//c" with '/' gives a, b, c.
            string[] pathSteps = path.Split(new char[] { separatorChar }, StringSplitOptions.RemoveEmptyEntries);
            // Steps are compared with string ==, which is an ordinal, case-sensitive comparison.
            treeView.SetSelectedItem(pathSteps, (x, y) => x == y, convertMethod);
        }

        /// <summary>
        /// With T limited to class, == compares references, so each step must be the very object
        /// the tree holds.
        /// </summary>
        public static void SetSelectedItem<T>(this TreeView treeView, IEnumerable<T> items)
            where T : class
        {
            treeView.SetSelectedItem(items, (x, y) => x == y);
        }

        public static void SetSelectedItem<T>(this TreeView treeView, IEnumerable<T> items, Func<T, T, bool> compareMethod)
        {
            // With no converter, each tree item is cast directly to T.
            treeView.SetSelectedItem(items, compareMethod, null);
        }

        public static void SetSelectedItem<T>(this TreeView treeView, IEnumerable<T> items, Func<T, T, bool> compareMethod, Func<object, T> convertMethod)
        {
            // OnSelected marks the last matched container selected and scrolls to it.
            // OnNeedMoreItems expands each intermediate match so that its children get containers,
            // which UIUtility then waits for if needed.
            UIUtility.SetSelectedItem(treeView, new SetSelectedInfo<T>
            {
                Items = items,
                CompareMethod = compareMethod,
                ConvertMethod = convertMethod,
                OnSelected = (container, info) =>
                {
                    TreeViewItem tvi = (TreeViewItem)container;
                    tvi.IsSelected = true;
                    tvi.BringIntoView();
                },
                OnNeedMoreItems = (container, info) =>
                {
                    TreeViewItem tvi = (TreeViewItem)container;
                    tvi.IsExpanded = true;
                }
            });
        }


    }
}
