using Obrotro.CMI.CmiInterface;

using Obrotro.MfcomClient;
using Obrotro.MfcomClient.WrapperTypes;
using MetaFrameCOM;

using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.App;
using Obrotro.CMI.PSE.Cmo.Fta;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Extension;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using NetRadePkg;

namespace Obrotro.CMI.PSE.Cmo.Farm.View
{
    /// <summary>
    /// Lists the file type associations of the farm.
    /// </summary>
    public class FtaViewTask : ViewTaskBase
    {
        #region Private Members
        
        // It's a singleton 
        private static FtaViewTask s_instance = null;

        #endregion

        #region Constructor
        private FtaViewTask()
            : base(IsMultiSelectable.No, IsACommonTask.No, PSESubsystem.CMOFARM, "$FtaViewTaskName",
                 "$FtaViewTaskDesc")
        {
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the singleton instance of FtaViewTask
        /// </summary>
        public static FtaViewTask Instance
        {
            get { 
                if (s_instance == null)
                {
                    s_instance = new FtaViewTask();
                }
                return s_instance;
            }
        }

        #endregion

        #region Protected Methods
        /// <summary>
        /// Based on the Query, create and populate the view
        /// </summary>
        protected override SearchStatus CreateView(CreateViewContext context)
        {
            CollectionOfICmo newCmos = new CollectionOfICmo();
            // Counts both per-farm and per-app failures. One generic error is shown after all
            // farms are processed, however many occurred.
            uint taskErrors = 0;

            foreach (ICmo cmo in context.QueryCmos)
            {
                FarmCmo farm = cmo as FarmCmo;
            	try
            	{
            		ComMgr mgr = new ComMgr();
					// One ComMgr per farm, shared by every COM call for that farm and disposed
					// even when the loop continues or returns early.
					using (mgr)
					{
						ComFileTypeCollection ftas = farm.ComFactory.GetFileTypesForFarm(mgr);
						// A farm whose FTA list cannot be read counts as one error and contributes
						// no rows.
						if (ftas == null)
						{
							taskErrors += 1;
							continue;
						}

						foreach (IMetaFrameFileType3 comFta in ftas)
						{
							FtaData ftaData = new FtaData(comFta);

							//Now we need all the associated applications	
							CollectionOfICmo cmoApps = new CollectionOfICmo();
							ComApplicationCollection apps = farm.ComFactory.GetApplicationsForFta(mgr, comFta);
							// FTAs with no applications produce no rows at all.
							if (apps.Count > 0)
							{
								foreach (IMetaFrameApplication6 app in apps)
								{
									// Does the Application belong to this farm?
									IMetaFrameID mfId = farm.ComFactory.GetAppId(mgr, app);
									// Apps whose ID cannot be read, or that are not in this farm's
									// Apps, are counted as errors and left out of the FTA's list.
									if (mfId == null)
									{
										taskErrors += 1;
										continue;
									}
									long cmoId = mfId.ID64;
									AppCmo appCmo = farm.Apps[cmoId];
									if (appCmo == null)
									{
										taskErrors += 1;
										continue;
									}
									cmoApps.Add(appCmo);
								}

								//Build the new cmo's for each extension that the fta has.                        
								for (int idx = 0; idx < ftaData.Extensions.Count; idx++)
								{
									// One row per extension, all sharing ftaData and cmoApps. An
									// FTA with three extensions gives three rows listing the same
									// apps.
									FtaCmo fta = new FtaCmo(farm, ftaData, idx, cmoApps);
									newCmos.Add(fta);
									if (context.AddMatchingCmo(fta) == SearchStatus.CacheFilled)
									{
										// We've reached our limit
										context.Extension.UpdateCmos(newCmos);
										// Returning here skips the error message even if earlier
										// farms failed.
										return SearchStatus.ResultsTruncated;
									}
								}
							}
						}
					}
            	} 
            	catch (System.Exception ex) 
            	{
            		// An exception abandons the rest of this farm, but rows already added from it
            		// stay in newCmos.
            		Exception.DumpException(ex);
					taskErrors += 1;
            	}
            }
                    
            if (taskErrors > 0)
            {
                Message.ShowError(context.Extension, "$TaskErrorMessage");
            }
        
            // The CMOs are already in the cache, we just need to
            // update the extension.
			context.Extension.UpdateCmos(newCmos);                

			return SearchStatus.Complete;
        }
        #endregion Protected Methods
    } // FtaViewTask
}
