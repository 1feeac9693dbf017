namespace Dazzle.Model
{
    public enum RecommendedMode
    {
        NOT_RECOMMENDED = 0,
        RECOMMENDED_NOTICE = 1,
        Yes = RECOMMENDED_NOTICE
    }

    /// <summary>
    /// Where a resource stands between the store and the user's subscription.
    /// </summary>
    public enum SubscriptionState
    {
        NotSubscribed,
        Adding,
        Subscribed,
        UpdatesAvailable,
        UpdatePending,
        Updating,
        RemovedFromStore,
        ProviderRemovedResource,
        Deleted
    }

    public static class SubscriptionStateUtils
    {
        /// <summary>
        /// The user holds the resource: subscribed, being updated, or kept after the store dropped it.
        /// </summary>
        public static bool IsSubscribed(this SubscriptionState state)
        {
            switch (state)
            {
                case SubscriptionState.Subscribed:
                case SubscriptionState.UpdatesAvailable:
                case SubscriptionState.UpdatePending:
                case SubscriptionState.Updating:
                case SubscriptionState.RemovedFromStore:
                case SubscriptionState.ProviderRemovedResource:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Subscribed, or the subscription has been asked for and is being added.
        /// </summary>
        public static bool IsSubscribedOrRequested(SubscriptionState state)
        {
            return state == SubscriptionState.Adding || IsSubscribed(state);
        }
    }

    public enum CredChangeStatus
    {
        No,
        Yes
    }

    public enum CredentialsFailure
    {
        None,
        NoCredentials,
        WrongCredentials
    }

    public enum ValidateURLStatus
    {
        OK,
        Valid = OK,
        Bad_Invalid_Format,
        BadSecurity,
        Unavailable
    }
}

namespace Dazzle.Model
{
    /// <summary>
    /// Where the program's windows stand. The picker's window being open is AppPickerWindowOpen,
    /// also written Main and PickerVisible; Ready is the background state the program starts in.
    /// </summary>
    public enum UIState
    {
        Background,
        DialogOpenFromBubble,
        BalloonPopupDialogOpened,
        ShowingConfirmationDialog,
        AppPickerWindowOpen,
        Main = AppPickerWindowOpen,
        PickerVisible = AppPickerWindowOpen,
        Ready = Background
    }

    /// <summary>
    /// The kind of the status line shown in the picker.
    /// </summary>
    public enum StatusType
    {
        None,
        Ready,
        Info,
        InProgress,
        Refreshing
    }

    /// <summary>
    /// The work a progress is reporting on.
    /// </summary>
    public enum JobType
    {
        None,
        Download,
        Install,
        Uninstall
    }

    /// <summary>
    /// How a download failed. AdditionalDownload* mean the application needs more than the
    /// streaming client can fetch: an ISV package, or a fallback to a hosted launch.
    /// </summary>
    public enum ProgressErrorType
    {
        None,
        Cancelled,
        Failed,
        AdditionalDownloadISV,
        AdditionalDownloadNeedsFallback
    }

    public static class ProgressErrorTypeUtils
    {
        public static bool IsError(this ProgressErrorType errorType)
        {
            return errorType != ProgressErrorType.None;
        }
    }

    /// <summary>
    /// The outcome of a provider's last refresh; None until one has finished.
    /// </summary>
    public enum LastRefreshStatus
    {
        None,
        Success,
        Failure
    }
}
