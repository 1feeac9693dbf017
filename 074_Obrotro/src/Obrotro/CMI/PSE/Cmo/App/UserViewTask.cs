/*
 * Lists the users of each queried application in the view. An anonymous application yields one
 * anonymous-users entry and nothing else. Any other application yields one user object per entry
 * in its simple user list. Adding stops as soon as the context answers EndSearch. The task is a
 * single shared instance, created on first read of Instance.
 */
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.User;

namespace Obrotro.CMI.PSE.Cmo.App
{
    /// <summary>
    /// Implementation class for view of users that host a given application.
    /// </summary>
    public class UserViewTask : ViewTaskBase
    {
        private static UserViewTask s_instance;

        private UserViewTask()
            : base(IsMultiSelectable.No, IsACommonTask.No, "$UserTaskName", "$UserTaskDesc")
        {
        }

        protected override SearchStatus CreateView(CreateViewContext context)
        {
            foreach (AppCmo appCmo in context.QueryCmos)
            {
                // Anonymous app implies anonymous users
                if (appCmo.Anonymous)
                {
                    if (context.AddMatchingCmo(new UserCmo(UserType.AnonymousUsers)) == SearchStatus.EndSearch)
                    {
                        return SearchStatus.EndSearch;
                    }

                    // Skips the explicit user list, so an anonymous application contributes only
                    // the anonymous entry.
                    continue;
                }

                // Otherwise, find explicit list of matching users
                foreach (CommonUI.Dialogs.IMAObjectPicker.SimpleUser user in appCmo.SimpleUsers)
                {
                    // A new UserCmo is built for each user of each application. No check for a
                    // user already added from another application is made here.
                    if (context.AddMatchingCmo(new UserCmo(user)) == SearchStatus.EndSearch)
                    {
                        return SearchStatus.EndSearch;
                    }
                }
            }

            return SearchStatus.Success;
        }

        /// <summary>
        /// Returns the user view task.
        /// </summary>
        public static UserViewTask Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new UserViewTask();
                }

                return s_instance;
            }
        }
    }
}
