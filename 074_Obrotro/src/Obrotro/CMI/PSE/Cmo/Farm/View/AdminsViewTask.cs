/*
 * Builds the administrator list for the queried administrators nodes. For each node it asks the
 * farm's COM factory for the farm's administrator collection, wraps each entry as an AdminCmo,
 * collects it and reports it to the search context. If the context reports a timeout, the objects
 * gathered so far are pushed to the extension and Timeout is returned. Otherwise all results are
 * pushed once at the end and Completed is returned. One ComMgr spans the whole loop.
 */
using System;
using Obrotro.CMI.PSE.Core.ServiceManager;

using MetaFrameCOM;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CpsSdk.Common;
using Obrotro.CMI.PSE.Core.Extension;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CMI.PSE.Cmo.Administrators;
using Obrotro.CMI.PSE.Cmo.Admin;
using Obrotro.MfcomClient;
using Obrotro.MfcomClient.WrapperTypes;

namespace Obrotro.CMI.PSE.Cmo.Farm.View
{
    public class AdminsViewTask : ViewTaskBase, IDefaultView
    {
        private static AdminsViewTask s_instance;

        private AdminsViewTask()
            : base(IsMultiSelectable.No, IsACommonTask.No, PSESubsystem.Farm, "$ListAdmins", "$ListAdminsDesc")
        {
        }

        public static new AdminsViewTask Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new AdminsViewTask();
                }
                return s_instance;
            }
        }

        protected override SearchStatus CreateView(CreateViewContext context)
        {
            CollectionOfICmo resultsSet = new CollectionOfICmo();
            // Counts query objects whose lookup threw, so the user gets one message for all
            // failures, not one per failure.
            uint errorCount = 0;

            using (ComMgr mgr = new ComMgr())
            {
    			foreach (ICmo cmo in context.QueryCmos)
    			{
    				// The "as" cast yields null for any other type, and the dereference below then
    				// throws inside the try, which counts as an error.
    				AdministratorsCmo aCmo = cmo as AdministratorsCmo;
                    ComAdministratorCollection site = null;

                    try
                    {
                        site = aCmo.Farm.ComFactory.GetAdminsForFarm(mgr);
                        if (site == null)
                        {
                            // A farm that returns no collection is skipped and is not counted as
                            // an error.
                            continue;
                        }

							foreach (IMetaFrameAdministrator4 o in site)
							{
								AdminCmo a = AdminCmo.CreateExisting(aCmo.Farm, o);
								resultsSet.Add(a);

								if (context.AddMatchingCmo(a) == SearchStatus.Timeout)
								{
									// Partial results are still pushed before returning. The error
									// message is not shown on this path, even if earlier farms
									// failed.
									context.Extension.UpdateCmos(resultsSet);
									return SearchStatus.Timeout;
								}
							}
                    }
                    catch (System.Exception e)
                    {
                        Services.Exception.DumpException(e);
                        // Administrators already added from a farm that failed partway through
                        // stay in the result set.
                        errorCount++;
                    }
    			}
    		}

            if (errorCount > 0)
            {
                Message.ShowError(context.Extension, "$TaskErrorMessage");
            }

    		context.Extension.UpdateCmos(resultsSet);
    		return SearchStatus.Completed;
		}
	}
}
