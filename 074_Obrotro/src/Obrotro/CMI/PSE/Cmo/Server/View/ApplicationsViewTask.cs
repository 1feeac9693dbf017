/*
 * Fills a view with the applications the farm reports for each selected server. Each COM
 * application is mapped to the farm's existing application CMO through its 64-bit ID; applications
 * missing from that map are skipped. A failure on one server is logged and counted, and the loop
 * goes on to the next server. One error message is shown at the end, however many servers failed.
 */
using System;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.CmiInterface;
using Obrotro.MfcomClient;
using Obrotro.MfcomClient.WrapperTypes;
using MetaFrameCOM;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.Core.Extension;
using Obrotro.CMI.PSE.Core.ServiceManager;

namespace Obrotro.CMI.PSE.Cmo.Server.View
{
    public class ApplicationsViewTask : ViewTaskBase
    {
        #region Members

        private static ApplicationsViewTask s_instance = null;

        #endregion Members

        #region Constructor

        private ApplicationsViewTask()
            : base(
                  IsMultiSelectable.Yes,
                  IsACommonTask.No,
                  "$ListApplications",
                  "$ListApplicationsOnServerDesc"
                  )
        {
        }

        #endregion Constructor

        #region ViewTaskBase Overrides
        protected override SearchStatus CreateView(CreateViewContext context)
        {
            uint numException = 0;
            using (ComMgr comManager = new ComMgr())
            {
                foreach (ICmo cmo in context.QueryCmos)
                {
                    ServerCmo server = (ServerCmo)cmo;

                    try
                    {
                        ComApplicationCollection appCol =
                            server.Farm.ComFactory.GetAppsForServer(comManager, server.Name);

                        foreach (IMetaFrameApplication6 serverApp in appCol)
                        {
                            // Looks the app up in the farm's application map; a null result means
                            // the farm holds no CMO for it, so it is not added.
                            ICmo appCmo = server.Farm.Apps[serverApp.AppID.ID64];

                            if ((appCmo != null)
                                && (context.AddMatchingCmo(appCmo) == SearchStatus.UserAborted))
                            {
                                // Returning here also skips the error message, even if earlier
                                // servers have already failed.
                                return SearchStatus.UserAborted;
                            }
                        }//__for
                    }
                    catch (Exception e)
                    {
                        Services.Exception.DumpException(e);
                        numException++;
                    }//___try-catch
                }//__for
            }
            // Example: two of five servers throwing gives numException 2, yet the user sees a
            // single error dialog.
            if (numException > 0)
            {
                Message.ShowError(context.Extension, "$TaskErrorMessage");
            }

            return SearchStatus.DoneSearching;
        }
        #endregion ViewTaskBase Overrides

        #region Singleton Instance Property
        /// <summary>
        /// The instance is created on first access and reused after that.
        /// </summary>
        public static ApplicationsViewTask Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new ApplicationsViewTask();
                }

                return s_instance;
            }
        }
        #endregion // Singleton Instance Property
    }//__class

}//__namespace
