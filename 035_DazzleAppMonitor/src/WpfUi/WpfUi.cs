/*
 * Holds WPF helpers for the monitor's UI. The first is a multi-value converter that turns an
 * element's width and foreground brush into an endlessly sliding copy of that brush. The second is
 * ColumnManager, whose attached properties keep the columns of a GridView ListView fitted to the
 * control's width on load, on resize and while a header is dragged. XAMLUtils walks element trees,
 * which lets the drag handler find the header presenter and ListView above a dragged thumb. The
 * generated Resource class reads localized strings through a ResourceManager that is created on
 * first use and then cached.
 */
namespace Dazzle.AppMonitor.WpfUi
{
   using Dazzle.AppMonitor.Control;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Security.Principal;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Forms;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Threading;
    using System.Windows.Markup;
    using System.Diagnostics;

    /// <summary>
    /// Derives from MarkupExtension so XAML can use it inline as a converter. Convert needs the
    /// element's width first and a Brush second. It returns a clone of that brush whose
    /// TranslateTransform keeps moving across the element, or null so the binding falls back.
    /// </summary>
    public class ProgressBarIndeterminateBrushConverter : MarkupExtension, IMultiValueConverter
    {
        // identical, independent instances of the MarkupExtension are used for each
        // binding, so we have to use a static instance for all of them
        static ProgressBarIndeterminateBrushConverter SingletonInstance =
            new ProgressBarIndeterminateBrushConverter();

        /// <summary>
        /// Every XAML use gets the single shared instance, whatever service provider is passed.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return SingletonInstance;
        }
        // binding should have the same observed and cylon RelativeSource (probably, Self)
        // binding0 = {Binding RelativeSource={RelativeSource Self}, Path=ActualWidth}
        // binding1 = {Binding RelativeSource={RelativeSource Self}, Path=Foreground}
        // parameter = multiplier of the distance the cylon travels from one end to the other
        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType,
            object parameter, CultureInfo culture)
        {
            // sanity checks
            if (values == null || values.Length < 2 ||
                !(values[0] is double) || !(values[1] is Brush))
            {
                // will use default brush
                return null;
            }

            // Both casts are safe here because the type checks above have already returned null
            // for anything else.
            double width = (double)values[0];
            Brush foreground = (Brush)values[1];

            // A width of zero or less, infinity or NaN cannot size the timeline or key frames
            // below, so these also return null.
            if (width <= 0 || double.IsInfinity(width) || double.IsNaN(width))
            {
                return null;
            }

            double durationMultiplier;
            // A missing, non-string or unparsable parameter gives a multiplier of 1.0. Parsing
            // uses the thread's current culture, not the culture argument.
            if (!double.TryParse(parameter as string, out durationMultiplier))
            {
                durationMultiplier = 1.0;
            }

            // The sweep takes width/100 seconds. For example, a width of 300 gives a 3 s sweep and
            // a 3.5 s cycle once the pause is added.
            TimeSpan duration = TimeSpan.FromSeconds(width / 100);

            // here we add 0.5 second of non-moving pause to the animation
            TimeSpan durationWithPause = duration + TimeSpan.FromSeconds(0.5);

            DoubleAnimationUsingKeyFrames animation = new DoubleAnimationUsingKeyFrames();
            animation.BeginTime = TimeSpan.Zero;
            // The Duration is 0.5 s longer than the last key frame's time, so the value holds at
            // the final key frame for that long before the animation repeats. That hold is the
            // pause.
            animation.Duration = new Duration(durationWithPause);
            animation.RepeatBehavior = RepeatBehavior.Forever;
            // The sweep runs from width×multiplier left of the origin to the same distance right
            // of it. For example, width 200 with multiplier 1.5 moves from -300 to 300 over 2 s,
            // so a larger multiplier makes a longer and faster sweep in the same time.
            animation.KeyFrames.Add(
                new LinearDoubleKeyFrame(-width * durationMultiplier, TimeSpan.Zero));
            animation.KeyFrames.Add(
                new LinearDoubleKeyFrame(width * durationMultiplier, duration));

            TranslateTransform transform = new TranslateTransform();
            // Each conversion gets a new transform with its own running animation, so every
            // binding update restarts the sweep.
            transform.BeginAnimation(TranslateTransform.XProperty, animation);

            // Cloning leaves the bound Foreground brush untouched and gives a modifiable copy,
            // because a frozen brush could not take a Transform.
            Brush foregroundCloned = foreground.CloneCurrentValue();
            foregroundCloned.Transform = transform;
            // foreground is now a cylon

            return foregroundCloned;
        }

        /// <summary>
        /// Binding back is not supported; this converter is meant for one-way bindings only.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes,
            object parameter, CultureInfo culture)
        {
            // should never be called
            return null;
        }

        #endregion
    }



}

namespace Dazzle.AppMonitor.WpfUi
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Security.Principal;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Threading;
    using System.Windows.Markup;
    using System.Diagnostics;
    using Dazzle.DB;


    /// <summary>
    /// Holds no instance state: the attached properties carry all settings, and the static handlers
    /// read them from the ListView's columns. ManageColumnWidths goes on the ListView; Stretch,
    /// FixedSize and MinWidth go on the GridViewColumns.
    /// </summary>
    public class ColumnManager : DependencyObject
    {

        public static bool GetManageColumnWidths(DependencyObject obj)
        {
            return (bool)obj.GetValue(ManageColumnWidths);
        }

        public static void SetManageColumnWidths(DependencyObject obj, bool value)
        {
            obj.SetValue(ManageColumnWidths, value);
        }

        /// <summary>
        /// Used as a hook rather than to change the value: the value is always returned unchanged.
        /// When it is true on a ListView, this wires up the load, size and thumb-drag handlers. It
        /// does nothing for other elements or for false.
        /// </summary>
        public static object OnCoerceManageColumnWidths(DependencyObject source, object value)
        {
            ListView lv = source as ListView;
            if (lv != null && value != null && (bool)value)
            {
                lv.Loaded += new RoutedEventHandler(lv_Loaded);
                lv.SizeChanged += new SizeChangedEventHandler(lv_SizeChanged);
                // The last argument is true so that the handler also receives DragDelta events
                // that the column header has already marked handled.
                lv.AddHandler(Thumb.DragDeltaEvent, new DragDeltaEventHandler(OnColumnResize), true);
            }
            return value;
        }

        /// <summary>
        /// Returns the stored bool in its string form, "True" or "False", while the setter takes a
        /// bool.
        /// </summary>
        public static string GetFixedSize(DependencyObject obj)
        {
            return ((bool)obj.GetValue(FixedSize)).ToString();
        }

        public static void SetFixedSize(DependencyObject obj, bool value)
        {
            obj.SetValue(FixedSize, value);
        }

        public static double GetMinWidth(DependencyObject obj)
        {
            return (double)obj.GetValue(MinWidthProperty);
        }

        public static void SetMinWidth(DependencyObject obj, double value)
        {
            obj.SetValue(MinWidthProperty, value);
        }

        /// <summary>
        /// Like GetFixedSize, returns the stored bool as a string.
        /// </summary>
        public static string GetStretch(DependencyObject obj)
        {
            return ((bool)obj.GetValue(Stretch)).ToString();
        }

        public static void SetStretch(DependencyObject obj, bool value)
        {
            obj.SetValue(Stretch, value);
        }

        /// <summary>
        /// Size changes that arrive before the ListView is loaded are ignored; lv_Loaded does the
        /// first fit.
        /// </summary>
        private static void lv_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            ListView lv = (ListView)sender;

            if (lv.IsLoaded)
            {
                ResizeColumnsInProportion(lv);

            }

        }
        /// <summary>
        /// Fits the columns once the ListView has finished loading.
        /// </summary>
        private static void lv_Loaded(object sender, RoutedEventArgs e)
        {
            Dazzle.DB.Tracer.UI.Trace("Listview Loaded");
            ListView lv = (System.Windows.Controls.ListView)sender;
            ResizeColumnsInProportion(lv);

        }
        /// <summary>
        /// Leaves room for a vertical scroll bar whether or not one is shown. For example, an
        /// ActualWidth of 500 with a scroll bar width of 17 gives 483.
        /// </summary>
        private static double EffectiveWidth(ListView lv)
        {

           return lv.ActualWidth - ScrollbarFudge;

        }

        /// <summary>
        /// Read once, when the class is initialized, so later changes to the system scroll bar
        /// width are not picked up.
        /// </summary>
        static readonly double ScrollbarFudge =
                    System.Windows.Forms.SystemInformation.VerticalScrollBarWidth;

        /// <summary>
        /// Scales the Stretch columns so that all columns together fill EffectiveWidth, keeping the
        /// stretch columns' relative widths and never going below any column's MinWidth.
        /// Non-stretch columns keep their widths. Views other than GridView are left alone.
        /// </summary>
        static void ResizeColumnsInProportion(ListView lv)
        {
            using (Tracer.UI.Block(TraceKind.LocalTrace, "ResizeColumnsInProportion"))
            {
                if (lv.View is GridView)
                {
                    // This function exists because the WPF ListView is poorly behaved WRT dynamic resizing.

                    // General design is:

                    // Stretch columns are set to fill the available window space, taking
                    // into account both the fixed column sizes and the current widths
                    // of the stretchable columns. If the user resizes the window,
                    // we rebalance the column widths.

                    double sizeOfStretchables = 0;
                    double sizeNotStretchables = 0;
                    double totalWidth = EffectiveWidth(lv);

                    Dazzle.DB.Tracer.UI.Trace(TraceKind.LocalTrace, "Total Width = {0}", totalWidth);

                    GridView gv = (GridView)lv.View;

                    int colCount = gv.Columns.Count;

                    // This diagnostic dump runs only while tracing is on, and its exceptions are
                    // swallowed so that tracing cannot disturb layout.
                    if (Tracer.UI.IsEnabled(TraceKind.LocalTrace))
                    {
                        try
                        {
                            for (int i = 0; i < gv.Columns.Count;++i )
                            {
                                Dazzle.DB.Tracer.UI.Trace(TraceKind.LocalTrace,"Col {0} pre resize width={1,8} stretch={2}",
                                      i,
                                      gv.Columns[i].ActualWidth,
                                      ISStretchable(gv.Columns[i]));
                            }
                        }
                        catch (System.Exception)
                        {
                        }

                    }
          
                    // Splits the current rendered widths into the stretch columns' total and
                    // everyone else's total.
                    foreach (GridViewColumn col in gv.Columns)
                    {
                        if (ISStretchable(col))
                        {
                            sizeOfStretchables += col.ActualWidth;
                        }
                        else
                        {
                            sizeNotStretchables += col.ActualWidth;
                        }
                    }

                    // Stops when the sum exactly equals the effective width, or when the stretch
                    // columns have no width, which also prevents a division by zero below.
                    if (sizeNotStretchables + sizeOfStretchables == totalWidth || sizeOfStretchables == 0)
                    {
                        // The column widths already match the available space, or there is
                        // nothing to stretch.
                        return;
                    }

                    // What remains is the space for the stretch columns. It can be negative if the
                    // other columns are already wider than the control.
                    totalWidth -= sizeNotStretchables;

                    Dazzle.DB.Tracer.UI.Trace(TraceKind.LocalTrace,"Fixed Total={0} ToResize={1}",sizeNotStretchables,totalWidth);

                    foreach (GridViewColumn col in gv.Columns)
                    {
                        if (ISStretchable(col))
                        {

                            // Set our new size proportionally.
                            // newSizeCol  = totalWidth * oldSizeCol/oldSizeOfStretchables

                            double wSource = col.ActualWidth;

                            // For example, with 600 to share and stretch columns of 100 and 200
                            // (sum 300): the first gets 600×100/300 = 200. That leaves 400 to
                            // share over a remaining sum of 200, so the second gets 400×200/200 =
                            // 400, keeping the 1:2 ratio.
                            double wDest = totalWidth * wSource / sizeOfStretchables;

                            // Clamping to MinWidth can take more than the proportional share; the
                            // extra is taken from the columns after this one.
                            double min = MinWidth(col);
                            if (wDest < min)
                            {
                                wDest = min;
                            }

                            Dazzle.DB.Tracer.UI.Trace(TraceKind.LocalTrace,"weight old {0,8} new {1,8}",
                                wSource,wDest);

                            col.Width = wDest;
                            // Both running totals shrink by this column's share, so each later
                            // column is sized from what is left. Any clamp excess therefore falls
                            // on the columns to the right.
                            totalWidth -= wDest;
                            sizeOfStretchables -= wSource;

                            // Stops once a MinWidth clamp has used up more than the space left, or
                            // once no stretch width remains. For example, 100 left with a minimum
                            // of 150 leaves -50. The remaining stretch columns keep their widths.
                            if (totalWidth < 0 || sizeOfStretchables <= 0)
                            {
                                break;
                            }
                        }
                    }
                    // Dumps the widths after the resize and their sum, under the same tracing
                    // guard as before.
                    if (Tracer.UI.IsEnabled(TraceKind.LocalTrace))
                    {
                        try
                        {
                            double twidth = 0;
                            for (int i = 0; i < gv.Columns.Count; ++i)
                            {
                                double width =  gv.Columns[i].ActualWidth;
                                Dazzle.DB.Tracer.UI.Trace(TraceKind.LocalTrace,"Col {0} post resize width={1,8} stretch={2}",
                                   i,
                                    width ,ISStretchable(gv.Columns[i]));
                                twidth += width;
                            }
                            Dazzle.DB.Tracer.UI.Trace(TraceKind.LocalTrace,"Total width={0}",twidth);
                        }
                        catch (System.Exception)
                        {
                        }
                    }


                }
            }
        }

        /// <summary>
        /// Gives colToStretch whatever width the other columns leave free. If that falls below its
        /// MinWidth, it is set to its minimum and the excess is taken first from colBeingResized,
        /// then from other non-fixed columns starting at the left. A null colToStretch does
        /// nothing.
        /// </summary>
        static void SetColumnWidths(ListView lv, GridViewColumn colToStretch, GridViewColumn colBeingResized)
        {

            // stretch the specificed column until the total size of the
            // grid matches the total size of the window (minus small fudge 
            // factor needed to avoid clipping)
            // NB. If any column is set to (specifically) a MinWidth width,
            // then we prefer this setting to the window fit

            if (null == colToStretch )
            {
                return;
            }
            if (lv.View is GridView)
            {
                double sum = 0;
                double d = EffectiveWidth(lv);

                Dazzle.DB.Tracer.UI.Trace(TraceKind.LocalTrace, "Total Width = {0}", d);

                GridView gv = (GridView)lv.View;

                int colCount = gv.Columns.Count;
                // Sums the rendered widths of every column except the one being stretched.
                foreach (GridViewColumn col in gv.Columns)
                {
                    if (col != colToStretch)
                    {
                        sum += col.ActualWidth;
                    }
                }

                // For example, an effective width of 600 with 450 used by the others gives 150. If
                // the minimum is 100, the column becomes 150 and the method is done.
                double w = d - sum;
                double min = MinWidth(colToStretch);
                if (w >= min)
                {
                    colToStretch.Width = w;
                    return;
                }
           

                // Continuing the example with a minimum of 200 instead: the column is set to 200,
                // and the sum becomes 650, which is 50 over.
                Dazzle.DB.Tracer.UI.Trace(TraceKind.LocalTrace, "ResizingColumns attempt to set to < min. w={0}, min={1}", w, min);
                    // Attempting to set a width less than the min.
                    // First, stretch the colToStretch out to meet min
                    colToStretch.Width = min;
                    sum += min;
                
                    // Then, see if our use is getting out of hand -- have we pushed it past the available space
                if ( null !=  colBeingResized)
                    {
                        // This is the width colBeingResized could have for the total to equal the
                        // available width. With a sum of 650 and the resized column at 250, that
                        // gives 600 − 400 = 200, which is then held at that column's MinWidth.
                        w = d - (sum - colBeingResized.ActualWidth);
                        // limit the resized to min if it's being too narrowed
                        min = MinWidth(colBeingResized);
                        if (w < min)
                        {
                            w = min;
                        }
                        // The sum now counts the resized column at its new width.
                        sum = sum - colBeingResized.ActualWidth + w;

                        Dazzle.DB.Tracer.UI.Trace(" reduce resized col to {0}",w);
                        
                        colBeingResized.Width = w;

                    

                    }
                    // If the total is still too wide, columns are narrowed left to right.
                    if (sum > EffectiveWidth(lv))
                    {
                        Dazzle.DB.Tracer.UI.Trace(TraceKind.LocalTrace, " find additional column to resize (rare)");
                        // OK -- still problems. Start setting cols back toward min, starting at the left
                        foreach (GridViewColumn col in gv.Columns)
                        {
                            min = MinWidth(col);
                            // Only columns that are not fixed and are still wider than their
                            // MinWidth can give up width.
                            if (!IsFixed(col) &&
                                col.ActualWidth > min)
                            {
                               Dazzle.DB.Tracer.UI.Trace(TraceKind.LocalTrace, " resize {0}", col);

                                // Uses the same formula as for colBeingResized: the width that
                                // makes the total equal the available space, but never below this
                                // column's minimum.
                                w = d - (sum - col.ActualWidth);
                                if (w < min)
                                {
                                    w = min;
                                }
                                sum = sum - col.ActualWidth + w;
                                col.Width = w;

                                // Stops at the first column that brings the total within the
                                // available width.
                                if (sum <= d)
                                {
                                    break;
                                }
                            }
                        }
                    }



                }

            }


        /// <summary>
        /// Default false. The coerce callback, not a change callback, is what attaches the
        /// handlers.
        /// </summary>
        public static DependencyProperty ManageColumnWidths =
            DependencyProperty.RegisterAttached("ManageColumnWidths", typeof(bool), typeof(ColumnManager),
              new UIPropertyMetadata(false, null, new CoerceValueCallback(OnCoerceManageColumnWidths)));

        /// <summary>
        /// Columns marked fixed are never chosen to absorb a drag or to be cut back in
        /// SetColumnWidths. For ResizeColumnsInProportion they simply count as non-stretch.
        /// </summary>
        public static readonly DependencyProperty FixedSize =
            DependencyProperty.RegisterAttached("FixedSize", typeof(bool), typeof(ColumnManager),
              new UIPropertyMetadata(false));

        /// <summary>
        /// The lower bound that all three sizing paths respect. The default of 0 allows any width.
        /// </summary>
        public static readonly DependencyProperty MinWidthProperty =
            DependencyProperty.RegisterAttached("MinWidth", typeof(double), typeof(ColumnManager),
              new UIPropertyMetadata(0.0));

        /// <summary>
        /// Marks the columns that ResizeColumnsInProportion scales when the ListView is loaded or
        /// resized.
        /// </summary>
        public static readonly DependencyProperty Stretch =
            DependencyProperty.RegisterAttached("Stretch", typeof(bool), typeof(ColumnManager),
              new UIPropertyMetadata(false));

        /// <summary>
        /// Runs on every header thumb drag step. It climbs from the thumb to its header, the header
        /// row presenter and the ListView, then picks which column absorbs the width change. Any
        /// missing link silently ends the handler.
        /// </summary>
        private static void OnColumnResize(object sender, DragDeltaEventArgs e)
        {

            using (Tracer.UI.Block(TraceKind.LocalTrace, "OnColumnResize"))
            {
                Thumb thumb = e.OriginalSource as Thumb;
                if (thumb == null)
                    return;
                GridViewColumnHeader header = thumb.TemplatedParent as GridViewColumnHeader;
                if (header == null)
                    return;
                // The presenter supplies the on-screen column order, which is used to find the
                // right-hand neighbour.
                GridViewHeaderRowPresenter presenter = XAMLUtils.GetAncestor(header, typeof(GridViewHeaderRowPresenter)) as GridViewHeaderRowPresenter;
                if (presenter == null)
                    return;
                ListView lv = XAMLUtils.GetAncestor(header, typeof(ListView)) as ListView;
                if (lv == null)
                    return;
                GridViewColumn col = header.Column;
                int index = presenter.Columns.IndexOf(col);
                // If the dragged column is fixed, is the last column, has a fixed right neighbour,
                // or is at or below its minimum, then the dragged column itself is refitted to the
                // free width. The last-column test comes before index + 1 is read, so that read
                // stays in range.
                if (IsFixed(col) ||
                    index == presenter.Columns.Count - 1 ||
                    IsFixed(presenter.Columns[index + 1]) ||
                    col.ActualWidth <=  MinWidth(col))
                {
                    Dazzle.DB.Tracer.UI.Trace(TraceKind.LocalTrace,"Resize col {0} (effectively fixed size)", index);
                    SetColumnWidths(lv, col, null);
                }
                else
                {
                    Dazzle.DB.Tracer.UI.Trace(TraceKind.LocalTrace,"Resize col {0}", index);
                    // Otherwise the right neighbour absorbs the drag. For example, widening column
                    // 2 shrinks column 3; if column 3 would drop below its minimum, it is held
                    // there and column 2 is cut back.
                    SetColumnWidths(lv, presenter.Columns[index + 1], col);
                }



            }

        }
        /// <summary>
        /// The null checks give false for a column with no usable value. The registered default of
        /// false applies when the property is unset.
        /// </summary>
        private static bool ISStretchable(GridViewColumn col)
        {
            object value = col.GetValue(Stretch);
            return (value != null) && (bool)value;
        }
        private static bool IsFixed(GridViewColumn col)
        {
            object value = col.GetValue(FixedSize);
            return (value != null) && (bool)value;
        }
        /// <summary>
        /// Returns 0 when no value is available. Otherwise it returns the attached MinWidth, whose
        /// default is 0.0.
        /// </summary>
        private static double MinWidth(GridViewColumn col)
        {
            object value = col.GetValue(MinWidthProperty);
            if (value == null)
            {
                return 0;
            }
            return (double)value;
        }
    }

    #region XAMLUtils
    /// <summary>
    /// Static helpers for walking the WPF visual and logical trees.
    /// </summary>
    static class XAMLUtils
    {
        /// <summary>
        /// Climbs from obj and never tests obj itself. For content elements it tries
        /// ContentOperations first, then the logical Parent; otherwise, or if both give nothing, it
        /// uses the visual parent. It returns the first ancestor whose type is, derives from or
        /// implements the given type, or null at the top of the tree.
        /// </summary>
        public static DependencyObject GetAncestor(DependencyObject obj, Type type)
        {
            while (true)
            {
                DependencyObject parent = null;
                if (obj is ContentElement)
                {
                    parent = ContentOperations.GetParent(obj as ContentElement);
                    if (parent == null && obj is FrameworkContentElement)
                    {
                        parent = ((FrameworkContentElement)obj).Parent;
                    }
                }

                if (parent == null)
                {
                    parent = VisualTreeHelper.GetParent(obj);
                }

                if (parent == null)
                    return null;

                // Ends the walk if an element reports itself as its own parent, which would
                // otherwise loop forever.
                if (parent == obj)
                    return null;

                // Checks for an exact type match first, then any assignable type such as a
                // subclass or an implemented interface.
                if (type == parent.GetType())
                {
                    return parent;
                }

                if (type.IsAssignableFrom(parent.GetType()))
                {
                    return parent;
                }

                obj = parent;
            }
        }

        /// <summary>
        /// Yields the descendants in depth-first pre-order: each child, then all of that child's
        /// descendants. The parent itself is not yielded, and a null parent yields nothing.
        /// </summary>
        public static IEnumerable<DependencyObject> EnumerateVisualChildren(DependencyObject parent)
        {
            if (parent == null)
                yield break;

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); ++i)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                if (child == null)
                    continue;
                yield return child;

                foreach (DependencyObject grandchild in EnumerateVisualChildren(child))
                {
                    yield return grandchild;
                }
            }
        }

        /// <summary>
        /// Because it uses IsInstanceOfType, subclasses of the given type also match.
        /// </summary>
        public static IEnumerable<DependencyObject> GetChildrenByType(DependencyObject parent, Type type)
        {
            foreach (DependencyObject child in EnumerateVisualChildren(parent))
            {
                if (type.IsInstanceOfType(child))
                {
                    yield return child;
                }
            }
        }

        /// <summary>
        /// Yields every descendant for which GetValue is not null. An unset property reports its
        /// registered default, so a property with a non-null default matches every descendant.
        /// </summary>
        public static IEnumerable<FrameworkElement> FindChildrenWithProperty(FrameworkElement root, DependencyProperty targetProperty)
        {
            foreach (DependencyObject descendant in EnumerateVisualChildren(root))
            {
                if (descendant.GetValue(targetProperty) == null)
                    continue;
                yield return descendant as FrameworkElement;
            }
        }

        /// <summary>
        /// Finds the tree container for a data item by reference equality, searching depth-first.
        /// It descends only into items whose containers have already been generated, so collapsed
        /// or virtualized branches are skipped and give null.
        /// </summary>
        public static TreeViewItem FindItemInTree(ItemsControl container, object targetDataItem)
        {
            foreach (object subitem in container.Items)
            {
                // This can be null when no container has been generated for the item. In that case
                // the match below still returns null.
                TreeViewItem item = container.ItemContainerGenerator.ContainerFromItem(subitem) as TreeViewItem;

                if (subitem == targetDataItem)
                    return item;

                if (item != null && item.Items.Count > 0)
                {
                    TreeViewItem subresult = null;
                    // A child generator that has not finished is skipped rather than forced to
                    // generate containers.
                    if (item.ItemContainerGenerator.Status ==
                        System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
                        subresult = FindItemInTree(item, targetDataItem);

                    if (subresult != null)
                        return subresult;
                }
            }

            return null;
        }

    }
    #endregion XAMLUtils

}


namespace Dazzle.AppMonitor.WpfUi.WpfAppPickerRes
{



    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // This class was auto-generated by the StronglyTypedResourceBuilder
    // class via a tool like ResGen or Visual Studio.
    // To add or remove a member, edit your .ResX file then rerun ResGen
    // with the /str option, or rebuild your VS project.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Resource {

        /// <summary>
        /// Created on first use by the ResourceManager property, then reused.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// Null unless set, in which case lookups use the thread's current UI culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the embedded resource's name in this assembly, or
                    // lookups will not find the resources.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dazzle.AppMonitor.WpfUi.WpfAppPickerRes.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        /// Each string property below looks up the resource key that has the same name, using
        /// resourceCulture. ResourceManager.GetString returns null when the key is missing.
        /// </summary>
        public static string AddButtonText {
            get {
                return ResourceManager.GetString("AddButtonText", resourceCulture);
            }
        }

        public static string Added1 {
            get {
                return ResourceManager.GetString("Added1", resourceCulture);
            }
        }

        public static string Added2 {
            get {
                return ResourceManager.GetString("Added2", resourceCulture);
            }
        }

        public static string Added3 {
            get {
                return ResourceManager.GetString("Added3", resourceCulture);
            }
        }

        public static string AddFailed {
            get {
                return ResourceManager.GetString("AddFailed", resourceCulture);
            }
        }

        public static string ApplicationStore {
            get {
                return ResourceManager.GetString("ApplicationStore", resourceCulture);
            }
        }

        public static string ApplicationStores {
            get {
                return ResourceManager.GetString("ApplicationStores", resourceCulture);
            }
        }

        public static string CancelledRefresh {
            get {
                return ResourceManager.GetString("CancelledRefresh", resourceCulture);
            }
        }

        public static string ErrorDuringDownload {
            get {
                return ResourceManager.GetString("ErrorDuringDownload", resourceCulture);
            }
        }

        public static string ErrorDuringRefresh {
            get {
                return ResourceManager.GetString("ErrorDuringRefresh", resourceCulture);
            }
        }

        public static string FinishedDownloads {
            get {
                return ResourceManager.GetString("FinishedDownloads", resourceCulture);
            }
        }

        public static string FinishedRefresh {
            get {
                return ResourceManager.GetString("FinishedRefresh", resourceCulture);
            }
        }

        public static string Linked1 {
            get {
                return ResourceManager.GetString("Linked1", resourceCulture);
            }
        }

        public static string ManageStores {
            get {
                return ResourceManager.GetString("ManageStores", resourceCulture);
            }
        }

        public static string NoSuitableClient {
            get {
                return ResourceManager.GetString("NoSuitableClient", resourceCulture);
            }
        }

        public static string NoSuitableClientForSome {
            get {
                return ResourceManager.GetString("NoSuitableClientForSome", resourceCulture);
            }
        }

        public static string Removed1 {
            get {
                return ResourceManager.GetString("Removed1", resourceCulture);
            }
        }

        public static string Removed2 {
            get {
                return ResourceManager.GetString("Removed2", resourceCulture);
            }
        }

        public static string Removed3 {
            get {
                return ResourceManager.GetString("Removed3", resourceCulture);
            }
        }

        public static string WelcomeLeft {
            get {
                return ResourceManager.GetString("WelcomeLeft", resourceCulture);
            }
        }

        public static string WelcomeRight {
            get {
                return ResourceManager.GetString("WelcomeRight", resourceCulture);
            }
        }

        public static string WelcomeScreenButton {
            get {
                return ResourceManager.GetString("WelcomeScreenButton", resourceCulture);
            }
        }

        public static string WelcomeScreenCheckBox {
            get {
                return ResourceManager.GetString("WelcomeScreenCheckBox", resourceCulture);
            }
        }

        public static string WelcomeScreenDescription {
            get {
                return ResourceManager.GetString("WelcomeScreenDescription", resourceCulture);
            }
        }

        public static string WelcomeScreenTitle {
            get {
                return ResourceManager.GetString("WelcomeScreenTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// Follows the same pattern as the other string properties: it looks up the resource key of
        /// the same name.
        /// </summary>
        public static string WindowTitle {
            get {
                return ResourceManager.GetString("WindowTitle", resourceCulture);
            }
        }
    }
}
