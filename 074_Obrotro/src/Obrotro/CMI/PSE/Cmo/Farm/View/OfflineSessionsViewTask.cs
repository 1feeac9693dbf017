/*
 * Builds the farm's offline-sessions view. For each queried farm it asks the farm's Css service
 * for its offline licenses, wraps each one in an OfflineSessionCmo, and adds it to the view cache
 * until the cache fills. A failure on one farm is counted, and the loop moves on to the next farm.
 * A single error message covers all failures at the end.
 */
using Obrotro.CpsSdk.Base;
using Obrotro.CpsSdk.Streaming;

using Obrotro.CMI.CmiInterface;

using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.Cmo.OfflineSession;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Extension;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;

namespace Obrotro.CMI.PSE.Cmo.Farm.View
{
    /// <summary>
    /// Lists the offline sessions of the farm.
    /// </summary>
    public class OfflineSessionsViewTask : ViewTaskBase
    {
        #region Private Members

        // It's a singleton 
        private static OfflineSessionsViewTask s_instance = null;

        #endregion

        #region Constructor
        private OfflineSessionsViewTask()
            : base(IsMultiSelectable.No, IsACommonTask.No, PSESubsystem.CMOFARM, "$ListOfflineSessions",
                 "$ListOfflineSessionsFarmDesc")
        {
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the singleton instance of OfflineSessionsViewTask
        /// </summary>
        public static OfflineSessionsViewTask Instance
        {
            get { 
                // The instance is created on first access and reused after that.
                if (s_instance == null)
                {
                    s_instance = new OfflineSessionsViewTask();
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
			// Collects the session CMOs from all farms, so the extension gets one update, either
			// at truncation or at the end.
			CollectionOfICmo cmos = new CollectionOfICmo();
            uint taskErrors = 0;
            foreach (FarmCmo farmCmo in context.QueryCmos)
            {
				try
				{
					CpsSdk.Farm           farm     = farmCmo.CpsFarm;
					PropertyObjectCollection<OfflineLicense> sessions = farm.Css.QueryOfflineLicenses();

					foreach(OfflineLicense session in sessions)
					{
						OfflineSessionCmo sessionCmo = new OfflineSessionCmo(farmCmo, session);
						cmos.Add(sessionCmo);

						// Each session is added to cmos before the cache check, so the one that
						// filled the cache is still passed to UpdateCmos.
						if (context.AddMatchingCmo(sessionCmo) == SearchStatus.CacheFilled)
						{
							// We've reached our limit
							context.Extension.UpdateCmos(cmos);
							return SearchStatus.ResultsTruncated;
						}
					}
				}
				catch (System.Exception ex)
				{
                    // An exception skips only the rest of that farm. Sessions already added from
                    // it stay in cmos.
                    taskErrors++;
					Exception.DumpException(ex);
				}
            }
                    
            // When several farms fail, the user sees one error rather than one per farm.
            if (taskErrors > 0)
            {
                Message.ShowError(context.Extension, "$TaskErrorMessage");
            }
        
            // The CMOs are already in the cache, we just need to
            // update the extension.
            context.Extension.UpdateCmos(cmos);
			// Complete is returned even when some farms failed. Those failures are reported only
			// through the error message.
			return SearchStatus.Complete;
        }
        #endregion Protected Methods
    } // OfflineSessionsViewTask
}
