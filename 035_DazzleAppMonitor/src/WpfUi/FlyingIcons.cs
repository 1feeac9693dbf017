/*
 * Animates copies of icons that fly from where they sit in the UI to a playlist entry in a tree
 * view, drawing each copy in an adorner over the tree view. Elements are marked with the Origin
 * and Destination attached properties. Animate finds the destination element under the tree item
 * for the target playlist, gathers the origin-marked icons under IconVisualAncestor, and starts
 * one cloned storyboard per icon. While a storyboard runs, its end point is recomputed from the
 * destination's current position, so the flight follows the item if the tree scrolls or reflows.
 * On completion the adorner is removed and the caller's callback is invoked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Dazzle.AppMonitor.WpfUi
{
    public class FlyingIconArgs
    {
        public bool MultipleIcons;
        public IEnumerable<object> DataContextTargets;
        public FrameworkElement IconVisualAncestor;
        public Visual AdornerLayerRoot;
        public ItemsControl PlaylistTreeview;
        public object TargetPlaylist;
        public ControlTemplate IconTemplateForAnimation;
        public Storyboard StoryboardForAnimation;
        public Action AnimationCompleteCallback;
    }
    
    public static class FlyingIcons
    {
        /// <summary>
        /// Marker only: it is registered with no change callback, and it matters here only as the
        /// property passed to XAMLUtils.FindChildrenWithProperty when looking for start elements.
        /// </summary>
        private static readonly DependencyProperty OriginProperty =
            DependencyProperty.RegisterAttached("Origin", typeof(object),
            typeof(FlyingIcons), new PropertyMetadata((PropertyChangedCallback)null));

        public static object GetOrigin(DependencyObject obj)
        {
            return obj.GetValue(OriginProperty);
        }

        public static void SetOrigin(DependencyObject obj, object value)
        {
            obj.SetValue(OriginProperty, value);
        }

        /// <summary>
        /// Marker like Origin, used to pick the element inside the target tree item that the icon
        /// flies to.
        /// </summary>
        private static readonly DependencyProperty DestinationProperty =
            DependencyProperty.RegisterAttached("Destination", typeof(object),
            typeof(FlyingIcons), new PropertyMetadata((PropertyChangedCallback)null));

        public static object GetDestination(DependencyObject obj)
        {
            return obj.GetValue(DestinationProperty);
        }

        public static void SetDestination(DependencyObject obj, object value)
        {
            obj.SetValue(DestinationProperty, value);
        }

        /// <summary>
        /// Throws ArgumentNullException for a null args or any missing required field, while
        /// DataContextTargets, TargetPlaylist and AnimationCompleteCallback may be null. With
        /// MultipleIcons the callback runs once per animated icon, and not at all if no icon is
        /// found.
        /// </summary>
        public static void Animate(FlyingIconArgs args)
        {
            if ( RequiredArgsMissing(args) )
            {
                throw new ArgumentNullException("args");
            }

            FrameworkElement destinationElement = FindDestinationElement(args.PlaylistTreeview, args.TargetPlaylist);
            // A target playlist with no realized element carrying Destination gets no flight, but
            // the completion callback still runs. Otherwise the element is scrolled into view
            // before any positions are taken from it.
            if (destinationElement == null)
            {
                if (args.AnimationCompleteCallback != null)
                {
                    args.AnimationCompleteCallback.Invoke();
                }
                return;
            }
            destinationElement.BringIntoView();
            AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(args.AdornerLayerRoot);

            if (args.MultipleIcons)
            {
                IEnumerable<FrameworkElement> iconWrappers = XAMLUtils.FindChildrenWithProperty(args.IconVisualAncestor, OriginProperty);
                if (args.DataContextTargets != null)
                {
                    // Keeps only icons whose DataContext is one of the targets; without targets
                    // every origin-marked icon under the ancestor flies.
                    iconWrappers = iconWrappers.Where(fe => args.DataContextTargets.Contains(fe.DataContext));
                }

                foreach (FrameworkElement startElement in iconWrappers)
                {
                    AnimateSingleIcon(args, startElement, destinationElement, adornerLayer);
                }
            }
            else
            {
                // In the single-icon case only the first origin-marked element is used.
                FrameworkElement startElement = XAMLUtils.FindChildrenWithProperty(args.IconVisualAncestor, OriginProperty)
                                               .FirstOrDefault();
                AnimateSingleIcon(args, startElement, destinationElement, adornerLayer);
            }            
        }

        /// <summary>
        /// Builds the moving copy, places it over the start element and runs its own clone of the
        /// storyboard. The clone is needed because the To values of its first two animations are
        /// rewritten for this icon while it runs.
        /// </summary>
        private static void AnimateSingleIcon(FlyingIconArgs args, FrameworkElement startElement, FrameworkElement endElement, AdornerLayer adornerLayer)
        {            
            FrameworkElement content = SnapshotElement(startElement);

            FlyingIconAdorner adorner = new FlyingIconAdorner(content, args.IconTemplateForAnimation, args.PlaylistTreeview, adornerLayer);

            // The copy starts at the start element's top-left corner, expressed in tree-view
            // coordinates.
            GeneralTransform transform = startElement.TransformToVisual(args.PlaylistTreeview);
            Point p = transform.Transform(new Point(0,0));            
            adorner.SetContentPosition( p );                   

            // Given in the end element's own coordinates. The update handler maps it through the
            // tree-view-to-end-element transform and negates it, which for a pure translation
            // yields the end element's left edge and a top that centres the copy vertically on it.
            // Example: the end element is at (40, 200) with height 20 and the copy is 32 high.
            // That gives targetOffset (0, 6), which maps to (-40, -194), so the To values are 40
            // and 194, and both centres sit at 210.
            Point targetOffset = new Point( 0, content.Height/2 - endElement.ActualHeight/2);
            // Starts as the unmapped offset, so the first handled tick sees a change and sets the
            // real targets unless the end element sits at the tree view's origin.
            Point treeViewItemPosition = targetOffset;
           
            Storyboard animation = args.StoryboardForAnimation.Clone();           

            // Shared with the closure below: it counts every CurrentTimeInvalidated tick, and only
            // ticks 0, 10, 20 and so on do any work.
            int frameCount = 0;
            EventHandler updatePositionHandler = null;
            updatePositionHandler = (a, _) =>
                                              {
                                                   // setting the position is fairly expensive (~20us)
                                                    // this gives us a pretty decent look without being too hard on the cpu
                                                   if ( frameCount++ % 10 != 0 )
                                                   {
                                                       return;
                                                   }

                                                   Point resizedTargetOffset = args.PlaylistTreeview.TransformToDescendant(endElement)
                                                                               .Transform(targetOffset);


                                                   // The storyboard is only touched when the
                                                   // destination has moved since the last applied
                                                   // target.
                                                   if ( resizedTargetOffset != treeViewItemPosition )
                                                   {
                                                       // The clone is paused, its first two children are
                                                       // cast to DoubleAnimation and given new To values,
                                                       // and it is begun again. Pause works only because
                                                       // Begin is called with isControllable set to true.
                                                       animation.Pause(adorner.ContentControl);
                                                       ( (DoubleAnimation)animation.Children[0] ).To = -resizedTargetOffset.X;
                                                       ( (DoubleAnimation)animation.Children[1] ).To = -resizedTargetOffset.Y;
                                                       treeViewItemPosition = resizedTargetOffset;
                                                       animation.Begin(adorner.ContentControl, true);
                                                   }
                                              };

            EventHandler completed = null;
            // Removes itself from Completed after detaching the adorner and running the callback.
            completed = (a, _) => 
                                    {
                                        adorner.Detach();
                                        if ( args.AnimationCompleteCallback != null )
                                        {
                                            args.AnimationCompleteCallback.Invoke();
                                        }

                                        animation.Completed -= completed;
                                    };

            animation.CurrentTimeInvalidated += updatePositionHandler;
            animation.Completed += completed;

            animation.Begin(adorner.ContentControl, true);
            
        }
               
        private static bool RequiredArgsMissing(FlyingIconArgs args)
        {
            return args == null ||
                   args.IconVisualAncestor == null ||
                   args.AdornerLayerRoot == null ||
                   args.PlaylistTreeview == null ||
                   args.StoryboardForAnimation == null ||
                   args.IconTemplateForAnimation == null;
        }

        /// <summary>
        /// Returns the first Destination-marked element under the chosen tree item, or null when
        /// the lookup yields none.
        /// </summary>
        private static FrameworkElement FindDestinationElement(ItemsControl playlistOwner, object targetPlaylist)
        {
            FrameworkElement treeViewItem = SelectDestinationTreeViewItem(playlistOwner, targetPlaylist);

            FrameworkElement playlistElement = XAMLUtils.FindChildrenWithProperty(treeViewItem, DestinationProperty).FirstOrDefault();
            return playlistElement;
        }

        /// <summary>
        /// With no playlist given, it falls back to the first top-level item, taken either as the
        /// item itself or as its generated container. If that item has children, the element for
        /// its first child is chosen instead. If neither form yields a TreeViewItem, the search
        /// falls through to XAMLUtils.FindItemInTree with a null item.
        /// </summary>
        private static FrameworkElement SelectDestinationTreeViewItem(ItemsControl playlistOwner, object targetPlaylist)
        {
            if (playlistOwner == null || playlistOwner.Items.Count < 1) return null;
           
            if (targetPlaylist == null)
            {
                //if there's no default in the target playlist, just select the dazzle Downloads folder                                                    
                TreeViewItem defaultTreeViewItem = playlistOwner.Items[0] as TreeViewItem
                                                   ?? playlistOwner.ItemContainerGenerator.ContainerFromIndex(0) as TreeViewItem;
                if (defaultTreeViewItem != null)
                {
                    if (defaultTreeViewItem.Items.Count > 0)
                    {
                        //if there's a subfolder of default, its "My Playlist"
                        return XAMLUtils.FindItemInTree(defaultTreeViewItem, defaultTreeViewItem.Items[0]);
                    }

                    return defaultTreeViewItem;
                }
            }

            return XAMLUtils.FindItemInTree(playlistOwner, targetPlaylist);
        }

        /// <summary>
        /// The Canvas takes the icon's current rendered size. Its VisualBrush paints the icon's
        /// live visual rather than a stored bitmap, so the copy shows whatever the icon shows while
        /// it flies.
        /// </summary>
        private static FrameworkElement SnapshotElement(FrameworkElement icon)
        {
            Canvas content = new Canvas()
            {                
                Width = icon.ActualWidth,
                Height = icon.ActualHeight,
                Background = new VisualBrush(icon)
            };

            return content;
        }
    }
}
