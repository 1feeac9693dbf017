using Obrotro.CMI.CmiInterface;

using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.App;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Extension;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;

namespace Obrotro.CMI.PSE.Cmo.Fta.View
{
    /// <summary>
    /// Lists the applications associated with a file type association.
    /// </summary>
    public class AppsViewTask : ViewTaskBase
    {
        #region Private Members
        
        // It's a singleton 
        private static AppsViewTask s_instance = null;

        #endregion

        #region Constructor
        private AppsViewTask()
            : base(IsMultiSelectable.No, IsACommonTask.Yes, PSESubsystem.CMOFARM, "$FtaAppsViewTaskName",
                 "$FtaAppsViewTaskDesc")
        {
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the singleton instance of AppsViewTask
        /// </summary>
        public static AppsViewTask Instance
        {
            get { 
                if (s_instance == null)
                {
                    s_instance = new AppsViewTask();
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
            CollectionOfICmo cmos = new CollectionOfICmo();

            // Every query object must be an FtaCmo, or the cast throws.
            foreach (FtaCmo fta in context.QueryCmos)
            {
                // Uses the apps captured when the FTA view was built, not a fresh query. An app
                // reached through several selected FTAs is added once per FTA.
                foreach (ICmo iCmo in fta.Apps)
                {
                    AppCmo app = (AppCmo)iCmo;
                    cmos.Add(app);

                    // Stops at the cache limit and publishes only the rows gathered so far.
                    if (context.AddMatchingCmo(app) == SearchStatus.CacheFilled)
                    {
                        // We've reached our limit
                        context.Extension.UpdateCmos(cmos);
                        return SearchStatus.ResultsTruncated;
                    }
                }
            }
        
            // The CMOs are already in the cache, we just need to
            // update the extension.
            context.Extension.UpdateCmos(cmos);
            return SearchStatus.Complete;
        }
        #endregion Protected Methods
    } // AppsViewTask
}
