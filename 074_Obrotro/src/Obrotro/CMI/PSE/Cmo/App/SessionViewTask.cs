using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.Session;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CpsSdk;
using Obrotro.CpsSdk.Exceptions;

namespace Obrotro.CMI.PSE.Cmo.App
{
	/// <summary>
	/// Implementation class for view of sessions of a given application.
	/// </summary>
    public class SessionViewTask : SessionsViewTaskBase
    {
        private static SessionViewTask s_instance;

		private SessionViewTask()
			: base(IsMultiSelectable.No, "$SessionTaskName", "$SessionTaskDesc")
		{
		}

		protected override SearchStatus CreateView(CreateViewContext context)
		{
			// The task is single-select, so only the first queried CMO is used.
			AppCmo appCmo = context.QueryCmos[0] as AppCmo;
			
			// CPS SDK query BROWSER\ELEMENT\<AppUID> to get app object
			TypedKey<Obrotro.CpsSdk.App> key = new TypedKey<Obrotro.CpsSdk.App>("Uid", appCmo.UID);
            Obrotro.CpsSdk.App cpsApp = null;
            
            try
            {
                // The app is looked up in CPS by its UID key.
                cpsApp = appCmo.Farm.CpsConnection.GetObject<Obrotro.CpsSdk.App>(key);
            }
            catch (ServerException se)
            {
                // Special case for finding entry to make debugging apps switching easier
                if (ExceptionIsEntryNotFound(se))
                {
                    Services.Tracer.Main.Warning("Could not find sessions for application \"" + appCmo.Name + "\"; is app changing type?");
                    // Returning Success with nothing added shows an empty session list instead of
                    // an error.
                    return SearchStatus.Success;
                }

                // Not special, not my problem
                throw;
            }

			// CPS SDK call App.QuerySessions(<AppUID>)
			return AddSessionCollection(cpsApp.QuerySessions(), context, appCmo.Farm, appCmo.ParentFolder.Permissions);
		}

        /// <summary>
        /// Determines if this is a result of a common error in the method call
        /// </summary>
        private static bool ExceptionIsEntryNotFound(ServerException se)
        {
            // A null exception returns false, so the caller rethrows it.
            if (se == null)
            {
                return false;
            }

            ImaException ie = se.InnerException as ImaException;
            // Only an inner ImaException with exactly this code returns true. Any other inner
            // exception or code returns false. unchecked is needed because the literal is above
            // int.MaxValue, so the cast wraps it to a negative int.
            return ie != null && ie.ErrorCode == unchecked((int)0x80000007);
        }

        /// <summary>
        /// Returns the session view task.
        /// </summary>
        public static SessionViewTask Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new SessionViewTask();
                }

                return s_instance;
            }
        }
    }
}
