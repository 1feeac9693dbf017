/*
 * Darkens a panel with a translucent black overlay that leaves a rounded hole over one target
 * element. The static fields hold the one overlay currently shown, so each Apply replaces the
 * previous overlay and Remove fades out whatever Apply last added. Both methods animate opacity
 * over 0.2 s.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace Dazzle.AppMonitor.WpfUi
{
    public static class SpotlightEffect
    {
        /// <summary>
        /// Set and cleared together with currentSpotlight, so when one is non-null the other is
        /// too.
        /// </summary>
        static Panel currentContainer;
        static Path currentSpotlight;

        public static void Apply(Panel container, FrameworkElement spotlightTarget)
        {
            // A previous overlay is removed at once, without a fade.
            if (currentSpotlight != null)
            {
                currentContainer.Children.Remove(currentSpotlight);
            }

            // Find the position of the target UI element relative to the spotlight container
            Point targetPositionRelativeToContainer = spotlightTarget.TranslatePoint(new Point(0, 0), container);

            // Create a rectangle the size of the spotlight container
            RectangleGeometry containerRectGeometry = new RectangleGeometry();
            containerRectGeometry.Rect = new Rect(0, 0, container.ActualWidth, container.ActualHeight);

            // Create a rectangle the size of the UI element positioned relative to the container
            RectangleGeometry elementRectGeometry = new RectangleGeometry();
            elementRectGeometry.Rect = new Rect(targetPositionRelativeToContainer.X, targetPositionRelativeToContainer.Y, spotlightTarget.ActualWidth, spotlightTarget.ActualHeight);
            elementRectGeometry.RadiusX = 5;
            elementRectGeometry.RadiusY = 5;

            // Create a difference of two geometries from the rectangles.
            // (This cuts the UI element hole in the container rectangle orverlay).
            GeometryGroup geometryGroup = new GeometryGroup();
            geometryGroup.Children.Add(containerRectGeometry);
            geometryGroup.Children.Add(elementRectGeometry);

            currentSpotlight = CreateBasicSpotlightPath();
            currentSpotlight.Data = geometryGroup;
            currentSpotlight.Visibility = Visibility.Visible;
            currentContainer = container;

            currentContainer.Children.Add(currentSpotlight);
            
            DoubleAnimation animation = new DoubleAnimation();
            // Ends at 30% opacity: the panel is dimmed, not hidden.
            animation.To = 0.3;
            animation.Duration = new Duration(System.TimeSpan.FromSeconds(0.2));
            Storyboard sb = new Storyboard();
            sb.Children.Add(animation);
            Storyboard.SetTarget(animation, currentSpotlight);
            Storyboard.SetTargetProperty(animation, new PropertyPath(Path.OpacityProperty));
            sb.Begin();
        }

        public static void Remove()
        {
            if (currentContainer == null || currentSpotlight == null)
            {
                return;
            }
            
            DoubleAnimation animation = new DoubleAnimation();
            animation.To = 0;
            animation.Duration = new Duration(System.TimeSpan.FromSeconds(0.2));
            Storyboard sb = new Storyboard();
            sb.Children.Add(animation);
            Storyboard.SetTarget(animation, currentSpotlight);
            Storyboard.SetTargetProperty(animation, new PropertyPath(Path.OpacityProperty));

            // Copies are captured because the static fields are cleared before the fade ends. A
            // later Apply then adds its own overlay, and this callback still removes the old one.
            Path callbackSpotlight = currentSpotlight;
            Panel callbackContainer = currentContainer;
            System.EventHandler completed = null;
            completed = delegate(object _, System.EventArgs __)
            {
                callbackContainer.Children.Remove(callbackSpotlight);
                // The handler detaches itself once it has run.
                sb.Completed -= completed;
            };
            sb.Completed += completed;

            sb.Begin();

            currentContainer = null;
            currentSpotlight = null;
        }

        static Path CreateBasicSpotlightPath()
        {
            // Stretch.None keeps the geometry in container coordinates. Hit testing is off so
            // clicks reach the elements beneath.
            return new Path
            {
                Fill = Brushes.Black,
                Stretch = Stretch.None,
                Opacity = 0,
                IsHitTestVisible = false
            };
        }
    }
}
