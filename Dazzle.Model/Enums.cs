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
        public static bool IsSubscribed(SubscriptionState state)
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
