/*
 * Tree view whose item containers are FullRowSelectTreeViewItem at every level, because both the
 * tree and each item generate that type for their children. Each item works out its depth below
 * the tree when loaded and publishes Indent, its depth times IndentPerLevel, as a read-only
 * property for templates to bind. An item can be locked open through CanCollapse and raises direct
 * Alert events on request.
 */
using System.Windows;
using System.Windows.Controls;

namespace Dazzle.AppMonitor.WpfUi
{
    public class FullRowSelectTreeView : TreeView
    {
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new FullRowSelectTreeViewItem();
        }

        /// <summary>
        /// Items that are already of the item type serve as their own containers instead of being
        /// wrapped.
        /// </summary>
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is FullRowSelectTreeViewItem;
        }
    }

    public class FullRowSelectTreeViewItem : TreeViewItem
    {
        private const int DEFAULT_INDENT_PER_LEVEL = 25;
        private const int DEFAULT_INDENT = 0;

        /// <summary>
        /// Defaults to 0 in its metadata, so Indent stays 0 until this is set. A change recomputes
        /// Indent from the current Depth, which is 0 before the item has loaded, and the Loaded
        /// handler recomputes it again.
        /// </summary>
        public static DependencyProperty IndentPerLevelProperty = DependencyProperty.Register(
       "IndentPerLevel", typeof(int), typeof(FullRowSelectTreeViewItem), new PropertyMetadata(0, IndentPerLevelChanged));

        /// <summary>
        /// Only the key is held, and privately, so Indent can be set from this class alone.
        /// </summary>
        private static DependencyPropertyKey IndentProperty =
            DependencyProperty.RegisterReadOnly("Indent", typeof(int), typeof(FullRowSelectTreeViewItem), new PropertyMetadata(DEFAULT_INDENT));


        public int IndentPerLevel
        {
            get { return (int)GetValue(IndentPerLevelProperty); }
            set { SetValue(IndentPerLevelProperty, value); }
        }

        private static void IndentPerLevelChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            FullRowSelectTreeViewItem tvi = sender as FullRowSelectTreeViewItem;
            if (tvi != null)
                tvi.Indent = CalculateIndent(tvi);
        }


        /// <summary>
        /// Mirrors the read-only dependency value: the getter reads this field, while bindings see
        /// the dependency property set in the same setter.
        /// </summary>
        private int _Indent;
        public int Indent
        {
            get { return _Indent; }
            private set { _Indent = value; SetValue(IndentProperty, value); }
        }

        public int Depth { get; private set; }

        public FullRowSelectTreeViewItem()
        {
            Indent = DEFAULT_INDENT;
            // Depth and Indent are computed on Loaded, when the item sits under its parent, and
            // again on every later Loaded.
            this.Loaded += (_, __) =>
                               {
                                   Depth = CalculateDepth();
                                   Indent = CalculateIndent(this);
                               };
        }

        /// <summary>
        /// Counts containers from this item up to the first TreeView, this item included, so a
        /// top-level item gets 1 and its child 2. With IndentPerLevel 25 the child's Indent is 50.
        /// If the chain ends without reaching a TreeView, the depth is 0.
        /// </summary>
        private int CalculateDepth()
        {
            ItemsControl parent = this;
            int depth = 0;

            while (parent != null && !(parent is FullRowSelectTreeView) && !(parent is TreeView))
            {
                depth++;
                parent = ItemsControlFromItemContainer(parent);
            }

            return parent != null ? depth : 0;
        }

        private static int CalculateIndent(FullRowSelectTreeViewItem fullRowSelectTreeViewItem)
        {
            return fullRowSelectTreeViewItem.IndentPerLevel * fullRowSelectTreeViewItem.Depth;
        }

        /// <summary>
        /// Direct routing: only handlers attached to this item itself are called, and nothing
        /// bubbles to the tree.
        /// </summary>
        public static readonly RoutedEvent AlertSelectedEvent
            = EventManager.RegisterRoutedEvent("AlertSelected", RoutingStrategy.Direct,
                    typeof(RoutedEventHandler), typeof(FullRowSelectTreeViewItem));


        public static readonly RoutedEvent AlertUnselectedEvent
            = EventManager.RegisterRoutedEvent("AlertUnselected", RoutingStrategy.Direct,
                    typeof(RoutedEventHandler), typeof(FullRowSelectTreeViewItem));

        public event RoutedEventHandler AlertSelected
        {
            add { AddHandler(AlertSelectedEvent, value); }
            remove { RemoveHandler(AlertSelectedEvent, value); }
        }

        public event RoutedEventHandler AlertUnselected
        {
            add { AddHandler(AlertUnselectedEvent, value); }
            remove { RemoveHandler(AlertUnselectedEvent, value); }
        }

        /// <summary>
        /// Picks AlertSelected or AlertUnselected from IsSelected at the moment of the call.
        /// </summary>
        public void RaiseAlertEvent()
        {
            RoutedEventArgs args = IsSelected
                                        ? new RoutedEventArgs(AlertSelectedEvent)
                                        : new RoutedEventArgs(AlertUnselectedEvent);
            
            RaiseEvent(args);
        }


        protected override DependencyObject GetContainerForItemOverride()
        {
            return new FullRowSelectTreeViewItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is FullRowSelectTreeViewItem;
        }


        public static DependencyProperty ExpanderVisibilityProperty = DependencyProperty.Register(
        "ExpanderVisibility", typeof(Visibility), typeof(FullRowSelectTreeViewItem), new PropertyMetadata(Visibility.Visible));
                

        public Visibility ExpanderVisibility
        {
            get { return (Visibility)GetValue(ExpanderVisibilityProperty); }
            set { SetValue(ExpanderVisibilityProperty, value); }
        }


        public static DependencyProperty CanCollapseProperty = DependencyProperty.Register(
       "CanCollapse", typeof(bool), typeof(FullRowSelectTreeViewItem), new PropertyMetadata(true, CanCollapsePropertyChanged));

    
        public bool CanCollapse
        {
            get { return (bool)GetValue(CanCollapseProperty); }
            set { SetValue(CanCollapseProperty, value); }
        }

        /// <summary>
        /// Setting CanCollapse to false on a collapsed item expands it at once.
        /// </summary>
        private static void CanCollapsePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            FullRowSelectTreeViewItem tvi = sender as FullRowSelectTreeViewItem;
            if (tvi != null)
                if (!tvi.IsExpanded && !tvi.CanCollapse)
                    tvi.IsExpanded = true;
        }

        /// <summary>
        /// When collapsing is locked, the base handler is skipped, so the Collapsed event is not
        /// raised, and IsExpanded is set back to true.
        /// </summary>
        protected override void OnCollapsed(RoutedEventArgs e)
        {
            if (CanCollapse)
                base.OnCollapsed(e);
            else 
            {
                this.IsExpanded = true;
                e.Handled = true;
            }
        }
    }
}
