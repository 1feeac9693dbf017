/*
 * Holds the arguments for one path-based selection walk: the remaining path steps, how to compare
 * and convert items, and the callbacks run when the last step is found or when a container must
 * show its children.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace WFSManagementUI
{
    public class SetSelectedInfo<T>
    {
        public IEnumerable<T> Items { get; set; }

        public Func<T, T, bool> CompareMethod { get; set; }

        public Func<object, T> ConvertMethod { get; set; }

        public SetSelectedEventHandler<T> OnSelected { get; set; }

        public SetSelectedEventHandler<T> OnNeedMoreItems { get; set; }
    }
}
