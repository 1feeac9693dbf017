/*
 * Picks the style of a resource cell from five bound values: view, subscription state, in-progress
 * flag, error type and fallback support. Convert checks and unpacks the values, the playlist view
 * takes the playlist rules and every other view the store rules. Both sets of rules send
 * subscribed cases through GetSubscribedState, each with its own default style.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Dazzle.Model;

namespace Dazzle.AppMonitor.WpfUi
{
    public class ResourceCellStyleConverter : FrameworkElement, IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // With fewer than five values or any value of the wrong type the result is null.
            // Values beyond the fifth are ignored.
            if (values.Length >= 5)
            {
                if ((values[0] is ViewType) && (values[1] is SubscriptionState) && (values[2] is bool) && (values[3] is ProgressErrorType) && (values[4] is bool))
                {
                    ViewType view = (ViewType)values[0];
                    SubscriptionState state = (SubscriptionState)values[1];
                    bool inProgress = (bool)values[2];
                    ProgressErrorType errorType = (ProgressErrorType)values[3];
                    bool supportsFallback = (bool)values[4];
                    return SelectTemplate(view, state, inProgress, errorType, supportsFallback);
                }
            }

            return null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        private static ResourceCellStyle SelectTemplate(ViewType view, SubscriptionState state, bool inProgress, ProgressErrorType errorType, bool supportsFallback)
        {
            switch (view)
            {
                case ViewType.Playlist:
                    return GetPlaylistResourceCellStyle(state, inProgress, errorType, supportsFallback);
            }

            return GetStoreResourceCellStyle(state, inProgress, errorType, supportsFallback);
        }

        /// <summary>
        /// Deleted, RemovedFromStore and Adding each map straight to one style. Every other state
        /// goes through GetSubscribedState with Added as its default.
        /// </summary>
        public static ResourceCellStyle GetStoreResourceCellStyle(SubscriptionState state, bool inProgress, ProgressErrorType errorType, bool supportsFallback)
        {
            ResourceCellStyle template;

            if (state == SubscriptionState.Deleted)
            {
                template = ResourceCellStyle.Add;
            }
            else if (state == SubscriptionState.RemovedFromStore)
            {
                template = ResourceCellStyle.Removing;
            }
            else if (state == SubscriptionState.Adding)
            {
                template = ResourceCellStyle.Adding;
            }
            else
            {
                template = GetSubscribedState(state, inProgress, errorType, supportsFallback, ResourceCellStyle.Added);
            }

            return template;
        }

        /// <summary>
        /// Starts from the store result and overrides two cases. Deleted becomes Removed, and
        /// subscribed states are worked out again with Remove as the default. Other states keep the
        /// store style, for example Adding stays Adding.
        /// </summary>
        public static ResourceCellStyle GetPlaylistResourceCellStyle(SubscriptionState state, bool inProgress, ProgressErrorType errorType, bool supportsFallback)
        {
            ResourceCellStyle template = GetStoreResourceCellStyle(state, inProgress, errorType, supportsFallback);

            if (state == SubscriptionState.Deleted)
            {
                template = ResourceCellStyle.Removed;
            }
            else if (state.IsSubscribed())
            {
                template = GetSubscribedState(state, inProgress, errorType, supportsFallback, ResourceCellStyle.Remove);                
            }

            return template;
        }

        private static ResourceCellStyle GetSubscribedState(SubscriptionState state, bool inProgress, ProgressErrorType errorType, bool supportsFallback, ResourceCellStyle defaultSubscribedState)
        {
            // Despite its name this is true for every state except Updating and UpdatePending.
            bool downloadPending = state != SubscriptionState.Updating && state != SubscriptionState.UpdatePending;
            // Example: a resource downloading for the first time (inProgress true, state not
            // Updating) shows Adding. The same flag during Updating falls through to the checks
            // below.
            if (inProgress && downloadPending)
            {
                return ResourceCellStyle.Adding;
            }
            // The default state for subscribed resources on the playlist page is the same as the 'in-progress' 
            // state, just with a different button click behavior (i.e. 'Remove').  If that's the case, we don't
            // want to modify anything here.  We just want to always show the 'in-progress' state.
            else if (defaultSubscribedState == ResourceCellStyle.Remove)
            {
                return ResourceCellStyle.Remove;
            }
            else if (errorType == ProgressErrorType.AdditionalDownloadISV)
            {
                return ResourceCellStyle.Remove;
            }
            else if (errorType == ProgressErrorType.AdditionalDownloadNeedsFallback && !supportsFallback)
            {
                return ResourceCellStyle.Remove;
            }
            else
            {
                return defaultSubscribedState;
            }
        }
    }
}
