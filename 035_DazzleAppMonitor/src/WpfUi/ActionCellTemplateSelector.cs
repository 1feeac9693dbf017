/*
 * Picks the ControlTemplate for a resource's action cell from five bound values, acting as a
 * multi-value converter. Convert checks the count and types of the values, and SelectTemplate
 * routes by view to the store or playlist rules in ResourceCellStyleConverter. ChooseTemplate then
 * maps the resulting ResourceCellStyle to one of seven template properties. Deriving from
 * FrameworkElement lets those templates be dependency properties set in markup.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Dazzle.Model;

namespace Dazzle.AppMonitor.WpfUi
{
    /// <summary>
    /// The instance both holds the candidate templates and serves as the converter in a
    /// MultiBinding, so each instance chooses only among its own templates.
    /// </summary>
    public class ActionCellTemplateSelector : FrameworkElement, IMultiValueConverter
    {
        /// <summary>
        /// Backing dependency properties for the seven templates. Each defaults to null until set,
        /// so choosing an unset template returns null.
        /// </summary>
        private static readonly DependencyProperty AddTemplateProperty = DependencyProperty.Register("AddTemplate", typeof(ControlTemplate), typeof(ActionCellTemplateSelector), new UIPropertyMetadata());
        private static readonly DependencyProperty AddingTemplateProperty = DependencyProperty.Register("AddingTemplate", typeof(ControlTemplate), typeof(ActionCellTemplateSelector), new UIPropertyMetadata());
        private static readonly DependencyProperty AddedTemplateProperty = DependencyProperty.Register("AddedTemplate", typeof(ControlTemplate), typeof(ActionCellTemplateSelector), new UIPropertyMetadata());
        private static readonly DependencyProperty RemoveTemplateProperty = DependencyProperty.Register("RemoveTemplate", typeof(ControlTemplate), typeof(ActionCellTemplateSelector), new UIPropertyMetadata());
        private static readonly DependencyProperty RemovingTemplateProperty = DependencyProperty.Register("RemovingTemplate", typeof(ControlTemplate), typeof(ActionCellTemplateSelector), new UIPropertyMetadata());
        private static readonly DependencyProperty RemovedTemplateProperty = DependencyProperty.Register("RemovedTemplate", typeof(ControlTemplate), typeof(ActionCellTemplateSelector), new UIPropertyMetadata());
        private static readonly DependencyProperty BlankTemplateProperty = DependencyProperty.Register("BlankTemplate", typeof(ControlTemplate), typeof(ActionCellTemplateSelector), new UIPropertyMetadata());

        public ControlTemplate AddTemplate
        {
            get { return (ControlTemplate)GetValue(AddTemplateProperty); }
            set { SetValue(AddTemplateProperty, value); }
        }

        public ControlTemplate AddingTemplate
        {
            get { return (ControlTemplate)GetValue(AddingTemplateProperty); }
            set { SetValue(AddingTemplateProperty, value); }
        }
        
        public ControlTemplate AddedTemplate
        {
            get { return (ControlTemplate)GetValue(AddedTemplateProperty); }
            set { SetValue(AddedTemplateProperty, value); }
        }

        public ControlTemplate RemoveTemplate
        {
            get { return (ControlTemplate)GetValue(RemoveTemplateProperty); }
            set { SetValue(RemoveTemplateProperty, value); }
        }

        public ControlTemplate RemovingTemplate
        {
            get { return (ControlTemplate)GetValue(RemovingTemplateProperty); }
            set { SetValue(RemovingTemplateProperty, value); }
        }

        public ControlTemplate RemovedTemplate
        {
            get { return (ControlTemplate)GetValue(RemovedTemplateProperty); }
            set { SetValue(RemovedTemplateProperty, value); }
        }

        public ControlTemplate BlankTemplate
        {
            get { return (ControlTemplate)GetValue(BlankTemplateProperty); }
            set { SetValue(BlankTemplateProperty, value); }
        }

        /// <summary>
        /// Expects, in order: ViewType, SubscriptionState, the in-progress flag, ProgressErrorType
        /// and the fallback-support flag.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Any other count or type, such as an unset value while bindings are still resolving,
            // yields DependencyProperty.UnsetValue, which WPF treats as no value for the target.
            if (values.Length == 5 && values[0] is ViewType && values[1] is SubscriptionState && values[2] is bool && values[3] is ProgressErrorType && values[4] is bool)
            {
                ViewType view = (ViewType)values[0];
                SubscriptionState state = (SubscriptionState)values[1];
                bool inProgress = (bool)values[2];
                ProgressErrorType errorType = (ProgressErrorType)values[3];
                bool supportsFallback = (bool)values[4];
                return SelectTemplate(view, state, inProgress, errorType, supportsFallback);
            }
            else
                return DependencyProperty.UnsetValue;
        }

        /// <summary>
        /// Conversion is one-way, and any attempt to convert back throws.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Views other than Store and Playlist get null, meaning no template.
        /// </summary>
        private ControlTemplate SelectTemplate(ViewType view, SubscriptionState state, bool inProgress, ProgressErrorType errorType, bool supportsFallback)
        {
            switch (view)
            {
                case ViewType.Store:
                    return SelectStoreViewTemplate(state, inProgress, errorType, supportsFallback);

                case ViewType.Playlist:
                    return SelectPlaylistViewTemplate(state, inProgress, errorType, supportsFallback);

                default:
                    return null;
            }
        }

        /// <summary>
        /// Store and playlist views differ only in which ResourceCellStyleConverter rule turns the
        /// state, progress, error type and fallback flag into a cell style.
        /// </summary>
        private ControlTemplate SelectStoreViewTemplate(SubscriptionState state, bool inProgress, ProgressErrorType errorType, bool supportsFallback)
        {
            ResourceCellStyle cellStyle = ResourceCellStyleConverter.GetStoreResourceCellStyle(state, inProgress, errorType, supportsFallback);
            return ChooseTemplate(cellStyle);
        }

        private ControlTemplate SelectPlaylistViewTemplate(SubscriptionState state, bool inProgress, ProgressErrorType errorType, bool supportsFallback)
        {
            ResourceCellStyle cellStyle = ResourceCellStyleConverter.GetPlaylistResourceCellStyle(state, inProgress, errorType, supportsFallback);
            return ChooseTemplate(cellStyle);
        }

        /// <summary>
        /// Maps each ResourceCellStyle value to its template property, so adding a style value
        /// requires a new case and template here.
        /// </summary>
        private ControlTemplate ChooseTemplate(ResourceCellStyle cellStyle)
        {
            switch (cellStyle)
            {
                case ResourceCellStyle.Add:
                    return this.AddTemplate;

                case ResourceCellStyle.Adding:
                    return this.AddingTemplate;

                case ResourceCellStyle.Added:
                    return this.AddedTemplate;

                case ResourceCellStyle.Remove:
                    return this.RemoveTemplate;

                case ResourceCellStyle.Removing:
                    return this.RemovingTemplate;

                case ResourceCellStyle.Removed:
                    return this.RemovedTemplate;

                case ResourceCellStyle.Blank:
                    return this.BlankTemplate;

                default:
                    // An unlisted style throws instead of falling back to BlankTemplate, so a new
                    // style fails loudly during conversion.
                    throw new ArgumentException("Unrecognised ResourceCellStyle");
            }
        }        
    }
}
