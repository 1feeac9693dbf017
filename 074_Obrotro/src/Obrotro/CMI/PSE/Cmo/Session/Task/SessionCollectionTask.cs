/*
 * Applies a logoff, disconnect or reset to the selected sessions, with one thread-pool work item
 * per farm. Execute groups the selected CMOs by farm and queues a shared callback for each group.
 * The callback drops sessions already covered by a related CMO, collects the CpsSdk sessions and
 * calls the chosen operation on them. While the items run, Execute sends change notifications; it
 * then waits, reports the last server exception and refreshes the session views of farms, servers
 * and folders whose sessions failed. The work items share resultSessions, errorSessions and
 * serverExc with Execute.
 */
namespace Obrotro.CMI.PSE.Cmo.Session.Task
{
  using System;
  using System.Collections.Generic;
  using System.Threading;
  
  using Obrotro.CMI.PSE.Cmo.Farm;
  using Obrotro.CMI.PSE.Cmo.Server;
  using Obrotro.CMI.PSE.Cmo.ServerFolder;
  using Obrotro.CMI.PSE.Cmo.Farm.View;
  using Obrotro.CMI.PSE.Cmo.Server.View;
  using Obrotro.CMI.PSE.Cmo.ServerFolder.View;
  using Obrotro.CMI.PSE.Core.Extension;
  using Obrotro.CMI.CmiInterface;
  using Obrotro.CMI.PSE.Core.Classes;
  using Obrotro.CMI.PSE.Core.ServiceManager;
  using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
  using Obrotro.CMI.PSE.Utils;
  using Obrotro.CpsSdk;
  using Obrotro.CpsSdk.Exceptions;

  /// <summary>
  /// Runs a logoff, disconnect or reset on a collection of sessions.
  /// </summary>
  public static class SessionCollectionTask
  {
    /// <summary>
    /// Error code of an ImaException that is not counted as a session failure.
    /// </summary>
    private const int FilteredImaErrorCode = unchecked((int)0x80000007);

    /// <summary>
    /// Runs the given task on the sessions of the context, one work item per farm,
    /// then notifies the changes and reports any failures.
    /// </summary>
    /// <param name="context"></param>
    /// <param name="task"></param>
    /// <param name="failureErrorText"></param>
    /// <param name="failureErrorTitle"></param>
    public static void Execute(ActivateContext context, SessionTaskType task, string failureErrorText, string failureErrorTitle)
    {
      using (Profiler.Section("SessionCollectionTask.Execute"))
      {
        // Starts as every selected CMO; failures are taken out, so after Wait it holds the
        // sessions not recorded as failed.
        CollectionOfICmo resultSessions = new CollectionOfICmo(context.Cmos);
        CollectionOfICmo errorSessions = new CollectionOfICmo();
        // Set by any work item that catches a ServerException; if several farms fail, the last
        // assignment is the one reported.
        ServerException serverExc = null;

        WaitableThreadPool wtp = new WaitableThreadPool();

        // Map from FarmCmo to a list of session cmos through this farm.
        IDictionary<string, CollectionOfICmo> cmosByFarm = CmosByFarm.Sort(context.Cmos);
        // Created on the first loop pass and reused for every farm; each call gets its own farm's
        // collection as state.
        WaitCallback sessionWCB = null;

        using (Profiler.Section("SessionCollectionTask.Execute - Queue WorkItems"))
        {
          foreach (CollectionOfICmo sessions in cmosByFarm.Values)
          {
            wtp.QueueUserWorkItem(sessionWCB ?? (sessionWCB = delegate(Object state)
            {
              try
              {
                CollectionOfICmo farmSessions = (CollectionOfICmo)state;

                // Removes CMOs whose related CMO is already earlier in the list, so only one CMO
                // per related group is sent.
                RemoveDupSessions(farmSessions);

                SessionCollection farmSessionCol = new SessionCollection();

                foreach (SessionCmo sessionCmo in farmSessions)
                {
                  farmSessionCol.Add(sessionCmo.CpsSession);
                }

                // Any other task value throws NotSupportedException, which the catch below does
                // not handle.
                switch (task)
                {
                  case SessionTaskType.Logoff:
                    farmSessionCol.Logoff();
                    break;

                  case SessionTaskType.Disconnect:
                    farmSessionCol.Disconnect();
                    break;

                  case SessionTaskType.Reset:
                    farmSessionCol.Reset();
                    break;

                  default:
                    throw new NotSupportedException();
                }
              }
              catch (ServerException exc)
              {
                // Assigned before the code check, so even a filtered error leads to the error
                // display after Wait.
                serverExc = exc;
                ImaException imaExc = (exc.InnerException as ImaException);
                if ((imaExc == null) || (imaExc.ErrorCode != FilteredImaErrorCode))
                {
                  if (exc.ObjectExceptions != null)
                  {
                    // This is a mass operation, it's hard to avoid failure for some on error.
                    // Let's only keep track of the failing sessions...
                    System.Exception objExc;
                    // Walks all selected CMOs, not only this farm's, and matches them to the
                    // per-session exceptions by their CpsSession.
                    foreach (SessionCmo sessionCmo in context.Cmos)
                    {
                      if ((sessionCmo.CpsSession != null) && exc.ObjectExceptions.TryGetValue(sessionCmo.CpsSession, out objExc))
                      {
                        imaExc = (objExc as ImaException);
                        if ((imaExc == null) || (imaExc.ErrorCode != FilteredImaErrorCode))
                        {
                          // Locked because several farm work items may record failures at the same
                          // time.
                          lock (errorSessions)
                          {
                            errorSessions.Add(sessionCmo);
                            resultSessions.Remove(sessionCmo);
                          }
                        }
                      }
                    }
                  }
                  else
                  {
                    // We don't get specific exception informations. Let's report this as a global error...
                    lock (errorSessions)
                    {
                      // Without per-session detail, every selected session of every farm is marked
                      // failed and none is kept as a result.
                      errorSessions.Clear();
                      errorSessions.AddRange(context.Cmos);
                      resultSessions.Clear();
                    }
                  }
                }
              }
            }), sessions);
          }
        }

        // Expiry for logoff and reset is announced before Wait, while the work items may still be
        // running, and it covers related CMOs as well.
        if ((task == SessionTaskType.Logoff) || (task == SessionTaskType.Reset))
        {
          using (Profiler.Section("SessionCollectionTask.Execute - NoteCmosChanged(NotificationFlags.EXPIRED)"))
          {
            context.CMIExtension.NoteCmosChanged(AllRelatedSessions(context.Cmos), NotificationFlags.Expired);
          }
        }

        if (task == SessionTaskType.Disconnect)
        {
          // No event is triggered when we disconnect, so we do a small trick...
          using (Profiler.Section("SessionCollectionTask.Execute - NoteCmosChanged(NotificationFlags.PROPERTIES)"))
          {
            foreach (SessionCmo sessionCmo in context.Cmos)
            {
              // Marks each CMO disconnected ahead of time, then reports a Properties change so
              // views show the new state.
              sessionCmo.ForceDisconnectedSessionState = true;
            }
            context.CMIExtension.NoteCmosChanged(AllRelatedSessions(context.Cmos), NotificationFlags.Properties);
          }
        }

        using (Profiler.Section("SessionCollectionTask.Execute - wtp.Wait()"))
        {
          // Blocks until every queued farm work item has finished; the shared state is read only
          // after this.
          wtp.Wait();
        }

        if (task == SessionTaskType.Disconnect)
        {
          using (Profiler.Section("SessionCollectionTask.Execute - NoteCmosChanged(NotificationFlags.TASKS)"))
          {
            // Uses resultSessions, so sessions recorded as failed get no Tasks notification.
            context.CMIExtension.NoteCmosChanged(AllRelatedSessions(resultSessions), NotificationFlags.Tasks);
          }
        }

        // Handle errors if any
        if (serverExc != null)
        {
          Obrotro.CMI.PSE.Core.ServiceManager.Services.Exception.DisplayExceptionError(context.CMIExtension, serverExc, failureErrorText, failureErrorTitle);
          // If no session was recorded as failed, errorSessions is empty and these refresh loops
          // do nothing.
          foreach (FarmCmo farm in CmosByFarm.Farms(errorSessions))
          {
            context.Framework.RefreshView(farm, Obrotro.CMI.PSE.Cmo.Farm.View.SessionsViewTask.Instance);
          }
          // Server views refresh both their session listing and their user listing.
          foreach (ServerCmo session in CmosByFarm.SessionServers(errorSessions))
          {
            context.Framework.RefreshView(session, Obrotro.CMI.PSE.Cmo.Server.View.SessionsViewTask.Instance);
            context.Framework.RefreshView(session, Obrotro.CMI.PSE.Cmo.Server.View.UsersViewTask.Instance);
          }
          foreach (ServerFolderCmo session in CmosByFarm.SessionServerFolders(errorSessions))
          {
            context.Framework.RefreshView(session, Obrotro.CMI.PSE.Cmo.ServerFolder.View.SessionsViewTask.Instance);
          }
        }
      }
    }
    /// <summary>
    /// Keeps the first CMO of each related group and removes later ones in place. For [A, B, A2]
    /// with A2 related to A, index 2 is removed and the list becomes [A, B].
    /// </summary>
    private static void RemoveDupSessions(CollectionOfICmo sessions)
    {
      for (int xx = 1; xx < sessions.Count; xx++)
      {
        SessionCmo session = (SessionCmo)sessions[xx];
        bool foundMatch = false;
        foreach (SessionCmo otherSession in session.RelatedCmos)
        {
          if (otherSession != session)
          {
            for (int yy = 0; yy < xx; yy++)
            {
              if (sessions[yy] == otherSession)
              {
                foundMatch = true;
                break;
              }
            }
            if (foundMatch)
              break;
          }
        }
        // Stepping xx back keeps the element that shifts into the removed slot from being skipped.
        if (foundMatch)
          sessions.RemoveAt(xx--);
      }
    }
    /// <summary>
    /// Returns a new collection holding the given CMOs plus every related CMO not already present,
    /// each added once.
    /// </summary>
    private static CollectionOfICmo AllRelatedSessions(CollectionOfICmo sessions)
    {
      CollectionOfICmo result = new CollectionOfICmo(sessions);
      foreach (SessionCmo sessionCmo in sessions)
      {
        // User sessions could be duplicated. Let's fix it.
        foreach (SessionCmo otherCmo in sessionCmo.RelatedCmos)
        {
          if (!result.Contains(otherCmo))
            result.Add(otherCmo);
        }
      }
      return result;
    }
  }
} // namespace Obrotro.CMI.PSE.Cmo.Session.Task
