/*
 * Builds session listings for a view from the CpsSdk session collections of servers.
 * QueryAllServers asks each server for its sessions and hands each collection to
 * AddSessionCollection. AddSessionCollection loads the property groups the visible columns need
 * and passes every session to ProcessOneSession, which wraps it in a SessionCmo and adds it to the
 * view. IsUserView is set by subclasses and chooses between user and server session columns and
 * the kind of CMO built. A SearchStopped result from the context ends the whole walk at once.
 */
namespace Obrotro.CMI.PSE.Cmo.Session
{
  using System;
  using System.Collections.Generic;
  using System.Collections.Specialized;

  using Obrotro.CpsSdk;
  using Obrotro.CpsSdk.Common;
  using Obrotro.CpsSdk.Exceptions;
  using Obrotro.CpsSdk.Sessions;
  using Obrotro.CMI;
  using Obrotro.CMI.CmiInterface;
  using Obrotro.CMI.PSE.BaseClasses;
  using Obrotro.CMI.PSE.Utils;
  using Obrotro.CMI.PSE.Utils.PrefetchCmos;
  using Obrotro.CMI.PSE.Cmo.Server;
  using Obrotro.CMI.PSE.Cmo.ZoneFolder;
  using Obrotro.CMI.PSE.Core.Extension;
  using Obrotro.CMI.PSE.Core.ServiceManager;
  using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
  using Obrotro.CMI.PSE.Core.Classes;
  using Obrotro.CMI.PSE.Cmo.Farm;
  using Obrotro.CMI.PSE.Cmo.ServerFolder;

  /// <summary>
  /// User | Session ViewTask.
  /// This is used in several contexts: When a user context, when a session context, 
  /// server, zone or farm context... It does not make sense for some contexts, but
  /// the context will let us know what is the most sensible.
  /// </summary>
  public abstract class SessionsViewTaskBase : ViewTaskBase
  {
    /// <summary>
    /// Group value passed as the default when asking which CpsSdk property groups the visible
    /// columns need.
    /// </summary>
    private const int DefaultPropertyGroups = 2;
    /// <summary>
    /// Error code of an ImaException that QueryAllServers skips without flagging an error.
    /// </summary>
    private const int IgnoredImaErrorCode = unchecked((int)0x80000008);

    private bool m_user = true;

    protected SessionsViewTaskBase(IsMultiSelectable multiSelectAllowed, string localisedDescription)
      : base(multiSelectAllowed, IsACommonTask.No, "$ListUsers", localisedDescription)
    {
    }

    protected SessionsViewTaskBase(IsMultiSelectable multiSelectAllowed, string localizedName, string localisedDescription)
      : base(multiSelectAllowed, IsACommonTask.No, localizedName, localisedDescription)
    {
    }

    protected bool IsUserView
    {
      get { return m_user; }
      set { m_user = value; }
    }

        /// <summary>
        /// Returns true only when the group value computed for the visible USERSESSION columns
        /// differs from DefaultPropertyGroups.
        /// </summary>
        protected static bool UsesExpensiveColumns(CreateViewContext context)
        {
            if (context == null)
                throw new ArgumentNullException("context");

            PrefetchCmosHelper prefetcher = context.Extension.PrefetchCmosHelper;
            System.Collections.Specialized.StringCollection columns;
            columns = context.GetVisibleColumnsFor(CmoTypeName.USERSESSION.ToString());
            int ids = prefetcher.GetCpsSdkGroupIds(typeof(UserSessionCmo), columns, DefaultPropertyGroups);
            return (ids != DefaultPropertyGroups);
        }

        protected SearchStatus AddSessionCollection(SessionCollection sessions, CreateViewContext context, FarmCmo farm, AdminPermissions permissions)
        {
            if (sessions == null)
                throw new ArgumentNullException("sessions");

            if (context == null)
                throw new ArgumentNullException("context");
            
            PrefetchCmosHelper prefetcher = context.Extension.PrefetchCmosHelper;
            System.Collections.Specialized.StringCollection columns;
            // Server views read SERVERSESSION columns, but the group lookup below still maps them
            // against UserSessionCmo.
            if (this.IsUserView)
            {
                columns = context.GetVisibleColumnsFor(CmoTypeName.USERSESSION.ToString());
            }
            else
            {
                columns = context.GetVisibleColumnsFor(CmoTypeName.SERVERSESSION.ToString());
            }
            int ids = prefetcher.GetCpsSdkGroupIds(typeof(UserSessionCmo), columns, DefaultPropertyGroups);
      // Group loading happens once for the whole collection, before any session is wrapped.
      sessions.LoadPropertyGroups(ids);
      
      // Created fresh on each call, so decorator numbering only spans the sessions of this
      // collection; each server in QueryAllServers starts again at 0.
      Dictionary<string, CollectionOfICmo> dict = new Dictionary<string,CollectionOfICmo>();
      
      // Now get all the users.
      foreach (Session session in sessions)
      {
        if (ProcessOneSession(session, context, farm, dict,permissions) == SearchStatus.SearchStopped)
        {
          return SearchStatus.SearchStopped;
        }
      }
      return SearchStatus.SearchCompleted;
    }

    /// <summary>
    /// Wraps one session in a SessionCmo and returns the context's verdict on it. Skipped sessions
    /// return SearchCompleted so the walk goes on.
    /// </summary>
    protected SearchStatus ProcessOneSession(Session session, CreateViewContext context, FarmCmo farm, Dictionary<string, CollectionOfICmo> relatedSessions, AdminPermissions permissions)
    {
      if (session.Product != ProductTypes.XenApp && this.IsUserView)
      {
        ConnectionState state = session.State;
        // In user view, non-XenApp shadow sessions and sessions with id 0 are left out of the
        // list.
        if (state.Equals(ConnectionState.ShadowConnected) || state.Equals(ConnectionState.ShadowDisconnected) || (session.SessionId == 0))
        {
          return SearchStatus.SearchCompleted;
        }
      }
      
      int decorator = 0 ;
      CollectionOfICmo related;
      // Sessions sharing a Key go into one shared list, which is also handed to each new CMO of
      // that group.
      if (!relatedSessions.TryGetValue(session.Key, out related))
      {
        related = new CollectionOfICmo();
        relatedSessions[session.Key] = related;
      }
      // The decorator becomes one more than the highest already used for this Key: with decorators
      // 0 and 2 present, the new CMO gets 3, and the first CMO for a Key gets 0.
      foreach (SessionCmo s in related)
      {
        if (s.SessionDecorator >= decorator)
        {
          decorator = s.SessionDecorator + 1;
        }
      }
      SessionCmo cmo = SessionCmo.CreateInstance(farm, session, decorator, related, permissions, this.IsUserView);
      related.Add(cmo);
      
      return context.AddMatchingCmo(cmo);
    }

    /// <summary>
    /// Queries every server in turn and keeps going past a failing server, so the other servers'
    /// sessions are still listed.
    /// </summary>
    protected SearchStatus QueryAllServers(ServerSet servers, CreateViewContext context)
    {
            if (servers == null)
                throw new ArgumentNullException("servers");

            if (context == null)
                throw new ArgumentNullException("context");

            bool fError = false;

            foreach (ServerCmo serverCmo in servers)
            {
                try
                {
                    SearchStatus status = AddSessionCollection(serverCmo.CpsServer.QuerySessions(), context, serverCmo.Farm, serverCmo.Permissions);

                    // Stops at once without showing the error dialog, even if earlier servers
                    // failed.
                    if (status == SearchStatus.SearchStopped)
                        return status;
                }
                catch (System.Exception exception)
                {
                    // Every exception is dumped, including those with the ignored code below.
                    Obrotro.CMI.PSE.Core.ServiceManager.Services.Exception.DumpException(exception);

                    var cpsExc = exception as ServerException;
                    if (cpsExc != null)
                    {
                        var imaExc = cpsExc.InnerException as ImaException;
                        if (imaExc != null)
                        {
                            // A ServerException wrapping an ImaException with the ignored code is
                            // passed over silently; any other failure is only remembered here.
                            if (imaExc.ErrorCode == IgnoredImaErrorCode)
                            {
                                continue;
                            }
                        }
                    }
                    fError = true;
                }
            } 
            
            // end loop in servers

            if (fError == true)
                ShowError(context.Extension);

            // Completed is returned even when errors were shown, so callers learn of failures only
            // through the dialog.
            return SearchStatus.SearchCompleted;
        }

        /// <summary>
        /// Shows the localized "$TaskErrorMessage" text, at most once per QueryAllServers call.
        /// </summary>
        protected static void ShowError(CMIExtension extension)
        {
            Message.ShowError(extension, "$TaskErrorMessage");
        }
    }


} // namespace Obrotro.CMI.PSE.Cmo.Session
