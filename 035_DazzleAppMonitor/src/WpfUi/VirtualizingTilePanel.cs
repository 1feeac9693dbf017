/*
 * Lays out the items of its owning ItemsControl as a grid of fixed-size tiles, filled left to
 * right and then top to bottom. Measuring generates and measures a container for every item, so
 * all items are realized despite the virtualizing base class, and then sizes the panel to the
 * grid. Arranging places each child by its index, using the same tiles-per-row rule. Changes to
 * the item list force a new measure, and a reset drops all children so the next measure rebuilds
 * them.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Dazzle.AppMonitor.WpfUi
{
    /// <summary>
    /// The panel of the icons view: lays its items out as tiles of TileWidth x TileHeight, row by
    /// row, as many to a row as fit the width. Containers come from the items control's generator.
    /// </summary>
    public class VirtualizingTilePanel : VirtualizingPanel
    {
        /// <summary>
        /// Both tile sizes default to 96 and force a new measure when changed, because they decide
        /// how many tiles fit in a row.
        /// </summary>
        public static readonly DependencyProperty TileWidthProperty =
            DependencyProperty.Register("TileWidth", typeof(double), typeof(VirtualizingTilePanel),
            new FrameworkPropertyMetadata(96.0, FrameworkPropertyMetadataOptions.AffectsMeasure));

        public static readonly DependencyProperty TileHeightProperty =
            DependencyProperty.Register("TileHeight", typeof(double), typeof(VirtualizingTilePanel),
            new FrameworkPropertyMetadata(96.0, FrameworkPropertyMetadataOptions.AffectsMeasure));

        public double TileWidth
        {
            get { return (double)GetValue(TileWidthProperty); }
            set { SetValue(TileWidthProperty, value); }
        }

        public double TileHeight
        {
            get { return (double)GetValue(TileHeightProperty); }
            set { SetValue(TileHeightProperty, value); }
        }

        /// <summary>
        /// An infinite width, as inside a horizontally scrolling viewer, puts every item in one
        /// row. Otherwise there is at least one tile per row, even when the width is narrower than
        /// one tile; for example, width 300 with TileWidth 96 gives 3.
        /// </summary>
        private int TilesPerRow(double width)
        {
            return double.IsInfinity(width) ? int.MaxValue : Math.Max(1, (int)(width / TileWidth));
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            ItemsControl owner = ItemsControl.GetItemsOwner(this);
            // With no owner, count is 0 and every existing child is removed below.
            int count = owner == null ? 0 : owner.Items.Count;
            UIElementCollection children = InternalChildren;
            IItemContainerGenerator generator = ItemContainerGenerator;

            if (count > 0)
            {
                // Generation restarts at item 0 with allowStartAtRealizedItem set to true, so
                // containers that already exist come back with isNew false and are only measured
                // again.
                GeneratorPosition start = generator.GeneratorPositionFromIndex(0);
                using (generator.StartAt(start, GeneratorDirection.Forward, true))
                {
                    for (int i = 0; i < count; i++)
                    {
                        bool isNew;
                        UIElement child = (UIElement)generator.GenerateNext(out isNew);
                        if (isNew)
                        {
                            // A new container goes in at its item's index, or is appended when the
                            // list of children is shorter, so child i always belongs to item i,
                            // which ArrangeOverride relies on.
                            if (i >= children.Count)
                                AddInternalChild(child);
                            else
                                InsertInternalChild(i, child);
                            // Preparing after insertion applies the item's template and bindings
                            // once the container is a child of the panel.
                            generator.PrepareItemContainer(child);
                        }
                        // Every child is offered exactly one tile, whatever size it would like.
                        child.Measure(new Size(TileWidth, TileHeight));
                    }
                }
            }
            // Children beyond the item count are left over from a list that has shrunk, and they
            // are dropped.
            if (children.Count > count)
                RemoveInternalChildRange(count, children.Count - count);

            int perRow = TilesPerRow(availableSize.Width);
            // This is ceiling division: 10 items at 3 per row give (10 + 2) / 3 = 4 rows, and the
            // width below is min(10, 3) * 96 = 288.
            int rows = count == 0 ? 0 : (count + perRow - 1) / perRow;
            // When there are fewer items than fit in one row, the panel asks only for the width
            // they fill.
            double width = Math.Min(count, perRow) * TileWidth;
            return new Size(width, rows * TileHeight);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // The final width can differ from the width that was measured, so tiles per row are
            // worked out again here.
            int perRow = TilesPerRow(finalSize.Width);
            UIElementCollection children = InternalChildren;
            for (int i = 0; i < children.Count; i++)
            {
                // At 3 per row, child 4 goes to column 4 % 3 = 1 and row 4 / 3 = 1, which is (96,
                // 96) with the default tile size.
                children[i].Arrange(new Rect((i % perRow) * TileWidth, (i / perRow) * TileHeight, TileWidth, TileHeight));
            }
            return finalSize;
        }

        protected override void OnItemsChanged(object sender, ItemsChangedEventArgs args)
        {
            base.OnItemsChanged(sender, args);
            // On Reset, all children are removed so the next measure generates them afresh, while
            // any other change only forces a new measure.
            if (args.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset)
                RemoveInternalChildRange(0, InternalChildren.Count);
            InvalidateMeasure();
        }
    }
}
