/*
 * Walks an items control one path step at a time. At each level it converts every item to T and
 * compares it with the first remaining step. On a match it drops that step; if none remain it
 * calls OnSelected with the matched container, and otherwise it calls OnNeedMoreItems and recurses
 * into that container. A level whose containers are not yet generated is retried from a
 * StatusChanged handler. The info object is shared and changed across levels, so Items shrinks as
 * the walk goes down.
 */
using System;
using System.Windows.Controls;
using System.Linq;
using System.Windows.Controls.Primitives;

namespace WFSManagementUI
{
    public static class UIUtility
    {
        public static void SetSelectedItem<T>(ItemsControl control, SetSelectedInfo<T> info)
        {
            // First throws when no steps remain, so callers must pass at least one step.
            T firstItem = info.Items.First();

            if (control.ItemContainerGenerator.Status == GeneratorStatus.ContainersGenerated)
            {
                foreach (var item in control.Items)
                {
                    T typedItem = default(T); ;
                    if (info.ConvertMethod != null)
                    {
                        typedItem = info.ConvertMethod(item);
                    }
                    else
                    {
                        typedItem = (T)item;
                    }

                    // Without a CompareMethod nothing matches, and the walk stops at this level.
                    if (info.CompareMethod != null && info.CompareMethod(typedItem, firstItem))
                    {
                        // Example: with steps a, b, c, matching a leaves b, c, so the walk expands
                        // a's container and looks for b inside it.
                        var currentContainer = (ItemsControl)control.ItemContainerGenerator.ContainerFromItem(item); ;
                        info.Items = info.Items.Skip(1);

                        if (info.Items.Count() == 0)
                        {
                            if (info.OnSelected != null)
                            {
                                info.OnSelected(currentContainer, info);
                            }

                            break;
                        }
                        else if (info.OnNeedMoreItems != null)
                        {
                            info.OnNeedMoreItems(currentContainer, info);
                            SetSelectedItem(currentContainer, info);

                        }

                        // Only the first match at each level is followed.
                        break;
                    }
                }
            }
            else
            {
                // Set it when it's ready
                EventHandler selectWhenReadyMethod = null;
                selectWhenReadyMethod = delegate(object ds, EventArgs de)
                {
                    if (control.ItemContainerGenerator.Status == GeneratorStatus.ContainersGenerated)
                    {
                        // Removed before recursing so the retry runs once for this level.
                        control.ItemContainerGenerator.StatusChanged -= selectWhenReadyMethod;
                        SetSelectedItem(control, info);
                    }
                };

                control.ItemContainerGenerator.StatusChanged += selectWhenReadyMethod;
            }
        }

    }
}
