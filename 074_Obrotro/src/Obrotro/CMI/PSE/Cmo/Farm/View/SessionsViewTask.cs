/*
 * Lists the sessions of the one selected farm, either through a single farm-wide query or by
 * querying each server when expensive columns are shown, and hands the results to base-class
 * helpers; one shared instance is created lazily through Instance.
 */
using System;
using System.Windows.Forms;
using Obrotro.CMI.PSE.Core.ServiceManager;

using MetaFrameCOM;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Cmo.Session;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.MfcomClient;


namespace Obrotro.CMI.PSE.Cmo.Farm.View
{
    public class SessionsViewTask : SessionsViewTaskBase
    {
        private static SessionsViewTask s_instance;

        private SessionsViewTask() 
            : base(IsMultiSelectable.No, "$ListSessionsFarmDesc")
        {
        }

        /// <summary>
        /// Hides the base Instance, so callers reaching it through this type get this task.
        /// </summary>
        public static new SessionsViewTask Instance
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

        protected override SearchStatus CreateView(CreateViewContext context)
        {
            // Only the first query Cmo is read; if it is not a FarmCmo, farm is null and the next
            // dereference throws.
            FarmCmo farm = context.QueryCmos[0] as FarmCmo;

            // When no expensive columns are shown, one farm-wide session query is enough.
            if (!UsesExpensiveColumns(context))
            {
                return AddSessionCollection(farm.CpsFarm.QuerySessions(), context, farm, farm.Permissions);
            }

            // Expensive columns are filled by querying every server in the farm instead.
            return QueryAllServers(farm.Servers, context);
        }
    }
}
