/*
 * Defines two view tasks over the shared session base. SessionsViewTask lists sessions on the
 * selected servers; UsersViewTask derives from it and changes only IsUserView to true, so both run
 * the same query. CreateView copies the selected servers into a ServerSet and passes it to the
 * base's QueryAllServers.
 */
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Utils;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Core.Extension;


namespace Obrotro.CMI.PSE.Cmo.Server.View
{
    /// <summary>
    /// The server session view task, get the session on the selected servers.
    /// </summary>
    public class SessionsViewTask : Session.SessionsViewTaskBase
    {
        #region Members

        private static SessionsViewTask s_instance = null;

        #endregion Members

        #region Constructor
        private SessionsViewTask()
            : base(
                IsMultiSelectable.Yes,
                "$ListSessions",
                "$ListSessionsOnServerDesc"
                  )
        {
            // The listing-sessions task turns off the user view explicitly.
            IsUserView = false;
        }

        /// <summary>
        /// Constructor for subclasses, which supply their own name and description keys and set
        /// IsUserView themselves.
        /// </summary>
        protected SessionsViewTask(string localizedName, string localisedDescription)
             : base(
                   IsMultiSelectable.Yes,
                   localizedName,
                   localisedDescription
                   )
        {
        }


        #endregion Constructor

        #region CmiInterface Overrides
        protected override SearchStatus CreateView(CreateViewContext context)
        {
            ServerSet serversCol = new ServerSet();
            foreach (ICmo cmo in context.QueryCmos)
            {
                // Every selected item must be a ServerCmo; the cast throws otherwise.
                ServerCmo server = (ServerCmo)cmo;
                serversCol.Add(server);
            }

            return QueryAllServers(serversCol, context);
        }

        #endregion CmiInterface Overrides

        #region Singleton Instance Property

        public static SessionsViewTask Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new SessionsViewTask();
                }
                return s_instance;
            }
        }

        #endregion // Singleton Instance Property

    }//__class

    /// <summary>
    /// The server user view task, get the users on the selected servers.
    /// </summary>
    public sealed class UsersViewTask : SessionsViewTask
    {
        #region Members

        /// <summary>
        /// A separate static field from SessionsViewTask.s_instance, so the two Instance properties
        /// return different objects.
        /// </summary>
        private static UsersViewTask s_instance = null;

        #endregion Members

        #region Constructor
        private UsersViewTask()
            : base("$ListUsers", "$ListUsersOnServerDesc")
        {
            // The only behavioral difference from SessionsViewTask: the inherited query is run as
            // a user view.
            IsUserView = true;
        }
        #endregion // Constructor

        #region Singleton Instance Property

        public static UsersViewTask Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new UsersViewTask();
                }
                return s_instance;
            }
        }
        #endregion // Singleton Instance Property
    }//__class

}//__namespace
