using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Dazzle.AppMonitor.WpfUi
{
    /// <summary>
    /// Shows a snapshot of an icon above the adorned element, in the given template, at a position
    /// relative to that element: the icon that follows a drag, or flies to a playlist. The
    /// content's render transform is a scale (about ScaleCenter) then a translation, which the
    /// storyboards animate.
    /// </summary>
    public class FlyingIconAdorner : Adorner
    {
        private readonly AdornerLayer layer;
        private readonly ContentControl contentControl;
        private readonly ScaleTransform scale = new ScaleTransform();
        private Point position;

        public FlyingIconAdorner(FrameworkElement content, ControlTemplate template, UIElement adornedElement, AdornerLayer layer)
            : base(adornedElement)
        {
            this.layer = layer;
            IsHitTestVisible = false;
            contentControl = new ContentControl { Content = content, IsHitTestVisible = false };
            if (template != null)
                contentControl.Template = template;
            TransformGroup transforms = new TransformGroup();
            transforms.Children.Add(scale);
            transforms.Children.Add(new TranslateTransform());
            contentControl.RenderTransform = transforms;
            AddVisualChild(contentControl);
            layer.Add(this);
        }

        public ContentControl ContentControl
        {
            get { return contentControl; }
        }

        public Point ScaleCenter
        {
            get { return new Point(scale.CenterX, scale.CenterY); }
            set
            {
                scale.CenterX = value.X;
                scale.CenterY = value.Y;
            }
        }

        /// <summary>
        /// A copy of the element as it looks now, that does not follow its later changes of size.
        /// </summary>
        public static FrameworkElement SnapshotElement(FrameworkElement element)
        {
            return new Canvas
            {
                Width = element.ActualWidth,
                Height = element.ActualHeight,
                Background = new VisualBrush(element)
            };
        }

        public void SetContentPosition(Point p)
        {
            SetPosition(p.X, p.Y);
        }

        public void SetPosition(double x, double y)
        {
            position = new Point(x, y);
            layer.Update(AdornedElement);
        }

        public void Detach()
        {
            layer.Remove(this);
        }

        protected override int VisualChildrenCount
        {
            get { return 1; }
        }

        protected override Visual GetVisualChild(int index)
        {
            return contentControl;
        }

        protected override Size MeasureOverride(Size constraint)
        {
            contentControl.Measure(constraint);
            return contentControl.DesiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            contentControl.Arrange(new Rect(contentControl.DesiredSize));
            return finalSize;
        }

        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            GeneralTransformGroup result = new GeneralTransformGroup();
            result.Children.Add(base.GetDesiredTransform(transform));
            result.Children.Add(new TranslateTransform(position.X, position.Y));
            return result;
        }
    }
}
