/*
 * Finds sessions whose user name contains the search text, farm by farm, and reports each one to
 * the SearchContext as a SessionCmo. Farms come from the selected roots, or from all of the
 * extension's farms when no root is selected. ExistsInRoots then keeps only sessions that lie
 * under a selected root through their farm, server, server folders, zone, or published app and its
 * folders. Sessions are grouped by session key so each one gets a decorator above any earlier one
 * with that key, and the abort status is checked before each session and after each match.
 */
using System;
using System.Collections.Generic;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.App;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.Cmo.Server;
using Obrotro.CMI.PSE.Cmo.Zone;
using Obrotro.CMI.PSE.Cmo.ZoneFolder;
using Obrotro.CMI.PSE.Cmo.Session;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CpsSdk;

namespace Obrotro.CMI.PSE.AdvSearches
{
    public class UserSessionSearch : AdvSearchBase
    {
        /// <summary>
        /// Returns Abort as soon as the context reports it, and otherwise Complete after every farm
        /// has been queried.
        /// </summary>
        protected override SearchStatus AdvSearch(SearchContext context)
        {
            foreach (FarmCmo farm in GetSearchFarms(context))
            {
                CpsSdk.Farm cpsFarm = farm.CpsFarm;
                // A farm without a CpsFarm is skipped.
                if (cpsFarm != null)
                {
                    try
                    {
                        SessionCollection cpsSessions =
                            cpsFarm.QuerySessions();

                        // Created anew for each farm, so key grouping and decorators apply within
                        // one farm only.
                        Dictionary<string, CollectionOfICmo> dict =
                            new Dictionary<string,CollectionOfICmo>();
                        foreach (CpsSdk.Session cpsSession in cpsSessions)
                        {
                            // UserAborted becomes Abort once the progress service's Update returns
                            // true, and is Abort from the start when the context has no progress
                            // service.
                            if (context.UserAborted == SearchStatus.Abort)
                                return SearchStatus.Abort;

                            // Location is checked before the name. The name test below then
                            // matches any user name when the search text is empty, because IndexOf
                            // of an empty string returns 0.
                            if (!ExistsInRoots(context, farm, cpsSession))
                                continue;

                            // skip matching Session that doesn't match search-criteria
                            // "TheMatchString" of ISearchContext is the string we are searching for.
                            if (cpsSession.UserName.IndexOf(context.SearchingFor,
                                                            StringComparison.CurrentCultureIgnoreCase) == -1)
                                continue;

                            // Example: if sessions with decorators 0 and 1 are already held for
                            // this key, the loop raises decorator to 2; the first session for a
                            // key gets 0.
                            int decorator = 0;
                            CollectionOfICmo tmpdict;
                            if (!dict.TryGetValue(cpsSession.Key, out tmpdict))
                            {
                                tmpdict =
                                    new CollectionOfICmo();
                                dict[cpsSession.Key] = tmpdict;
                            }

                            foreach (ICmo tmp in tmpdict)
                            {
                                SessionCmo session =
                                    (SessionCmo) tmp;
                                if (session.SessionDecorator >= decorator)
                                    decorator = session.SessionDecorator + 1;
                            }
                            SessionCmo cmo =
                                SessionCmo.CreateInstance(
                                    farm, cpsSession, decorator, tmpdict, null, true);
                            // Added to its key group so that later sessions with the same key
                            // count its decorator.
                            tmpdict.Add(cmo);
                            if (context.AddMatchingCmo(cmo)
                                == SearchStatus.Abort)
                                return SearchStatus.Abort;
                        }
                    }
                    catch (Exception e)
                    {
                        // A failure is logged and the search moves on to the next farm; matches
                        // already reported from this farm stay reported.
                        Services.Exception.DumpException(e);
                    }
                }
            }
            return SearchStatus.Complete;
        }

        // That is a little weird at this point, but I don't know what should be the better 
        // and reasonable behavior in the case of no selected farms: 
        // either None or All in Extension. No need to refactor at this point.
        private static CollectionOfICmo GetSearchFarms(SearchContext context)
        {
            // Each farm is added once, even when several roots belong to it.
            CollectionOfICmo col = new CollectionOfICmo();
            foreach (object tmp in context.Roots)
            {
                // Roots yields only ICmoInFarm objects, so this cast holds.
                ICmoInFarm cmo = (ICmoInFarm) tmp;
                if (!col.Contains(cmo.Farm))
                    col.Add(cmo.Farm);
            }

            if (col.Count == 0)
            {
                foreach (FarmCmo farm in context.Extension.Farms)
                {
                    col.Add(farm);
                }
            }
            return col;
        }

        private static bool ExistsInRoots(SearchContext context,
                                          FarmCmo farmCmo, CpsSdk.Session session)
        {
            // An empty Roots means the extension root is selected, so every session qualifies.
            if (context.Roots.Count == 0)
            {
                return true;
            }

            List<string> parentIds = new List<string>();
            foreach (object tmp in context.Roots)
            {
                ICmoInFarm cmoInFarm = tmp as ICmoInFarm;
                // A selected zone folder is replaced by its farm's identifier, so it matches every
                // session of that farm at the farm check below.
                if (cmoInFarm is ZoneFolderCmo)
                {
                    parentIds.Add(cmoInFarm.Farm.GlobalObjectIdentifier);
                }
                else
                {
                    parentIds.Add(cmoInFarm.GlobalObjectIdentifier);
                }
            }

            if (parentIds.Contains(farmCmo.GlobalObjectIdentifier))
            {
                return true;
            }
            // The server is found by the session's server name; if it is not found, the server,
            // folder and zone checks are skipped and only the app checks remain.
            ServerCmo serverCmo = farmCmo.Servers[session.ServerName];
            if (serverCmo != null)
            {
                if (parentIds.Contains(serverCmo.GlobalObjectIdentifier))
                {
                    return true;
                }
                IFolderCmo serverFolderCmo = serverCmo.ParentFolder;
                // Walks every ancestor folder, so a session matches when any enclosing server
                // folder is selected.
                while (serverFolderCmo != null)
                {
                    if (parentIds.Contains(serverFolderCmo.GlobalObjectIdentifier))
                    {
                        return true;
                    }
                    serverFolderCmo = serverFolderCmo.ParentFolder;
                }

                ZoneCmo zoneCmo =
                    farmCmo.Zones[serverCmo.CpsServer.Zone.Name];
                if (zoneCmo != null)
                    if (parentIds.Contains(zoneCmo.GlobalObjectIdentifier))
                        return true;
            }

            string appName = session.AppName;
            if (!String.IsNullOrEmpty(appName))
            {
                // App names are compared with ==, which is ordinal and case-sensitive; each app
                // with that name is checked along with its ancestor folders.
                foreach (AppCmo appCmo in farmCmo.Apps)
                {
                    if (appCmo.Name == appName)
                    {
                        if (parentIds.Contains(appCmo.GlobalObjectIdentifier))
                        {
                            return true;
                        }
                        IFolderCmo appFolder = appCmo.ParentFolder;
                        while (appFolder != null)
                        {
                            if (parentIds.Contains(appFolder.GlobalObjectIdentifier))
                            {
                                return true;
                            }
                            appFolder = appFolder.ParentFolder;
                        }
                    }
                }
            }

            // Reached when neither the farm, the server side nor the app side matches, so the
            // session is not reported.
            return false;
        }

        public override Int32 Priority
        {
            get { return 110; }
        }

        public override String Name
        {
            get
            {
                // The display name is read from the General subsystem's string resources on each
                // access.
                return
                    Services.ResString.Get(PSESubsystem.General,
                                           "$UserSessionSearchName");
            }
        }
    }
}
