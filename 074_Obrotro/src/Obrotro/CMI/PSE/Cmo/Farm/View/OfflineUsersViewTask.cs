#region Using

using System;
using Obrotro.CMI.PSE.Core.ServiceManager;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core.Classes;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Cmo.User;
using Obrotro.CMI.PSE.CommonUI.Dialogs.IMAObjectPicker;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;

using Exception = System.Exception;

#endregion

namespace Obrotro.CMI.PSE.Cmo.Farm.View
{
    /// <summary>
    /// Farm offline users view task.
    /// </summary>
    public class OfflineUsersViewTask : ViewTaskBase
    {
        /// <summary>Singleton instance.</summary>
        private static OfflineUsersViewTask s_instance;

        /// <summary>
        /// Base constructor
        /// </summary>
        private OfflineUsersViewTask()
            : base(IsMultiSelectable.No, IsACommonTask.No, PSESubsystem.LIS,
            "$OfflineUsersViewTaskName", "$OfflineUsersViewTaskDesc")
        {
        }

        /// <summary>
        /// Create the view.
        /// </summary>
        /// <param name="context">Create view context</param>
        protected override SearchStatus CreateView(CreateViewContext context)
        {
            // Create a collection to store the user CMOs until we are ready to send them to the extension.
            CollectionOfICmo usersCollection = new CollectionOfICmo();

            // Counts the farms whose offline user lists could not be read, not the individual
            // users.
            uint exceptionCount = 0;

            // Loop through all Cmos selected in MMC
            foreach (FarmCmo farmCmo in context.QueryCmos)
            {

                // Each farm has its own try, so one failing farm does not stop the others. Users
                // added before the exception stay in the collection and are still sent.
                try
                {
                    // Loop through the offline users for each farm
                    foreach (SimpleUser user in farmCmo.OfflineUsers)
                    {
                        // Create a UserCmo for each offline user
                        UserCmo newCmo = new UserCmo(user);

                        // Save the new user to our collection until the loop is complete, then we will send all
                        // the users at once.
                        usersCollection.Add(newCmo);

                        // On a search error, the users gathered so far are sent and the view stops
                        // at once. No error message is shown for farms that threw earlier.
                        if (context.AddMatchingCmo(newCmo) == SearchStatus.StatusError)
                        {
                            context.Extension.UpdateCmos(usersCollection);
                            return SearchStatus.StatusError;
                        }
                    }
                }
                catch (Exception e)
                {
                    Services.Exception.DumpException(e);
                    exceptionCount++;

                    // Continue when exceptions are thrown.  If any exception was thrown, an error
                    // will be shown.
                }
            }

            // A single message covers all failed farms, whatever their number.
            if (exceptionCount > 0)
            {
                Message.ShowError(context.Extension, "$TaskErrorMessage");
            }

            // Signal that we are finished
            context.Extension.UpdateCmos(usersCollection);
            // OK is returned even when some farms threw, because their failures were already
            // reported above.
            return SearchStatus.StatusOk;
        }

        public static OfflineUsersViewTask Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new OfflineUsersViewTask();
                }
                return s_instance;
            }
        }
    }
}
